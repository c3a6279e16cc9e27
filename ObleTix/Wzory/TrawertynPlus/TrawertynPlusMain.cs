using netDxf.Entities;
using netDxf.Tables;
using ObleTix.Konstrukcje;
using System;

namespace ObleTix.Wzory.TrawertynPlus
{
    /// <summary>
    /// The parameterless constructor leaves m null, so that instance can only be used through
    /// IWzory members that do not delegate to m.
    /// </summary>
    public class TrawertynPlusMain : WzorMain, IWzory
    {
        // Pole przechowuj¹ce instancjê wz¿oru w zale¿noœci od typu wstawionej konstrukcji
        private readonly IWzory m;

        // szerokoœci profili podstawowych ceownika i plaskownika
        protected int szerCeownik;

        protected double szerTasmy = 200; // tasmy poziome nie pionowe
        protected double szerTasmyRys = 190; // tasmy poziome nie pionowe

        // rozstaw pomiedzy tasmami na podlużnicy widoczny na rysunku
        protected double rozstawMiedzyTasmami200 = 22;

        // odleg³oœæ od krawedzi górnej bramy lub furtki do poziomu slupa pomocniczego
        protected int wsuniecieProfliWyp;

        protected int Hprofile;

        /// <summary>
        /// odstêp pomiêdzy ostatni¹ podlu¿nic¹ bramy a poprzeczk¹ pionow¹ s³upa
        /// </summary>
        protected int odstepSlupaDoPoprzeczkiGornej;

        // stop elementów po prawej i lewej stronie
        protected readonly int przestrzenNaProfileWzoru = 2 * 100 + 20;

        /// <summary>
        /// Konstruktor g³ówny - interfejs
        /// </summary>
        public TrawertynPlusMain()
        {
        }

        public TrawertynPlusMain(Object xml)
        {
            // konstruktory wzorów dostêpnych w ka¿dej konstrukcji, mapowanie wywo³añ w³asnych konstruktorów
            switch (ZwrocTypElementuXML(xml))
            {
                // Each case returns right after assigning m. If the element type matches no case,
                // m stays null and GetElementKonstrukcji throws a NullReferenceException.
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    return;

                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    return;

                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    return;

                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    return;
            }
        }

        /// <summary>
        /// Zwraca element konstrukcji utworzony przez wzór w³aœciwy dla typu konstrukcji
        /// </summary>
        /// <returns></returns>
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            // This call does nothing of its own and hands the work to the variant chosen in the
            // constructor.
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, so only one error is ever
        /// stored in BladWzoru. A forced error outranks every other check.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            // najpierw sprawdzanie czy nie wymuszono z zewn¹trz bledu rysowania wzoru
            // to jest u¿yteczne dla konstrukcji czy innychj obiektów koñcowych z³o¿onych z wielu wzorów
            if (WymusBladRysowania == true)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }

            // Wrong dimensions and any arch input are both reported as invalid input parameters,
            // so this pattern never draws an arched variant.
            if (CzyPoprawneWymiary() == false || CzyLuk == true)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }

            // sprawdz czy brama jest dwuskrzyd³owa
            if (CzyBramaDwuskrzydlowaSymetryczna() == false)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }

            // A zero bar count is checked here even though earlier validation should already catch
            // it. It is kept so the fill is never drawn without bars.
            if (ilPret == 0) // na wszelki wypadek, wystarczy jeŸeli wczeœniej zadzia³a odpowiedni warunek
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                return false;
            }

            // sprawdzanei czy uwzglednienie wycienia przy slupku nie powoduje na³ozenia siê slupa na brame
            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }
    }
}
