/*
 * A WPF user control that keeps the settings for a prediction view and sends each selection to one
 * of many rendering routines. Setting the language code loads a resource manager and a font
 * scheme, then fills the localized string arrays from it. The package type is stored both here and
 * in a DallaRa global. The three selector setters store their value and, if the matching enabled
 * flag is set, call DispatchSelection, which picks a routine by package type and then by
 * pendingState. SetLanguageCode has to run before LoadResourceStrings, because resourceManager
 * stays null until ReloadLanguage assigns it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa; 

namespace Horoscope
{
    public sealed partial class LeoPrediction : UserControl
    {
        /// <summary>
        /// Chooses the branch in DispatchSelection. Only 1, 2, 3, 4, 5, 7, 12, 13 and 15 are
        /// handled, and any other value makes a dispatch do nothing.
        /// </summary>
        private byte packageType; 
        /// <summary>
        /// Within most packages this picks the routine, for example 4 selects RunChartPrediction
        /// when packageType is 2 but ShowNumerologyPrediction when it is 7. Packages 3, 4 and 15
        /// ignore it.
        /// </summary>
        private int pendingState;
        /// <summary>
        /// Read by DispatchSelection only for package 5, state 3, where a value of 0 is needed
        /// before the second reading is shown.
        /// </summary>
        private int MatchingIndex; 
        /// <summary>
        /// Gates both SetSecondarySelector and SetTertiarySelector; there is no separate flag for
        /// the tertiary selector.
        /// </summary>
        internal bool secondaryEnabled;
        /// <summary>
        /// When false, SetPrimarySelector only stores pendingState, and the stored value takes
        /// effect at the next dispatch that a different setter triggers.
        /// </summary>
        internal bool primaryEnabled;
        /// <summary>
        /// These arrays are replaced as a whole each time LoadResourceStrings runs, so they always
        /// match the most recent language load.
        /// </summary>
        private string[] transitPlanetNames;
        private string[] planetNames;
        private string[] horaryTexts1;
        private string[] horaryTexts2;
        private string[] YogaTextsA;
        private string[] YogaTextsB;
        private string[] PlanetNamesB;
        private string[] SeverityTexts;
        private string[] ReasonTexts;
        private string[] AshtakootResults;
        private string[] VargaRelationships;
        private string[] nakshatraNames;
        private string[] vargaNames;
        private string[] houseNames;
        private string[] rasiNames;
        private string[] planetLongNames;
        private string[] rasiShortNames;
        private string[] dayNames;
        /// <summary>
        /// Unlike the arrays, these three hold only the first segment of their expanded resource.
        /// </summary>
        private string colonText;
        private string commaText;
        private string separatorText;
        private string[] monthNames;
        private string[] yoniNames;
        private string[] retroNames;
        public string DisplayText;
        public System.Windows.Media.FontFamily DisplayFont;
        public bool FromDatabase;
        public byte Section;
        /// <summary>
        /// adjustedValue is derived in SetRawValue from rawValue and the language code in effect at
        /// the moment of that call.
        /// </summary>
        private int monthIndex, adjustedValue, rawValue;
        /// <summary>
        /// languageCode is passed to GlobalState.SetLanguageByIndex. Values 0 and 11 also change
        /// how SetRawValue adjusts its input.
        /// </summary>
        private byte languageCode, displayMode;
        /// <summary>
        /// Rebuilt from GlobalState on every language reload, right after the resource manager is
        /// switched.
        /// </summary>
        private ThemePalette fontScheme;
        private System.Resources.ResourceManager resourceManager;
        private System.Windows.Media.FontFamily defaultFont;

        public byte GetLanguageCode( )
        {
            return languageCode;
        }

        /// <summary>
        /// Reloads resources at once, even when the code is unchanged. Any display already rendered
        /// is not redrawn by this call.
        /// </summary>
        public void SetLanguageCode(byte b)
        {
            languageCode = b;
            ReloadLanguage();
        }
         
        public byte GetDisplayMode()
        {
            return displayMode;
        }

        /// <summary>
        /// Only stores the mode; unlike the selectors, it never triggers a dispatch.
        /// </summary>
        public void SetDisplayMode(byte b)
        {
            displayMode = b;
        }

        public void SetPackageType(byte b)
        {
            packageType = b;
            // The package type is also copied into a DallaRa global, so the calculation library
            // and this view both see the same package. Assigning the field directly would skip
            // that copy.
            DallaRa.GlobalFunction.gPackageType = packageType;
        }

        public int GetPrimarySelector()
        {
            return pendingState;
        }

        /// <summary>
        /// The value is stored whatever the flag says, so GetPrimarySelector always returns the
        /// latest value passed in.
        /// </summary>
        public void SetPrimarySelector(int b)
        {
            pendingState = b;
            if (primaryEnabled)
            {
                DispatchSelection();
            }

        }

        public int GetSecondarySelector()
        {
            return MatchingIndex;
        }

        /// <summary>
        /// Changing MatchingIndex alone only matters for package 5, state 3. A dispatch still runs
        /// the routine chosen by pendingState, not by this value.
        /// </summary>
        public void SetSecondarySelector(int b)
        {
            MatchingIndex = b;
            if (secondaryEnabled)
            {
                DispatchSelection();
            }
        }

        public int GetTertiarySelector()
        {
            return monthIndex;
        }

        /// <summary>
        /// Stores the month index and redispatches under secondaryEnabled. The routine that runs is
        /// still chosen by pendingState.
        /// </summary>
        public void SetTertiarySelector(int b)
        {
            monthIndex = b;
            if (secondaryEnabled)
            {
                DispatchSelection();
            }
        }

        private DallaRa.Matrimony matrimony;
        private Int16[] matchDataA, matchDataB, matchDataC;
        private String[] ChartNotesA, ChartNotesB;
        private string ChartNote;
        private short ChartPointsA, ChartPointsB, ManglikPointsA, ManglikPointsB, ManglikScoreA, ManglikScoreB, ManglikScoreC, ManglikScoreD, ManglikScoreE, ManglikScoreF, NadiScore, GanaScore, BhakootScore, YoniScore, GrahaScore, VarnaScore, VashyaScore, TaraScore, TotalScore, NadiFlag, GanaFlag, BhakootFlag, sunNakshatra, YoniFlag, TaraFlag, VarnaFlag, VashyaFlag, GrahaFlag, MaitriFlag, PlanetPairA, PlanetPairB, PlanetPairC, PlanetPairD, PlanetPairE, jupiterPada, PlanetPairF, PlanetPairG, PlanetPairH, PlanetPairI, ChoiceMode, MatchingCountA, MatchingCountB, MatchingCountC, MatchingCountD, MatchingCountE, MatchingCountF, MatchingCountG, MatchingCountH, MatchingCountI, MatchingCountJ, Variant;
        private float chartScore;
        private byte[] ManglikFlagsA,ManglikFlagsB,retroFlags,dashaFlags,periodFlags;
        private Int16[] PlanetPairsA, PlanetPairsB;

        public double AyanamsaValue;
        private UInt16[] HoraryValues01,HoraryValues02,HoraryValues03,HoraryValues04,exaltationCodes,HoraryValues05,HoraryValues06,HoraryValues07,HoraryValues08,HoraryValues09,HoraryValues10,HoraryValues11,HoraryValues12,HoraryValues13;
        internal UInt16[] HoraryValues14, HoraryValues15, HoraryValues16, HoraryValues17;
        internal double[] horaryDegrees;
        private double horaryValueA,horaryValueB;
        private DallaRa.Horary horary;
        private string HoraryResultText;
        private DallaRa.VarshPhal varshPhal;
        private short[] housePositions;
        private short[][] chartTableA, chartTableB, chartTableC;
        private short[] chartRow;
        private string[][] chartTexts;
        private double[][] chartDegrees;
        private LeoChart chart;
        private DateTime selectedDate;
        // Fields that the pieces use and that no piece declares.
        internal byte _Lang;
        internal FontFamily _PredictionFontFamily;
        internal string _Reading;
        internal int _Size;
        internal double _sizeB;
        internal ThemePalette _style;
        internal string[] akdr;
        internal string[] akds;
        internal string[] akeb;
        internal string[] akec;
        internal string[] aked;
        internal string akeg;
        internal string akeh;
        internal string[] akel;
        internal byte akem;
        internal int aken;
        internal double akeo;
        internal byte akep;
        internal ThemePalette akeq;
        internal System.Resources.ResourceManager LanguageResources;
        internal string akes;
        internal FontFamily aket;
        internal DallaRa.Matrimony Matcher;
        internal short akfe;
        internal string[][] akio;
        internal Horoscope.LeoChart PredictionChart;
        internal System.DateTime ReferenceDate;
        internal FontFamily DocumentFontFamily;
        internal int FemaleMarsCombust;
        internal int FemaleMarsConjunction;
        internal int FemaleMarsRetrograde;
        internal int FemalePlanetIn3611;
        internal double fontSize;
        internal int GlobalPredictionFlag;
        internal DallaRa.Horary Horaryindex;
        internal bool IsActive;
        internal int MaleMarsConjunction;
        internal int MaleMarsDignity;
        internal int MaleMarsRetrograde;
        internal int MatchingMode;
        internal string pOf;
        internal int PredictionDatabase;
        internal FontFamily PredictionFont;
        internal ThemePalette PredictionFonts;
        internal double PredictionFontSize;
        internal string PredictionString;
        internal string PredictionText;
        internal string pTo;
        internal System.Resources.ResourceManager rm;
        internal short[] MaleKootValues;
        internal short[] FemaleKootValues;
        internal short[] akez;
        internal float akff;
        internal byte[] akfi;
        internal short akfl;
        internal short akfo;
        internal short akfr;
        internal short akfs;
        internal short akft;
        internal short akfy;
        internal short akge;
        internal short akgg;
        internal short akgh;
        internal short akgl;
        internal short akgn;
        internal short akgr;
        internal short akgs;
        internal string[] HouseNames;
        internal string[] PlanetNames;
        internal string[] RasiNames;
        internal string[] akea;
        internal string[] akee;
        internal string[] akef;
        internal string[] akek;
        internal string akei;
        internal int[] _SearchPred;
        internal string[] pH;
        internal double MarksObtained;
        internal UInt16[] akia;
        internal UInt16[] akib;
        internal UInt16[] akic;
        internal double[] akid;
        internal double akie;
        internal double akif;
        internal short[][] akik;
        internal short[][] akil;
        internal short[][] akim;
        internal short[] akin;
        internal double[][] akip;
        internal double[] BookolestInfo;
        internal double Favourable;
        internal ushort[] LordshipReturn_H11;
        internal ushort[] LordshipReturn_H12;
        internal ushort[] LordshipReturn_H12_H11;
        internal double UnFavourable;

        public LeoPrediction()
        {
            // PredictionDocument (LeoPrediction.xaml) must exist before any Build method runs,
            // since each one clears its Blocks.
            InitializeComponent();
        }

        /// <summary>
        /// Each resource key is fetched from resourceManager and split into segments by
        /// GlobalState.ExpandTemplateSegments. resourceManager must already be set, and a missing
        /// key yields null from GetString before expansion.
        /// </summary>
        public void LoadResourceStrings()
        {
            // resourceManager is passed by ref, so the helper can reassign the field that every
            // later line in this method reads from.
            transitPlanetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TransitPlnNm"), ref resourceManager);
            YogaTextsA = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBYogaStrKrutidev"), ref resourceManager);
            PlanetNamesB = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm3Krutidev"), ref resourceManager);
            YogaTextsB = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBYogaStr"), ref resourceManager);
            SeverityTexts = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSeverityNm"), ref resourceManager);
            ReasonTexts = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroReasonNm"), ref resourceManager);
            AshtakootResults = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAshtakootResultNm"), ref resourceManager);
            VargaRelationships = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVargaRelationshipNm"), ref resourceManager);
            nakshatraNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNakshatraNm"), ref resourceManager);
            vargaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVargaNm"), ref resourceManager);
            houseNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroHouseNm"), ref resourceManager);
            rasiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm"), ref resourceManager);
            planetLongNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm"), ref resourceManager);
            planetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm3"), ref resourceManager);
            horaryTexts2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBHorary2"), ref resourceManager);
            horaryTexts1 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBHorary1"), ref resourceManager);
            rasiShortNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm3"), ref resourceManager);
            // Indexing with 0 assumes the expansion returns at least one element; an empty result
            // would throw IndexOutOfRangeException here.
            colonText = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Colon"), ref resourceManager)[0];
            commaText = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Comma"), ref resourceManager)[0];
            separatorText = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Separator"), ref resourceManager)[0];
            dayNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDayNm"), ref resourceManager);
            monthNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBMonthNm"), ref resourceManager);
            yoniNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroYoniNm"), ref resourceManager);
            retroNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRetroNm"), ref resourceManager);
        }

        /// <summary>
        /// For languages 0 and 11 the value passes through unchanged; for any other language it is
        /// reduced by 3. For example, raw 10 under language 2 gives 7, and raw 2 gives -1, since
        /// nothing clamps the result.
        /// </summary>
        public void SetRawValue(int b)
        {
            rawValue = b;
            // A later SetLanguageCode does not recompute adjustedValue, so call this again after
            // changing the language if the offset must follow it.
            if (languageCode == 0 || languageCode == 11)
                adjustedValue = rawValue;
            else
                adjustedValue = rawValue - 3;
        }

        /// <summary>
        /// The order matters: LoadResourceStrings reads from the new resourceManager, so switching
        /// the language must come first.
        /// </summary>
        private void ReloadLanguage()
        {
            resourceManager = GlobalState.SetLanguageByIndex(languageCode);
            fontScheme = GlobalState.BuildControlFontScheme();
            LoadResourceStrings();
        }

        /// <summary>
        /// Dispatch table. Any package and state pair not listed returns without drawing, and
        /// packageType 15 ends the chain by calling RunPredictionByKind whatever the state is.
        /// </summary>
        private void DispatchSelection()
        {
            // Package 2 responds only to states 4 and 5.
            if (packageType == 2)
            {
                switch (pendingState)
                {
                    case 4:
                        RunChartPrediction();
                        break;
                    case 5:
                        RenderMatchingPrediction();
                        break;
                    default:
                        break;

                }
            }
            else if (packageType == 3)
            {
                // Package 3 runs its pending action for every state value.
                RunPendingAction();
            }
            else if (packageType == 4)
            {
                // Package 4 always shows the horary view, whatever the selectors hold.
                ShowHorary();
            }
            else if (packageType == 5)
            {
                // Package 5 maps states 1 to 4 to the prediction text, the first and second Lal
                // Kitab readings, and the Lal Kitab note.
                switch (pendingState)
                {
                    case 1:
                        ShowPredictionText();
                        break;
                    case 2:
                        // The argument selects the reading; state 2 passes 1 and state 3 passes 2.
                        ShowLalKitabReading(1);
                        break;
                    case 3:
                        // With MatchingIndex nonzero, state 3 does nothing, and the reading
                        // already on screen is left in place.
                        if (MatchingIndex == 0)
                        {
                            ShowLalKitabReading(2);
                        }
                        break;
                    case 4:
                        ShowLalKitabNote();
                        break;
                    default:
                        break;

                }
            }
            else if (packageType == 7)
            {
                // Package 7 handles states 4, 6, 7 and 8. State 5 and all lower states fall
                // through to the empty default.
                switch (pendingState)
                {
                    case 4:
                        ShowNumerologyPrediction();
                        break;
                    case 6:
                        ShowLoshuGrid();
                        break;
                    case 7:
                        ShowNumRemedies();
                        break;
                    case 8:
                        ShowNumerologyGraph();
                        break;
                    default:
                        break;

                }
            }
            else if (packageType == 12)
            {
                // States 10 and 11 are handled; 10 runs the same BuildPrediction that package 1
                // uses.
                switch (pendingState)
                {
                    case 10:
                        BuildPrediction();
                        break;
                    case 11:
                        ShowGemsPrediction();
                        break;
                    default:
                        break;
                }
            }
            else if (packageType == 1)
            {
                // Package 1 reacts only to state 10 and ignores every other state.
                if (pendingState == 10)
                    BuildPrediction();
            }

            else if (packageType == 13)
            {
                // This switch has no default, so states other than 0 and 3 leave the view
                // unchanged.
                switch (pendingState)
                {
                    case 0:
                        ShowSamvatsarPrediction();
                        break;
                    case 3:
                        ShowTransitResult();
                        break;
                }
            }
            else if (packageType == 15)
                RunPredictionByKind();
        }
    }
}
