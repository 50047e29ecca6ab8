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
    /// decorations inside f are still shared references.
    /// </summary>
    public struct l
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
        /// On this screen gs and gt serve as background and foreground for the labels and buttons,
        /// and he and hf do the same for the prediction text box.
        /// </summary>
        public Color gs;
        public Color gt;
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
        public Color he;
        public Color hf;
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
        /// From here the fields come in triples: a font family, a size and an f holding style,
        /// weight and decorations. On this screen iz and ja set the label font and size, kj and kk
        /// the buttons, and jx or km the prediction text.
        /// </summary>
        public System.Windows.Media.FontFamily it;
        public double iu;
        public f iv;
        public System.Windows.Media.FontFamily iw;
        public double ix;
        public f iy;
        public System.Windows.Media.FontFamily iz;
        public double ja;
        public f jb;
        public System.Windows.Media.FontFamily jc;
        public double jd;
        public f je;
        public System.Windows.Media.FontFamily jf;
        public double jg;
        public f jh;
        public System.Windows.Media.FontFamily ji;
        public double jj;
        public f jk;
        public System.Windows.Media.FontFamily jl;
        public double jm;
        public f jn;
        public System.Windows.Media.FontFamily jo;
        public double jp;
        public f jq;
        public System.Windows.Media.FontFamily jr;
        public double js;
        public f jt;
        public System.Windows.Media.FontFamily ju;
        public double jv;
        public f jw;
        public System.Windows.Media.FontFamily jx;
        public double jy;
        public f jz;
        public System.Windows.Media.FontFamily ka;
        public double kb;
        public f kc;
        public System.Windows.Media.FontFamily kd;
        public double ke;
        public f kf;
        public System.Windows.Media.FontFamily kg;
        public double kh;
        public f ki;
        public System.Windows.Media.FontFamily kj;
        public double kk;
        public f kl;
        public System.Windows.Media.FontFamily km;
        public double kn;
        public f ko;
        public System.Windows.Media.FontFamily kp;
        public double kq;
        public f kr;
        public System.Windows.Media.FontFamily ks;
        public double kt;
        public f ku;
        public System.Windows.Media.FontFamily kv;
        public double kw;
        public f kx;
        public System.Windows.Media.FontFamily ky;
        public double kz;
        public f la;
        public System.Windows.Media.FontFamily lb;
        public double lc;
        public f ld;
        public System.Windows.Media.FontFamily le;
        public double lf;
        public f lg;
        public System.Windows.Media.FontFamily lh;
        public double li;
        public f lj;
        /// <summary>The label font (iz) and the button font (kj) under the names that UserRegistrationImode reads.</summary>
        public System.Windows.Media.FontFamily LeopalmEng => iz;
        public System.Windows.Media.FontFamily LeoHindi01 => kj;
    }


    /// <summary>
    /// In a default value fa is null, so there are no decorations until one is assigned.
    /// </summary>
    public struct f
    {
        public FontStyle ey;
        public FontWeight ez;
        public TextDecorationCollection fa;
    }

    /// <summary>
    /// The same font family, size and style triple as in l, held on its own.
    /// </summary>
    public struct bf
    {
        public System.Windows.Media.FontFamily atr;
        public double ats;
        public f att;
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
