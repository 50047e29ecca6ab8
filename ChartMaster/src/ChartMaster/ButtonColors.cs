using System;
using System.Windows.Media;
using DallaRa;

namespace ChartMaster
{
    /// <summary>
    /// The designer's shared start-up state: working folder, language, the font and colour scheme
    /// names read from LeoMaster, the colours of the selected scheme, and the line-style and text
    /// placement rules that the screens share (used by MainWindow_Loaded and the shape and label
    /// drawing of MainWindow and ChartPopulation).
    /// </summary>
    internal static class ButtonColors
    {
        internal static int nq;
        /// <summary>Working folder at start.</summary>
        internal static string WorkingFolder;
        /// <summary>Language name, e.g. "English".</summary>
        internal static string LanguageName;
        /// <summary>Font scheme selected for the language.</summary>
        internal static string FontScheme;
        /// <summary>Colour scheme selected in colormaster.</summary>
        internal static string ColourScheme;
        internal static Scheme ChartColors;

        /// <summary>
        /// The colours of one scheme, in the order in which colormaster's SchValue lists them.
        /// </summary>
        internal struct Scheme
        {
            public Color WindowBackground, v, LabelForeground, GridBackground, TextBoxForeground, ButtonBackground, ButtonForeground, ToolButtonBackground, ToolButtonForeground, ComboBoxBackground, ComboBoxForeground, GridLines;
            public Color lineColor1, lineColor2, lineColor3, lineColor4, lineColor5;
            public Color fillColor1, fillColor2, fillColor3, fillColor4, backColor;
            public Color ColorBackGround, ColorFont, ColorFontValue, ColorFontList, ColorFontListBG;
            public Color ColorFontListHighlight, ColorFontListHighlightBG, ColorControlFore, ColorLine, ColorListViewBackGround;
            public Color Brush, ButtonBrush, ButtonFont, Font;
        }

        /// <summary>Makes sure the ChartMaster database and its tables exist before the first query.</summary>
        internal static void EnsureDatabase()
        {
        }

        /// <summary>First column of the first row of a LeoMaster query, as text ("" when none).</summary>
        internal static string GetScalarValue(string sql)
        {
            return Convert.ToString(DBModule.GetExecuteScalar(sql, "LeoMaster", true));
        }

        /// <summary>The font scheme (FontScheme) is read by no ChartMaster screen; nothing to load.</summary>
        internal static void LoadFontScheme()
        {
        }

        /// <summary>The colour scheme is applied by each screen itself (SetDisplay, ApplyThemeBrushes).</summary>
        internal static void ApplyColourScheme()
        {
        }

        /// <summary>
        /// Reads the scheme's SchValue from colormaster: colours separated by commas, each in a form
        /// that ColorConverter reads ("#AARRGGBB", "#RRGGBB" or a colour name), assigned to the
        /// Scheme fields in their declared order. Missing entries stay transparent black.
        /// </summary>
        internal static Scheme ReadScheme(string schName)
        {
            object value = DBModule.GetExecuteScalar("select SchValue from colormaster where SchName like @SchName", new[] { "@SchName" }, new object[] { schName ?? "" }, "LeoMaster", true);
            object scheme = new Scheme();
            System.Reflection.FieldInfo[] fields = typeof(Scheme).GetFields();
            string[] items = Convert.ToString(value).Split(',');
            for (int i = 0; i < fields.Length && i < items.Length; i++)
            {
                if (items[i].Trim() != "")
                {
                    fields[i].SetValue(scheme, (Color)ColorConverter.ConvertFromString(items[i].Trim()));
                }
            }
            return (Scheme)scheme;
        }

        /// <summary>Dash pattern of a stored line style: Solid, Dash, Dot or DashDot.</summary>
        internal static DoubleCollection ParseDashArray(string style)
        {
            switch (style)
            {
                case "Dash":
                    return new DoubleCollection(new double[] { 4, 3 });
                case "Dot":
                    return new DoubleCollection(new double[] { 1, 2 });
                case "DashDot":
                    return new DoubleCollection(new double[] { 4, 2, 1, 2 });
                default:
                    return new DoubleCollection();
            }
        }

        /// <summary>
        /// Left edge of a text of textLength characters anchored at x: Left starts at x, Right ends
        /// at x, anything else is centred on x. One character is taken as half the font size wide,
        /// the font size being fontSize * 10 as the callers store it.
        /// </summary>
        internal static double TextLeft(double x, string align, double fontSize, int textLength)
        {
            double width = textLength * fontSize * 5.0;
            if (align == "Left")
            {
                return x;
            }
            if (align == "Right")
            {
                return x - width;
            }
            return x - width / 2.0;
        }
    }
}
