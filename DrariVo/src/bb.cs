using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using CityDB;
using DallaRa;
using Microsoft.VisualBasic;
using Microsoft.Win32.SafeHandles;
using System.Resources;

namespace DrariVo
{
    /// <summary>
    /// Value type, so assigning it copies every field. The Color arrays hl and hm and the
    /// decorations inside TextStyle are still shared references.
    /// </summary>
    public struct ScreenTheme
    {
        public Color gf;
        public Color gg;
        public Color gh;
        public Color gi;
        public Color gj;
        public Color gk;
        public Color gl;
        public Color gm;
        public Color gn;
        public Color go;
        public Color gp;
        public Color gq;
        public Color gr;
        /// <summary>
        /// On this screen LabelBackground and LabelForeground serve as background and foreground for the labels and buttons,
        /// and TextBackground and TextForeground do the same for the prediction text box.
        /// </summary>
        public Color LabelBackground;
        public Color LabelForeground;
        public Color gu;
        public Color gv;
        public Color gw;
        public Color gx;
        public Color gy;
        public Color gz;
        public Color ha;
        public Color hb;
        public Color hc;
        public Color hd;
        public Color TextBackground;
        public Color TextForeground;
        public Color hg;
        public Color hh;
        public Color hi;
        public Color hj;
        public Color hk;
        public Color[] hl;
        public Color[] hm;
        public Color hn;
        public Color ho;
        public Color hp;
        public Color hq;
        public Color hr;
        public Color hs;
        public Color ht;
        public Color hu;
        public Color hv;
        public Color hw;
        public Color hx;
        public Color hy;
        public Color hz;
        public Color ia;
        public Color ib;
        public Color ic;
        public Color id;
        public Color ie;
        public Color ig;
        public Color ih;
        public Color ii;
        public Color ij;
        public Color ik;
        public Color il;
        public Color im;
        public Color io;
        public Color ip;
        public Color iq;
        public Color ir;
        /// <summary>
        /// From here the fields come in triples: a font family, a size and a TextStyle holding style,
        /// weight and decorations. On this screen LabelFont and LabelFontSize set the label font and size, ButtonFont and ButtonFontSize
        /// the buttons, and PredictionFont1 or PredictionFont2 the prediction text.
        /// </summary>
        public System.Windows.Media.FontFamily it;
        public double iu;
        public TextStyle iv;
        public System.Windows.Media.FontFamily iw;
        public double ix;
        public TextStyle iy;
        public System.Windows.Media.FontFamily LabelFont;
        public double LabelFontSize;
        public TextStyle jb;
        public System.Windows.Media.FontFamily jc;
        public double jd;
        public TextStyle je;
        public System.Windows.Media.FontFamily jf;
        public double jg;
        public TextStyle jh;
        public System.Windows.Media.FontFamily ji;
        public double jj;
        public TextStyle jk;
        public System.Windows.Media.FontFamily jl;
        public double jm;
        public TextStyle jn;
        public System.Windows.Media.FontFamily jo;
        public double jp;
        public TextStyle jq;
        public System.Windows.Media.FontFamily jr;
        public double js;
        public TextStyle jt;
        public System.Windows.Media.FontFamily ju;
        public double jv;
        public TextStyle jw;
        public System.Windows.Media.FontFamily PredictionFont1;
        public double jy;
        public TextStyle jz;
        public System.Windows.Media.FontFamily ka;
        public double kb;
        public TextStyle kc;
        public System.Windows.Media.FontFamily kd;
        public double ke;
        public TextStyle kf;
        public System.Windows.Media.FontFamily kg;
        public double kh;
        public TextStyle ki;
        public System.Windows.Media.FontFamily ButtonFont;
        public double ButtonFontSize;
        public TextStyle kl;
        public System.Windows.Media.FontFamily PredictionFont2;
        public double kn;
        public TextStyle ko;
        public System.Windows.Media.FontFamily kp;
        public double kq;
        public TextStyle kr;
        public System.Windows.Media.FontFamily ks;
        public double kt;
        public TextStyle ku;
        public System.Windows.Media.FontFamily kv;
        public double kw;
        public TextStyle kx;
        public System.Windows.Media.FontFamily ky;
        public double kz;
        public TextStyle la;
        public System.Windows.Media.FontFamily lb;
        public double lc;
        public TextStyle ld;
        public System.Windows.Media.FontFamily le;
        public double lf;
        public TextStyle lg;
        public System.Windows.Media.FontFamily lh;
        public double li;
        public TextStyle lj;
        /// <summary>The label font (LabelFont) and the button font (ButtonFont) under the names that UserRegistrationImode reads.</summary>
        public System.Windows.Media.FontFamily LeopalmEng => LabelFont;
        public System.Windows.Media.FontFamily LeoHindi01 => ButtonFont;
    }


    /// <summary>
    /// In a default value Decorations is null, so there are no decorations until one is assigned.
    /// </summary>
    public struct TextStyle
    {
        public FontStyle Slant;
        public FontWeight Weight;
        public TextDecorationCollection Decorations;
    }

    /// <summary>
    /// The same font family, size and style triple as in ScreenTheme, held on its own.
    /// </summary>
    public struct FontSpec
    {
        public System.Windows.Media.FontFamily Family;
        public double Size;
        public TextStyle Style;
    }

    /// <summary>
    /// Static dictionaries with no initializer, so each stays null until assigned.
    /// </summary>
    internal sealed class bq
    {
        internal static Dictionary<string, int> ayu;
        internal static Dictionary<string, int> ayv;
        internal static Dictionary<string, int> ayw;
        internal static Dictionary<string, int> ayx;
        internal static Dictionary<string, int> ayy;
        internal static Dictionary<string, int> azb;
        internal static Dictionary<string, int> azc;
        internal static Dictionary<string, int> azd;
        internal static Dictionary<string, int> azx;
        internal static Dictionary<string, int> bab;

    }

}
