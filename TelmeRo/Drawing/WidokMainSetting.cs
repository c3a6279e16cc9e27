/*
 * Holds the brushes and the active-element symbol and UID that drawing code reads, plus two sizing
 * values used by LinaGruntu. SetFillBrush is called per element to choose its two fill brushes, so
 * those brushes reflect the most recent call. FillBrushesForPrinting sets both to the main brush
 * until the next SetFillBrush.
 */
using System.Windows.Media;

namespace TelmeRo.Drawing
{
    public class WidokMainSetting
    {
        private Brush brushMain;
        private Brush brushActive;
        private Brush brushNoActive;
        private Brush brushNoActiveSlup;
        private Brush brushNoActiveNieSlup;
        private string symbolAktywnegoElementu;
        private string uidAktywnegoElementu;
        private Brush fillWidokZGoryWypelnienieBrush;
        private Brush fillEtykietaSymboluBrush;
        private Brush brushKotwica;
        private string doIndywidualnegoOpracowania;

        public Brush BrushMain
        {
            get => brushMain;
            set => brushMain = value;
        }

        public Brush BrushActive
        {
            get => brushActive;
            set => brushActive = value;
        }

        public Brush BrushNoActive
        {
            get => brushNoActive;
            set => brushNoActive = value;
        }

        public Brush BrushNoActiveSlup
        {
            get => brushNoActiveSlup;
            set => brushNoActiveSlup = value;
        }

        public Brush BrushNoActiveNieSlup
        {
            get => brushNoActiveNieSlup;
            set => brushNoActiveNieSlup = value;
        }

        public string SymbolAktywnegoElementu
        {
            get => symbolAktywnegoElementu;
            set => symbolAktywnegoElementu = value;
        }

        public string UIDAktywnegoElementu
        {
            get => uidAktywnegoElementu;
            set => uidAktywnegoElementu = value;
        }

        /// <summary>
        /// Model-unit level of the reference line in LinaGruntu, which scales it by the drawing
        /// ratio.
        /// </summary>
        public double PoziomOdniesieniaEtykietWysokosci { get; set; }

        public Brush FillWidokZGoryWypelnienieBrush
        {
            get => fillWidokZGoryWypelnienieBrush;
            set => fillWidokZGoryWypelnienieBrush = value;
        }

        public Brush FillEtykietaSymboluBrush
        {
            get => fillEtykietaSymboluBrush;
            set => fillEtykietaSymboluBrush = value;
        }

        public Brush BrushKotwica
        {
            get => brushKotwica;
            set => brushKotwica = value;
        }

        public string DoIndywidualnegoOpracowania
        {
            get => doIndywidualnegoOpracowania;
            set => doIndywidualnegoOpracowania = value;
        }

        /// <summary>
        /// Model-unit width budget for EtykietaWysokosci labels; LinaGruntu multiplies it by the
        /// drawing ratio, so 25 at ratio 0.5 gives 12.5.
        /// </summary>
        public double SzerokoscEtykietyWysokosci { get; set; } = 25.0;

        /// <summary>
        /// The two fill brushes, the active symbol and UID, and DoIndywidualnegoOpracowania are not
        /// set here, so they stay null until assigned.
        /// </summary>
        private WidokMainSetting()
        {
            BrushMain = Brushes.Black;
            BrushActive = Brushes.Red;
            BrushNoActive = Brushes.Gray;
            BrushNoActiveSlup = Brushes.LightGray;
            BrushNoActiveNieSlup = new SolidColorBrush(Color.FromRgb(70, 70, 70));
            BrushKotwica = Brushes.Black;
        }

        public static WidokMainSetting CreateWidokMainSettingInstance()
        {
            var instance = new WidokMainSetting();
            return instance;
        }

        public void FillBrushesForPrinting()
        {
            FillWidokZGoryWypelnienieBrush = BrushMain;
            FillEtykietaSymboluBrush = BrushMain;
        }

        public void SetFillBrush(string symbol, string uid, bool kotwica, bool slupek)
        {
            // BrushNoActive is overwritten on every call, so it holds LightGray or the dark gray
            // depending on the last slupek value passed.
            BrushNoActive = slupek ? BrushNoActiveSlup : BrushNoActiveNieSlup;

            // A non-empty active symbol takes precedence and matches by symbol, which can mark
            // several elements; otherwise matching is by UID. E.g. active symbol A with element A
            // gives a red fill and red label, while element B with slupek true gives a light gray
            // fill and a black label.
            if (!string.IsNullOrEmpty(SymbolAktywnegoElementu))
            {
                FillWidokZGoryWypelnienieBrush = SymbolAktywnegoElementu == symbol ? BrushActive : BrushNoActive;
                FillEtykietaSymboluBrush = SymbolAktywnegoElementu == symbol ? BrushActive : BrushMain;
            }
            else
            {
                FillWidokZGoryWypelnienieBrush = UIDAktywnegoElementu == uid ? BrushActive : BrushNoActive;
                FillEtykietaSymboluBrush = UIDAktywnegoElementu == uid ? BrushActive : BrushMain;
            }
        }

    }
}
