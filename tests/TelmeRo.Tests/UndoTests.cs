using System.Linq;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>Undo / redo of the outline as SzczegolyCtrl records and restores it.</summary>
    public class UndoTests(StartProgramuFixture program)
    {
        [Fact]
        public void UndoAndRedoStepThroughTheOutlinesStates()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                UndoOperation historia = ProjektService.undoOperation;
                (bool cofnij, bool ponow) przyciski = (true, true);
                UndoOperation.EnableDisableChangedHandler obsluga = (c, p) => przyciski = (c, p);
                historia.EnableDisableChanged += obsluga;
                try
                {
                    historia.ClearQueue();
                    Assert.Equal((false, false), przyciski);
                    Assert.Null(historia.previousObrys);

                    // inserting (UruchomOknoWstawiania): the snapshot before, recorded once it succeeded
                    historia.TakeObrysSnapshot();
                    Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                    historia.SaveObrys(true);
                    Assert.Equal((true, false), przyciski);

                    // deleting (ctxMenuUsun): recorded before the change
                    historia.SaveObrys(false);
                    odcinek.UsunElement(furtka.UID);
                    Assert.Empty(odcinek.elementy);

                    // undo (SzczegolyCtrl.CofanieIPrzewijanie): the wicket is back where it was, and the run stays selected
                    Obrys zapisany = historia.previousObrys;
                    ProjektService.projekt.obrys.LoadFromCopy(zapisany);
                    Element przywrocona = ProjektService.projekt.obrys["A"].GetElementUID(furtka.UID);
                    Assert.Equal((1000d, 2000d), (przywrocona.Rzedna1, przywrocona.Rzedna2));
                    Assert.Equal("A", ProjektService.projekt.obrys.GetActive());
                    Assert.Equal((true, true), przyciski);
                    // the restored outline is a copy: changing it leaves the saved state alone
                    przywrocona.Rzedna1 = 5000;
                    Assert.Equal(1000, zapisany["A"].GetElementUID(furtka.UID).Rzedna1);
                    przywrocona.Rzedna1 = 1000;

                    ProjektService.projekt.obrys.LoadFromCopy(historia.previousObrys);
                    Assert.Empty(ProjektService.projekt.obrys["A"].elementy);
                    Assert.Equal((false, true), przyciski);
                    Assert.Null(historia.previousObrys);

                    // redo twice: the wicket, then its deletion
                    ProjektService.projekt.obrys.LoadFromCopy(historia.nextObrys);
                    Assert.Equal(1000, ProjektService.projekt.obrys["A"].GetElementUID(furtka.UID).Rzedna1);
                    ProjektService.projekt.obrys.LoadFromCopy(historia.nextObrys);
                    Assert.Empty(ProjektService.projekt.obrys["A"].elementy);
                    Assert.Equal((true, false), przyciski);
                    Assert.Null(historia.nextObrys);

                    // a new change after an undo drops what could be redone
                    ProjektService.projekt.obrys.LoadFromCopy(historia.previousObrys);
                    historia.SaveObrys();
                    ProjektService.projekt.obrys["A"].UsunWszystkieElementy();
                    Assert.Equal((true, false), przyciski);
                    Assert.Null(historia.nextObrys);

                    // a new project starts without history
                    ProjektService.New();
                    Assert.Equal((false, false), przyciski);
                }
                finally
                {
                    historia.EnableDisableChanged -= obsluga;
                }
            });
        }
    }
}
