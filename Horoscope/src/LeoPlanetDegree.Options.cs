namespace Horoscope
{
    using DallaRa;

    /// <summary>
    /// The settings that the screens showing this control (FrmShow, LeoTimeControl) hand it, under
    /// the names those screens call. Each setter stores its value;
    /// the language setters also reload the resources and the font scheme, as LeoBarGraph does,
    /// and the option selectors run the selected table when their flag says they come last.
    /// After them stand the accessors those screens call that were in LeoPlanetDegree.ReportDispatchers.cs,
    /// 3.xaml.cs, LeoPlanetDegree.xaml.cs and PLANETDEGREE.xaml.cs, moved here unchanged since
    /// those pieces cannot build yet.
    /// </summary>
    public sealed partial class LeoPlanetDegree
    {
        private byte packageType;
        public bool ForceRun;
        public bool _IsForUserEvents;
        public bool _IsForDropDown;
        public bool _IsAqua;
        public byte Retro;
        public int lPlanetNo;
        public bool ShowKPgrp;

        /// <summary>
        /// The screens hand the same two flags in under several names, one pair per version of
        /// their code: set false before a selector that only stores, true before the selector
        /// that is the last one handed in (FrmShow: _IsForDropDown/_IsForUserEvents, aiza/aiyz,
        /// cntrlFlag/changeFlag, PlanetDataWithKP/DisplayOnlySlectedTableItem; LeoTimeControl:
        /// mlLagnaStarFlag/LeoStarFlag).
        /// </summary>
        public bool aiza { get { return this._IsForDropDown; } set { this._IsForDropDown = value; } }
        public bool cntrlFlag { get { return this._IsForDropDown; } set { this._IsForDropDown = value; } }
        public bool PlanetDataWithKP { get { return this._IsForDropDown; } set { this._IsForDropDown = value; } }
        public bool mlLagnaStarFlag { get { return this._IsForDropDown; } set { this._IsForDropDown = value; } }
        public bool aiyz { get { return this._IsForUserEvents; } set { this._IsForUserEvents = value; } }
        public bool changeFlag { get { return this._IsForUserEvents; } set { this._IsForUserEvents = value; } }
        public bool DisplayOnlySlectedTableItem { get { return this._IsForUserEvents; } set { this._IsForUserEvents = value; } }
        public bool LeoStarFlag { get { return this._IsForUserEvents; } set { this._IsForUserEvents = value; } }

        /// <summary>FrmShow's table/graph switch: the strength and ashtakavarga tabs read it as isLordMood.</summary>
        public bool ShowGraph { get { return this.isLordMood; } set { this.isLordMood = value; } }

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

        /// <summary>
        /// The three selectors of the screen's menu: the main option is the table family's
        /// calcPhase, the sub-option its tab (FirstTabNo, read as flgTable too) and the
        /// third level the sub-tab (SecondTAbNo, read as flgArea too). Each stores its
        /// value; the one handed in last (its flag set) then runs the selected table.
        /// </summary>
        public void SetOptMain(byte value)
        {
            this.calcPhase = value;
            if (this._IsForDropDown)
            {
                this.RunSelectedTable();
            }
        }
        public void SetUserButton(byte value) { this.SetOptMain(value); }
        public void SetDispType(byte value) { this.SetOptMain(value); }
        public void ajob(byte value) { this.SetOptMain(value); }
        public void SetChartType(int value) { this.SetOptMain((byte)value); }

        public void SetOptSub(byte value)
        {
            this.FirstTabNo = value;
            if (this._IsForUserEvents)
            {
                this.RunSelectedTable();
            }
        }
        public void SetUserInput(byte value) { this.SetOptSub(value); }
        public void SetPackageOption(byte value) { this.SetOptSub(value); }
        public void ajod(byte value) { this.SetOptSub(value); }
        public void SetHoraQ(int value) { this.SetOptSub((byte)value); }

        public void SetOptSubSub(byte value)
        {
            this.SecondTAbNo = value;
            if (this._IsForUserEvents)
            {
                this.RunSelectedTable();
            }
        }
        public void DivisionalSelection(byte value) { this.SetOptSubSub(value); }
        public void ajof(byte value) { this.SetOptSubSub(value); }

        /// <summary>Runs the table that the package and the three selectors pick (LeoPlanetDegree.xaml.cs).</summary>
        partial void RunSelectedTable();

        /// <summary>
        /// This returns the stored DtType reference as it is. Callers share the same instance that
        /// the calculations read.
        /// </summary>
        public DtType GetDateType()
        {
            return this.BirthDate;
        }


        /// <summary>
        /// Set the DTType Propertieds, like local time etc.
        /// </summary>

        public void SetDateType(DtType b_dtType)
        {
            // The value is stored by reference, and every later calculation reads BirthDate at
            // call time. Set it before running any phase.
            this.BirthDate = b_dtType;
        }


        /// <summary>
        /// Set The Panchang Propertied
        /// </summary>

        public void SetPanchang(Panchang b_g)
        {
            // All compute methods dereference panchang without a null check. It must be set before
            // any phase runs with languageChange and DisplayMode both 0.
            this.panchang = b_g;
        }

        #region Variable Change
        /// <summary>
        /// The setters and getters below only store or return a field. They trigger no
        /// recalculation; the new values take effect on the next ComputePanchang call.
        /// </summary>
        public void SetLocation(string value)
        {
            location = value;
        }
        /// <summary>
        /// Copied to panchang.FillSubEventFlag at the start of ComputePanchang.
        /// </summary>
        public void SetFillSubEvents(bool value)
        {
            fillSubEvents = value;
        }
        /// <summary>
        /// The festival day, month, year and name are passed to PanchangFestivalWise only when
        /// flgArea is 4.
        /// </summary>
        public void SetFestivalDay(int value)
        {
            festivalDay = value;
        }
        public int GetFestivalDay()
        {
            return festivalDay;
        }
        public int GetFestivalMonth()
        {
            return festivalMonth;
        }
        public void SetFestivalMonth(int value)
        {
            festivalMonth = value;
        }
        public int GetFestivalYear()
        {
            return festivalYear;
        }
        public void SetFestivalYear(int value)
        {
            festivalYear = value;
        }
        public string GetFestivalName()
        {
            return festivalName;
        }
        public void SetFestivalName(string value)
        {
            festivalName = value;
        }
        public int GetFestivalCount()
        {
            return festivalCount;
        }
        /// <summary>
        /// ComputePanchang builds the festival view only when this count is above zero.
        /// </summary>
        public void SetFestivalCount(int value)
        {
            festivalCount = value;
        }
        /// <summary>
        /// The samvat index is used when flgArea is 5, and the mah index when flgArea is 3.
        /// </summary>
        public int GetSamvatIndex()
        {
            return samvatIndex;
        }
        public void SetSamvatIndex(int value)
        {
            samvatIndex = value;
        }
        public void SetMahIndex(int value)
        {
            mahIndex = value;
        }
        public int GetMahIndex()
        {
            return mahIndex;
        }
        /// <summary>
        /// mahDate is a ref argument to PanchangMahWise and PanchangSamvatWise, so after those
        /// calls this getter returns the date they wrote back.
        /// </summary>
        public DallaRa.DtType GetMahDate()
        {
            return mahDate;
        }
        public void SetMahDate(DallaRa.DtType value)
        {
            mahDate = value;
        }
        /// <summary>
        /// samvatDate is written back only by PanchangMahWise.
        /// </summary>
        public DallaRa.DtType GetSamvatDate()
        {
            return samvatDate;
        }
        public void SetSamvatDate(DallaRa.DtType value)
        {
            samvatDate = value;
        }
        #endregion // Variable Change

        /// <summary>
        /// This reports the layout chosen by SetLayout: true means the wider margins and rounded
        /// corners.
        /// </summary>
        public bool IsLargeLayout()
        {
            return hideSeparators;
        }
        /// <summary>
        /// true gives 3-unit margins, no compact spacing and a corner radius of 3. false gives
        /// 2-unit margins, spacing of 2 and square corners.
        /// </summary>
        public void SetLayout(bool p)
        {
            hideSeparators = p;
            if (hideSeparators)
            {
                marginLeft = 3d;
                marginRight = 3;
                compactSpacing = 0;
                cornerRadius = 3;
            }
            else
            {
                marginLeft = 2d;
                marginRight = 2d;
                compactSpacing = 2;
                cornerRadius = 0;
            }
        }

        /// <summary>
        /// aVarsh is never created inside this control. SetVarshPhal must supply it before
        /// RunVarshPhalCalc reaches a branch that calls it.
        /// </summary>
        public DallaRa.VarshPhal GetVarshPhal()
        {
            return this.aVarsh;
        }

        public void SetVarshPhal(DallaRa.VarshPhal aVarsh)
        {
            this.aVarsh = aVarsh;
        }

        /// <summary>
        /// The year set here is passed to the Lal Kitab calculations that take startYear. It must
        /// be set before those tabs are calculated.
        /// </summary>
        public void SetStartYear(short aBAT)
        {
            this.startYear = aBAT;
        }
    }
}
