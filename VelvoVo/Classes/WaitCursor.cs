using System;
using System.Windows.Input;

namespace VelvoVo.Classes
{
    /// <summary>
    /// using (new WaitCursor()) { ... }: kursor oczekiwania na czas wywolania, potem poprzedni.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor poprzedniKursor;

        public WaitCursor()
        {
            poprzedniKursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = poprzedniKursor;
        }
    }
}
