/*
 * Gathers a chart's visual settings into one value type: 61 individual colors, two color arrays,
 * and 23 font groups, each made of a family, a size and a TextStyle. The struct holds data only,
 * with no methods or validation, so whoever builds a theme sets every field directly. Because it
 * is a struct, assigning or passing it copies every field, but the copies still share the same
 * arrays, FontFamily objects and TextStyle decorations.
 */
using System.Windows.Media;

/// <summary>
/// A new or default ChartTheme leaves each Color as default(Color), which has zero alpha, each
/// double at 0, and each array and FontFamily null, so readers get these values for any field left
/// unset.
/// </summary>
public struct ChartTheme
{
	public Color Color01;
	public Color Color02;
	public Color Color03;
	public Color Color04;
	public Color Color05;
	public Color Color06;
	public Color Color07;
	public Color Color08;
	public Color Color09;
	public Color Color10;
	public Color Color11;
	public Color Color12;
	public Color Color13;
	public Color Color14;
	public Color Color15;
	public Color Color16;
	public Color Color17;
	public Color Color18;
	public Color Color19;
	public Color Color20;
	public Color Color21;
	public Color Color22;
	public Color Color23;
	public Color Color24;
	public Color Color25;
	public Color Color26;
	public Color Color27;
	public Color Color28;
	public Color Color29;
	public Color Color30;
	public Color Color31;
	public Color Color32;
	/// <summary>
	/// Array lengths are not constrained here, and an element changed through one theme's array is
	/// seen by every copy that holds the same array.
	/// </summary>
	public Color[] ColorArray01;
	public Color[] ColorArray02;
	public Color Color33;
	public Color Color34;
	public Color Color35;
	public Color Color36;
	public Color Color37;
	public Color Color38;
	public Color Color39;
	public Color Color40;
	public Color Color41;
	public Color Color42;
	public Color Color43;
	public Color Color44;
	public Color Color45;
	public Color Color46;
	public Color Color47;
	public Color Color48;
	public Color Color49;
	public Color Color50;
	public Color Color51;
	public Color Color52;
	public Color Color53;
	public Color Color54;
	public Color Color55;
	public Color Color56;
	public Color Color57;
	public Color Color58;
	public Color Color59;
	public Color Color60;
	public Color Color61;
	/// <summary>
	/// Each numbered family, size and style triple has the same layout as FontSpec's Family, Size
	/// and Style, but is stored here as three separate fields.
	/// </summary>
	public FontFamily FontFamily01;
	public double FontSize01;
	/// <summary>
	/// TextStyle is itself a struct, so its slant and weight are copied with the theme, while its
	/// Decorations collection stays shared.
	/// </summary>
	public TextStyle TextStyle01;
	public FontFamily FontFamily02;
	public double FontSize02;
	public TextStyle TextStyle02;
	public FontFamily FontFamily03;
	public double FontSize03;
	public TextStyle TextStyle03;
	public FontFamily FontFamily04;
	public double FontSize04;
	public TextStyle TextStyle04;
	public FontFamily FontFamily05;
	public double FontSize05;
	public TextStyle TextStyle05;
	public FontFamily FontFamily06;
	public double FontSize06;
	public TextStyle TextStyle06;
	public FontFamily FontFamily07;
	public double FontSize07;
	public TextStyle TextStyle07;
	public FontFamily FontFamily08;
	public double FontSize08;
	public TextStyle TextStyle08;
	public FontFamily FontFamily09;
	public double FontSize09;
	public TextStyle TextStyle09;
	public FontFamily FontFamily10;
	public double FontSize10;
	public TextStyle TextStyle10;
	public FontFamily FontFamily11;
	public double FontSize11;
	public TextStyle TextStyle11;
	public FontFamily FontFamily12;
	public double FontSize12;
	public TextStyle TextStyle12;
	public FontFamily FontFamily13;
	public double FontSize13;
	public TextStyle TextStyle13;
	public FontFamily FontFamily14;
	public double FontSize14;
	public TextStyle TextStyle14;
	public FontFamily FontFamily15;
	public double FontSize15;
	public TextStyle TextStyle15;
	public FontFamily FontFamily16;
	public double FontSize16;
	public TextStyle TextStyle16;
	public FontFamily FontFamily17;
	public double FontSize17;
	public TextStyle TextStyle17;
	public FontFamily FontFamily18;
	public double FontSize18;
	public TextStyle TextStyle18;
	public FontFamily FontFamily19;
	public double FontSize19;
	public TextStyle TextStyle19;
	public FontFamily FontFamily20;
	public double FontSize20;
	public TextStyle TextStyle20;
	public FontFamily FontFamily21;
	public double FontSize21;
	public TextStyle TextStyle21;
	public FontFamily FontFamily22;
	public double FontSize22;
	public TextStyle TextStyle22;
	public FontFamily FontFamily23;
	public double FontSize23;
	public TextStyle TextStyle23;
}
