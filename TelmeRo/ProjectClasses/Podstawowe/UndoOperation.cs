using System.Collections.Generic;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    /// <summary>
    /// Historia zmian obrysu (cofnij / ponów). Zapisywane są kopie obrysu sprzed zmiany.
    /// </summary>
    public class UndoOperation
    {
        public delegate void EnableDisableChangedHandler(bool enablePrevious, bool enableNext);

        /// <summary>
        /// Zgłasza, czy są kroki do cofnięcia (enablePrevious) i do ponowienia (enableNext).
        /// </summary>
        public event EnableDisableChangedHandler EnableDisableChanged;

        private readonly Stack<Obrys> poprzednie = new Stack<Obrys>();
        private readonly Stack<Obrys> nastepne = new Stack<Obrys>();
        private Obrys snapshot;

        /// <summary>
        /// Kopia obrysu zrobiona przed operacją, zapisywana do historii przez SaveObrys(true).
        /// </summary>
        public void TakeObrysSnapshot()
        {
            snapshot = ProjektService.projekt.obrys.Copy();
        }

        public void SaveObrys()
        {
            SaveObrys(false);
        }

        /// <summary>
        /// Zapisuje do historii stan sprzed zmiany: przy zeSnapshotu = true kopię z TakeObrysSnapshot,
        /// w przeciwnym razie kopię aktualnego obrysu. Nowa zmiana kasuje kroki do ponowienia.
        /// </summary>
        public void SaveObrys(bool zeSnapshotu)
        {
            Obrys doZapisu = zeSnapshotu ? snapshot : ProjektService.projekt.obrys.Copy();
            snapshot = null;
            if (doZapisu == null)
                return;
            poprzednie.Push(doZapisu);
            nastepne.Clear();
            OnEnableDisableChanged();
        }

        /// <summary>
        /// Stan do przywrócenia przy cofnięciu (null, gdy brak); aktualny obrys trafia do ponowienia.
        /// </summary>
        public Obrys previousObrys
        {
            get
            {
                if (poprzednie.Count == 0)
                    return null;
                nastepne.Push(ProjektService.projekt.obrys.Copy());
                Obrys result = poprzednie.Pop();
                OnEnableDisableChanged();
                return result;
            }
        }

        /// <summary>
        /// Stan do przywrócenia przy ponowieniu (null, gdy brak); aktualny obrys trafia do cofnięcia.
        /// </summary>
        public Obrys nextObrys
        {
            get
            {
                if (nastepne.Count == 0)
                    return null;
                poprzednie.Push(ProjektService.projekt.obrys.Copy());
                Obrys result = nastepne.Pop();
                OnEnableDisableChanged();
                return result;
            }
        }

        public void ClearQueue()
        {
            poprzednie.Clear();
            nastepne.Clear();
            snapshot = null;
            OnEnableDisableChanged();
        }

        private void OnEnableDisableChanged()
        {
            EnableDisableChanged?.Invoke(poprzednie.Count > 0, nastepne.Count > 0);
        }
    }
}
