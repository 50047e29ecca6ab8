/*
 * Draws the frame of a chart inside a WPF user control and routes each render to the painter for
 * the active package and chart type. DrawChart4 turns g_Horoscope_TypeFile into a one-letter
 * LanguageCode and a chart-type name. It reads the border name from the StyleMaster table, strips
 * stray children from the outer canvas, and either loads a border image into mycanvasframe or
 * hands the name to SetCaption. RenderChart sends special package and chart-type pairs to their
 * own painters. Any other pair goes to PaintChartFrame, which reads the LanguageCode and
 * BorderName left by DrawChart4's last run, sizes the inner canvas from the border design table
 * and calls DrawChart3.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoChart : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        public byte[] alignplaneto;
        public byte[] placeno;

        private String[] ChartHouseHouses;
        String imgloc;
        public int HoroscopeType;
        public int planetcntLR;
        public int planetcntRR;
        public int planetcntRRLR;
        public int planetcntshadbla;
        private byte Chartstype;

        #region Variables
        private string[] houseTexts = new string[13];
        string[] sNakshtras;
        string[] sNakLords;
        string[] BaseLabels;
        string[] sSigns;
        string[] sDasa;

        private byte[] frameLines1 = new byte[] { 5, 80, 80, 20, 80, 20, 155, 80, 155, 80, 80, 140, 80, 140, 5, 80, 5, 20, 155, 140, 5, 140, 155, 20 };
        private byte[] frameLines2 = new byte[] { 42, 20, 42, 140, 80, 20, 80, 50, 80, 110, 80, 140, 118, 20, 118, 140, 5, 50, 155, 50, 5, 80, 42, 80, 118, 80, 155, 80, 5, 110, 155, 110 };
        private byte[] frameLines3 = new byte[] { 60, 20, 60, 140, 100, 20, 100, 140, 5, 60, 155, 60, 5, 100, 155, 100, 5, 20, 60, 60, 155, 20, 100, 60, 100, 100, 155, 140, 60, 100, 5, 140 };
        private byte[] frameLines4 = new byte[] { 60, 20, 60, 140, 100, 20, 100, 140, 5, 60, 155, 60, 5, 100, 155, 100, 5, 20, 60, 60, 155, 20, 100, 60, 100, 100, 155, 140, 60, 100, 5, 140 };
        private byte[] frameLines5 = new byte[] { 5, 20, 155, 140, 155, 20, 5, 140, 55, 20, 105, 140, 105, 20, 55, 140, 5, 60, 155, 100, 5, 100, 155, 60 };
        private double[] houseDegrees = new double[13];

        int HouseIndex;
        int mpy;
        int AltCounter;
        int AspectCode;
        int npx;
        static float fSNvedDTx;
        static float SignWidthY;
        static float fSNvedDBx;
        static float fSNvedDBy;
        int karyakari;
        int CenterY;
        int Cursor;
        static float gfNnarr1x1;
        static double ScaleY;
        static float OffsetX;
        static float gfNnarr2y1;
        int mpnx;
        int TopPadding;
        int mpny;
        private int[,] housePositions;
        private int[,] signPositions;
        public byte bgcolor;
        private byte[] HouseSequence = new byte[13];
        public byte ChartStyleCode;

        private byte[,] SignGlyphPoints = new byte[,] { { 118, 55, 80, 55, 150, 55 }, { 55, 30, 25, 2, 75, 2 }, { 24, 55, 2, 30, 2, 70 }, { 55, 118, 28, 118, 80, 118 }, { 24, 180, 2, 160, 2, 205 }, { 50, 210, 25, 230, 75, 230 }, { 118, 180, 80, 180, 145, 180 }, { 183, 210, 145, 230, 200, 230 }, { 210, 180, 225, 200, 225, 160 }, { 183, 118, 150, 118, 205, 118 }, { 210, 55, 225, 35, 225, 70 }, { 183, 30, 145, 2, 200, 2 } };
        private byte[,] signLabelPoints = new byte[,] { { 118, 55, 80, 55, 150, 55, 118, 33, 118, 82 }, { 55, 30, 25, 5, 75, 5, 50, 5, 61, 19 }, { 30, 55, 5, 25, 5, 65, 5, 45, 5, 85 }, { 55, 118, 23, 118, 80, 118, 52, 150, 52, 85 }, { 30, 180, 5, 190, 5, 150, 5, 170, 5, 210 }, { 55, 200, 25, 230, 75, 230, 50, 230, 61, 215 }, { 118, 180, 80, 180, 150, 180, 118, 207, 118, 150 }, { 185, 200, 145, 230, 210, 230, 175, 230, 170, 215 }, { 205, 180, 225, 190, 225, 150, 225, 170, 225, 210 }, { 185, 118, 150, 118, 205, 118, 180, 150, 180, 85 }, { 205, 55, 225, 28, 225, 65, 225, 45, 225, 85 }, { 185, 30, 145, 5, 200, 5, 170, 5, 165, 19 } };
        private byte[,] PlanetGlyphPoints = new byte[,] { { 118, 52, 80, 52, 150, 52, 130, 31, 130, 81, 100, 31, 100, 81 }, { 55, 33, 20, 2, 70, 2, 45, 2, 63, 19, 95, 2, 40, 19 }, { 33, 52, 2, 25, 2, 65, 2, 45, 2, 85, 20, 35, 20, 60 }, { 55, 118, 23, 118, 80, 118, 65, 145, 65, 90, 40, 145, 40, 90 }, { 30, 180, 2, 190, 2, 150, 2, 170, 2, 210, 20, 165, 20, 200 }, { 55, 200, 20, 235, 70, 235, 45, 235, 63, 215, 40, 215, 95, 235 }, { 118, 180, 80, 180, 150, 180, 130, 200, 130, 160, 100, 200, 100, 160 }, { 185, 200, 140, 235, 190, 235, 165, 235, 215, 235, 170, 215, 200, 215 }, { 202, 180, 230, 190, 230, 150, 230, 170, 230, 210, 212, 170, 212, 198 }, { 185, 118, 150, 118, 210, 118, 190, 145, 190, 90, 165, 145, 165, 90 }, { 202, 50, 230, 25, 230, 65, 230, 45, 230, 85, 214, 35, 212, 65 }, { 185, 35, 140, 2, 190, 2, 165, 2, 215, 2, 170, 19, 200, 19 } };
        private byte[,] AspectGlyphPoints = new byte[,] { { 118, 55, 80, 55, 150, 55, 130, 25, 130, 85, 100, 25, 100, 85, 90, 44, 140, 44 }, { 55, 33, 18, 2, 58, 2, 38, 2, 78, 2, 71, 17, 30, 17, 49, 17, 98, 2 }, { 35, 55, 2, 20, 2, 60, 2, 40, 2, 80, 20, 30, 20, 70, 2, 100, 18, 52 }, { 55, 118, 23, 118, 80, 118, 65, 140, 65, 90, 40, 140, 40, 90, 55, 70, 55, 160 }, { 35, 180, 2, 175, 2, 135, 2, 155, 2, 195, 18, 165, 18, 203, 18, 185, 2, 215 }, { 55, 200, 18, 235, 58, 235, 38, 235, 78, 235, 71, 219, 32, 219, 51, 219, 98, 235 }, { 118, 180, 80, 180, 150, 180, 130, 198, 130, 163, 100, 198, 100, 163, 112, 148, 115, 215 }, { 185, 200, 135, 235, 175, 235, 155, 235, 215, 235, 160, 218, 200, 218, 180, 218, 195, 235 }, { 198, 182, 230, 175, 230, 135, 230, 155, 230, 195, 212, 167, 212, 201, 217, 183, 230, 215 }, { 178, 118, 150, 118, 210, 118, 190, 140, 190, 93, 165, 140, 165, 93, 180, 70, 178, 160 }, { 200, 52, 230, 20, 230, 60, 230, 40, 230, 80, 214, 35, 212, 64, 230, 100, 217, 50 }, { 185, 35, 135, 2, 175, 2, 155, 2, 215, 2, 160, 17, 200, 17, 180, 17, 195, 2 } };
        private byte[,] SignBorderPoints = new byte[,] { { 68, 2, 68, 42, 100, 2, 100, 42, 85, 22 }, { 130, 2, 130, 42, 160, 2, 160, 42, 145, 22 }, { 195, 2, 195, 42, 220, 2, 225, 42, 210, 22 }, { 195, 65, 195, 110, 225, 65, 225, 110, 210, 90 }, { 195, 130, 195, 170, 225, 130, 225, 170, 210, 150 }, { 195, 190, 195, 230, 225, 190, 210, 210, 222, 230 }, { 130, 190, 130, 230, 160, 190, 160, 230, 145, 210 }, { 68, 190, 68, 230, 100, 190, 100, 230, 85, 210 }, { 3, 190, 35, 230, 35, 190, 23, 210, 5, 230 }, { 3, 130, 3, 170, 35, 130, 35, 170, 23, 150 }, { 3, 65, 3, 110, 35, 65, 35, 110, 23, 90 }, { 3, 42, 35, 2, 35, 42, 23, 22, 5, 5 } };
        private byte[,] HouseBorderPoints = new byte[,] { { 66, 2, 66, 42, 105, 2, 105, 42, 105, 22, 66, 22, 86, 22, 86, 2, 86, 42 }, { 128, 2, 128, 42, 165, 2, 165, 42, 165, 22, 128, 22, 146, 22, 146, 2, 146, 42 }, { 191, 2, 191, 42, 228, 42, 210, 22, 228, 2, 191, 22, 228, 22, 210, 2, 210, 42 }, { 191, 65, 191, 110, 228, 65, 228, 110, 228, 88, 191, 88, 208, 88, 208, 65, 208, 110 }, { 191, 130, 191, 170, 228, 130, 228, 170, 228, 148, 191, 148, 208, 148, 208, 130, 208, 170 }, { 191, 190, 191, 230, 228, 190, 228, 228, 228, 208, 191, 208, 208, 208, 208, 190, 208, 230 }, { 128, 190, 128, 230, 165, 190, 165, 230, 165, 208, 128, 208, 146, 208, 146, 190, 146, 230 }, { 66, 190, 66, 230, 105, 190, 105, 230, 105, 208, 66, 208, 86, 208, 86, 190, 86, 230 }, { 2, 190, 41, 230, 41, 190, 2, 228, 41, 208, 2, 208, 21, 208, 21, 190, 21, 230 }, { 2, 130, 2, 170, 41, 130, 41, 170, 41, 148, 2, 148, 21, 148, 21, 130, 21, 170 }, { 2, 65, 2, 110, 41, 65, 41, 110, 41, 88, 2, 88, 21, 88, 21, 65, 21, 110 }, { 2, 42, 3, 4, 41, 2, 41, 42, 41, 22, 2, 22, 21, 22, 21, 2, 21, 42 } };
        private byte[,] PlanetBorderPoints = new byte[,] { { 90, 35, 140, 35, 90, 2, 90, 62, 140, 2, 140, 62 }, { 60, 25, 60, 2, 21, 2, 60, 46, 40, 22, 42, 2 }, { 5, 43, 5, 65, 5, 21, 40, 65, 22, 43, 23, 65 }, { 5, 115, 5, 85, 5, 145, 60, 85, 60, 115, 60, 145 }, { 5, 190, 5, 170, 5, 215, 25, 170, 25, 190, 50, 170 }, { 42, 210, 20, 233, 60, 233, 60, 190, 60, 210, 42, 233 }, { 90, 200, 140, 200, 90, 233, 90, 170, 140, 170, 140, 233 }, { 170, 210, 170, 233, 170, 188, 190, 210, 215, 233, 190, 233 }, { 202, 170, 202, 190, 225, 170, 225, 212, 225, 190, 183, 170 }, { 170, 115, 225, 115, 170, 145, 170, 85, 225, 85, 225, 145 }, { 208, 43, 185, 65, 225, 65, 225, 24, 225, 43, 205, 65 }, { 170, 2, 170, 25, 210, 2, 170, 46, 190, 25, 190, 2 } };
        private byte[,] SymbolPoints = new byte[,] { { 90, 2, 90, 62, 140, 2, 140, 62, 90, 35, 140, 35, 115, 35, 115, 2, 115, 62 }, { 63, 28, 63, 2, 21, 2, 41, 15, 52, 40, 40, 28, 63, 50, 45, 2, 63, 15 }, { 3, 50, 3, 18, 3, 65, 42, 65, 22, 38, 23, 65, 3, 33, 38, 50, 20, 50 }, { 3, 115, 3, 85, 3, 145, 60, 85, 60, 115, 60, 145, 35, 85, 35, 115, 35, 145 }, { 3, 185, 3, 170, 3, 215, 25, 170, 48, 170, 20, 185, 22, 200, 35, 185, 3, 200 }, { 42, 233, 20, 233, 63, 233, 63, 215, 63, 185, 48, 215, 45, 202, 33, 216, 63, 200 }, { 90, 200, 90, 170, 90, 233, 140, 200, 140, 170, 140, 233, 115, 170, 115, 200, 115, 233 }, { 170, 215, 170, 185, 170, 233, 190, 233, 215, 233, 187, 215, 202, 215, 190, 200, 170, 200 }, { 205, 167, 182, 167, 228, 167, 228, 217, 228, 187, 211, 187, 210, 200, 195, 181, 228, 203 }, { 170, 115, 170, 85, 170, 145, 228, 85, 228, 115, 228, 145, 198, 85, 198, 115, 198, 145 }, { 208, 65, 185, 65, 228, 65, 228, 48, 228, 19, 211, 49, 195, 52, 211, 35, 228, 32 }, { 190, 2, 170, 2, 210, 2, 170, 18, 170, 50, 190, 18, 207, 16, 187, 31, 170, 38 } };
        private byte[,] RingPoints = new byte[,] { { 5, 115, 5, 85, 5, 145, 60, 85, 60, 115, 60, 145 }, { 5, 190, 5, 170, 5, 215, 25, 170, 25, 190, 50, 170 }, { 42, 210, 20, 233, 60, 233, 60, 190, 60, 210, 42, 233 }, { 90, 200, 140, 200, 90, 233, 90, 170, 140, 170, 140, 233 }, { 170, 210, 170, 233, 170, 188, 190, 210, 215, 233, 190, 233 }, { 202, 170, 202, 190, 225, 170, 225, 212, 225, 190, 183, 170 }, { 170, 115, 225, 115, 170, 145, 170, 85, 225, 85, 225, 145 }, { 208, 43, 185, 65, 225, 65, 225, 24, 225, 43, 205, 65 }, { 170, 2, 170, 25, 210, 2, 170, 46, 190, 25, 190, 2 }, { 90, 35, 140, 35, 90, 2, 90, 62, 140, 2, 140, 62 }, { 60, 25, 60, 2, 21, 2, 60, 46, 40, 22, 42, 2 }, { 5, 43, 5, 65, 5, 21, 40, 65, 22, 43, 23, 65 } };
        private byte[,] LabelPoints = new byte[,] { { 3, 115, 3, 85, 3, 145, 60, 85, 60, 115, 60, 145, 35, 85, 35, 115, 35, 145 }, { 3, 185, 3, 170, 3, 215, 25, 170, 48, 170, 20, 185, 22, 200, 35, 185, 3, 200 }, { 42, 233, 20, 233, 63, 233, 63, 215, 63, 185, 48, 215, 45, 202, 33, 216, 63, 200 }, { 90, 200, 90, 170, 90, 233, 140, 200, 140, 170, 140, 233, 115, 170, 115, 200, 115, 233 }, { 170, 215, 170, 185, 170, 233, 190, 233, 215, 233, 187, 215, 202, 215, 190, 200, 170, 200 }, { 205, 167, 182, 167, 228, 167, 228, 217, 228, 187, 211, 187, 210, 200, 195, 181, 228, 203 }, { 170, 115, 170, 85, 170, 145, 228, 85, 228, 115, 228, 145, 198, 85, 198, 115, 198, 145 }, { 208, 65, 185, 65, 228, 65, 228, 48, 228, 19, 211, 49, 195, 52, 211, 35, 228, 32 }, { 190, 2, 170, 2, 210, 2, 170, 18, 170, 50, 190, 18, 207, 16, 187, 31, 170, 38 }, { 90, 2, 90, 62, 140, 2, 140, 62, 90, 35, 140, 35, 115, 35, 115, 2, 115, 62 }, { 63, 28, 63, 2, 21, 2, 41, 15, 52, 40, 40, 28, 63, 50, 45, 2, 63, 15 }, { 3, 50, 3, 18, 3, 65, 42, 65, 22, 38, 23, 65, 3, 33, 38, 50, 20, 50 } };
        private int[,] HousePolygon = new int[,] { { 74, 120, 3, 122, 33, 130, 7, 138, 40, 113, 5, 104 }, { 80, 142, 14, 165, 40, 174, 30, 190, 63, 158, 35, 155 }, { 98, 153, 50, 207, 72, 223, 82, 205, 88, 176, 73, 185 }, { 120, 160, 103, 230, 130, 230, 110, 210, 117, 182, 128, 198 }, { 142, 153, 160, 220, 167, 182, 158, 200, 148, 170, 186, 207 }, { 158, 138, 218, 148, 190, 163, 215, 165, 185, 144, 205, 182 }, { 160, 115, 225, 113, 185, 107, 220, 95, 196, 122, 220, 128 }, { 150, 94, 200, 47, 192, 78, 210, 65, 170, 83, 183, 60 }, { 138, 80, 153, 12, 150, 32, 146, 60, 165, 45, 182, 25 }, { 116, 75, 98, 5, 112, 52, 120, 22, 105, 35, 123, 5 }, { 92, 80, 45, 30, 75, 34, 85, 62, 65, 52, 73, 14 }, { 80, 98, 15, 84, 48, 73, 54, 90, 22, 67, 28, 50 } };
        private int[,] PlanetPolygon = new int[,] { { 74, 120, 3, 120, 33, 135, 48, 112, 5, 102, 28, 108, 55, 125, 7, 140, 26, 122 }, { 80, 142, 13, 165, 48, 165, 30, 190, 31, 155, 60, 147, 44, 178, 20, 178, 65, 160 }, { 98, 153, 50, 207, 80, 208, 77, 180, 90, 165, 63, 192, 85, 194, 78, 228, 62, 220 }, { 120, 160, 103, 230, 130, 230, 110, 215, 112, 200, 135, 215, 117, 187, 118, 173, 130, 198 }, { 142, 153, 160, 220, 158, 200, 146, 168, 190, 202, 175, 190, 152, 184, 163, 172, 177, 213 }, { 158, 138, 218, 148, 188, 170, 176, 140, 198, 160, 198, 145, 213, 170, 205, 185, 175, 156 }, { 160, 115, 228, 110, 225, 128, 223, 92, 178, 106, 188, 120, 205, 125, 206, 113, 200, 98 }, { 150, 94, 200, 43, 185, 84, 210, 58, 185, 58, 168, 88, 172, 72, 198, 73, 220, 72 }, { 138, 80, 182, 28, 153, 10, 150, 26, 140, 63, 173, 40, 160, 55, 145, 43, 172, 16 }, { 116, 75, 126, 5, 95, 5, 123, 20, 112, 60, 100, 20, 121, 32, 105, 35, 118, 47 }, { 92, 80, 71, 14, 42, 35, 75, 33, 60, 48, 90, 65, 72, 63, 85, 48, 58, 22 }, { 80, 98, 28, 48, 10, 84, 15, 67, 58, 95, 62, 80, 35, 88, 45, 75, 40, 60 } };

        private CalculationHelpers Options = new CalculationHelpers();
        /// <summary>
        /// Scheme name set by SetColorScheme. In DrawChart4 a name beginning with "Black" switches
        /// both the image folder and the border image to the BWChart tree.
        /// </summary>
        private string ChartStyleName = "";
        /// <summary>
        /// Set by SetColorScheme to "BWChart\\" for names beginning with "Black" and to
        /// "ColorChart\\" for every other name, including "".
        /// </summary>
        private string SchemeFolder = "";
        private string ChartTitle = "";
        /// <summary>
        /// Starts as "style1". DrawChart4 replaces it with the StyleMaster value, or with "None" or
        /// a "Circle-" name. PaintChartFrame passes it to GlobalState.LoadBorderDesign, so that
        /// table follows whatever DrawChart4 last stored here.
        /// </summary>
        private string BorderName = "style1";
        /// <summary>
        /// One-letter chart-type code (N, S, B, O, W or L) written by DrawChart4 and read back by
        /// PaintChartFrame. While it is still "" the frame is drawn as "North Indian".
        /// </summary>
        private string LanguageCode = "";
        public bool UseAltTheme;
        public bool ShowPlanets;
        public bool ShowAspects;
        public bool ShowLabels;
        private bool IsDirty;
        /// <summary>
        /// Image folder for chart pictures. The constructor sets the colour path and each
        /// DrawChart4 run sets the colour or BWChart path again, based on ChartStyleName.
        /// </summary>
        private string InputPath = "";
        /// <summary>
        /// Border name seen by the previous PaintChartFrame call. GlobalState.BorderDesignTable is
        /// emptied only when BorderName differs from it.
        /// </summary>
        private string LastStyleName = "";
        double[] PlanetLongitudes;
        double[] CuspLongitudes;
        byte[] SignCodes;
        byte[] PlanetCodes;
        byte[] nQHr;
        byte[] CuspRulers;
        byte[] nQSec;
        byte[] gnRmntH;
        byte[] R_ND;
        double[] DhafarPointDegs;
        DallaRa.House_KP tempHouses_KP;
        public string ChartCaption = "";
        ThemePalette color;
        private int DisplayMode = 1;
        bool dtsrow;
        int lastdtscnt;
        /// <summary>
        /// Chart-type selector read by DrawChart4: values 1 to 6 pick a type and any other value
        /// keeps the North Indian default. RenderChart forces it to 1 on the package 12, chart type
        /// 83 path.
        /// </summary>
        private byte g_Horoscope_TypeFile = 1;
        byte housemethod;
        string[] houselordnmarr;
        string[] rashinmarr;
        string[] PlanetNamesLong;
        string[] rasidegreemarr;
        string[] nakshatranmarr;
        string[] padamnocol;
        string[] AspectNamesLong;
        string[] AspectNamesShort;
        string[] NakshatraNames;
        string AscendantName;
        short birthsecs;
        DallaRa.VarshPhal YearlyForecast;
        int VPnextChart;
        public byte ChartVariant;
        public byte typeofchartWeb;
        private int transparency = 12;
        private byte ChartImageColorType;
        ThemePalette altColor;

        System.Resources.ResourceManager rm;

        /// <summary>
        /// Target width of mycanvasframe. PaintChartFrame divides it by the design's BorderW to get
        /// the horizontal scale for the inner canvas.
        /// </summary>
        private double setFirstHouseWidth = 250;
        /// <summary>
        /// Target height of mycanvasframe. It is divided by BorderH to get the vertical scale, so
        /// width and height can scale by different factors.
        /// </summary>
        private double setFirstHouseHeight = 180;
        private double OriginX;
        private double scaleYFactor;
        private double scaleFactorX = 1;
        private double scaleFactorY = 1;
        private double fontScale = 1;
        private double lineScale = 1;
        private double posX1;
        private double posY1;
        private double posX2;
        private double posY2;
        private double y;
        private double x;
        private double X;
        private double Y;
        /// <summary>
        /// Used only for the last argument to DrawChart3: InnerH times (250 / BorderH). This
        /// differs from the 180-based vertical scale applied to the inner canvas itself.
        /// </summary>
        private double BorderScale = 250;
        private System.Windows.Shapes.Rectangle rectShape;
        private System.Windows.Shapes.Line LineShape;
        private System.Windows.Shapes.Ellipse ellipseShape;
        private string firstHouseXYDEPENDS = "";
        System.Windows.Shapes.Path path1 = new System.Windows.Shapes.Path();

        double scaleFactor = 1;
        string ST = "";
        private bool IsRendering;
        // Fields that the pieces use and that no piece declares.
        internal byte[] PlanetSignCodes;
        internal string[] aiof;
        internal int ActiveStyleCode;
        internal byte ChartTypeCode;
        internal string[] DisplayLabels;
        internal string[] NumberLabels;
        internal string[] aios;
        internal int PlanetNo;
        internal int HouseSign;
        internal int LastPlanetNo;
        internal int aipl;
        internal int PopulationBase;
        internal int RunningSign;
        internal int[,] PlanetTextPositions;
        internal int[,] HouseTextPositions;
        internal int aipu;
        internal string ChartImageFolder;
        internal DallaRa.House_KP CuspCalculator;
        internal bool IsRotatedPainted;
        internal int airl;
        internal byte ChartStyleNo;
        internal byte PackageType;
        internal string[] airo;
        internal string[] airp;
        internal string[] UpagrahaNames;
        internal string[] ArudhaNames;
        internal string[] RetroNames;
        internal short VarshYear;
        internal int FontSizeOffset;
        internal int aisc;
        internal int CurrentFontSize;
        internal byte aise;
        internal System.Resources.ResourceManager LanguageResources;
        internal double DesignWidth;
        internal double DesignHeight;
        internal double OriginY;
        internal double aisn;
        internal double aiso;
        internal double aisp;
        internal double aisq;
        internal double DesignChartWidth;
        internal double DesignChartHeight;
        internal double DesignOffsetX;
        internal double DesignOffsetY;
        internal double InnerWidth;
        internal double InnerHeight;
        internal System.Windows.Shapes.Rectangle DrawnRectangle;
        internal System.Windows.Shapes.Ellipse DrawnEllipse;
        internal System.Windows.Shapes.Path DrawnPath;
        internal double aitd;
        internal string Caption;
        internal float BaseHeight;
        internal float CanvasHeight;
        internal float ChartHeight;
        internal int ChartLayout;
        internal float ChartLeft;
        internal byte ChartMode;
        internal float ChartWidth;
        internal int CurrentSign;
        internal int CuspHouse;
        internal double DegreeSize;
        internal string[] DerivedHouseLabels;
        internal int DerivedSign;
        internal bool HasSecondary;
        internal int[,] HouseLabelPositions;
        internal string[] HouseLabels;
        internal int HouseOccupancy;
        internal bool IsChalitChart;
        internal DallaRa.House_KP KpHouse;
        internal int[,] LabelPositions;
        internal System.Resources.ResourceManager LabelResources;
        internal int LabelStyle;
        internal int LagnaHouse;
        internal int LayoutType;
        internal int LoopIndex;
        internal float OffsetY;
        internal int PlanetCount;
        internal int[] PlanetHouses;
        internal int PlanetIndex;
        internal string[] PlanetLabels;
        internal int[,] PlanetPositions;
        internal int PopulationCount;
        internal int RecalcMode;
        internal float ShiftY;
        internal string[] SignLabels;
        internal int StyleIndex;
        internal double ZoomX;
        internal int ZoomY;
        internal string[] aiop;
        internal string[] aior;
        internal int aipe;
        internal double WidthUnit;
        internal double HeightUnit;
        internal string[] AltPlanetLabels;
        internal string[] HoraLabels;
        internal int[] PlanetSigns;
        internal float RatioX;
        internal float RatioY;
        internal string[] SatArthaLabels;
        internal string[] UpagrahaLabels;
        internal byte[] aira;
        internal byte[] airc;
        internal byte[] aird;
        internal byte[] aire;
        internal double[] KpCuspDegrees;
        internal double[] CuspDegrees;
        internal byte[] CuspSigns;
        internal byte[] CuspStars;
        internal byte[] CuspSubLords;
        internal byte[] CuspSubSubLords;
        internal float BaseWidth;
        internal float CanvasWidth;
        internal string[] LegendValues;
        internal string LegendText;
        internal string[] PlanetInfoTexts;
        internal string CurrentLabel;
        internal string[] RetroMarks;
        internal string[] RetroSymbols;
        internal int[,] MidGlyphPoints;
        internal byte[] aioe;
        internal ThemePalette ChartFonts;
        internal ThemePalette ColorScheme;
        #endregion

        public LeoChart()
        {
            // InitializeComponent builds the XAML canvases (myCanvasOuter, mycanvasframe,
            // mycanvasInner) that every drawing method here touches, so it must run before any of
            // them.
            InitializeComponent();
            this.ChartImageColorType = 1;
            // Colour image path by default. DrawChart4 may later switch it to the BWChart folder.
            this.InputPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
        }

        /// <summary>
        /// Returns the last name passed to SetColorScheme, or "" if none has been set.
        /// </summary>
        public string GetColorScheme()
        {
            return ChartStyleName;
        }

        /// <summary>
        /// Stores the scheme and picks its image subfolder. The test is case-sensitive:
        /// "BlackWhite" gives "BWChart\\", while "blackwhite" or "" gives "ColorChart\\". A null
        /// scheme throws at StartsWith after the field has already been assigned.
        /// </summary>
        public void SetColorScheme(string scheme)
        {
            ChartStyleName = scheme;

            if (ChartStyleName.StartsWith("Black"))
            {
                SchemeFolder = "BWChart\\";
            }
            else
            {
                SchemeFolder = "ColorChart\\";
            }
        }

        /// <summary>
        /// Stores the title as given. GetChartTitle returns it unchanged, and it stays "" until
        /// this is called.
        /// </summary>
        public void SetChartTitle(string title)
        {
            ChartTitle = title;
        }

        public string GetChartTitle()
        {
            return ChartTitle;
        }

        /// <summary>
        /// Copies the image pixel by pixel through System.Drawing. The result has the same size as
        /// the source, taken from its PixelWidth and PixelHeight.
        /// </summary>
        private BitmapSource CopyBitmap(BitmapImage wpfImage)
        {
            System.Drawing.Bitmap bitmap = ArrayHelpers.ToBitmapFromBitmapSource(wpfImage);
            // Target bitmap with the source's pixel dimensions. Each pixel is copied into it one
            // at a time, so a 250 by 180 image costs 45,000 GetPixel and SetPixel pairs.
            System.Drawing.Bitmap Inverted = new System.Drawing.Bitmap(wpfImage.PixelWidth, wpfImage.PixelHeight);
            System.Drawing.Color color;
            // Column-major walk: X is the outer loop and Y the inner loop. Each pixel's colour is
            // written exactly as read.
            for (int X = 0; X < wpfImage.PixelWidth; X++)
            {
                for (int Y = 0; Y < wpfImage.PixelHeight; Y++)
                {
                    color = bitmap.GetPixel(X, Y);
                    Inverted.SetPixel(X, Y, color);
                }
            }
            return ArrayHelpers.ConvertBack(Inverted);
        }

        private void DrawChart4()
        {
            string strType = "North Indian";

            try
            {
                strType = "North Indian";
                LanguageCode = "N";

                // Values 1 to 6 map to a code and name pair. For example, 3 gives LanguageCode "B"
                // and "Bengali". Values 0 and 7 and above leave the North Indian defaults.
                switch (g_Horoscope_TypeFile)
                {
                    case 1:
                        LanguageCode = "N";
                        strType = "North Indian";
                        break;

                    case 2:
                        LanguageCode = "S";
                        strType = "South Indian";
                        break;

                    case 3:
                        LanguageCode = "B";
                        strType = "Bengali";
                        break;

                    case 4:
                        LanguageCode = "O";
                        strType = "Oriya";
                        break;

                    case 5:
                        LanguageCode = "W";
                        strType = "Western";
                        break;

                    case 6:
                        LanguageCode = "L";
                        strType = "Sri Lankan";
                        break;
                }

                // Cleared on every run so that a theme colour set by an earlier Rect border does
                // not carry over to another border kind.
                mycanvasInner.Background = null;

                string mySqlStr = "";
                string strslash = "";
                string border = "";

                // The result is compared below with "Rect", "None" and "Circle". Any other value
                // only affects whether a border image is drawn.
                border = GlobalState.GetChartBorderType(strType, g_Horoscope_TypeFile, Chartstype, ShowLabels);

                // A theme background is applied only to a Rect border when the alternate theme is
                // on.
                if (border == "Rect" && UseAltTheme)
                {
                    mycanvasInner.Background = new SolidColorBrush(GlobalState.Palette.ThemeColor32);
                }

                string sStyle;

                // Single quotes in the global style name are doubled so the name stays inside one
                // SQL string literal. DisplayFlag must be at least GlobalState.MinDisplayFlag for
                // a row to count.
                mySqlStr = "select distinct BorderName from StyleMaster where Style Like '" + Convert.ToString((object)GlobalState.ChartStyleName).Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                // The scalar is turned into a string. A null result becomes "" through
                // Convert.ToString, and an empty name then takes the "None" branch below.
                BorderName = System.Convert.ToString(DallaRa.DBModule.GetExecuteScalar(mySqlStr, "LeoMaster", true));

                // A stored name such as "style3.png" becomes "style3", and strslash is set so that
                // a border image is drawn. A name with no ".png" suffix leaves strslash empty.
                if (BorderName.EndsWith(".png"))
                {
                    BorderName = BorderName.Replace(".png", "");
                    strslash = ".png";
                }

                // An empty name or a "None" border kind sets strslash too. The block at 437 is
                // still entered, but the "None" check at 439 skips the image, so neither an image
                // nor SetCaption is applied.
                if (BorderName == "" || border == "None")
                {
                    BorderName = "None";
                    strslash = ".png";
                }
                else if (border == "Circle")
                {
                    BorderName = "Circle-" + BorderName;
                }

                // Removes every child whose exact type is not Canvas. Subclasses of Canvas are
                // removed as well, since GetType is compared for equality. The i-- keeps the index
                // on the element that slid into the removed slot. With children [TextBlock,
                // Canvas, Line], index 0 is removed, the Canvas is kept, then the Line is removed.
                for (int i = 0; i < myCanvasOuter.Children.Count; i++)
                {
                    if (myCanvasOuter.Children[i].GetType() != typeof(System.Windows.Controls.Canvas))
                    {
                        myCanvasOuter.Children.RemoveAt(i);
                        i--;
                    }
                }

                // Both backgrounds are emptied here so that a chart with no border image shows no
                // previous frame.
                myCanvasOuter.Background = null;
                mycanvasframe.Background = null;

                // Black-and-white schemes read from the BWChart image tree. Any other scheme
                // restores the colour path that the constructor sets.
                if (ChartStyleName.StartsWith("Black"))
                {
                    this.InputPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
                }
                else
                {
                    this.InputPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
                }

                //whether to draw border or not
                if (strslash != "")
                {
                    if (BorderName != "None")
                    {
                        // Colour border path first, replaced by the BWChart border path for
                        // "Black" schemes. Both end in the stripped or prefixed BorderName plus
                        // ".png".
                        sStyle = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + BorderName + ".png";
                        if (ChartStyleName.StartsWith("Black"))
                        {
                            sStyle = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + BorderName + ".png";
                        }
                        // Inner canvas children are cleared only on this image-border path. The
                        // SetCaption path leaves them in place.
                        mycanvasInner.Children.Clear();

                        ImageBrush ibr = new System.Windows.Media.ImageBrush();
                        // The border image is loaded from an absolute file URI and becomes the
                        // frame's background. The inner canvas is positioned over it later by
                        // PaintChartFrame.
                        ibr.ImageSource = new BitmapImage(new Uri(sStyle));

                        mycanvasframe.Background = ibr;
                    }
                }
                else
                {
                    // Gets the name as read from StyleMaster, possibly with a "Circle-" prefix,
                    // whenever it had no ".png" suffix.
                    SetCaption(BorderName);
                }
            }
            catch (Exception e)
            {
                // Any exception in this method, including database or image-loading errors, is
                // shown here. Fields already set before the failure keep their new values.
                MessageBox.Show(e.Message + "DrawChart()");
            }
        }

        private void RenderChart()
        {
            // Text blocks from the previous render are removed before any branch, so every special
            // painter below starts with no leftover text.
            ClearTextBlocks();

            if (DallaRa.GlobalFunction.gPackageType == 3 && Chartstype == 13)
            {
                myCanvasOuter.Background = null;
                mycanvasframe.Background = null; //CLEAR THE FULL CHART IMAGE!
                mycanvasInner.Background = null;
                PaintTriptakiChart();
                return;
            }

            if (DallaRa.GlobalFunction.gPackageType == 12 && Chartstype == 83)
            {
                // Compared before the type file is forced to 1 below. The chalit design table is
                // emptied whenever HoroscopeType differs from the type in use before this render.
                if (HoroscopeType != g_Horoscope_TypeFile)
                {
                    GlobalState.ChalitDesignTable.Rows.Clear();
                }
                g_Horoscope_TypeFile = 1;
                // Chartstype is overwritten with 65 before UpdateChartType and DrawChalitChart
                // run. A later RenderChart call takes the 83 branch again only if Chartstype is
                // set back to 83. This branch, unlike the others, does not clear the canvas
                // backgrounds.
                Chartstype = 65;
                UpdateChartType();
                DrawChalitChart();
                return;
            }

            if (DallaRa.GlobalFunction.gPackageType == 12 && Chartstype == 84)
            {
                myCanvasOuter.Background = null;
                mycanvasframe.Background = null; //CLEAR THE FULL CHART IMAGE!
                mycanvasInner.Background = null;
                DrawSudarshanChart();
                return;
            }

            if (DallaRa.GlobalFunction.gPackageType == 12 && Chartstype == 85)
            {
                myCanvasOuter.Background = null;
                mycanvasframe.Background = null; //CLEAR THE FULL CHART IMAGE!
                mycanvasInner.Background = null;
                DrawBorder();
                return;
            }

            if (DallaRa.GlobalFunction.gPackageType == 7 && Chartstype == 86)
            {
                myCanvasOuter.Background = null;
                mycanvasframe.Background = null; //CLEAR THE FULL CHART IMAGE!
                mycanvasInner.Background = null;
                RenderBorderAndInner();
                return;
            }

            // Every package and chart-type pair not matched above falls through to the standard
            // frame painter.
            PaintChartFrame();
        }

        public double WrapValue(double value, double modulus)
        {
            // Floored modulo, so for a positive modulus the result lies in [0, modulus). For
            // example, WrapValue(-30, 360) = -30 - (-1 × 360) = 330, and WrapValue(725, 360) = 5.
            // With a negative modulus the result lies in (modulus, 0]. A zero modulus gives NaN,
            // because floor(±Infinity) times 0 is NaN.
            return value - Math.Floor(value / modulus) * modulus;
        }

        /// <summary>
        /// Writes the absolute value of temp1 as degrees, minutes and seconds, each part truncated
        /// and not rounded. For example, 123.456 gives minutes 0.456 × 60 = 27.36 (27) and seconds
        /// 0.36 × 60 = 21.6 (21), so "123:27:21". The value -5.5 gives "05:30:00". If an exception
        /// occurs, returnstring keeps the value the caller passed in.
        /// </summary>
        internal void FormatDegrees(double temp1, ref string returnstring)
        {
            double C23, C22;

            try
            {
                if (temp1 < 0)
                {
                    C23 = Math.Abs(temp1);
                }
                else
                {
                    C23 = temp1;
                }

                double Y13 = Math.Floor(C23);

                double C24 = C23 - Y13;

                C22 = (0 + C24) * 60;

                double C26 = Math.Floor(C22);

                double C27;

                C27 = (C22 - C26) * 60;
                C27 = Math.Floor(C27);

                string strTheirTime = "";

                // D2 pads each part to at least two digits. Degrees of 100 or more print three
                // digits, for example 123.
                strTheirTime = (String.Format("{0:D2}:{1:D2}:{2:D2}", (int)Y13, (int)C26, (int)C27));

                returnstring = strTheirTime;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "DegStr()");
            }
        }

        internal void PaintChartFrame()
        {
            string select = "North Indian";
            try
            {
                // Reverses DrawChart4's mapping. A LanguageCode of "" or any unknown code leaves
                // "North Indian".
                if (LanguageCode == "N")
                {
                    select = "North Indian";
                }
                else if (LanguageCode == "S")
                {
                    select = "South Indian";
                }
                else if (LanguageCode == "B")
                {
                    select = "Bengali";
                }
                else if (LanguageCode == "O")
                {
                    select = "Oriya";
                }
                else if (LanguageCode == "W")
                {
                    select = "Western";
                }
                else if (LanguageCode == "L")
                {
                    select = "Sri Lankan";
                }

                // The alternate theme draws with GlobalState.DefaultScheme, and otherwise
                // GlobalState.FontScheme is used. The result is kept in the shared color field.
                if (UseAltTheme)
                {
                    color = GlobalState.DefaultScheme;
                }
                else
                {
                    color = GlobalState.FontScheme;
                }

                if (LastStyleName != BorderName)
                {
                    LastStyleName = BorderName;
                    // The design table is emptied only when the border changes. LoadBorderDesign
                    // is then called on every paint with the current BorderName.
                    GlobalState.BorderDesignTable.Rows.Clear();
                }
                GlobalState.LoadBorderDesign(BorderName);

                double Width, Height;
                double mlt = 1;
                double mlt1 = 1;

                // Row 0 must exist and hold numeric BorderW, BorderH, InnerW, InnerH, InnerX and
                // InnerY values. An empty table or a DBNull cell throws and is reported as
                // "OnPaint()".
                Width = System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["BorderW"]);

                Height = System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["BorderH"]);

                // Scale from design size to target size. For example, BorderW 500 and BorderH 360
                // give mlt 0.5 and mlt1 0.5. A zero BorderW or BorderH makes the scale infinite.
                mlt = setFirstHouseWidth / Width;
                mlt1 = setFirstHouseHeight / Height;

                mycanvasframe.Width = setFirstHouseWidth;
                mycanvasframe.Height = setFirstHouseHeight;
                y = 0;
                x = 0;
                // Inner size in target pixels. With the scales above, InnerW 400 gives X = 200 and
                // InnerH 300 gives Y = 150. These fields are then used as the inner canvas size.
                X = System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerW"]) * mlt;
                Y = System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerH"]) * mlt1;

                // Top uses the vertical scale and left uses the horizontal scale. InnerY 30 and
                // InnerX 50 place the inner canvas at top 15 and left 25 with the scales above.
                Canvas.SetTop(mycanvasInner, System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerY"]) * mlt1);
                Canvas.SetLeft(mycanvasInner, System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerX"]) * mlt);
                mycanvasInner.Width = X;
                mycanvasInner.Height = Y;

                // Uses BorderScale (250) over BorderH, not mlt1. With InnerH 300 and BorderH 360
                // this gives 300 × 250 / 360 ≈ 208.33, while the inner canvas itself is 150 tall.
                double a = System.Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerH"]) * (BorderScale / Height);

                // Receives the type name from LanguageCode, the scaled inner width and height, and
                // the 250-based inner height.
                DrawChart3(select, X, Y, a);
            }
            catch (Exception e)
            {
                // Any failure here, including a missing border design row, is shown with the
                // "OnPaint()" tag and DrawChart3 is not reached.
                MessageBox.Show(e.Message + "OnPaint()");
            }
        }
    }
}
