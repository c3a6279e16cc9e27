/*
 * Wraps the Windows Forms open and save file dialogs for the WPF app, returning the chosen full
 * path, or an empty string when the user cancels.
 */
namespace VelvoVo.Classes
{
    /// <summary>
    /// Klasa obsługująca okna systemowe operacji
    /// </summary>
    public class SystemDialogs
    {
        /// <summary>
        /// Wyświetla okno dialogowe wczytania pliku z wykorzystaniem systemowego dialogu
        /// </summary>
        public static string OpenFileDialog(string defaultPath, string extension, bool Image = false)
        {
            // The using block disposes the dialog after it closes, on both the OK and the cancel
            // path.
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                if (!string.IsNullOrEmpty(defaultPath))
                    dialog.InitialDirectory = defaultPath;

                // With Image set, extension is used as a complete filter string such as
                // "Images|*.png;*.jpg"; otherwise a bare extension like "pdf" becomes "(*.pdf) |
                // *.pdf".
                if (Image)
                    dialog.Filter = extension;
                else if (!string.IsNullOrEmpty(extension))
                    dialog.Filter = string.Format("(*.{0}) | *.{0}", extension);

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }

            // Reached on cancel, so callers test for an empty string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// Wyświetla okno dialogowe zapisu pliku z wykorzystaniem systemowego dialogu
        /// </summary>
        public static string SaveFileDialog(string defaultPath, string extension)
        {
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
            {
                if (!string.IsNullOrEmpty(defaultPath))
                    dialog.InitialDirectory = defaultPath;

                // DefaultExt lets the dialog append the extension when the typed file name has
                // none.
                if (!string.IsNullOrEmpty(extension))
                    dialog.DefaultExt = extension;

                if (!string.IsNullOrEmpty(extension))
                    dialog.Filter = string.Format("(*.{0}) | *.{0}", extension);

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }

            return string.Empty;
        }
    }
}
