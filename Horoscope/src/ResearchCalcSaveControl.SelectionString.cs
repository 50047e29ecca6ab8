using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using CityDB;
using System.Text.RegularExpressions;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for ResearchCalcSaveControl.xaml
    /// </summary>
    public sealed partial class ResearchCalcSaveControl : Window
    {
        #region ResearchSetting
        /// <summary>
        /// Reads the research window's checkboxes and turns each one into a one-character flag: '1'
        /// when ticked, '0' otherwise. Flags are joined by commas. The five out strings are filled
        /// on every call, whatever typ is. The return value holds only the sections for typ,
        /// written as "Label:flags" entries joined by '#'. A flag's meaning is its position in its
        /// group, so reordering, inserting or removing a control shifts every later flag in that
        /// group. The method reads WPF controls, so it must run on the thread that owns the window;
        /// WPF throws InvalidOperationException otherwise.
        /// </summary>
        private string BuildSelectionString(string typ, out string Other_Aspects
                                        , out string Asp_Planets, out string View_Extra, out string Soothe_Extra, out string Natal_Chakra)
        {
            // setting and the out parameters start as "" so that every path meets C#'s
            // definite-assignment rule. Each out string is then reassigned with '=' by its first
            // flag below, so these "" values never reach the caller.
            string setting = "";
            Other_Aspects = "";
            Asp_Planets = "";
            View_Extra = "";
            Soothe_Extra = "";
            Natal_Chakra = "";
            // Used only by the Yoga branch. Outside it, Raj_Yoga stays "" and is never read.
            string Raj_Yoga = "";


            #region Other_Aspects
            // IsChecked is a bool?, so comparing it with true maps both false and null to '0'.
            // Null is the indeterminate state of a three-state box. Only a definite tick writes
            // '1', and every flag in this method follows that rule.
            if (chk_OtherAspects_1.IsChecked == true)
                Other_Aspects = "1,";
            else
                Other_Aspects = "0,";

            if (chk_OtherAspects_2.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_3.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_4.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_5.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_6.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_7.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_8.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_9.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_10.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            if (chk_OtherAspects_11.IsChecked == true)
                Other_Aspects += "1,";
            else
                Other_Aspects += "0,";

            // Every flag in this group is appended with a trailing comma, so the string is always
            // 22 characters here and ends in ','. Dropping the last character leaves 21, e.g.
            // "1,0,0,0,0,0,0,0,0,0,1" for the first and last boxes ticked. The length is never
            // below 2, so Substring cannot throw.
            Other_Aspects = Other_Aspects.Substring(0, Other_Aspects.Length - 1);
            #endregion

            #region Asp_Planets
            // Asp_Planets is reset with '=' here, so its initial "" plays no part in the result.
            if (chk_Sun.IsChecked == true)
                Asp_Planets = "1,";
            else
                Asp_Planets = "0,";

            if (chk_Mon.IsChecked == true)
                Asp_Planets += "1,";
            else
                Asp_Planets += "0,";

            if (chk_Mer.IsChecked == true)
                Asp_Planets += "1,";
            else
                Asp_Planets += "0,";

            if (chk_Ven.IsChecked == true)
                Asp_Planets += "1,";
            else
                Asp_Planets += "0,";

            if (chk_Mar.IsChecked == true)
                Asp_Planets += "1,";
            else
                Asp_Planets += "0,";

            if (chk_Jup.IsChecked == true)
                Asp_Planets += "1,";
            else
                Asp_Planets += "0,";

            if (chk_Sat.IsChecked == true)
                Asp_Planets += "1,";
            else
                Asp_Planets += "0,";

            // Seven flags leave 14 characters, so the trim gives 13, e.g. "1,0,0,0,0,0,0" with
            // only chk_Sun ticked. The order is Sun, Mon, Mer, Ven, Mar, Jup, Sat, which is not
            // the Mar-before-Mer order used by the Transit and Match sections.
            Asp_Planets = Asp_Planets.Substring(0, Asp_Planets.Length - 1);
            #endregion

            #region View_Extra
            // View_Extra mixes two patterns. Its first four flags carry commas and its fifth does
            // not, so there is no Substring step, unlike Other_Aspects and Asp_Planets.
            if (chk_Benefic.IsChecked == true)
                View_Extra = "1,";
            else
                View_Extra = "0,";

            if (chk_Malefic.IsChecked == true)
                View_Extra += "1,";
            else
                View_Extra += "0,";

            if (chk_Retro.IsChecked == true)
                View_Extra += "1,";
            else
                View_Extra += "0,";

            if (chk_GeneralAspects.IsChecked == true)
                View_Extra += "1,";
            else
                View_Extra += "0,";

            // The last flag is appended without a comma, so this group needs no trim. The string
            // is always 9 characters, e.g. "1,0,0,0,1" with chk_Benefic and chk_Extra_Yogas
            // ticked. A control added after this one needs a comma added on this flag.
            if (chk_Extra_Yogas.IsChecked == true)
                View_Extra += "1";
            else
                View_Extra += "0";
            #endregion

            #region Soothe_Extra
            if (chk_Varna_Original.IsChecked == true)
                Soothe_Extra = "1,";
            else
                Soothe_Extra = "0,";

            if (chk_Varan.IsChecked == true)
                Soothe_Extra += "1,";
            else
                Soothe_Extra += "0,";

            if (chk_Maitri.IsChecked == true)
                Soothe_Extra += "1,";
            else
                Soothe_Extra += "0,";

            if (chk_Nadi.IsChecked == true)
                Soothe_Extra += "1,";
            else
                Soothe_Extra += "0,";

            // No trailing comma, so no trim: always 9 characters. Soothe_Extra is filled for every
            // typ from chk_Varna_Original, chk_Varan, chk_Maitri, chk_Nadi and chk_Pastan. The
            // Match branch's Varan, Maitri and Nadi sections read different controls
            // (GroupFiveOption boxes), so the two can disagree.
            if (chk_Pastan.IsChecked == true)
                Soothe_Extra += "1";
            else
                Soothe_Extra += "0";

            #endregion

            #region Natal_Chakra
            // Natal_Chakra is filled on every call, like the other four out strings, whatever typ
            // is.
            if (chk_Dosha_Asc.IsChecked == true)
                Natal_Chakra = "1,";
            else
                Natal_Chakra = "0,";

            if (chk_Dosha_Rah.IsChecked == true)
                Natal_Chakra += "1,";
            else
                Natal_Chakra += "0,";

            if (chk_Dosha_Ket.IsChecked == true)
                Natal_Chakra += "1,";
            else
                Natal_Chakra += "0,";

            if (chk_Outer_Sun.IsChecked == true)
                Natal_Chakra += "1,";
            else
                Natal_Chakra += "0,";

            if (chk_Outer_Mon.IsChecked == true)
                Natal_Chakra += "1,";
            else
                Natal_Chakra += "0,";

            if (chk_Natal_Chakra_6.IsChecked == true)
                Natal_Chakra += "1,";
            else
                Natal_Chakra += "0,";

            if (chk_Natal_Chakra_7.IsChecked == true)
                Natal_Chakra += "1,";
            else
                Natal_Chakra += "0,";

            // Seven flags with trailing commas trim down to 13 characters. Positions 1 to 3 come
            // from chk_Dosha_Asc, chk_Dosha_Rah and chk_Dosha_Ket; 4 and 5 from chk_Outer_Sun and
            // chk_Outer_Mon; 6 and 7 from chk_Natal_Chakra_6 and chk_Natal_Chakra_7.
            Natal_Chakra = Natal_Chakra.Substring(0, Natal_Chakra.Length - 1);
            #endregion

            #region Yoga
            // typ is matched with case-sensitive ordinal string equality, so "yoga" or "YOGA"
            // match nothing. A null, empty or unknown typ falls through every branch. The method
            // then returns "", but the five out strings are still filled.
            if (typ == "Yoga")
            {
                // setting is assigned with '=' and not appended to, so each branch builds its
                // result from scratch. The label text before ':' is part of the output format.
                setting = "PlnInSgn:";
                #region PlnInSgn
                // The first PlnInSgn flag comes from GroupTwoOption01CheckBox. The other ten come
                // from chk_PlnSgn_2 through chk_PlnSgn_11.
                if (GroupTwoOption01CheckBox.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_2.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_3.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_4.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_5.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_6.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_7.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_8.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_9.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_10.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                if (chk_PlnSgn_11.IsChecked == true)
                    setting += "1,";
                else
                    setting += "0,";

                // This trim works on setting itself, which already holds "PlnInSgn:" followed by
                // 11 flags that each end in ','. Removing one character removes only that final
                // comma, e.g. "PlnInSgn:0,1,0,0,0,0,0,0,0,0,0". Any text appended to setting
                // before this line would be cut instead.
                setting = setting.Substring(0, setting.Length - 1);
                #endregion

                // '#' separates sections. It is written before each new label rather than after
                // each group, so the Yoga result never ends with '#'.
                setting += "#";
                // PlnInHse is the second Yoga entry, at index 1 after splitting on '#'. It carries
                // 11 flags from chk_PlnHse_1 to chk_PlnHse_11.
                setting += "PlnInHse:";

                #region PlnInHse
                // Raj_Yoga is a scratch buffer shared by every Yoga group after PlnInSgn. The
                // first flag of each group is assigned with '=', which drops the previous group's
                // flags. With '+=' here, the previous group's flags would be repeated inside this
                // section.
                if (chk_PlnHse_1.IsChecked == true)
                    Raj_Yoga = "1,";
                else
                    Raj_Yoga = "0,";

                if (chk_PlnHse_2.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_3.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_4.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_5.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_6.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_7.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_8.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_9.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnHse_10.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                // The last PlnInHse flag has no comma, so this group needs no trim before it is
                // appended. It is always 21 characters.
                if (chk_PlnHse_11.IsChecked == true)
                    Raj_Yoga += "1";
                else
                    Raj_Yoga += "0";

                // Appends the 21-character flag list straight after "PlnInHse:", e.g.
                // "PlnInHse:0,0,1,0,0,0,0,0,0,0,0".
                setting += Raj_Yoga;
                #endregion

                setting += "#";
                // PlnInNak is the third Yoga entry, at index 2. It carries 11 flags from
                // chk_PlnNak_1 to chk_PlnNak_11.
                setting += "PlnInNak:";

                #region PlnInNak
                // Raj_Yoga still holds the PlnInHse flags at this point; the '=' here discards
                // them before PlnInNak is built.
                if (chk_PlnNak_1.IsChecked == true)
                    Raj_Yoga = "1,";
                else
                    Raj_Yoga = "0,";

                if (chk_PlnNak_2.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_3.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_4.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_5.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_6.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_7.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_8.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_9.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_10.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnNak_11.IsChecked == true)
                    Raj_Yoga += "1";
                else
                    Raj_Yoga += "0";

                setting += Raj_Yoga;
                #endregion

                setting += "#";
                // PlnPlnHse is the fourth Yoga entry, at index 3. It carries 8 flags in the order
                // Sun, Mon, Mer, Ven, Mar, Jup, Sat, Rah, which is 15 characters.
                setting += "PlnPlnHse:";

                #region PlnPlnHse
                if (chk_PlnPln_Sun.IsChecked == true)
                    Raj_Yoga = "1,";
                else
                    Raj_Yoga = "0,";

                if (chk_PlnPln_Mon.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnPln_Mer.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnPln_Ven.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnPln_Mar.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnPln_Jup.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_PlnPln_Sat.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                // The Rah flag is last and has no comma, keeping PlnPlnHse at 8 flags and 15
                // characters with no trim.
                if (chk_PlnPln_Rah.IsChecked == true)
                    Raj_Yoga += "1";
                else
                    Raj_Yoga += "0";

                setting += Raj_Yoga;
                #endregion

                setting += "#";
                // PlnPlnSgn is the fifth Yoga entry, at index 4. Like PlnPlnHse, it has 8 flags in
                // the order Sun, Mon, Mer, Ven, Mar, Jup, Sat, Rah, but it reads the chk_Pln_
                // controls rather than chk_PlnPln_.
                setting += "PlnPlnSgn:";

                #region PlnPlnSgn
                if (chk_Pln_Sun.IsChecked == true)
                    Raj_Yoga = "1,";
                else
                    Raj_Yoga = "0,";

                if (chk_Pln_Mon.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_Pln_Mer.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_Pln_Ven.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_Pln_Mar.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_Pln_Jup.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_Pln_Sat.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_Pln_Rah.IsChecked == true)
                    Raj_Yoga += "1";
                else
                    Raj_Yoga += "0";
                
                setting += Raj_Yoga;
                #endregion

                setting += "#";
                // LrInSgn is the sixth Yoga entry, at index 5. It carries 13 flags from
                // chk_LrdSgn_1 to chk_LrdSgn_13, which is 25 characters.
                setting += "LrInSgn:";

                #region LrInSgn
                if (chk_LrdSgn_1.IsChecked == true)
                    Raj_Yoga = "1,";
                else
                    Raj_Yoga = "0,";

                if (chk_LrdSgn_2.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_3.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_4.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_5.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_6.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_7.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_8.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_9.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_10.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_11.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_12.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdSgn_13.IsChecked == true)
                    Raj_Yoga += "1";
                else
                    Raj_Yoga += "0";

                setting += Raj_Yoga;
                #endregion

                setting += "#";
                // LrInHse is the seventh and last Yoga entry, at index 6. It carries 13 flags from
                // chk_LrdHouse_1 to chk_LrdHouse_13.
                setting += "LrInHse:";

                #region LrInHse
                if (chk_LrdHouse_1.IsChecked == true)
                    Raj_Yoga = "1,";
                else
                    Raj_Yoga = "0,";

                if (chk_LrdHouse_2.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_3.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_4.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_5.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_6.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_7.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_8.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_9.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_10.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_11.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_12.IsChecked == true)
                    Raj_Yoga += "1,";
                else
                    Raj_Yoga += "0,";

                if (chk_LrdHouse_13.IsChecked == true)
                    Raj_Yoga += "1";
                else
                    Raj_Yoga += "0";

                // LrInHse is the last Yoga section, so no '#' follows it. The Yoga result always
                // has 7 sections, 75 flags and 6 separators, for 212 characters in all. Splitting
                // on '#' gives PlnInSgn, PlnInHse, PlnInNak, PlnPlnHse, PlnPlnSgn, LrInSgn and
                // LrInHse, at index 0 to 6.
                setting += Raj_Yoga;
                #endregion
            }
            #endregion

            #region Dasha
            else if (typ == "Dasha")
            {
                // times is declared separately in the Dasha and Transit branches, so each branch
                // has its own buffer. In every group its first flag is assigned with '=', which
                // clears the previous group.
                string times = "";
                // MDADPD is the first Dasha entry, at index 0. It holds 3 flags from
                // chk_MDADPD_MD, chk_MDADPD_AD and chk_MDADPD_PD, e.g. "MDADPD:1,1,0".
                setting = "MDADPD:";
                if (chk_MDADPD_MD.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_MDADPD_AD.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_MDADPD_PD.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                // The Dasha branch appends '#' after each group rather than before each label. The
                // last group skips it, which keeps the result free of a trailing '#'.
                setting += times + "#";

                // DashaPln is the second Dasha entry, at index 1. It carries 10 flags from
                // chk_Du_1 to chk_Du_10, which is 19 characters.
                setting += "DashaPln:";

                #region DashaPln
                if (chk_Du_1.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_Du_2.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_3.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_4.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_5.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_6.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_7.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_8.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_9.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Du_10.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // LordPln is the third Dasha entry, at index 2. It carries 10 flags from
                // chk_Lord_1 to chk_Lord_10.
                setting += "LordPln:";

                #region LordPln
                if (chk_Lord_1.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_Lord_2.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_3.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_4.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_5.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_6.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_7.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_8.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_9.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_Lord_10.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // LordPlnAspects is the fourth Dasha entry, at index 3. It carries 6 flags in the
                // order CnjNak, CnjPln, 200, 123, 180, None, which is 11 characters.
                setting += "LordPlnAspects:";

                #region LordPlnAspects
                if (chk_LrdAsp_CnjNak.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_LrdAsp_CnjPln.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_LrdAsp_200.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_LrdAsp_123.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_LrdAsp_180.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_LrdAsp_None.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                // LordPlnAspects is the last Dasha section, so only its flags are appended, with
                // no '#'. The Dasha result has 4 sections, 29 flags and 3 separators, for 96
                // characters in all.
                setting += times;
                #endregion
            }
            #endregion

            #region Transit
            else if (typ == "Transit")
            {
                string times = "";
                // OverNatalAsc is Transit entry 1 of 52, at index 0. Each planet gets a 10-flag
                // plain entry followed by a 13-flag HL entry, in the order Asc, Sun, Mon, Mar,
                // Mer, Jup, Ven, Sat, Rah, Ket, covering indices 0 to 19.
                setting = "OverNatalAsc:";

                #region OverNatalAsc
                // The first OverNatalAsc flag comes from GroupFourOption01CheckBox. The other nine
                // come from chk_OMAsc2nd through chk_OMAsc10th. Every plain Over... group in this
                // branch follows this pattern, taking its first flag from its own
                // GroupFourOptionNN box, numbered 01 to 26.
                if (GroupFourOption01CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMAsc2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                // As in Dasha, the '#' goes after the group. Only the final Transit group,
                // OverNakLrdHL, leaves it off.
                setting += times + "#";
                #endregion
                // Each HL group carries 13 flags (1stHL to 13thHL), while the plain group before
                // it carries 10. That is 25 characters of flags against 19. The HL group's first
                // flag comes from a chk_ control, not a GroupFourOption box.
                setting += "OverNatalAscHL:";

                #region OverNatalAscHL
                if (chk_OMAsc1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMAsc2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMAsc13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalSun is Transit entry 3, at index 2. Its first flag comes from
                // GroupFourOption02CheckBox and the rest from chk_OMSun2nd to chk_OMSun10th.
                setting += "OverNatalSun:";

                #region OverNatalSun
                if (GroupFourOption02CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSun2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalSunHL is Transit entry 4, at index 3. It carries 13 flags from
                // chk_OMSun1stHL to chk_OMSun13thHL.
                setting += "OverNatalSunHL:";

                #region OverNatalSunHL
                if (chk_OMSun1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSun2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSun13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalMon is Transit entry 5, at index 4. Its first flag comes from
                // GroupFourOption03CheckBox.
                setting += "OverNatalMon:";

                #region OverNatalMon
                if (GroupFourOption03CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMMon2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalMonHL is Transit entry 6, at index 5, with 13 flags.
                setting += "OverNatalMonHL:";

                #region OverNatalMonHL
                if (chk_OMMon1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMMon2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMon13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalMar is Transit entry 7, at index 6. Mar comes before Mer here, unlike
                // the Asp_Planets out string. Its first flag comes from GroupFourOption04CheckBox.
                setting += "OverNatalMar:";

                #region OverNatalMar
                if (GroupFourOption04CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMMar2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalMarHL is Transit entry 8, at index 7, with 13 flags.
                setting += "OverNatalMarHL:";

                #region OverNatalMarHL
                if (chk_OMMar1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMMar2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMar13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalMer is Transit entry 9, at index 8. Its first flag comes from
                // GroupFourOption05CheckBox.
                setting += "OverNatalMer:";

                #region OverNatalMer
                if (GroupFourOption05CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMMer2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalMerHL is Transit entry 10, at index 9, with 13 flags.
                setting += "OverNatalMerHL:";

                #region OverNatalMerHL
                if (chk_OMMer1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMMer2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMMer13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalJup is Transit entry 11, at index 10. Its first flag comes from
                // GroupFourOption06CheckBox.
                setting += "OverNatalJup:";

                #region OverNatalJup
                if (GroupFourOption06CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMJup2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalJupHL is Transit entry 12, at index 11, with 13 flags.
                setting += "OverNatalJupHL:";

                #region OverNatalJupHL
                if (chk_OMJup1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMJup2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMJup13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalVen is Transit entry 13, at index 12. Ven comes after Jup here, unlike
                // the Asp_Planets order. Its first flag comes from GroupFourOption07CheckBox.
                setting += "OverNatalVen:";

                #region OverNatalVen
                if (GroupFourOption07CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMVen2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalVenHL is Transit entry 14, at index 13, with 13 flags.
                setting += "OverNatalVenHL:";

                #region OverNatalVenHL
                if (chk_OMVen1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMVen2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMVen13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalSat is Transit entry 15, at index 14. Its first flag comes from
                // GroupFourOption08CheckBox.
                setting += "OverNatalSat:";

                #region OverNatalSat
                if (GroupFourOption08CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSat2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalSatHL is Transit entry 16, at index 15, with 13 flags.
                setting += "OverNatalSatHL:";

                #region OverNatalSatHL
                if (chk_OMSat1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSat2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSat13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalRah is Transit entry 17, at index 16. Its first flag comes from
                // GroupFourOption09CheckBox.
                setting += "OverNatalRah:";

                #region OverNatalRah
                if (GroupFourOption09CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMRah2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalRahHL is Transit entry 18, at index 17, with 13 flags.
                setting += "OverNatalRahHL:";

                #region OverNatalRahHL
                if (chk_OMRah1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMRah2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMRah13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNatalKet is Transit entry 19, at index 18, and the last planet group. Its
                // first flag comes from GroupFourOption10CheckBox.
                setting += "OverNatalKet:";

                #region OverNatalKet
                if (GroupFourOption10CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMKet2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNatalKetHL is Transit entry 20, at index 19. After it come the twelve
                // OverHouseLrd pairs.
                setting += "OverNatalKetHL:";

                #region OverNatalKetHL
                if (chk_OMKet1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMKet2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMKet13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd1 is Transit entry 21, at index 20. OverHouseLrdN sits at index 18 +
                // 2N and its HL partner at 19 + 2N, so OverHouseLrd12 lands at index 42. The first
                // flag comes from GroupFourOption11CheckBox.
                setting += "OverHouseLrd1:";

                #region OverHouseLrd1
                if (GroupFourOption11CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_1_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd1HL is at index 21. It carries 13 flags from chk_OHLrd_1_1stHL to
                // chk_OHLrd_1_13thHL.
                setting += "OverHouseLrd1HL:";

                #region OverHouseLrd1HL
                if (chk_OHLrd_1_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_1_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_1_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd2 is at index 22, with its first flag from
                // GroupFourOption12CheckBox. The GroupFourOption number runs 10 ahead of the
                // house-lord number, e.g. 12 for Lrd2.
                setting += "OverHouseLrd2:";

                #region OverHouseLrd2
                if (GroupFourOption12CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_2_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd2HL is at index 23, with 13 flags.
                setting += "OverHouseLrd2HL:";

                #region OverHouseLrd2HL
                if (chk_OHLrd_2_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_2_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_2_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd3 is at index 24, with its first flag from
                // GroupFourOption13CheckBox.
                setting += "OverHouseLrd3:";

                #region OverHouseLrd3
                if (GroupFourOption13CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_3_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd3HL is at index 25, with 13 flags.
                setting += "OverHouseLrd3HL:";

                #region OverHouseLrd3HL
                if (chk_OHLrd_3_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_3_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_3_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd4 is at index 26, with its first flag from
                // GroupFourOption14CheckBox.
                setting += "OverHouseLrd4:";

                #region OverHouseLrd4
                if (GroupFourOption14CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_4_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd4HL is at index 27, with 13 flags.
                setting += "OverHouseLrd4HL:";

                #region OverHouseLrd4HL
                if (chk_OHLrd_4_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_4_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_4_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd5 is at index 28, with its first flag from
                // GroupFourOption15CheckBox.
                setting += "OverHouseLrd5:";

                #region OverHouseLrd5
                if (GroupFourOption15CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_5_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd5HL is at index 29, with 13 flags.
                setting += "OverHouseLrd5HL:";

                #region OverHouseLrd5HL
                if (chk_OHLrd_5_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_5_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_5_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd6 is at index 30, with its first flag from
                // GroupFourOption16CheckBox.
                setting += "OverHouseLrd6:";

                #region OverHouseLrd6
                if (GroupFourOption16CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_6_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd6HL is at index 31, with 13 flags.
                setting += "OverHouseLrd6HL:";

                #region OverHouseLrd6HL
                if (chk_OHLrd_6_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_6_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_6_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd7 is at index 32, with its first flag from
                // GroupFourOption17CheckBox.
                setting += "OverHouseLrd7:";

                #region OverHouseLrd7
                if (GroupFourOption17CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_7_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd7HL is at index 33, with 13 flags.
                setting += "OverHouseLrd7HL:";

                #region OverHouseLrd7HL
                if (chk_OHLrd_7_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_7_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_7_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd8 is at index 34, with its first flag from
                // GroupFourOption18CheckBox.
                setting += "OverHouseLrd8:";

                #region OverHouseLrd8
                if (GroupFourOption18CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_8_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd8HL is at index 35, with 13 flags.
                setting += "OverHouseLrd8HL:";

                #region OverHouseLrd8HL
                if (chk_OHLrd_8_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_8_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_8_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd9 is at index 36, with its first flag from
                // GroupFourOption19CheckBox.
                setting += "OverHouseLrd9:";

                #region OverHouseLrd9
                if (GroupFourOption19CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_9_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd9HL is at index 37, with 13 flags.
                setting += "OverHouseLrd9HL:";

                #region OverHouseLrd9HL
                if (chk_OHLrd_9_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_9_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_9_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd10 is at index 38, with its first flag from
                // GroupFourOption20CheckBox. From here the label gains a digit: "OverHouseLrd10:"
                // is 15 characters against 14 for Lrd1 to Lrd9.
                setting += "OverHouseLrd10:";

                #region OverHouseLrd10
                if (GroupFourOption20CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_10_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd10HL is at index 39, with 13 flags.
                setting += "OverHouseLrd10HL:";

                #region OverHouseLrd10HL
                if (chk_OHLrd_10_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_10_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_10_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd11 is at index 40, with its first flag from
                // GroupFourOption21CheckBox.
                setting += "OverHouseLrd11:";

                #region OverHouseLrd11
                if (GroupFourOption21CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_11_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd11HL is at index 41, with 13 flags.
                setting += "OverHouseLrd11HL:";

                #region OverHouseLrd11HL
                if (chk_OHLrd_11_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_11_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_11_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverHouseLrd12 is at index 42, with its first flag from
                // GroupFourOption22CheckBox.
                setting += "OverHouseLrd12:";

                #region OverHouseLrd12
                if (GroupFourOption22CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_12_2nd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_3rd.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_4th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_5th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_6th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_7th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_8th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_9th.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_10th.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverHouseLrd12HL is at index 43, the last house-lord entry.
                setting += "OverHouseLrd12HL:";

                #region OverHouseLrd12HL
                if (chk_OHLrd_12_1stHL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OHLrd_12_2ndHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_3rdHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_4thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_5thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_6thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_7thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_8thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_9thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_10thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_11thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_12thHL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OHLrd_12_13thHL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverSgn is at index 44. Its first flag comes from GroupFourOption23CheckBox and
                // the rest from chk_OMSgn_2 to chk_OMSgn_10.
                setting += "OverSgn:";

                #region OverSgn
                if (GroupFourOption23CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSgn_2.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_3.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_4.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_5.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_6.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_7.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_8.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_9.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_10.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverSgnHL is at index 45. It carries 13 flags from chk_OMSgn_1HL to
                // chk_OMSgn_13HL.
                setting += "OverSgnHL:";

                #region OverSgnHL
                if (chk_OMSgn_1HL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSgn_2HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_3HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_4HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_5HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_6HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_7HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_8HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_9HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_10HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_11HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_12HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_13HL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverSgnLrd is at index 46, with its first flag from GroupFourOption24CheckBox.
                setting += "OverSgnLrd:";

                #region OverSgnLrd
                if (GroupFourOption24CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSgn_Lrd_2.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_3.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_4.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_5.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_6.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_7.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_8.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_9.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_10.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverSgnLrdHL is at index 47, with 13 flags.
                setting += "OverSgnLrdHL:";

                #region OverSgnLrdHL
                if (chk_OMSgn_Lrd_1HL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMSgn_Lrd_2HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_3HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_4HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_5HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_6HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_7HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_8HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_9HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_10HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_11HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_12HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMSgn_Lrd_13HL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNak is at index 48, with its first flag from GroupFourOption25CheckBox.
                setting += "OverNak:";

                #region OverNak
                if (GroupFourOption25CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMNak_2.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_3.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_4.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_5.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_6.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_7.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_8.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_9.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_10.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNakHL is at index 49, with 13 flags.
                setting += "OverNakHL:";

                #region OverNakHL
                if (chk_OMNak_1HL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMNak_2HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_3HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_4HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_5HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_6HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_7HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_8HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_9HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_10HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_11HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_12HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_13HL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion

                // OverNakLrd is at index 50, with its first flag from GroupFourOption26CheckBox,
                // the last of the GroupFourOption boxes.
                setting += "OverNakLrd:";

                #region OverNakLrd
                if (GroupFourOption26CheckBox.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMNak_Lrd_2.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_3.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_4.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_5.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_6.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_7.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_8.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_9.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_10.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                setting += times + "#";
                #endregion
                // OverNakLrdHL is at index 51, the last Transit entry, with 13 flags.
                setting += "OverNakLrdHL:";

                #region OverNakLrdHL
                if (chk_OMNak_Lrd_1HL.IsChecked == true)
                    times = "1,";
                else
                    times = "0,";

                if (chk_OMNak_Lrd_2HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_3HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_4HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_5HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_6HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_7HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_8HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_9HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_10HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_11HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_12HL.IsChecked == true)
                    times += "1,";
                else
                    times += "0,";

                if (chk_OMNak_Lrd_13HL.IsChecked == true)
                    times += "1";
                else
                    times += "0";

                // OverNakLrdHL is the last Transit section, so no '#' follows it. The Transit
                // result has 52 sections (26 with 10 flags, 26 with 13), 598 flags and 51
                // separators, for 1925 characters in all.
                setting += times;
                #endregion
            }
            #endregion

            #region Match
            else if (typ == "Match")
            {
                // Match_View serves every Match group. As elsewhere, each group's first flag is
                // assigned with '=', so no flags carry over from the group before.
                string Match_View = "";
                // Match_FromTo is Match entry 1 of 53, at index 0. It is followed by eight
                // one-flag entries and then 44 entries of 11 flags each.
                setting = "Match_FromTo:";

                #region Match_FromTo
                if (chk_Match_FromTo.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_nAgna_Drake.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                // Match_FromTo has two flags that both end in ',', so the trim leaves 3
                // characters, e.g. "1,0" when only chk_Match_FromTo is ticked.
                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#"; 
                #endregion

                #region Varan
                // Varan is at index 1 and reads GroupFiveOption01CheckBox, not chk_Varan.
                setting += "Varan:";
                if (GroupFiveOption01CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                // A single flag is written as "1," or "0,", and the trim leaves just "1" or "0",
                // so this entry reads "Varan:1" or "Varan:0". Vashya, Tara, Yoni, Maitri, Gana,
                // Bhakoot and Nadi each repeat this one-flag pattern.
                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Vashya
                // Vashya is at index 2, with one flag from GroupFiveOption02CheckBox.
                setting += "Vashya:";
                if (GroupFiveOption02CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Tara
                // Tara is at index 3, with one flag from GroupFiveOption03CheckBox.
                setting += "Tara:";
                if (GroupFiveOption03CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Yoni
                // Yoni is at index 4, with one flag from GroupFiveOption04CheckBox.
                setting += "Yoni:";
                if (GroupFiveOption04CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Maitri
                // Maitri is at index 5 and reads GroupFiveOption05CheckBox, not chk_Maitri.
                setting += "Maitri:";
                if (GroupFiveOption05CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Gana
                // Gana is at index 6, with one flag from GroupFiveOption06CheckBox.
                setting += "Gana:";
                if (GroupFiveOption06CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Bhakoot
                // Bhakoot is at index 7, with one flag from GroupFiveOption07CheckBox.
                setting += "Bhakoot:";
                if (GroupFiveOption07CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Nadi
                // Nadi is at index 8 and reads GroupFiveOption08CheckBox, not chk_Nadi.
                setting += "Nadi:";
                if (GroupFiveOption08CheckBox.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                Match_View = Match_View.Substring(0, Match_View.Length - 1);
                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_All
                // Match_InHouse_All is at index 9. The four Match families that follow (InHouse,
                // InSign, InNak, InNak36) each run All, Asc, Sun, Mon, Mar, Mer, Jup, Ven, Sat,
                // Rah, Ket: 11 entries of 11 flags, at 21 characters each.
                setting += "Match_InHouse_All:";
                if (chk_MarriageHouseLord1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                // The eleventh flag has no comma, so the 11-flag Match groups need no trim, unlike
                // Match_FromTo and the one-flag entries above.
                if (chk_MarriageHouseLord11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Asc
                // Match_InHouse_Asc is at index 10.
                setting += "Match_InHouse_Asc:";
                if (chk_MarriageHouseLord_Asc1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Asc2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Asc11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Sun
                // Match_InHouse_Sun is at index 11.
                setting += "Match_InHouse_Sun:";
                if (chk_MarriageHouseLord_Sun1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Sun2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sun11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Mon
                // Match_InHouse_Mon is at index 12.
                setting += "Match_InHouse_Mon:";
                if (chk_MarriageHouseLord_Mon1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Mon2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mon11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Mar
                // Match_InHouse_Mar is at index 13. Mar comes before Mer in all four Match
                // families.
                setting += "Match_InHouse_Mar:";
                if (chk_MarriageHouseLord_Mar1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Mar2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mar11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Mer
                // Match_InHouse_Mer is at index 14.
                setting += "Match_InHouse_Mer:";
                if (chk_MarriageHouseLord_Mer1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Mer2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Mer11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Jup
                // Match_InHouse_Jup is at index 15.
                setting += "Match_InHouse_Jup:";
                if (chk_MarriageHouseLord_Jup1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Jup2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Jup11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Ven
                // Match_InHouse_Ven is at index 16.
                setting += "Match_InHouse_Ven:";
                if (chk_MarriageHouseLord_Ven1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Ven2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ven11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Sat
                // Match_InHouse_Sat is at index 17.
                setting += "Match_InHouse_Sat:";
                if (chk_MarriageHouseLord_Sat1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Sat2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Sat11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Rah
                // Match_InHouse_Rah is at index 18.
                setting += "Match_InHouse_Rah:";
                if (chk_MarriageHouseLord_Rah1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Rah2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Rah11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InHouse_Ket
                // Match_InHouse_Ket is at index 19, closing the InHouse family.
                setting += "Match_InHouse_Ket:";
                if (chk_MarriageHouseLord_Ket1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageHouseLord_Ket2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageHouseLord_Ket11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_All
                // Match_InSign_All is at index 20. The InSign family spans indices 20 to 30 and
                // reads the chk_MarriageSignLord controls.
                setting += "Match_InSign_All:";
                if (chk_MarriageSignLord1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord11.IsChecked == true) Match_View += "1";
                else Match_View += "0";
                             
                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Asc
                // Match_InSign_Asc is at index 21.
                setting += "Match_InSign_Asc:";
                if (chk_MarriageSignLord_Asc1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Asc2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Asc11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Sun
                // Match_InSign_Sun is at index 22.
                setting += "Match_InSign_Sun:";
                if (chk_MarriageSignLord_Sun1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Sun2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sun11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Mon
                // Match_InSign_Mon is at index 23.
                setting += "Match_InSign_Mon:";
                if (chk_MarriageSignLord_Mon1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Mon2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mon11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Mar
                // Match_InSign_Mar is at index 24.
                setting += "Match_InSign_Mar:";
                if (chk_MarriageSignLord_Mar1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Mar2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mar11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Mer
                // Match_InSign_Mer is at index 25.
                setting += "Match_InSign_Mer:";
                if (chk_MarriageSignLord_Mer1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Mer2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Mer11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Jup
                // Match_InSign_Jup is at index 26.
                setting += "Match_InSign_Jup:";
                if (chk_MarriageSignLord_Jup1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Jup2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Jup11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Ven
                // Match_InSign_Ven is at index 27.
                setting += "Match_InSign_Ven:";
                if (chk_MarriageSignLord_Ven1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Ven2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ven11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Sat
                // Match_InSign_Sat is at index 28.
                setting += "Match_InSign_Sat:";
                if (chk_MarriageSignLord_Sat1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Sat2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Sat11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Rah
                // Match_InSign_Rah is at index 29.
                setting += "Match_InSign_Rah:";
                if (chk_MarriageSignLord_Rah1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Rah2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Rah11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InSign_Ket
                // Match_InSign_Ket is at index 30, closing the InSign family.
                setting += "Match_InSign_Ket:";
                if (chk_MarriageSignLord_Ket1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageSignLord_Ket2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageSignLord_Ket11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_All
                // Match_InNak_All is at index 31. The InNak family spans indices 31 to 41 and
                // reads the chk_MarriageNakLord controls, whose names put an underscore before the
                // number.
                setting += "Match_InNak_All:";
                if (chk_MarriageNakLord_All_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_All_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_All_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Asc
                // Match_InNak_Asc is at index 32.
                setting += "Match_InNak_Asc:";
                if (chk_MarriageNakLord_Asc_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Asc_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Asc_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Sun
                // Match_InNak_Sun is at index 33.
                setting += "Match_InNak_Sun:";
                if (chk_MarriageNakLord_Sun_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Sun_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sun_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Mon
                // Match_InNak_Mon is at index 34.
                setting += "Match_InNak_Mon:";
                if (chk_MarriageNakLord_Mon_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Mon_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mon_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Mar
                // Match_InNak_Mar is at index 35.
                setting += "Match_InNak_Mar:";
                if (chk_MarriageNakLord_Mar_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Mar_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mar_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Mer
                // Match_InNak_Mer is at index 36.
                setting += "Match_InNak_Mer:";
                if (chk_MarriageNakLord_Mer_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Mer_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Mer_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Jup
                // Match_InNak_Jup is at index 37.
                setting += "Match_InNak_Jup:";
                if (chk_MarriageNakLord_Jup_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Jup_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Jup_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Ven
                // Match_InNak_Ven is at index 38.
                setting += "Match_InNak_Ven:";
                if (chk_MarriageNakLord_Ven_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Ven_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ven_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Sat
                // Match_InNak_Sat is at index 39.
                setting += "Match_InNak_Sat:";
                if (chk_MarriageNakLord_Sat_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Sat_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Sat_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Rah
                // Match_InNak_Rah is at index 40.
                setting += "Match_InNak_Rah:";
                if (chk_MarriageNakLord_Rah_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Rah_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Rah_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak_Ket
                // Match_InNak_Ket is at index 41, closing the InNak family.
                setting += "Match_InNak_Ket:";
                if (chk_MarriageNakLord_Ket_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_MarriageNakLord_Ket_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_MarriageNakLord_Ket_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_All
                // Match_InNak36_All is at index 42. The InNak36 family spans indices 42 to 52 and
                // reads the chk_AsptNakLord controls, except for its last entry.
                setting += "Match_InNak36_All:";
                if (chk_AsptNakLord_All_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_All_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_All_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Asc
                // Match_InNak36_Asc is at index 43.
                setting += "Match_InNak36_Asc:";
                if (chk_AsptNakLord_Asc_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Asc_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Asc_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Sun
                // Match_InNak36_Sun is at index 44.
                setting += "Match_InNak36_Sun:";
                if (chk_AsptNakLord_Sun_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Sun_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sun_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Mon
                // Match_InNak36_Mon is at index 45.
                setting += "Match_InNak36_Mon:";
                if (chk_AsptNakLord_Mon_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Mon_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mon_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Mar
                // Match_InNak36_Mar is at index 46.
                setting += "Match_InNak36_Mar:";
                if (chk_AsptNakLord_Mar_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Mar_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mar_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Mer
                // Match_InNak36_Mer is at index 47.
                setting += "Match_InNak36_Mer:";
                if (chk_AsptNakLord_Mer_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Mer_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Mer_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Jup
                // Match_InNak36_Jup is at index 48.
                setting += "Match_InNak36_Jup:";
                if (chk_AsptNakLord_Jup_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Jup_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Jup_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Ven
                // Match_InNak36_Ven is at index 49.
                setting += "Match_InNak36_Ven:";
                if (chk_AsptNakLord_Ven_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Ven_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Ven_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Sat
                // Match_InNak36_Sat is at index 50.
                setting += "Match_InNak36_Sat:";
                if (chk_AsptNakLord_Sat_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Sat_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Sat_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Rah
                // Match_InNak36_Rah is at index 51.
                setting += "Match_InNak36_Rah:";
                if (chk_AsptNakLord_Rah_1.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (chk_AsptNakLord_Rah_2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_10.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (chk_AsptNakLord_Rah_11.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                setting += Match_View + "#";
                #endregion

                #region Match_InNak36_Ket
                // Match_InNak36_Ket is at index 52, the last Match entry.
                setting += "Match_InNak36_Ket:";
                // The Match_InNak36_Ket flags come from ItemCheckBox0 through ItemCheckBox10, in
                // that order, not from chk_AsptNakLord controls. Their order here alone fixes each
                // flag's place.
                if (ItemCheckBox0.IsChecked == true) Match_View = "1,";
                else Match_View = "0,";

                if (ItemCheckBox1.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox2.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox3.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox4.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox5.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox6.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox7.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox8.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox9.IsChecked == true) Match_View += "1,";
                else Match_View += "0,";

                if (ItemCheckBox10.IsChecked == true) Match_View += "1";
                else Match_View += "0";

                // Match_InNak36_Ket is the last Match section, so no '#' is appended. The Match
                // result has 53 sections, 494 flags and 52 separators.
                setting += Match_View;
                #endregion
            }
            #endregion

            // For a matched typ, the length of the result depends only on typ, never on which
            // boxes are ticked, because every flag is one character. Yoga gives 212 characters,
            // Dasha 96 and Transit 1925. For an unmatched typ the result is "".
            return setting;
        }
        #endregion
    }
}
