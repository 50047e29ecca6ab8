/*
 * Declares two event delegate signatures and three plain value types for theme colors and text
 * formatting. ThemePalette holds numbered colors, two color arrays, and numbered groups of font
 * family, size and style. Each style is a FontSpec, and FontDefinition holds one family, size and
 * style group as a single unit. FontSpec exposes its three fields under a second set of property
 * names that read and write the same storage. Beyond those pass-through properties, the types
 * carry no logic of their own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using PdfSharp.Drawing.Layout;

/// <summary>
/// Subscribers receive the sender and a PointEventArgs2 argument.
/// </summary>
public delegate void ValueChangedHandler(object sender, PointEventArgs2 e);
/// <summary>
/// This has the same shape as ValueChangedHandler but carries a ResizeEventArgs, so the two
/// delegate types cannot be used in place of each other even though both return void and take the
/// sender first.
/// </summary>
public delegate void ItemChangedHandler(object sender, ResizeEventArgs e);

/// <summary>
/// A large value type: every assignment or by-value argument copies all of its fields. Colors and
/// fonts left unassigned stay at their defaults, so a font family is null and a text size is 0.
/// </summary>
public partial struct ThemePalette {
	/// <summary>
	/// Color is itself a struct, so an unassigned ThemeColor field has alpha, red, green and blue
	/// all zero, which is fully transparent black.
	/// </summary>
	public System.Windows.Media.Color ThemeColor01;
	public System.Windows.Media.Color ThemeColor02;
	public System.Windows.Media.Color ThemeColor03;
	public System.Windows.Media.Color ThemeColor04;
	public System.Windows.Media.Color ThemeColor05;
	public System.Windows.Media.Color ThemeColor06;
	public System.Windows.Media.Color ThemeColor07;
	public System.Windows.Media.Color ThemeColor08;
	public System.Windows.Media.Color ThemeColor09;
	public System.Windows.Media.Color ThemeColor10;
	public System.Windows.Media.Color ThemeColor11;
	public System.Windows.Media.Color ThemeColor12;
	public System.Windows.Media.Color ThemeColor13;
	public System.Windows.Media.Color ThemeColor14;
	public System.Windows.Media.Color ThemeColor15;
	public System.Windows.Media.Color ThemeColor16;
	public System.Windows.Media.Color ThemeColor17;
	public System.Windows.Media.Color ThemeColor18;
	public System.Windows.Media.Color ThemeColor19;
	public System.Windows.Media.Color ThemeColor20;
	public System.Windows.Media.Color ThemeColor21;
	public System.Windows.Media.Color ThemeColor22;
	public System.Windows.Media.Color ThemeColor23;
	public System.Windows.Media.Color ThemeColor24;
	public System.Windows.Media.Color ThemeColor25;
	public System.Windows.Media.Color ThemeColor26;
	public System.Windows.Media.Color ThemeColor27;
	public System.Windows.Media.Color ThemeColor28;
	public System.Windows.Media.Color ThemeColor29;
	public System.Windows.Media.Color ThemeColor30;
	public System.Windows.Media.Color ThemeColor31;
	public System.Windows.Media.Color ThemeColor32;
	/// <summary>
	/// These two arrays sit between ThemeColor32 and ThemeColor33. Copies of the palette share
	/// these arrays rather than duplicating them.
	/// </summary>
	public System.Windows.Media.Color[] ColorRampA;
	/// <summary>
	/// Both arrays are null until assigned. A palette copy shares the array object, so changing an
	/// element through one copy shows in the other. Assigning a new array to one copy's field
	/// leaves the other copy pointing at the old array.
	/// </summary>
	public System.Windows.Media.Color[] ColorRampB;
	/// <summary>
	/// The numbering resumes here after the two arrays, so the numbers of the color fields are not
	/// their positions in the field order.
	/// </summary>
	public System.Windows.Media.Color ThemeColor33;
	public System.Windows.Media.Color ThemeColor34;
	public System.Windows.Media.Color ThemeColor35;
	public System.Windows.Media.Color ThemeColor36;
	public System.Windows.Media.Color ThemeColor37;
	public System.Windows.Media.Color ThemeColor38;
	public System.Windows.Media.Color ThemeColor39;
	public System.Windows.Media.Color ThemeColor40;
	public System.Windows.Media.Color ThemeColor41;
	public System.Windows.Media.Color ThemeColor42;
	public System.Windows.Media.Color ThemeColor43;
	public System.Windows.Media.Color ThemeColor44;
	public System.Windows.Media.Color ThemeColor45;
	public System.Windows.Media.Color ThemeColor46;
	public System.Windows.Media.Color ThemeColor47;
	public System.Windows.Media.Color ThemeColor48;
	public System.Windows.Media.Color ThemeColor49;
	public System.Windows.Media.Color ThemeColor50;
	public System.Windows.Media.Color ThemeColor51;
	public System.Windows.Media.Color ThemeColor52;
	public System.Windows.Media.Color ThemeColor53;
	public System.Windows.Media.Color ThemeColor54;
	public System.Windows.Media.Color ThemeColor55;
	public System.Windows.Media.Color ThemeColor56;
	public System.Windows.Media.Color ThemeColor57;
	public System.Windows.Media.Color ThemeColor58;
	public System.Windows.Media.Color ThemeColor59;
	public System.Windows.Media.Color ThemeColor60;
	public System.Windows.Media.Color ThemeColor61;
	/// <summary>
	/// From here the fields come in 27 groups of three: family, size and style, each group carrying
	/// the same number.
	/// </summary>
	public System.Windows.Media.FontFamily TextFamily01;
	/// <summary>
	/// The palette is copied on assignment, so setting a size on a copy leaves the source
	/// unchanged. For example, after p2 = p1 and p2.TextSize01 = 12, p1.TextSize01 keeps its
	/// earlier value.
	/// </summary>
	public double TextSize01;
	/// <summary>
	/// FontSpec is held inline by value. So p.TextStyle01.Weight = FontWeights.Bold changes p
	/// directly when p is a variable. If the style is first read into a local, the changed local
	/// must be assigned back to take effect.
	/// </summary>
	public FontSpec TextStyle01;
	public System.Windows.Media.FontFamily TextFamily02;
	public double TextSize02;
	public FontSpec TextStyle02;
	public System.Windows.Media.FontFamily TextFamily03;
	public double TextSize03;
	public FontSpec TextStyle03;
	public System.Windows.Media.FontFamily TextFamily04;
	public double TextSize04;
	public FontSpec TextStyle04;
	public System.Windows.Media.FontFamily TextFamily05;
	public double TextSize05;
	public FontSpec TextStyle05;
	public System.Windows.Media.FontFamily TextFamily06;
	public double TextSize06;
	public FontSpec TextStyle06;
	public System.Windows.Media.FontFamily TextFamily07;
	public double TextSize07;
	public FontSpec TextStyle07;
	public System.Windows.Media.FontFamily TextFamily08;
	public double TextSize08;
	public FontSpec TextStyle08;
	public System.Windows.Media.FontFamily TextFamily09;
	public double TextSize09;
	public FontSpec TextStyle09;
	public System.Windows.Media.FontFamily TextFamily10;
	public double TextSize10;
	public FontSpec TextStyle10;
	public System.Windows.Media.FontFamily TextFamily11;
	public double TextSize11;
	public FontSpec TextStyle11;
	public System.Windows.Media.FontFamily TextFamily12;
	public double TextSize12;
	public FontSpec TextStyle12;
	public System.Windows.Media.FontFamily TextFamily13;
	public double TextSize13;
	public FontSpec TextStyle13;
	public System.Windows.Media.FontFamily TextFamily14;
	public double TextSize14;
	public FontSpec TextStyle14;
	public System.Windows.Media.FontFamily TextFamily15;
	public double TextSize15;
	public FontSpec TextStyle15;
	public System.Windows.Media.FontFamily TextFamily16;
	public double TextSize16;
	public FontSpec TextStyle16;
	public System.Windows.Media.FontFamily TextFamily17;
	public double TextSize17;
	public FontSpec TextStyle17;
	public System.Windows.Media.FontFamily TextFamily18;
	public double TextSize18;
	public FontSpec TextStyle18;
	public System.Windows.Media.FontFamily TextFamily19;
	public double TextSize19;
	public FontSpec TextStyle19;
	public System.Windows.Media.FontFamily TextFamily20;
	public double TextSize20;
	public FontSpec TextStyle20;
	public System.Windows.Media.FontFamily TextFamily21;
	public double TextSize21;
	public FontSpec TextStyle21;
	public System.Windows.Media.FontFamily TextFamily22;
	public double TextSize22;
	public FontSpec TextStyle22;
	public System.Windows.Media.FontFamily TextFamily23;
	public double TextSize23;
	public FontSpec TextStyle23;
	public System.Windows.Media.FontFamily TextFamily24;
	public double TextSize24;
	public FontSpec TextStyle24;
	public System.Windows.Media.FontFamily TextFamily25;
	public double TextSize25;
	public FontSpec TextStyle25;
	public System.Windows.Media.FontFamily TextFamily26;
	public double TextSize26;
	public FontSpec TextStyle26;
	public System.Windows.Media.FontFamily TextFamily27;
	public double TextSize27;
	public FontSpec TextStyle27;
}

/// <summary>
/// By default Decorations is null, and Style and Weight hold their type defaults.
/// </summary>
public struct FontSpec {
	public FontStyle Style;
	public FontWeight Weight;
	/// <summary>
	/// This is the only reference-typed member of FontSpec. Copying a FontSpec copies the
	/// reference, so adding to the collection through one copy also changes every other copy that
	/// holds it.
	/// </summary>
	public TextDecorationCollection Decorations;

	// The names under which the font masters read the same three values.
	public FontStyle styleFace { get { return Style; } set { Style = value; } }
	/// <summary>
	/// Each alias reads and writes its matching field directly, with no check or conversion, so
	/// styleWeight and Weight can never disagree. A null passed to styleDecoration is stored as is.
	/// </summary>
	public FontWeight styleWeight { get { return Weight; } set { Weight = value; } }
	public TextDecorationCollection styleDecoration { get { return Decorations; } set { Decorations = value; } }
}

/// <summary>
/// Holds the same three values as one family, size and style group in ThemePalette.
/// </summary>
public struct FontDefinition {
	/// <summary>
	/// Nothing ties this struct to a numbered palette group. Moving values across is done field by
	/// field, for example Family = palette.TextFamily05, Size = palette.TextSize05 and Spec =
	/// palette.TextStyle05.
	/// </summary>
	public System.Windows.Media.FontFamily Family;
	public double Size;
	/// <summary>
	/// Assigning Spec copies Style and Weight, but Decorations still refers to the same collection
	/// as the FontSpec it came from.
	/// </summary>
	public FontSpec Spec;
}
