using System.Collections;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	/// <summary>
	/// The names under which the LeoPrinting pieces read one member that stands under another
	/// name: each points at the member that holds the value (see LeoPrinting.Members.cs and
	/// LeoPrinting.xaml.cs), so that a value set under one name is read under the other.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private ref double BorderCornerRadius => ref BorderRadius;
		private ref ResourceManager CaptionResources => ref LanguageResources;
		private static ref double CellLeftMargin => ref BorderPadLeft;
		private static ref double CellMargin => ref BorderPadLeft;
		private static ref double CellMarginLeft => ref BorderPadLeft;
		private static ref double CellMarginRight => ref BorderPadRight;
		private ref double ColumnScale => ref ScaleX;
		private ref string[] ComparisonMarks => ref ComparisonSymbols;
		private static ref double CornerRadiusValue => ref BorderRadius;
		private ref Dashas DashaCalculator => ref DashaData;
		private static ref bool DrawFrame => ref BordersEnabled;
		private static ref bool DrawOuterBorder => ref BordersEnabled;
		private static ref bool DrawOuterFrame => ref BordersEnabled;
		private ref ThemePalette FontResources => ref Fonts;
		private ref double FontScaleX => ref ScaleX;
		private ref double FontScaleY => ref ScaleY;
		private static ref double FrameCornerRadius => ref BorderRadius;
		private ref double HeaderMarginLeft => ref BorderPadLeft;
		private ref double HeaderMarginRight => ref BorderPadRight;
		private static ref bool IsAddBorderforTable => ref BordersEnabled;
		private ref ResourceManager LabelStrings => ref LanguageResources;
		private ref ResourceManager LangResource => ref LanguageResources;
		private ref ResourceManager LangResources => ref LanguageResources;
		private ref ResourceManager LangStrings => ref LanguageResources;
		private ref ResourceManager LanguageManager => ref LanguageResources;
		private ref ResourceManager LanguageResource => ref LanguageResources;
		private ref ResourceManager LanguageStrings => ref LanguageResources;
		private static ref double LeftCellMargin => ref BorderPadLeft;
		private ref double LeftIndent => ref BorderPadLeft;
		private static ref double LeftTextMargin => ref BorderPadLeft;
		private static ref bool PrintBorder => ref BordersEnabled;
		private static ref bool PrintBorderBox => ref BordersEnabled;
		private ref ResourceManager PrintLabels => ref LanguageResources;
		private ref ResourceManager ResourceStrings => ref LanguageResources;
		private static ref double RightCellMargin => ref BorderPadRight;
		private static ref double RightTextMargin => ref BorderPadRight;
		private ref bool RoundedFrame => ref BordersEnabled;
		private ref double RowScale => ref ScaleY;
		private ref double ScaleFactorX => ref ScaleX;
		private ref double ScaleFactorY => ref ScaleY;
		private ref double ScalingFactorV => ref ScaleY;
		private ref StackPanel SectionPanel => ref SectionStack;
		private static ref bool ShowBorder => ref BordersEnabled;
		private static ref bool ShowBorders => ref BordersEnabled;
		private static ref bool ShowFrame => ref BordersEnabled;
		private static ref bool ShowOuterBorder => ref BordersEnabled;
		private static ref bool ShowTableBorder => ref BordersEnabled;
		private ref ResourceManager Strings => ref LanguageResources;
		private static ref double TableCornerRadius => ref BorderRadius;
		private ref double TableHeightScale => ref ScaleY;
		private ref double TableWidthScale => ref ScaleX;
		private static ref double TextIndent => ref BorderPadLeft;
		private static ref double TextLeftMargin => ref BorderPadLeft;
		private static ref double TitleMarginLeft => ref BorderPadLeft;
		private static ref double TitleMarginRight => ref BorderPadRight;
		private static ref bool UseFrameBorder => ref BordersEnabled;
		private static ref bool UseOuterBorder => ref BordersEnabled;
		private static ref bool blnShowBorders => ref BordersEnabled;
		private ref double borderCornerRadius => ref BorderRadius;
		private static ref double cellLeftMargin => ref BorderPadLeft;
		private static ref bool frameOnly => ref BordersEnabled;
		private static ref bool framedBorder => ref BordersEnabled;
		private static ref bool isTableBorderSet => ref BordersEnabled;
		private ref ResourceManager langResources => ref LanguageResources;
		private ref ResourceManager languageStrings => ref LanguageResources;
		private ref double pgScaleX => ref ScaleX;
		private ref double pgScaleY => ref ScaleY;
		private ref ResourceManager resManager => ref LanguageResources;
		private ref ResourceManager resMgr => ref LanguageResources;
		private ref ResourceManager resourceManager => ref LanguageResources;
		private static ref bool roundedFrame => ref BordersEnabled;
		private static ref bool showBorder => ref BordersEnabled;
		private static ref bool surroundBorder => ref BordersEnabled;
		private static ref double textMarginLeft => ref BorderPadLeft;
		private static ref double textMarginRight => ref BorderPadRight;
		private static ref double titleMarginLeft => ref BorderPadLeft;
		private static ref double titleMarginRight => ref BorderPadRight;
		private static ref bool useOuterBorder => ref BordersEnabled;

		private double AdjustHorizontalMargin(double x) { return ScaleHorizontal(x); }
		private double AdjustVerticalMargin(double y) { return ScaleVertical(y); }
		private void ApplyPageScale(double width, double height) { ComputeScale(width, height); }
		private void ApplyPrintScale(double width, double height) { ComputeScale(width, height); }
		private void CalculateScale(double width, double height) { ComputeScale(width, height); }
		private void ComputePageScale(double width, double height) { ComputeScale(width, height); }
		private FontStyle ConvertFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight ConvertFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double ConvertXPosition(double x) { return ScaleHorizontal(x); }
		private double ConvertYPosition(double y) { return ScaleVertical(y); }
		private double GetLeftForPrinting(double x) { return ScaleHorizontal(x); }
		private double GetLeftMargin(double x) { return ScaleHorizontal(x); }
		private double GetMarginLeftPoint(double x) { return ScaleHorizontal(x); }
		private double GetMarginTopPoint(double y) { return ScaleVertical(y); }
		private FontWeight GetStyleWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double GetTopForPrinting(double y) { return ScaleVertical(y); }
		private double GetTopMargin(double y) { return ScaleVertical(y); }
		private void InitPageScale(double width, double height) { ComputeScale(width, height); }
		private void InitScale(double width, double height) { ComputeScale(width, height); }
		private void InitializeScale(double width, double height) { ComputeScale(width, height); }
		private double ItemLeft(double x) { return ScaleHorizontal(x); }
		private double ItemTop(double y) { return ScaleVertical(y); }
		private double MapX(double x) { return ScaleHorizontal(x); }
		private double MapY(double y) { return ScaleVertical(y); }
		private double PageLeft(double x) { return ScaleHorizontal(x); }
		private double PageTop(double y) { return ScaleVertical(y); }
		private double PageX(double x) { return ScaleHorizontal(x); }
		private double PageY(double y) { return ScaleVertical(y); }
		private void PrepareScale(double width, double height) { ComputeScale(width, height); }
		private FontStyle PrintFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight PrintFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double PrintingLeftMargin(double x) { return ScaleHorizontal(x); }
		private double PrintingTopMargin(double y) { return ScaleVertical(y); }
		private double ScaleHorizontalMargin(double x) { return ScaleHorizontal(x); }
		private double ScaleLeft(double x) { return ScaleHorizontal(x); }
		private double ScaleLeftMargin(double x) { return ScaleHorizontal(x); }
		private double ScaleMarginX(double x) { return ScaleHorizontal(x); }
		private double ScaleMarginY(double y) { return ScaleVertical(y); }
		private double ScaleTop(double y) { return ScaleVertical(y); }
		private double ScaleTopMargin(double y) { return ScaleVertical(y); }
		private double ScaleVerticalMargin(double y) { return ScaleVertical(y); }
		private void SetPageScale(double width, double height) { ComputeScale(width, height); }
		private void SetScale(double width, double height) { ComputeScale(width, height); }
		private void SetScaleFactors(double width, double height) { ComputeScale(width, height); }
		private void SetupScale(double width, double height) { ComputeScale(width, height); }
		private FontStyle TextFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight TextFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle ToFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight ToFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double ToHorizontalPixels(double x) { return ScaleHorizontal(x); }
		private double ToLeftMargin(double x) { return ScaleHorizontal(x); }
		private double ToPageX(double x) { return ScaleHorizontal(x); }
		private double ToPageY(double y) { return ScaleVertical(y); }
		private double ToScaledPageX(double x) { return ScaleHorizontal(x); }
		private double ToScaledPageY(double y) { return ScaleVertical(y); }
		private double ToTopMargin(double y) { return ScaleVertical(y); }
		private double ToVerticalPixels(double y) { return ScaleVertical(y); }
		private void UpdateScale(double width, double height) { ComputeScale(width, height); }

		// Round 2: the print style, horary and page names that LeoPrinting.Members.cs holds.
		private ref string FontSchemePrefix => ref FontSchemeName;
		public byte KpNumber { get => GetKpNo(); set => SetKpNo(value); }
		private ref string[] SignAbbrevs => ref RasiNames;
		private void UpdateScales(double width, double height) { ComputeScale(width, height); }
		private double ToScaledX(double x) { return ScaleHorizontal(x); }
		private double ToScaledY(double y) { return ScaleVertical(y); }
		private ref string TimeSeparator => ref Colon;
		private ref string SeparatorText => ref Comma;
		private ref int LabelFontBase => ref LabelBaseSize;
		private ref int baseSmallFontSize => ref BaseSize;
		private ref int baseTitleFontSize => ref TitleFontBase;
		private ref int HeaderBaseSize => ref TitleFontBase;
		private ref int HeaderSize => ref TitleFontBase;
		private ref int headingFontSize => ref TitleFontBase;
		private ref int baseTitleFontSize2 => ref TitleBaseSize;
		private ref int HeaderFontBase2 => ref TitleBaseSize;
		private ref int TitleFontBase2 => ref TitleBaseSize;
		private ref int BottomFontBase => ref TitleBaseSize;
		private ref int subHeadingFontSize => ref TitleBaseSize;
		private ref int baseHeadingFontSize => ref HeaderFontBase;
		private ref string[] monthKeys => ref MonthColumnKeys;
		private ref string[] pakshaKeys => ref PakshaColumnKeys;
		private ref int muhurtaDayIndex => ref SelectedDateIndex;
		private ref string dos => ref alac;
		private ref string tos => ref alad;
		private ref sbyte pms => ref alae;
		private ref sbyte pie => ref alag;
		private ref sbyte pme => ref alaf;
		private ref sbyte presult => ref alah;
		private ref SetClass jset => ref akur;
		private ref SetClass lset => ref akut;
		private ref int ie => ref alai;
		private ref int result => ref alaj;
		private ref string imagePrefix => ref ElementName;
		private ref int imageIndex => ref ElementIndex;
		private ref int PredictionFontBase => ref BaseSize;
		private ref int SubTitleFontBase => ref TitleBaseSize;
		private ref string GraphSchemaName => ref ColorSchemeName;
		private ref string[] FullNames => ref LongNames;
		private ref int DashaResultCount => ref DashaCount;
		// The dasha table after the period loop: the sequence printers (16, 76, LeoStarPrinting)
		// set DashaMode to -1 and hand on to it; BuildDashaGrid (47) takes the next step from there.
		private void PrintDashaRows(sbyte chartSet, byte levels, int dashaType, byte style, double left, double right, double top, double bottom, double width, double height) { BuildDashaGrid(chartSet, levels, dashaType, style, left, right, top, bottom, width, height); }
		private void SetupPageScale(double width, double height) { ComputeScale(width, height); }
		private void ComputeLayoutScale(double width, double height) { ComputeScale(width, height); }
		private double XToCanvas(double x) { return ScaleHorizontal(x); }
		private double CalculatePosX(double x) { return ScaleHorizontal(x); }
		private double CalcXPos(double x) { return ScaleHorizontal(x); }
		private double YToCanvas(double y) { return ScaleVertical(y); }
		private double CalculatePosY(double y) { return ScaleVertical(y); }
		private double CalcYPos(double y) { return ScaleVertical(y); }
		private ref double BorderCurveRadius => ref BorderRadius;
		private ref double ImageBorderRadius => ref BorderRadius;
		private ref bool ImageBorder => ref BordersEnabled;
		private ref int LabelSize => ref LabelBaseSize;
		private ref string PageName => ref albu;
		private double ComputeLeftOffset(double x) { return ScaleHorizontal(x); }
		private double ComputeTopOffset(double y) { return ScaleVertical(y); }
		private ref double ScalingFactorH => ref ScaleX;
		private ref double LabelMargin => ref BorderPadLeft;
		private ref double TextMarginLeft => ref BorderPadLeft;
		private ref double ChartCellLeftIndent => ref BorderPadLeft;
		private ref double ChartCellRightIndent => ref BorderPadRight;
		private ref bool UseBorder => ref BordersEnabled;
		private ref bool DrawTableBorder => ref BordersEnabled;
		private ref bool UseTableBorder => ref BordersEnabled;
		private ref bool HasBorder => ref BordersEnabled;
		private ref string ListSeparator => ref Comma;
		private ref string[] HoraryTerms => ref HoraryTexts;
		private ref string[] RetroMarks => ref RetroNames;
		private ref string[] CombustMarks => ref CombustNames;
		private ref SetClass BirthInfo => ref WorkingSet;
		private ref int rptFontSizeBase => ref TitleBaseSize;
		private double GetScaledLeft(double x) { return ScaleHorizontal(x); }
		private double GetScaledTop(double y) { return ScaleVertical(y); }
		private ref int SubTitleBaseSize => ref TitleBaseSize;
		private ref int SecondaryBaseSize => ref TitleBaseSize;
		private ref int TitleBase => ref TitleFontBase;
		private ref int FooterFontBase => ref NoteFontSize;
		private ref int CurrentDateIndex => ref SelectedDateIndex;
		private ref int muhurtaIndex => ref SelectedDateIndex;
		private ref string[] GemNames => ref StoneNames;
		private ref string[] SignLabels => ref RasiNames;
		private ref bool limitPages => ref limitPageCount;
		private static ref bool IsPagePreview => ref IsPreview;
		internal ref double RightMargin => ref BorderPadRight;
		internal static ref bool UseFrame => ref BordersEnabled;
		internal static ref bool IsBoxed => ref BordersEnabled;
		internal static ref bool useBorderBox => ref BordersEnabled;
		internal ref bool FramePage => ref BordersEnabled;
		private void SetScaleFactor(double width, double height) { ComputeScale(width, height); }
		private double GetX(double x) { return ScaleHorizontal(x); }
		private double GetLeft(double x) { return ScaleHorizontal(x); }
		private double ConvertLeftMargin(double x) { return ScaleHorizontal(x); }
		private double LeftMarginToPage(double x) { return ScaleHorizontal(x); }
		private double GetY(double y) { return ScaleVertical(y); }
		private double GetTop(double y) { return ScaleVertical(y); }
		private double ConvertTopMargin(double y) { return ScaleVertical(y); }
		private double TopMarginToPage(double y) { return ScaleVertical(y); }
		private ref int ChartFontBase => ref BaseSize;
		private ref int CaptionBaseSize => ref BaseSize;
		private ref int BaseFontSize => ref BaseSize;
		private ref int AltTitleFontBase => ref TitleFontBase;
		private ref int AltTitleBaseSize => ref TitleFontBase;
		private ref int AltHeaderFontBase => ref TitleFontBase;
		private ref int AltSubTitleBaseSize => ref TitleBaseSize;
		private static ref double BoxCornerRadius => ref BorderRadius;
		private static ref double CellRightMargin => ref BorderPadRight;
		private void ApplyPageSize(double width, double height) { ComputeScale(width, height); }
		private ref string ColorScheme => ref ColorSchemeName;
		private ref int ChartTitleBaseSize => ref BaseSize;
		private static ref bool IsPreviewMode => ref IsPreview;
		private void InitializePageScale(double width, double height) { ComputeScale(width, height); }
		private double GetLeftOffset(double x) { return ScaleHorizontal(x); }
		private double GetTableLeft(double x) { return ScaleHorizontal(x); }
		private double CoordX(double x) { return ScaleHorizontal(x); }
		private double ConvertX(double x) { return ScaleHorizontal(x); }
		private double GetTopOffset(double y) { return ScaleVertical(y); }
		private double GetTableTop(double y) { return ScaleVertical(y); }
		private double CoordY(double y) { return ScaleVertical(y); }
		private double ConvertY(double y) { return ScaleVertical(y); }
		private double ConvertVertical(double y) { return ScaleVertical(y); }
		private ref int dateIndex => ref SelectedDateIndex;
		private ref int headerBaseSize => ref TitleBaseSize;
		private ref int TitleBaseSize2 => ref TitleBaseSize;
		private ref int SubtitleSize => ref TitleBaseSize;
		private ref int SubTitleBase => ref TitleBaseSize;
		private ref int SecondarySize => ref TitleBaseSize;
		private ref int LandscapeBaseSize => ref TitleBaseSize;
		private ref int LargeSize => ref TitleFontBase;
		private ref int LandscapeHeaderFontBase => ref TitleFontBase;
		private ref int SmallBaseSize => ref BaseSize;
		private ref int SubHeadFontSize => ref TitleBaseSize;
		private ref Grid MeasureGrid => ref LayoutRoot;
		private ref StackPanel MeasurePanel => ref ExtraOptionsPanel;
		private ref Button btnPnt => ref PrintButton;
		private void UpdatePageScale(double width, double height) { ComputeScale(width, height); }
		private void PreparePageScale(double width, double height) { ComputeScale(width, height); }
		private double ToHorizontalOffset(double x) { return ScaleHorizontal(x); }
		private double PageOffsetX(double x) { return ScaleHorizontal(x); }
		private double ToVerticalOffset(double y) { return ScaleVertical(y); }
		private double PageOffsetY(double y) { return ScaleVertical(y); }
		private string BuildRekhaString(_VivahArray vivah) { return BuildRekhaString2(vivah); }
		private ref int currentDateIndex => ref SelectedDateIndex;
		private ref string[] ShortSignNames => ref RasiNames;
		private ref string[] retroSign => ref RetroNames;
		private ref string[] rasiName => ref RasiNames;
		private ref string[] AndhaSoyaText => ref NekMandaNames;
		private ref string[] AstroNekText => ref NekMandaNames;
		private ref SetClass nativeSet => ref WorkingSet;
		private ref SetClass BirthData => ref WorkingSet;
		private ref RichTextBox MeasureRichBox => ref Editor;
		private ref int TextFontBase => ref BaseSize;
		private ref int TextBaseSize => ref BaseSize;
		private ref int textFontSize => ref BaseSize;
		private ref int NameRowBaseSize => ref BaseSize;
		private ref int SubHeaderSize => ref TitleBaseSize;
		private ref int SubHeaderFontBase => ref TitleBaseSize;
		private ref int SubtitleFontBase => ref TitleBaseSize;
		private ref int SubtitleBaseSize => ref TitleBaseSize;
		private ref int HeadingSize => ref TitleBaseSize;
		private ref int LargeBaseSize => ref TitleBaseSize;
		private ref int CellFontBase => ref ValueBaseSize;
		private ref int FooterBaseSize => ref NoteFontSize;
		private static ref bool isBorder => ref BordersEnabled;
		private static ref bool drawOuterFrame => ref BordersEnabled;
		private static ref bool UseRoundedBorder => ref BordersEnabled;
		private static ref bool FramedLayout => ref BordersEnabled;
		private static ref bool FramedBorder => ref BordersEnabled;
		private static ref bool BoxedBorder => ref BordersEnabled;
		private static ref bool BorderRequired => ref BordersEnabled;
		private static ref bool DrawBorders => ref BordersEnabled;
		private static ref bool varshphalBorders => ref BordersEnabled;
		private void SetPrintScale(double width, double height) { ComputeScale(width, height); }
		private double ToPageLeft(double x) { return ScaleHorizontal(x); }
		private double ToPageTop(double y) { return ScaleVertical(y); }
		private static ref byte State => ref alba;
		private void ComputeScales(double width, double height) { ComputeScale(width, height); }
		private static ref double TextMargin => ref BorderPadLeft;
		private static ref double indentTitle => ref BorderPadLeft;
		private static ref double CellIndent => ref BorderPadLeft;
		private static ref bool BoxedLayout => ref BordersEnabled;
		private static ref bool useRoundedBorder => ref BordersEnabled;
		private static ref bool hasOuterBorder => ref BordersEnabled;
		// Name lists read under other names, each pointed at the list that a twin piece reads at the
		// same place: the month before the year (80.cs; 101.cs prints DBMonthNm, MonthNames, there)
		// and the ephemeris month column (88.cs); the yoga tables' short month (174.xaml; its twin
		// 103.cs prints MonthShortNames); the weekday by Vaar (80.cs; Grahan.xaml.cs reads
		// WeekdayNames[Vaar]); rows 7 and 8 of the favourable points (59.xaml; its twin 29.xaml reads
		// SignNames2 there); the numerology page's other metals (84.xaml; MetalNames).
		private ref string[] NAKSHATRASARRAY => ref SignNames2;
		private ref string[] OtherMetalNames => ref MetalNames;
		// The sign row of the native birth-details pages (66.cs, 67.cs, 89.xaml, 90.xaml), which skip
		// the page when it is negative: the sign code of the muhurta heading row (alae the male's,
		// alaf the female's, as the Baan Tel page reads them) of the person whose set the page prints
		// (WorkingSet: the male set when SelectedPerson is 1, else the female set).
		private int SignIndex => SelectedPerson == 1 ? alae : alaf;
		private int AvakhadaIndex => SignIndex;
		private int AyanamsaIndex => SignIndex;
		private int LagnaIndex => SignIndex;
	}

	/// <summary>
	/// ThemePalette's colours and fonts under the names that the report pieces give them.
	/// </summary>
	internal static class ThemePaletteReportNames
	{
		extension(ThemePalette palette)
		{
			public Color BackgroundBrushColor => palette.ThemeColor32;
			public Color BlueLightMirror3 => palette.ThemeColor08;
			public Color BluePale => palette.ThemeColor29;
			public FontFamily BodyFont => palette.TextFamily11;
			public FontSpec BodyStyle => palette.TextStyle11;
			public Color BorderColor => palette.ThemeColor29;
			public Color COLOR_MainOrange => palette.ThemeColor08;
			public Color CategoryBackColor => palette.ThemeColor12;
			public Color CategoryTextColor => palette.ThemeColor13;
			public Color Cbl_1F1F1F => palette.ThemeColor29;
			public Color Cbl_B4E3E6 => palette.ThemeColor33;
			public FontFamily CellFont => palette.TextFamily05;
			public FontFamily ColonFamily => palette.TextFamily25;
			public FontSpec DataFontAttr => palette.TextStyle05;
			public Color DegreeColor => palette.ThemeColor03;
			public FontFamily DigitFont => palette.TextFamily25;
			public FontFamily EnglishFont => palette.TextFamily25;
			public FontFamily EnglishFontFamily => palette.TextFamily25;
			public FontFamily FnSwamiB => palette.TextFamily05;
			public FontFamily Font18 => palette.TextFamily25;
			public FontFamily FooterFamily => palette.TextFamily01;
			public FontSpec FooterStyle => palette.TextStyle01;
			public Color FrameBrushColor => palette.ThemeColor29;
			public Color GridLineColor => palette.ThemeColor34;
			public FontFamily HeaderBoldFamily => palette.TextFamily03;
			public FontSpec HeaderBoldType => palette.TextStyle03;
			public Color HeaderColor => palette.ThemeColor01;
			public FontFamily HeaderFamily => palette.TextFamily08;
			public FontFamily HeaderFont => palette.TextFamily05;
			public FontFamily HeaderFontFamily => palette.TextFamily03;
			public FontSpec HeaderFontStyle => palette.TextStyle03;
			public FontSpec HeaderStyle => palette.TextStyle08;
			public FontFamily HeadingFamily => palette.TextFamily05;
			public FontFamily HeadingFont => palette.TextFamily05;
			public FontSpec HeadingStyle => palette.TextStyle05;
			public Color HighlightBackColor => palette.ThemeColor33;
			public Color HighlightColor => palette.ThemeColor33;
			public FontFamily HybridFont => palette.TextFamily25;
			public Color LabelBrushColor => palette.ThemeColor03;
			public FontFamily LabelFamily => palette.TextFamily03;
			public FontFamily LabelFont => palette.TextFamily08;
			public FontSpec LabelFontAttr => palette.TextStyle03;
			public FontFamily LabelFontFamily => palette.TextFamily03;
			public FontFamily LabelFontName => palette.TextFamily03;
			public FontFamily LabelFontSpec => palette.TextFamily08;
			public FontSpec LabelFontStyle => palette.TextStyle03;
			public FontSpec LabelStyle => palette.TextStyle03;
			public FontFamily LanguageFont => palette.TextFamily11;
			public FontFamily LatinFont => palette.TextFamily25;
			public Color LightBorderColor => palette.ThemeColor34;
			public Color LightLineBrushColor => palette.ThemeColor34;
			public Color LightLineColor => palette.ThemeColor34;
			public Color LineBrushColor => palette.ThemeColor29;
			public Color LineColor => palette.ThemeColor29;
			public FontFamily ListFont => palette.TextFamily03;
			public FontSpec ListFontStyle => palette.TextStyle03;
			public FontFamily MarkFont => palette.TextFamily20;
			public FontFamily Medieval => palette.TextFamily08;
			public FontFamily MonthFont => palette.TextFamily11;
			public FontFamily MyStd10 => palette.TextFamily08;
			public FontFamily MyStd3 => palette.TextFamily11;
			public FontFamily MyStd7 => palette.TextFamily25;
			public FontFamily MyStd8 => palette.TextFamily05;
			public FontFamily NAKSH => palette.TextFamily08;
			public FontFamily NameFont => palette.TextFamily25;
			public FontSpec NormalType => palette.TextStyle05;
			public FontFamily NumberFamily => palette.TextFamily25;
			public FontFamily NumberFont => palette.TextFamily25;
			public FontFamily NumberFontFamily => palette.TextFamily05;
			public FontFamily PredictionFont => palette.TextFamily11;
			public Color PrimaryBrushColor => palette.ThemeColor01;
			public Color RdBhw => palette.ThemeColor34;
			public FontFamily RowLabelFont => palette.TextFamily05;
			public Color SecondaryBrushColor => palette.ThemeColor25;
			public Color SectionColor => palette.ThemeColor33;
			public FontFamily Serif => palette.TextFamily05;
			public FontFamily SymbolFamily => palette.TextFamily25;
			public FontFamily SymbolFont => palette.TextFamily20;
			public FontSpec TableStyle => palette.TextStyle05;
			public Color TextBrushColor => palette.ThemeColor10;
			public Color TextColor => palette.ThemeColor08;
			public FontFamily TextFamily => palette.TextFamily05;
			public FontFamily TextFont => palette.TextFamily11;
			public FontFamily TextFontFamily => palette.TextFamily05;
			public FontSpec TextFontStyle => palette.TextStyle05;
			public FontFamily TitleFamily => palette.TextFamily08;
			public FontFamily TitleFont => palette.TextFamily05;
			public FontFamily TitleFontName => palette.TextFamily05;
			public FontSpec TitleStyle => palette.TextStyle08;
			public Color ValueBrushColor => palette.ThemeColor08;
			public Color ValueColor => palette.ThemeColor08;
			public FontFamily ValueFamily => palette.TextFamily05;
			public FontFamily ValueFont => palette.TextFamily05;
			public FontFamily ValueFontFamily => palette.TextFamily05;
			public FontSpec ValueFontStyle => palette.TextStyle05;
			public FontSpec ValueStyle => palette.TextStyle05;
			public Color YearBrushColor => palette.ThemeColor03;
			public Color YearColor => palette.ThemeColor03;
			public Color colWeekEnd2 => palette.ThemeColor33;
			public Color yzs => palette.ThemeColor25;
			public Color zaa => palette.ThemeColor33;
			public Color zab => palette.ThemeColor34;
			public FontFamily zbj => palette.TextFamily03;
			public FontSpec zbl => palette.TextStyle03;
			public FontFamily zbm => palette.TextFamily04;
			public FontFamily zbp => palette.TextFamily05;
			public FontSpec zbr => palette.TextStyle05;
			public FontFamily zbs => palette.TextFamily06;
			public FontSpec zbu => palette.TextStyle06;
			public FontFamily zby => palette.TextFamily08;
			public FontSpec zca => palette.TextStyle08;
			public FontFamily zcb => palette.TextFamily09;
			public FontFamily zch => palette.TextFamily11;
			public FontSpec zcj => palette.TextStyle11;
			public FontFamily zdi => palette.TextFamily20;
			public FontFamily zdx => palette.TextFamily25;
			// Round 2: the Hindi/number fonts (the slot NameFont and NumberFamily stand for, by the
			// majority of the aligned lines), the default text font and the title font family.
			public FontFamily HindiFont => palette.TextFamily25;
			public FontFamily DevanagariFont => palette.TextFamily25;
			public FontFamily MainFont => palette.TextFamily25;
			public FontFamily DigitFamily => palette.TextFamily25;
			public FontFamily BracketFont => palette.TextFamily25;
			public FontFamily clsTribuvanRcChanakya => palette.TextFamily25;
			public FontFamily fontFamilyRan => palette.TextFamily25;
			public FontFamily NameFontFamily => palette.TextFamily25;
			public FontFamily deftxtFont => palette.TextFamily05;
			public FontFamily TitleFontFamily => palette.TextFamily05;
			public FontSpec TitleFontStyle => palette.TextStyle08;
			public FontFamily MonthFamily => palette.TextFamily11;
			public FontFamily CommaFont => palette.TextFamily25;
			public FontSpec TitleFontFormat => palette.TextStyle08;
			public FontSpec HeaderFontFormat => palette.TextStyle08;
			public FontFamily MarkTitleFontFamily => palette.TextFamily08;
			public FontFamily FName_Panch3 => palette.TextFamily05;
			public FontFamily SignFont => palette.TextFamily25;
			public FontFamily FnSwaraLys => palette.TextFamily25;
			public FontFamily TableFont => palette.TextFamily05;
			public FontFamily FontBold1 => palette.TextFamily05;
			public FontFamily Font1Name => palette.TextFamily05;
			public FontFamily FontNormal1 => palette.TextFamily05;
			public FontFamily Gaamaa => palette.TextFamily05;
			public FontFamily Robotic => palette.TextFamily05;
			public FontFamily fontFamilyRoman => palette.TextFamily05;
			// Round 2, by analogy with the names above (no aligned line shows their slot): value and
			// text fonts -> slot 05, labels/captions -> 03, titles -> 08, local-script and number fonts -> 25.
			public FontSpec ValueFontSpec => palette.TextStyle05;
			public FontSpec TextFontFormat => palette.TextStyle05;
			public FontSpec MarkDataFontStyle => palette.TextStyle05;
			public FontSpec TextStyle => palette.TextStyle05;
			public FontSpec DividerStyle => palette.TextStyle05;
			public FontSpec CaptionStyle => palette.TextStyle03;
			public FontSpec MarkTitleFontStyle => palette.TextStyle08;
			public FontFamily LocalFont => palette.TextFamily25;
			public FontFamily CultureFont => palette.TextFamily05;
			public FontFamily DividerFamily => palette.TextFamily05;
			public FontFamily CaptionFamily => palette.TextFamily03;
			public FontFamily DataFontName => palette.TextFamily05;
			public FontFamily rfFontStd => palette.TextFamily05;
			public FontFamily rfFontStd1 => palette.TextFamily05;
			public FontFamily PlainFont => palette.TextFamily05;
			public FontFamily LegFFamily => palette.TextFamily05;
			public FontFamily LegMRFamily => palette.TextFamily05;
			public FontFamily NumeralFont => palette.TextFamily25;
			public FontFamily MarkPlanetFontFamily => palette.TextFamily25;
			public FontFamily MarkDataFontFamily => palette.TextFamily05;
			public FontFamily UnitFamily => palette.TextFamily05;
			public FontFamily FName_Panch_Num => palette.TextFamily25;
			public FontFamily FName_Panch2 => palette.TextFamily05;
			public FontFamily FName_Panch => palette.TextFamily05;
		}
	}

	/// <summary>
	/// The shared state that some report pieces read as ChartData: GlobalState's template
	/// expansion, separator and print colours.
	/// </summary>
	internal static class ChartData
	{
		public static ref ThemePalette ChartColors => ref GlobalState.DefaultScheme;
		public static string Separator => GlobalState.SegmentSeparator;
		public static string SegmentSeparator => GlobalState.SegmentSeparator;
		public static System.DateTime SessionStartTime => GlobalState.SessionStartTime;
		public static int[] DaysInMonth => GlobalState.DaysInMonth;
		public static string InstallNote => GlobalState.InstallNote;
		public static ThemePalette LoadFontSchemeWithCount() { return GlobalState.LoadFontSchemeWithCount(); }
		public static ResourceManager GetResourceManager(int languageCode) { return GlobalState.GetResourceManager(languageCode); }
		public static string AppendSegment(string text, int languageCode) { return GlobalState.AppendSegment(text, languageCode); }
		public static string[] SplitResourceText(string text, ref ResourceManager resources) { return GlobalState.ExpandTemplateSegments(text, ref resources); }
		public static string[] nfs(string text, ref ResourceManager resources) { return GlobalState.ExpandTemplateSegments(text, ref resources); }
		public static string[] ExpandTemplateSegments(string text, ref ResourceManager resources) { return GlobalState.ExpandTemplateSegments(text, ref resources); }
	}
}
