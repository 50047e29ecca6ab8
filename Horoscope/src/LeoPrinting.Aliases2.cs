using System.Resources;

namespace Horoscope
{
	/// <summary>
	/// Aliases that only some of LeoPrinting's page builders read, each pointing at the member that holds the
	/// value, as in LeoPrinting.Aliases.cs. The font bases stand where the pieces' shared report
	/// template reads TitleBaseSize (TitleFontSize2) or TitleFontBase (TitleFontSize); the scale
	/// steps where it calls ComputeScale(width, height), then ScaleHorizontal(left) and
	/// ScaleVertical(top), right after BaseOffset = 0.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private ref int HeadingBaseSize => ref TitleFontBase;
		private ref int SubHeadingSize => ref TitleBaseSize;
		private ref int TitleSize => ref TitleFontBase;
		private ref string[] ShortMonthNames => ref MonthNamesShort;
		private ref string[] MonthShortNames => ref MonthNamesShort;
		private ref string[] MonthColumnPrefixes => ref MonthColumnKeys;
		private ref string[] MonthColumnNames => ref MonthColumnKeys;
		private ref string[] MonthKeys => ref MonthColumnKeys;
		private static ref bool framedLayout => ref BordersEnabled;
		private static ref bool OuterFrame => ref BordersEnabled;
		private ref int smallFontBase => ref BaseSize;
		private int startYear, endYear;
		private string firstOptionFlag, secondOptionFlag;
		private ref string ValueSeparator => ref Colon;
		private static ref double BannerLeftMargin => ref BorderPadLeft;
		private static ref double BannerRightMargin => ref BorderPadRight;
		private static ref double paddingValueLeft => ref BorderPadLeft;
		private static ref double paddingValueRight => ref BorderPadRight;
		private static ref double leftInset => ref BorderPadLeft;
		private static ref double rightInset => ref BorderPadRight;
		private static ref double HeaderRightMargin => ref BorderPadRight;
		private ref string LabelSuffix => ref separatorText;
		private ref string TitleSeparator => ref separatorText;
		private bool CountingPages, IS_MODE_MULTIPRINT, isRangePrint, fegmenu_dates, PreviewMode;
		private string _sLatLabel = "";
		private ref int HeaderSizeBase => ref TitleBaseSize;
		private ref int HeadFontSize => ref TitleFontBase;
		private bool IsTable, IsPreviewRange;
		private string currentChartName;
		private int chartStyle;
		private ref string PlaceSuffix => ref separatorText;
	}
}
