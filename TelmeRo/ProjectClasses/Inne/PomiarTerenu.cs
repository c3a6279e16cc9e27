namespace TelmeRo.ProjectClasses.Inne
{
    /// <summary>
    /// Jeden pomiar terenu na odcinku: rzędna (mm od początku odcinka) i zmierzona wysokość terenu.
    /// </summary>
    public class PomiarTerenu
    {
        public double Rzedna { get; set; }

        public double Wysokosc { get; set; }
    }
}
