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
		private ref string[] comparisonMarks => ref ComparisonSymbols;
		private ref Dashas dashaCalculator => ref DashaData;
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

		private double AddCmToXPath(double x) { return ScaleHorizontal(x); }
		private double AddCmToYPath(double y) { return ScaleVertical(y); }
		private double Adj96Ht(double y) { return ScaleVertical(y); }
		private double Adj96Wd(double x) { return ScaleHorizontal(x); }
		private double AdjustHorizontalMargin(double x) { return ScaleHorizontal(x); }
		private double AdjustToScreen_14(double x) { return ScaleHorizontal(x); }
		private double AdjustToScreen_15(double y) { return ScaleVertical(y); }
		private double AdjustVerticalMargin(double y) { return ScaleVertical(y); }
		private void ApplyFormScale(double width, double height) { ComputeScale(width, height); }
		private void ApplyGlobalWidthHeight(double width, double height) { ComputeScale(width, height); }
		private void ApplyPageScale(double width, double height) { ComputeScale(width, height); }
		private void ApplyPrintScale(double width, double height) { ComputeScale(width, height); }
		private double CalTopAlign(double y) { return ScaleVertical(y); }
		private void Calc_Scale_Factors_Title(double width, double height) { ComputeScale(width, height); }
		private void CalculateScale(double width, double height) { ComputeScale(width, height); }
		private void CalibControlSize(double width, double height) { ComputeScale(width, height); }
		private double CalibResolution(double x) { return ScaleHorizontal(x); }
		private double CalibResolutionY(double y) { return ScaleVertical(y); }
		private FontStyle ChangeFontItalic(FontSpec spec) { return GetFontStyle(spec); }
		private void CheckPrintStyle(double width, double height) { ComputeScale(width, height); }
		private void ChkForShrinking(double width, double height) { ComputeScale(width, height); }
		private void ComputePageScale(double width, double height) { ComputeScale(width, height); }
		private FontStyle ConvFntSty(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight ConvFntWgt(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle ConvertFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight ConvertFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double ConvertFromMMToX(double x) { return ScaleHorizontal(x); }
		private double ConvertFromMMToY(double y) { return ScaleVertical(y); }
		private FontStyle ConvertStringTOFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight ConvertStringTOFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double ConvertXPosition(double x) { return ScaleHorizontal(x); }
		private double ConvertYPosition(double y) { return ScaleVertical(y); }
		private FontStyle Define_FontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight Define_FontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle DeinFontItalic(FontSpec spec) { return GetFontStyle(spec); }
		private double EnglishToLanguage(double x) { return ScaleHorizontal(x); }
		private double ExecuteGetX(double x) { return ScaleHorizontal(x); }
		private double ExecuteGetY(double y) { return ScaleVertical(y); }
		private FontStyle FcConvFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight FcConvFontWeights(FontSpec spec) { return GetFontWeight(spec); }
		private void Figures(double width, double height) { ComputeScale(width, height); }
		private void FillHeader(double width, double height) { ComputeScale(width, height); }
		private FontWeight FntForBld(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle FntForItl(FontSpec spec) { return GetFontStyle(spec); }
		private FontStyle FontStyl1(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight FontWght1(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle GetFontStly(FontSpec spec) { return GetFontStyle(spec); }
		private FontStyle GetFontStyleFromStringFS(FontSpec spec) { return GetFontStyle(spec); }
		private FontStyle GetFontStyleToBeAssigned(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight GetFontWeightFromStringFW(FontSpec spec) { return GetFontWeight(spec); }
		private FontWeight GetFontWeightToBeAssigned(FontSpec spec) { return GetFontWeight(spec); }
		private FontWeight GetFontWt(FontSpec spec) { return GetFontWeight(spec); }
		private double GetLeftForPrinting(double x) { return ScaleHorizontal(x); }
		private double GetLeftMargin(double x) { return ScaleHorizontal(x); }
		private double GetLftMrgn(double x) { return ScaleHorizontal(x); }
		private double GetMarginLeftPoint(double x) { return ScaleHorizontal(x); }
		private double GetMarginTopPoint(double y) { return ScaleVertical(y); }
		private double GetMultiH(double y) { return ScaleVertical(y); }
		private double GetMultiW(double x) { return ScaleHorizontal(x); }
		private void GetProp(double width, double height) { ComputeScale(width, height); }
		private void GetRatio(double width, double height) { ComputeScale(width, height); }
		private FontStyle GetStringToFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight GetStringToFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private void GetStringWidthHeight(double width, double height) { ComputeScale(width, height); }
		private FontStyle GetStyleFont(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight GetStyleWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double GetTopForPrinting(double y) { return ScaleVertical(y); }
		private double GetTopMargin(double y) { return ScaleVertical(y); }
		private double GetTopMrgn(double y) { return ScaleVertical(y); }
		private double GetXAxis(double x) { return ScaleHorizontal(x); }
		private double GetYAxis(double y) { return ScaleVertical(y); }
		private FontStyle Get_FontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight Get_FontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle Get_fntStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight Get_fntWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double GrCX(double x) { return ScaleHorizontal(x); }
		private double GrCY(double y) { return ScaleVertical(y); }
		private void GraphCoordinate(double width, double height) { ComputeScale(width, height); }
		private void GtWeight(double width, double height) { ComputeScale(width, height); }
		private double GtopW(double x) { return ScaleHorizontal(x); }
		private double HindiToLanguage(double y) { return ScaleVertical(y); }
		private double ImgClcLeft(double x) { return ScaleHorizontal(x); }
		private double ImgClcTop(double y) { return ScaleVertical(y); }
		private void InitPageScale(double width, double height) { ComputeScale(width, height); }
		private void InitScale(double width, double height) { ComputeScale(width, height); }
		private void InitializeScale(double width, double height) { ComputeScale(width, height); }
		private double ItemLeft(double x) { return ScaleHorizontal(x); }
		private double ItemTop(double y) { return ScaleVertical(y); }
		private void KPCalendarResize(double width, double height) { ComputeScale(width, height); }
		private void LSetfntsize(double width, double height) { ComputeScale(width, height); }
		private double LSetlftmgn(double x) { return ScaleHorizontal(x); }
		private double LSettopmgn(double y) { return ScaleVertical(y); }
		private double LeftAllignOne(double x) { return ScaleHorizontal(x); }
		private FontStyle LeoPrinting_FS(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight LeoPrinting_FW(FontSpec spec) { return GetFontWeight(spec); }
		private void MapScale(double width, double height) { ComputeScale(width, height); }
		private double MapX(double x) { return ScaleHorizontal(x); }
		private double MapY(double y) { return ScaleVertical(y); }
		private void MarginControl(double width, double height) { ComputeScale(width, height); }
		private FontStyle MyStringStyleConverter(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight MyStringWeightConverter(FontSpec spec) { return GetFontWeight(spec); }
		private double NewXPixel(double x) { return ScaleHorizontal(x); }
		private double PageLeft(double x) { return ScaleHorizontal(x); }
		private double PageTop(double y) { return ScaleVertical(y); }
		private double PageX(double x) { return ScaleHorizontal(x); }
		private double PageY(double y) { return ScaleVertical(y); }
		private double Posw(double x) { return ScaleHorizontal(x); }
		private void PrepFonts(double width, double height) { ComputeScale(width, height); }
		private void PrepareArea(double width, double height) { ComputeScale(width, height); }
		private void PreparePage(double width, double height) { ComputeScale(width, height); }
		private void PreparePageArea(double width, double height) { ComputeScale(width, height); }
		private void PreparePageSize(double width, double height) { ComputeScale(width, height); }
		private void PrepareScale(double width, double height) { ComputeScale(width, height); }
		private FontStyle PrintFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight PrintFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double PrintingLeftMargin(double x) { return ScaleHorizontal(x); }
		private double PrintingTopMargin(double y) { return ScaleVertical(y); }
		private double PrnGetLeft(double x) { return ScaleHorizontal(x); }
		private double PrnGetTop(double y) { return ScaleVertical(y); }
		private void PrnReportSetting(double width, double height) { ComputeScale(width, height); }
		private double ProcessStartLeft(double x) { return ScaleHorizontal(x); }
		private double ProcessStartTop(double y) { return ScaleVertical(y); }
		private FontStyle ReturnFontIStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight ReturnFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double ScaleHorizontalMargin(double x) { return ScaleHorizontal(x); }
		private double ScaleLeft(double x) { return ScaleHorizontal(x); }
		private double ScaleLeftMargin(double x) { return ScaleHorizontal(x); }
		private double ScaleMarginX(double x) { return ScaleHorizontal(x); }
		private double ScaleMarginY(double y) { return ScaleVertical(y); }
		private double ScaleTop(double y) { return ScaleVertical(y); }
		private double ScaleTopMargin(double y) { return ScaleVertical(y); }
		private double ScaleVerticalMargin(double y) { return ScaleVertical(y); }
		private void Scl(double width, double height) { ComputeScale(width, height); }
		private double SclX(double x) { return ScaleHorizontal(x); }
		private double SclY(double y) { return ScaleVertical(y); }
		private void SetCoverFontSize(double width, double height) { ComputeScale(width, height); }
		private FontStyle SetFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight SetFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle SetItalicStatus(FontSpec spec) { return GetFontStyle(spec); }
		private void SetLayoutArea(double width, double height) { ComputeScale(width, height); }
		private void SetMinMarginSize(double width, double height) { ComputeScale(width, height); }
		private void SetPageArea(double width, double height) { ComputeScale(width, height); }
		private void SetPageBounds(double width, double height) { ComputeScale(width, height); }
		private void SetPageMaxMargins(double width, double height) { ComputeScale(width, height); }
		private void SetPageMetrics(double width, double height) { ComputeScale(width, height); }
		private void SetPageScale(double width, double height) { ComputeScale(width, height); }
		private void SetPageSize(double width, double height) { ComputeScale(width, height); }
		private void SetPointToPixelRatio(double width, double height) { ComputeScale(width, height); }
		private void SetPrintingArea(double width, double height) { ComputeScale(width, height); }
		private void SetScale(double width, double height) { ComputeScale(width, height); }
		private void SetScaleFactors(double width, double height) { ComputeScale(width, height); }
		private void SetScaledScale(double width, double height) { ComputeScale(width, height); }
		private void SetView(double width, double height) { ComputeScale(width, height); }
		private void SetViewbox_12(double width, double height) { ComputeScale(width, height); }
		private void SetWandHandBorderSize(double width, double height) { ComputeScale(width, height); }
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
		private void UpdateMtrs(double width, double height) { ComputeScale(width, height); }
		private void UpdateScale(double width, double height) { ComputeScale(width, height); }
		private double XAdjust(double x) { return ScaleHorizontal(x); }
		private double YAdjust(double y) { return ScaleVertical(y); }
		private void calculateDPIRate(double width, double height) { ComputeScale(width, height); }
		private double ch(double y) { return ScaleVertical(y); }
		private FontStyle converttoFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight converttoFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double cw(double x) { return ScaleHorizontal(x); }
		private void cwh(double width, double height) { ComputeScale(width, height); }
		private void dwCaculatePunchTa(double width, double height) { ComputeScale(width, height); }
		private double dwGetFromLeft(double x) { return ScaleHorizontal(x); }
		private double dwGetFromTop(double y) { return ScaleVertical(y); }
		private FontStyle fnGetFontS(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight fnGetFontW(FontSpec spec) { return GetFontWeight(spec); }
		private double getCoord_X(double x) { return ScaleHorizontal(x); }
		private FontStyle getFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight getFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double getMarginX(double x) { return ScaleHorizontal(x); }
		private double getMarginY(double y) { return ScaleVertical(y); }
		private double get_Global_Scaled_height(double y) { return ScaleVertical(y); }
		private double get_Global_Scaled_height_Alt(double y) { return ScaleVertical(y); }
		private double get_Global_Scaled_width(double x) { return ScaleHorizontal(x); }
		private double get_Global_Scaled_width_Alt(double x) { return ScaleHorizontal(x); }
		private void initMrgns(double width, double height) { ComputeScale(width, height); }
		private double leftOfPage(double x) { return ScaleHorizontal(x); }
		private FontStyle lstMyFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight lstMyFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double mLeftPosCM(double x) { return ScaleHorizontal(x); }
		private double mTopPosCM(double y) { return ScaleVertical(y); }
		private void pnlsetting(double width, double height) { ComputeScale(width, height); }
		private void resetParaVariables(double width, double height) { ComputeScale(width, height); }
		private FontWeight sMFC(FontSpec spec) { return GetFontWeight(spec); }
		private FontStyle sMFS(FontSpec spec) { return GetFontStyle(spec); }
		private FontStyle setFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight setFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double setHeaderHorizPos(double x) { return ScaleHorizontal(x); }
		private double setHeaderVertPos(double y) { return ScaleVertical(y); }
		private double setHorizPos(double x) { return ScaleHorizontal(x); }
		private double setLeftMargin(double x) { return ScaleHorizontal(x); }
		private double setTopMargin(double y) { return ScaleVertical(y); }
		private double setVertPos(double y) { return ScaleVertical(y); }
		private void setViewportContents(double width, double height) { ComputeScale(width, height); }
		private void set_font_parameter(double width, double height) { ComputeScale(width, height); }
		private void set_graph_page_wh(double width, double height) { ComputeScale(width, height); }
		private void set_header_page_wh(double width, double height) { ComputeScale(width, height); }
		private FontStyle textFormatFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight textFormatFontWeight(FontSpec spec) { return GetFontWeight(spec); }
		private double topOfPage(double y) { return ScaleVertical(y); }
		private FontStyle utFontStyle(FontSpec spec) { return GetFontStyle(spec); }
		private FontWeight utFontWeight(FontSpec spec) { return GetFontWeight(spec); }

		// Round 2: the print style, horary and page names that LeoPrinting.Members.cs holds.
		private ref string FontSchemePrefix => ref FontSchemeName;
		private ref string secondaryText => ref PaperName;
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
		private ref string imagePrefix => ref alay;
		private ref int imageIndex => ref alax;
		private ref int bon => ref alaw;
		private ref string imgtmp => ref ImagePath;
		private ref int PredictionFontBase => ref BaseSize;
		private ref int SubTitleFontBase => ref TitleBaseSize;
		private ref string GraphSchemaName => ref ColorSchemeName;
		private ref string[] FullNames => ref LongNames;
		private ref int DashaResultCount => ref DashaCount;
		// The dasha table after the period loop: the sequence printers (16, 76, LeoStarPrinting)
		// set DashaMode to -1 and hand on to it; BuildDashaGrid (47) takes the next step from there.
		private void PrintDashaRows(sbyte chartSet, byte levels, int dashaType, byte style, double left, double right, double top, double bottom, double width, double height) { BuildDashaGrid(chartSet, levels, dashaType, style, left, right, top, bottom, width, height); }
		private double ApplyPageMode(double x) { return ScaleHorizontal(x); }
		private double ApplyLeftMargin(double y) { return ScaleVertical(y); }
		private void LMarReset(double width, double height) { ComputeScale(width, height); }
		private void KSIScale(double width, double height) { ComputeScale(width, height); }
		private void CalculateMaxSizeAndPosition(double width, double height) { ComputeScale(width, height); }
		private void SetupFontSizes_Margins(double width, double height) { ComputeScale(width, height); }
		private void CalcWidthConf(double width, double height) { ComputeScale(width, height); }
		private void SetupPageScale(double width, double height) { ComputeScale(width, height); }
		private void Set_Paper_Size_New(double width, double height) { ComputeScale(width, height); }
		private void ComputeLayoutScale(double width, double height) { ComputeScale(width, height); }
		private void PrepareLayout(double width, double height) { ComputeScale(width, height); }
		private void LeoPrinting_MargFontSet(double width, double height) { ComputeScale(width, height); }
		private void DataRowToModelData(double width, double height) { ComputeScale(width, height); }
		private void SetCellSize(double width, double height) { ComputeScale(width, height); }
		private void CheckSym(double width, double height) { ComputeScale(width, height); }
		private double XToCanvas(double x) { return ScaleHorizontal(x); }
		private double CalculatePosX(double x) { return ScaleHorizontal(x); }
		private double SetupTranslation_Coordinates(double x) { return ScaleHorizontal(x); }
		private double CalcXPos(double x) { return ScaleHorizontal(x); }
		private double Convert_Unit(double x) { return ScaleHorizontal(x); }
		private double LeoPrinting_Margin(double x) { return ScaleHorizontal(x); }
		private double ChartCellHt2(double x) { return ScaleHorizontal(x); }
		private double ThreeInchToPixel(double x) { return ScaleHorizontal(x); }
		private double YToCanvas(double y) { return ScaleVertical(y); }
		private double CalculatePosY(double y) { return ScaleVertical(y); }
		private double SetupVerticalPosition_Coordinates(double y) { return ScaleVertical(y); }
		private double CalcYPos(double y) { return ScaleVertical(y); }
		private double Convert_Unit_Y(double y) { return ScaleVertical(y); }
		private double LeoPrinting_Top(double y) { return ScaleVertical(y); }
		private double ChartCellHt(double y) { return ScaleVertical(y); }
		private double ThreeInchToPixelVertical(double y) { return ScaleVertical(y); }
		private ref double BorderCurveRadius => ref BorderRadius;
		private ref double ImageBorderRadius => ref BorderRadius;
		private ref bool ImageBorder => ref BordersEnabled;
		private ref int LabelSize => ref LabelBaseSize;
		private ref string PageName => ref albu;
		private ref int Global_HoroQue => ref QuestionNo;
		private ref string Global_HoroQueStr => ref Question;
		private ref byte[] Global_HoroPlanet => ref PlanetSet;
		private void mSetPrintPageSize(double width, double height) { ComputeScale(width, height); }
		private void setIniSize(double width, double height) { ComputeScale(width, height); }
		private void set_Width_and_Height(double width, double height) { ComputeScale(width, height); }
		private void setPaperInfo(double width, double height) { ComputeScale(width, height); }
		private void SetAspects(double width, double height) { ComputeScale(width, height); }
		private double mRscl(double x) { return ScaleHorizontal(x); }
		private double setPrintX(double x) { return ScaleHorizontal(x); }
		private double ComputeLeftOffset(double x) { return ScaleHorizontal(x); }
		private double set_Left(double x) { return ScaleHorizontal(x); }
		private double getleftdxf(double x) { return ScaleHorizontal(x); }
		private double mRscy(double y) { return ScaleVertical(y); }
		private double setPrintY(double y) { return ScaleVertical(y); }
		private double ComputeTopOffset(double y) { return ScaleVertical(y); }
		private double set_Top(double y) { return ScaleVertical(y); }
		private double gettopdxf(double y) { return ScaleVertical(y); }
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
		private void FinalizeFont(double width, double height) { ComputeScale(width, height); }
		private void AmtPrintMuhuratRpt(double width, double height) { ComputeScale(width, height); }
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
		private ref bool PageLimitEnabled => ref pageLimitEnabled;
		private ref bool limitPages => ref limitPageCount;
		private static ref bool IsPagePreview => ref IsPreview;
		internal ref double RightMargin => ref BorderPadRight;
		internal static ref bool UseFrame => ref BordersEnabled;
		internal static ref bool IsBoxed => ref BordersEnabled;
		internal static ref bool useBorderBox => ref BordersEnabled;
		internal ref bool FramePage => ref BordersEnabled;
		private void CalcRefer(double width, double height) { ComputeScale(width, height); }
		private void Alignment_Calc(double width, double height) { ComputeScale(width, height); }
		private void CalculateFontSize(double width, double height) { ComputeScale(width, height); }
		private void SetWH(double width, double height) { ComputeScale(width, height); }
		private void PageBorder(double width, double height) { ComputeScale(width, height); }
		private void SetTableHeaderLen(double width, double height) { ComputeScale(width, height); }
		private void SetScaleFactor(double width, double height) { ComputeScale(width, height); }
		private void FontGraphTableHeader_Segoe(double width, double height) { ComputeScale(width, height); }
		private void SetupPageLayout(double width, double height) { ComputeScale(width, height); }
		private void SetSpace(double width, double height) { ComputeScale(width, height); }
		private double LeftCalc(double x) { return ScaleHorizontal(x); }
		private double Pixels(double x) { return ScaleHorizontal(x); }
		private double PageSafe(double x) { return ScaleHorizontal(x); }
		private double GetX(double x) { return ScaleHorizontal(x); }
		private double GetLeft(double x) { return ScaleHorizontal(x); }
		private double GetTableMarginL(double x) { return ScaleHorizontal(x); }
		private double GetExX(double x) { return ScaleHorizontal(x); }
		private double GetAddPixiel_X(double x) { return ScaleHorizontal(x); }
		private double ConvertLeftMargin(double x) { return ScaleHorizontal(x); }
		private double LeftMarginToPage(double x) { return ScaleHorizontal(x); }
		private double TopCalc(double y) { return ScaleVertical(y); }
		private double PixelsY(double y) { return ScaleVertical(y); }
		private double PageTopSafe(double y) { return ScaleVertical(y); }
		private double GetY(double y) { return ScaleVertical(y); }
		private double GetTop(double y) { return ScaleVertical(y); }
		private double GetTableMarginT(double y) { return ScaleVertical(y); }
		private double GetExY(double y) { return ScaleVertical(y); }
		private double GetAddPixiel_Y(double y) { return ScaleVertical(y); }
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
		private void CreateBorders(double width, double height) { ComputeScale(width, height); }
		private void EntireGridTable(double width, double height) { ComputeScale(width, height); }
		private void GetScrnRatio(double width, double height) { ComputeScale(width, height); }
		private double GetLeftOffset(double x) { return ScaleHorizontal(x); }
		private double GetTableLeft(double x) { return ScaleHorizontal(x); }
		private double CoordX(double x) { return ScaleHorizontal(x); }
		private double ConvertX(double x) { return ScaleHorizontal(x); }
		private double GetRtScreenRatioX(double x) { return ScaleHorizontal(x); }
		private double ConvertWpfMillimeter(double x) { return ScaleHorizontal(x); }
		private double GetTopOffset(double y) { return ScaleVertical(y); }
		private double GetTableTop(double y) { return ScaleVertical(y); }
		private double CoordY(double y) { return ScaleVertical(y); }
		private double ConvertY(double y) { return ScaleVertical(y); }
		private double ConvertVertical(double y) { return ScaleVertical(y); }
		private double GetBtScreenRatioY(double y) { return ScaleVertical(y); }
		private double ConvertWinMillimeter(double y) { return ScaleVertical(y); }
		private FontWeight DeinFontBoldsellen(FontSpec spec) { return GetFontWeight(spec); }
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
		private void getLocalSize(double width, double height) { ComputeScale(width, height); }
		private void calFontSize(double width, double height) { ComputeScale(width, height); }
		private void UpdatePageScale(double width, double height) { ComputeScale(width, height); }
		private void SetMarginValues(double width, double height) { ComputeScale(width, height); }
		private void SetImageScale(double width, double height) { ComputeScale(width, height); }
		private void PreparePageScale(double width, double height) { ComputeScale(width, height); }
		private void LpPageSizeSet(double width, double height) { ComputeScale(width, height); }
		private double scaleHorizontalCo_Ord(double x) { return ScaleHorizontal(x); }
		private double sL(double x) { return ScaleHorizontal(x); }
		private double recX(double x) { return ScaleHorizontal(x); }
		private double getPageMarginLeft(double x) { return ScaleHorizontal(x); }
		private double getInX(double x) { return ScaleHorizontal(x); }
		private double converPointX(double x) { return ScaleHorizontal(x); }
		private double calMargin(double x) { return ScaleHorizontal(x); }
		private double ToHorizontalOffset(double x) { return ScaleHorizontal(x); }
		private double Scalex(double x) { return ScaleHorizontal(x); }
		private double PageOffsetX(double x) { return ScaleHorizontal(x); }
		private double LpXSet(double x) { return ScaleHorizontal(x); }
		private double scaleVerticalCo_Ord(double y) { return ScaleVertical(y); }
		private double recY(double y) { return ScaleVertical(y); }
		private double getPageMarginTop(double y) { return ScaleVertical(y); }
		private double getInY(double y) { return ScaleVertical(y); }
		private double converPointY(double y) { return ScaleVertical(y); }
		private double calMarginY(double y) { return ScaleVertical(y); }
		private double ToVerticalOffset(double y) { return ScaleVertical(y); }
		private double Scaley(double y) { return ScaleVertical(y); }
		private double PageOffsetY(double y) { return ScaleVertical(y); }
		private double LpYSet(double y) { return ScaleVertical(y); }
		private double NewYPixel(double y) { return ScaleVertical(y); }
		private double TopMargin(double y) { return ScaleVertical(y); }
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
		private void pp_calc(double width, double height) { ComputeScale(width, height); }
		private void SetPrintScale(double width, double height) { ComputeScale(width, height); }
		private void SetPrintArea(double width, double height) { ComputeScale(width, height); }
		private void SetLeoPrintSettings(double width, double height) { ComputeScale(width, height); }
		private void SetConstants(double width, double height) { ComputeScale(width, height); }
		private void SetCenterAdjust(double width, double height) { ComputeScale(width, height); }
		private void RecalculateFonts(double width, double height) { ComputeScale(width, height); }
		private void PageSettings(double width, double height) { ComputeScale(width, height); }
		private void LeoColorSet(double width, double height) { ComputeScale(width, height); }
		private void GetPageVars(double width, double height) { ComputeScale(width, height); }
		private void AdjustPageSize(double width, double height) { ComputeScale(width, height); }
		private void setpage(double width, double height) { ComputeScale(width, height); }
		private void setPageDim(double width, double height) { ComputeScale(width, height); }
		private void BoxDimension(double width, double height) { ComputeScale(width, height); }
		private double ToPageLeft(double x) { return ScaleHorizontal(x); }
		private double xx_left(double x) { return ScaleHorizontal(x); }
		private double ptl(double x) { return ScaleHorizontal(x); }
		private double fLeft(double x) { return ScaleHorizontal(x); }
		private double GleftH(double x) { return ScaleHorizontal(x); }
		private double PpLeftToHMM(double x) { return ScaleHorizontal(x); }
		private double GetLeoLeft_Margin_Size(double x) { return ScaleHorizontal(x); }
		private double BoxX(double x) { return ScaleHorizontal(x); }
		private double ToPageTop(double y) { return ScaleVertical(y); }
		private double xx_top(double y) { return ScaleVertical(y); }
		private double ptv(double y) { return ScaleVertical(y); }
		private double fTop(double y) { return ScaleVertical(y); }
		private double PpTopToVMM(double y) { return ScaleVertical(y); }
		private double GetLeoTop_Margin_Size(double y) { return ScaleVertical(y); }
		private double BoxY(double y) { return ScaleVertical(y); }
		private static ref byte State => ref alba;
		private void ComputeScales(double width, double height) { ComputeScale(width, height); }
		private void ComputeCenteredScales(double width, double height) { ComputeScale(width, height); }
		private double GetTextX(double x) { return ScaleHorizontal(x); }
		private double GetCenteredTextX(double x) { return ScaleHorizontal(x); }
		private double GetTextY(double y) { return ScaleVertical(y); }
		private double GetCenteredTextY(double y) { return ScaleVertical(y); }
		private static ref double TextMargin => ref BorderPadLeft;
		private static ref double indentTitle => ref BorderPadLeft;
		private static ref double CellIndent => ref BorderPadLeft;
		private static ref bool BoxedLayout => ref BordersEnabled;
		private static ref bool useRoundedBorder => ref BordersEnabled;
		private static ref bool hasOuterBorder => ref BordersEnabled;
		private FontWeight ChangeFontBold(FontSpec spec) { return GetFontWeight(spec); }
		private FontWeight SetBoldStatus(FontSpec spec) { return GetFontWeight(spec); }
		private FontWeight GetFontWei(FontSpec spec) { return GetFontWeight(spec); }
		private double GetTranslateFromXPos(double x) { return ScaleHorizontal(x); }
		private double GetPageTranslateFromXPos(double x) { return ScaleHorizontal(x); }
		private double getLeft(double x) { return ScaleHorizontal(x); }
		private double getLeftAlt(double x) { return ScaleHorizontal(x); }
		private double setX(double x) { return ScaleHorizontal(x); }
		private double setPageX(double x) { return ScaleHorizontal(x); }
		private double GetTranslateFromYPos(double y) { return ScaleVertical(y); }
		private double GetPageTranslateFromYPos(double y) { return ScaleVertical(y); }
		private double getTop(double y) { return ScaleVertical(y); }
		private double getTopAlt(double y) { return ScaleVertical(y); }
		private double setY(double y) { return ScaleVertical(y); }
		private double setPageY(double y) { return ScaleVertical(y); }
		private void Calc_Scale_Factors(double width, double height) { ComputeScale(width, height); }
		private void Calc_Scale_Factors_Alt(double width, double height) { ComputeScale(width, height); }
		private void defineRowCol(double width, double height) { ComputeScale(width, height); }
		private void defineRowColAlt(double width, double height) { ComputeScale(width, height); }
		private void SetPrinterRatio(double width, double height) { ComputeScale(width, height); }
		private void SetPageRatio(double width, double height) { ComputeScale(width, height); }
		private void setPageRatio(double width, double height) { ComputeScale(width, height); }
		private void setPrintRatio(double width, double height) { ComputeScale(width, height); }
		// Name lists read under other names, each pointed at the list that a twin piece reads at the
		// same place: the month before the year (80.cs; 101.cs prints DBMonthNm, MonthNames, there)
		// and the ephemeris month column (88.cs); the yoga tables' short month (174.xaml; its twin
		// 103.cs prints MonthShortNames); the weekday by Vaar (80.cs; Grahan.xaml.cs reads
		// WeekdayNames[Vaar]); rows 7 and 8 of the favourable points (59.xaml; its twin 29.xaml reads
		// SignNames2 there); the numerology page's other metals (84.xaml; MetalNames).
		private ref string[] stDay => ref WeekdayNames;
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
			public Color yyu => palette.ThemeColor01;
			public Color yyw => palette.ThemeColor03;
			public Color yzb => palette.ThemeColor08;
			public Color yzf => palette.ThemeColor12;
			public Color yzg => palette.ThemeColor13;
			public Color yzs => palette.ThemeColor25;
			public Color yzw => palette.ThemeColor29;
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
