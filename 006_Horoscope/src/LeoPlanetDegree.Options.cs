namespace Horoscope
{
    using DallaRa;

    /// <summary>
    /// The settings that the screens showing this control (FrmShow, LeoTimeControl) hand it, under
    /// the names those screens call, written from those callers. Each setter only stores its
    /// value; the language setters also reload the resources and the font scheme, as LeoBarGraph
    /// does.
    /// </summary>
    public sealed partial class LeoPlanetDegree
    {
        private byte packageType;
        private byte optMain;
        private byte optSub;
        private byte optSubSub;
        private int chartType;
        private int horaSelection;
        public bool ForceRun;
        public bool changeFlag;
        public bool cntrlFlag;
        public bool _IsForUserEvents;
        public bool _IsForDropDown;
        public bool _IsAqua;
        public bool aiyz;
        public bool aiza;
        public byte Retro;
        public int lPlanetNo;
        public bool ShowGraph;
        public bool ShowKPgrp;
        public bool PlanetDataWithKP;
        public bool DisplayOnlySlectedTableItem;
        public bool mlLagnaStarFlag;
        public bool LeoStarFlag;

        /// <summary>The package also goes into GlobalFunction.gPackageType, which the tables read.</summary>
        public void SetLocalPackage(byte value)
        {
            this.packageType = value;
            GlobalFunction.gPackageType = value;
        }

        public void SetPckage(byte value) { this.SetLocalPackage(value); }
        public void SetPackType(byte value) { this.SetLocalPackage(value); }
        public void ajnz(byte value) { this.SetLocalPackage(value); }

        /// <summary>
        /// SignIndex is the language code that the tables hand the engine and test for their font
        /// sizes.
        /// </summary>
        public void SetLocalLanguage(byte value)
        {
            this.SignIndex = value;
            this.resources = GlobalState.SetLanguageByIndex(value);
            this.fontSettings = GlobalState.BuildControlFontScheme();
        }

        public void SetLang(byte value) { this.SetLocalLanguage(value); }
        public void ajnw(byte value) { this.SetLocalLanguage(value); }

        public void SetLanguageChange(byte value) { this.languageChange = value; }
        public void SetLanguageChangeFlag(byte value) { this.SetLanguageChange(value); }
        public void ajny(byte value) { this.SetLanguageChange(value); }

        public void SetOptMain(byte value) { this.optMain = value; }
        public void SetUserButton(byte value) { this.SetOptMain(value); }
        public void SetDispType(byte value) { this.SetOptMain(value); }
        public void ajob(byte value) { this.SetOptMain(value); }

        public void SetOptSub(byte value) { this.optSub = value; }
        public void SetUserInput(byte value) { this.SetOptSub(value); }
        public void SetPackageOption(byte value) { this.SetOptSub(value); }
        public void ajod(byte value) { this.SetOptSub(value); }

        public void SetOptSubSub(byte value) { this.optSubSub = value; }
        public void DivisionalSelection(byte value) { this.SetOptSubSub(value); }
        public void ajof(byte value) { this.SetOptSubSub(value); }

        public void SetChartType(int value) { this.chartType = value; }
        public void SetHoraQ(int value) { this.horaSelection = value; }
    }
}
