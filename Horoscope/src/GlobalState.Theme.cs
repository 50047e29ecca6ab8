using System;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// GlobalState's colour and font schemes: the colours of a colormaster scheme (SchValue, colours
    /// separated by commas in the order of ThemePalette's ThemeColor fields) and the fonts of a
    /// fontmaster scheme (Schval, slots "family#size#style" joined by "$", style a bit mask: 1 bold,
    /// 2 italic, 4 underline, as Font_Master writes them).
    /// </summary>
    public static partial class GlobalState
    {
        /// <summary>
        /// The storage of the schemes. Kept in a class of its own, so that GlobalState loads without
        /// the WPF types of ThemePalette (where they are missing, as under Mono, only a use of a
        /// scheme fails); the members below return references to these fields.
        /// </summary>
        private static class Schemes
        {
            internal static ThemePalette DefaultScheme;
            internal static ThemePalette FontScheme;
            internal static ThemePalette ThemeColors;
            internal static ThemePalette Palette;
            internal static FontDefinition[] SharedFontSlots = new FontDefinition[0];
            internal static FontDefinition DefaultFont;
        }

        /// <summary>Colours and fonts of the alternate (default) scheme.</summary>
        public static ref ThemePalette DefaultScheme => ref Schemes.DefaultScheme;
        /// <summary>Colours and fonts of the current display scheme.</summary>
        public static ref ThemePalette FontScheme => ref Schemes.FontScheme;
        /// <summary>Colours of the screens' controls.</summary>
        public static ref ThemePalette ThemeColors => ref Schemes.ThemeColors;
        /// <summary>Colours of the printed pages.</summary>
        public static ref ThemePalette Palette => ref Schemes.Palette;
        /// <summary>The font slots of the current font scheme.</summary>
        public static ref FontDefinition[] SharedFontSlots => ref Schemes.SharedFontSlots;
        public static ref FontDefinition DefaultFont => ref Schemes.DefaultFont;

        /// <summary>The palette of a colormaster scheme: the current fonts with the scheme's colours.</summary>
        public static ThemePalette LoadColorSettings(string schemeName)
        {
            object palette = FontScheme;
            object value = DBModule.GetExecuteScalar("select SchValue from colormaster where SchName like @p1", new string[] { "@p1" }, new object[] { schemeName ?? string.Empty }, "LeoMaster", true);
            string[] items = Convert.ToString(value).Split(',');
            int n = 0;
            foreach (FieldInfo field in typeof(ThemePalette).GetFields())
            {
                if (field.FieldType != typeof(Color))
                {
                    continue;
                }
                if (n < items.Length && items[n].Trim() != "")
                {
                    try
                    {
                        field.SetValue(palette, (Color)ColorConverter.ConvertFromString(items[n].Trim()));
                    }
                    catch (FormatException)
                    {
                    }
                }
                n++;
            }
            return (ThemePalette)palette;
        }

        /// <summary>Reads the font slots of FontSchemeName for the current language into SharedFontSlots.</summary>
        public static void ApplyFontScheme()
        {
            object value = DBModule.GetExecuteScalar("select Schval from fontmaster where SchName=@p1 and schlang=@p2", new string[] { "@p1", "@p2" }, new object[] { FontSchemeName ?? string.Empty, TableLangName ?? string.Empty }, "LeoMaster", true);
            if (value != null && value != DBNull.Value)
            {
                SharedFontSlots = ParseFontSlots(value.ToString());
            }
            FontScheme = BuildControlFontScheme();
        }

        /// <summary>The current display palette with the font slots of the current font scheme.</summary>
        public static ThemePalette BuildControlFontScheme()
        {
            object palette = FontScheme;
            for (int i = 0; i < SharedFontSlots.Length && i < 27; i++)
            {
                string n = (i + 1).ToString("00");
                typeof(ThemePalette).GetField("TextFamily" + n).SetValue(palette, SharedFontSlots[i].Family);
                typeof(ThemePalette).GetField("TextSize" + n).SetValue(palette, SharedFontSlots[i].Size);
                typeof(ThemePalette).GetField("TextStyle" + n).SetValue(palette, SharedFontSlots[i].Spec);
            }
            return (ThemePalette)palette;
        }

        /// <summary>The palette of the current language's selected font scheme (the lowest schselect of 1 or more).</summary>
        public static ThemePalette LoadDefaultFontScheme()
        {
            object name = DBModule.GetExecuteScalar("select schname from fontmaster where schlangCode=@p1 and schselect>=1 order by schselect", new string[] { "@p1" }, new object[] { LanguageIndex }, "LeoMaster", true);
            if (name != null && name != DBNull.Value)
            {
                FontSchemeName = name.ToString();
            }
            ApplyFontScheme();
            return FontScheme;
        }

        /// <summary>The palette of FontSchemeName, read again.</summary>
        public static ThemePalette LoadFontSchemeWithCount()
        {
            ApplyFontScheme();
            return FontScheme;
        }

        public static FontDefinition[] ParseFontSlots(string text)
        {
            string[] slots = (text ?? string.Empty).Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
            FontDefinition[] fonts = new FontDefinition[slots.Length];
            for (int i = 0; i < slots.Length; i++)
            {
                string[] f = slots[i].Split('#');
                fonts[i].Family = new FontFamily(f[0]);
                fonts[i].Size = f.Length > 1 ? Convert.ToDouble(f[1]) : 12;
                fonts[i].Spec = GetTextStyleByIndex(f.Length > 2 ? Convert.ToInt32(f[2]) : 0);
            }
            return fonts;
        }

        public static FontDefinition MakeFontSpec(FontFamily family, double size, FontSpec spec)
        {
            FontDefinition font = new FontDefinition();
            font.Family = family;
            font.Size = size;
            font.Spec = spec;
            return font;
        }

        /// <summary>The style of a bit mask: 1 bold, 2 italic, 4 underline.</summary>
        public static FontSpec GetTextStyleByIndex(int index)
        {
            FontSpec spec = new FontSpec();
            spec.Weight = (index & 1) == 1 ? FontWeights.Bold : FontWeights.Normal;
            spec.Style = (index & 2) == 2 ? FontStyles.Italic : FontStyles.Normal;
            spec.Decorations = (index & 4) == 4 ? TextDecorations.Underline : new TextDecorationCollection();
            return spec;
        }

        public static int GetFontStyleIndex(FontSpec spec)
        {
            int index = 0;
            if (spec.Weight == FontWeights.Bold)
            {
                index |= 1;
            }
            if (spec.Style == FontStyles.Italic)
            {
                index |= 2;
            }
            if (spec.Decorations != null && spec.Decorations.Count > 0)
            {
                index |= 4;
            }
            return index;
        }

        public static FontSpec ReadTextStyle(TextBox box)
        {
            FontSpec spec = new FontSpec();
            spec.Style = box.FontStyle;
            spec.Weight = box.FontWeight;
            spec.Decorations = box.TextDecorations;
            return spec;
        }

        public static void ApplyTextStyleToTextBox(TextBox box, FontSpec spec)
        {
            box.FontStyle = spec.Style;
            box.FontWeight = spec.Weight;
            box.TextDecorations = spec.Decorations;
        }

        public static void ApplyFontToTextBox(TextBox box, FontDefinition font)
        {
            box.FontFamily = font.Family;
            box.FontSize = font.Size;
            ApplyTextStyleToTextBox(box, font.Spec);
        }

        public static void ApplyFontToParagraph(Paragraph paragraph, FontDefinition font)
        {
            paragraph.FontFamily = font.Family;
            paragraph.FontSize = font.Size;
            paragraph.FontStyle = font.Spec.Style;
            paragraph.FontWeight = font.Spec.Weight;
            paragraph.TextDecorations = font.Spec.Decorations;
        }

        public static void ApplyFontToTextRange(TextRange range, FontDefinition font)
        {
            range.ApplyPropertyValue(TextElement.FontFamilyProperty, font.Family);
            range.ApplyPropertyValue(TextElement.FontSizeProperty, font.Size);
            range.ApplyPropertyValue(TextElement.FontStyleProperty, font.Spec.Style);
            range.ApplyPropertyValue(TextElement.FontWeightProperty, font.Spec.Weight);
            range.ApplyPropertyValue(Inline.TextDecorationsProperty, font.Spec.Decorations);
        }
    }
}
