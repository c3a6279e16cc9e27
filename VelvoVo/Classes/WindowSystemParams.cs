/*
 * Holds a window's maximized flag and its normal position, size and display name, where -1 and an
 * empty name mean nothing is stored.
 */
namespace VelvoVo.Classes
{
    public class WindowSystemParams
    {
        public bool isWindowMaximized = false;
        public double normalLeft = -1;
        public double normalTop = -1;
        public double normalWidth = -1;
        public double normalHeight = -1;
        public string normalDisplayName = string.Empty;

        /// <summary>
        /// Clears only the normal bounds and the display name; isWindowMaximized keeps its value.
        /// </summary>
        public void ResetScreen()
        {
            normalLeft = -1;
            normalTop = -1;
            normalWidth = -1;
            normalHeight = -1;
            normalDisplayName = string.Empty;
        }
    }
}
