namespace Horoscope
{
	/// <summary>
	/// lpd's aliases for the LeoPrinting pieces LeoPrinting.100 .. .199 (taken over from the print
	/// developer): names that only those pieces read, each pointing at the member that holds the
	/// value, as in LeoPrinting.Aliases.cs. The font bases stand where the pieces' shared report
	/// template reads TitleBaseSize (TitleFontSize2) or TitleFontBase (TitleFontSize); the scale
	/// steps where it calls ComputeScale(width, height), then ScaleHorizontal(left) and
	/// ScaleVertical(top), right after BaseOffset = 0.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private ref int AttributeSize => ref TitleBaseSize;
		private ref int BkVarSz => ref TitleFontBase;
		private ref int cwDay => ref TitleBaseSize;
		private ref int cwInx => ref TitleFontBase;
		private ref int FontSizeOffset => ref TitleFontBase;
		private ref int HeadingBaseSize => ref TitleFontBase;
		private ref int hy => ref TitleFontBase;
		private ref int IniFontSz => ref TitleFontBase;
		private ref int nrm_head_fontsize => ref TitleFontBase;
		private ref int SubHeadingSize => ref TitleBaseSize;
		private ref int TitleSize => ref TitleFontBase;
		private double adj_PGTop(double y) { return ScaleVertical(y); }
		private void AllocateChartFixSize(double width, double height) { ComputeScale(width, height); }
		private double calcMillimeterTopixels(double x) { return ScaleHorizontal(x); }
		private double calcMillimeterTopixelsY(double y) { return ScaleVertical(y); }
		private void calcPgFontSize(double width, double height) { ComputeScale(width, height); }
		private double ConvTopUnit(double y) { return ScaleVertical(y); }
		private double ConvUnit(double x) { return ScaleHorizontal(x); }
		private double Edge2XCord(double x) { return ScaleHorizontal(x); }
		private double Edge2YCord(double y) { return ScaleVertical(y); }
		private void generatePageLayout(double width, double height) { ComputeScale(width, height); }
		private double GetAdjLeft(double x) { return ScaleHorizontal(x); }
		private double getCoord_Y(double y) { return ScaleVertical(y); }
		private double GetNewHeight(double y) { return ScaleVertical(y); }
		private double GetNewWidth(double x) { return ScaleHorizontal(x); }
		private double GetUpperLeft_XPos(double x) { return ScaleHorizontal(x); }
		private double GetUpperLeft_YPos(double y) { return ScaleVertical(y); }
		private double GrMgLy(double x) { return ScaleHorizontal(x); }
		private void MP1(double width, double height) { ComputeScale(width, height); }
		private void OptSize(double width, double height) { ComputeScale(width, height); }
		private double Posh(double y) { return ScaleVertical(y); }
		private double rzLeft(double x) { return ScaleHorizontal(x); }
		private double rzTop(double y) { return ScaleVertical(y); }
		private double SetBottom(double y) { return ScaleVertical(y); }
		private void SetContentSize(double width, double height) { ComputeScale(width, height); }
		private double SetLeft(double x) { return ScaleHorizontal(x); }
		private void SetRowHWidth(double width, double height) { ComputeScale(width, height); }
		private void SetSizes(double width, double height) { ComputeScale(width, height); }
		private void SetupLines(double width, double height) { ComputeScale(width, height); }
		private void SetupPageSize(double width, double height) { ComputeScale(width, height); }
		private double sT(double y) { return ScaleVertical(y); }
		private double tmLeftIncr(double x) { return ScaleHorizontal(x); }
		private void tmLeftRightDisplace(double width, double height) { ComputeScale(width, height); }
		private double tmTopIncr(double y) { return ScaleVertical(y); }
		private double UpMcLy(double y) { return ScaleVertical(y); }
	}
}
