using System;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class ResearchCalcSaveControl : Window
    {
        /// <summary>
        /// Restores a saved query into the window. Every flag string is a comma list of byte
        /// numbers, where 0 leaves a box clear and any other value from 1 to 255 ticks it. A value
        /// outside 0-255 makes Convert.ToByte throw OverflowException, and a non-numeric value
        /// throws FormatException. A list with fewer items than the code indexes throws
        /// IndexOutOfRangeException, and so does a section with no colon, because parts[1] is then
        /// missing. None of these are caught, so one bad field stops the restore partway and leaves
        /// the window half filled. A null argument throws NullReferenceException at its Split.
        /// </summary>
        private void PopulateChartChecks(String calcType, String firstFlags, String secondFlags, String thirdFlags, String fourthFlags, String fifthFlags, String code, String detailFlags, String extra, String testValues, String number)
        {
            Textcode.Text = code;
            // firstFlags must hold at least 11 items. The items are read by position, so the
            // saving code has to write the boxes in exactly this order.
            String[] flags1 = firstFlags.Split(',');
            Yogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[0]));
            Yogasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[1]));
            Yogathird.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[2]));
            Yogafirst_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[3]));
            one_Yogaforth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[4]));
            one_Yogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[5]));
            Yogafourth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[6]));
            one_Yogathird.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[7]));
            one_Yogaforth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[8]));
            Yogafifth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[9]));
            two_Yogaforth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags1[10]));
            
            // secondFlags must hold at least 7 items, read by position.
            String[] flags2 = secondFlags.Split(',');
            Yoganone.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[0]));
            two_Yogasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[1]));
            two_Yogathird.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[2]));
            Yogaevery.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[3]));
            Yogaoden_Yogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[4]));
            Yogaoden_Yogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[5]));
            two_Yogaforth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags2[6]));
            
            // thirdFlags must hold at least 5 items.
            String[] flags3 = thirdFlags.Split(',');
            four_Yogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags3[0]));
            four_Yogafirst_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(flags3[1]));
            five_Yogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags3[2]));
            five_Yogafirst_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(flags3[3]));
            five_Yogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags3[4]));
            
            // fourthFlags must hold at least 5 items.
            String[] flags4 = fourthFlags.Split(',');
            Yogathird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags4[0]));
            one_Yogafifth_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(flags4[1]));
            Yogafifth_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(flags4[2]));
            two_Yogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags4[3]));
            two_Yogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags4[4]));

            // fifthFlags must hold at least 7 items.
            String[] flags5 = fifthFlags.Split(',');
            Yogaone.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[0]));
            Yogalagna.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[1]));
            one_Yogafourth.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[2]));
            one_Yogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[3]));
            one_Yogafourth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[4]));
            Yogalagnafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[5]));
            Yogalagnasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(flags5[6]));

            // Limit is raised only around the selection change, so whatever handler checks it can
            // tell this programmatic change from a user's choice. It is lowered again before the
            // explicit call below.
            Limit = true;
            combotype5.SelectedItem = calcType;
            Limit = false;
            // The mode handler is called directly with null sender and args, so the mode-dependent
            // parts of the window update for calcType before the boxes below are ticked. If the
            // handler clears or hides boxes, moving this call after the detail parsing would wipe
            // the restored state.
            OnResultModeSelectionChanged(null, null);
            
            TextNumber.Text = number;
            // testValues is a '#' list in this layout: item 0 is the first test flag, items 1 to
            // 10 are "a,b" pairs for the ten range rows, and items 11 to 13 are optional flags for
            // the three later tests. For example, "1#3,5#0,0#0,0#0,0#0,0" has 6 items, so only
            // rows 0 to 4 are filled.
            String[] type = testValues.Split('#');

            // Everything is reset first, so a short or empty testValues leaves no values from an
            // earlier query. An empty string splits to one item, which skips both blocks below and
            // keeps the cleared state.
            CheckTest0.IsChecked = false;
            CheckTest1.IsChecked = false;
            CheckTest2.IsChecked = false;
            CheckTest3.IsChecked = false;
            TextTest01.Text = "";
            TextTest02.Text = "";
            TextTest11.Text = "";
            TextTest12.Text = "";
            TextTest21.Text = "";
            TextTest22.Text = "";
            TextTest31.Text = "";
            TextTest32.Text = "";
            TextTest41.Text = "";
            TextTest42.Text = "";
            TextTest51.Text = "";
            TextTest52.Text = "";
            TextTest61.Text = "";
            TextTest62.Text = "";
            TextTest71.Text = "";
            TextTest72.Text = "";
            TextTest81.Text = "";
            TextTest82.Text = "";
            TextTest91.Text = "";
            TextTest92.Text = "";
            // More than one item means at least items 0 to 5 are expected. A string with 2 to 5
            // items throws when a missing index is read. Each pair needs a comma, or index [1]
            // throws.
            if (type.Length > 1)
            {
                CheckTest0.IsChecked = Convert.ToBoolean(Convert.ToByte(type[0]));
                TextTest01.Text = type[1].Split(',')[0];
                TextTest02.Text = type[1].Split(',')[1];
                TextTest11.Text = type[2].Split(',')[0];
                TextTest12.Text = type[2].Split(',')[1];
                TextTest21.Text = type[3].Split(',')[0];
                TextTest22.Text = type[3].Split(',')[1];
                TextTest31.Text = type[4].Split(',')[0];
                TextTest32.Text = type[4].Split(',')[1];
                TextTest41.Text = type[5].Split(',')[0];
                TextTest42.Text = type[5].Split(',')[1];
                // More than 6 items means all of items 6 to 10 are read. So a length from 7 to 10
                // throws, and the valid lengths are 1, 6, or 11 to 14.
                if (type.Length > 6)
                {
                    TextTest51.Text = type[6].Split(',')[0];
                    TextTest52.Text = type[6].Split(',')[1];
                    TextTest61.Text = type[7].Split(',')[0];
                    TextTest62.Text = type[7].Split(',')[1];
                    TextTest71.Text = type[8].Split(',')[0];
                    TextTest72.Text = type[8].Split(',')[1];
                    TextTest81.Text = type[9].Split(',')[0];
                    TextTest82.Text = type[9].Split(',')[1];
                    TextTest91.Text = type[10].Split(',')[0];
                    TextTest92.Text = type[10].Split(',')[1];
                    // The three trailing flags are optional and must appear in order. 12 items
                    // restores only CheckTest1, and 14 items restores all three.
                    if (type.Length >= 12)
                        CheckTest1.IsChecked = Convert.ToBoolean(Convert.ToByte(type[11]));
                    if (type.Length >= 13)
                        CheckTest2.IsChecked = Convert.ToBoolean(Convert.ToByte(type[12]));
                    // The test is ==, so with 15 or more items CheckTest3 stays false even though
                    // item 13 exists.
                    if (type.Length == 14)
                        CheckTest3.IsChecked = Convert.ToBoolean(Convert.ToByte(type[13]));
                }
            }

            // detailFlags is a '#' list of "Name:v0,v1,..." sections. A section whose name does
            // not match the current calcType's names is ignored silently. Boxes with no section
            // here keep whatever state they had before this call.
            String[] sections = detailFlags.Split('#');
            for (int index = 0; index < sections.Length; index++)
            {
                
                // --------------------Yoga-------------
                if (calcType == "Yoga")
                {
                    String[] parts = sections[index].Split(':');
                    // Each section name picks a fixed box list, so the value order within the
                    // section must match the order in which it was saved.
                    if (parts[0] == "PlnInSgn")
                    {
                        String[] values = parts[1].Split(',');
                        GroupTwoOption01CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Yogafifth_OdenThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        two_Yogafifth_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        four_Yogathird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Yogafourth_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        five_Yogathird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        five_Yogathird_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        two_Yogafirst_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Yogafourth_OdenThird_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        five_Yogafifth_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        // PlnInSgn needs 11 values. PlnInHse, PlnInNak and PlnPlnSgn below follow
                        // the same positional rule.
                        Yogathird_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "PlnInHse")
                    {
                        String[] values = parts[1].Split(',');
                        two_Yogafifth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Yogafifth_OdenThird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Yogafifth_Third_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        four_Yogathird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        two_Yogafirst_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        five_Yogathird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        five_Yogafourth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        five_Yogafifth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Yogafourth_OdenThird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Yogafourth_Oden_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        two_Yogathird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "PlnInNak")
                    {
                        String[] values = parts[1].Split(',');
                        Yogafifth_Three_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Yogafifth_Three.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Yogafifth_OdenThird_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        four_Yogathird_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Yogafourth_OdenThird_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        one_Yogasecond_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        five_Yogafourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        five_Yogafifth_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Yogafourth_Oden_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Yogafourth_OdenThird_Oden_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        two_Yogathird_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "PlnPlnHse")
                    {
                        String[] values = parts[1].Split(',');
                        // PlnPlnHse and PlnPlnSgn take 8 values. The other Yoga sections take 11
                        // or 13.
                        PlnYogathird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        PlnYogathird_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        PlnYogathird_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        PlnYogathird_Oden_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        PlnYogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        PlnYogafirst_Second_Other.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        PlnYogafirst_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        PlnYogafirst_Oden_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                    }
                    else if (parts[0] == "PlnPlnSgn")
                    {
                        String[] values = parts[1].Split(',');
                        two_Yogafirst_PlnYogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        two_Yogafirst_Second_PlnYogafirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        two_Yogafirst_PlnYogasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        two_Yogafirst_Second_PlnYogasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        two_Yogafirst_Second_PlnYogafirst_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        two_Yogafirst_Second_PlnYogafirst_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        two_Yogafirst_Oden_PlnYogafirst_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        two_Yogafirst_PlnYogafirst_Oden.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                    }
                    else if (parts[0] == "LrInSgn")
                    {
                        String[] values = parts[1].Split(',');
                        // LrInSgn needs 13 values.
                        Yogalagna_Three.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Yogalagna_Nine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Yogalagna_Sixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Yogalagna_Eight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Yogalagnasecond_Three.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Yogalagnasecond_Nine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Yogalagnasecond_Sixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Yogalagnasecond_Eight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Yogalagnathird_Three.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Yogalagnathird_Nine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Yogalagnathird_Sixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        Yogalagnathird_Eight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        Yogalagnafirst_Sixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "LrInHse")
                    {
                        String[] values = parts[1].Split(',');
                        // This line tests == 1, unlike the others, so here only the value 1 ticks
                        // the box. A 2 leaves it clear, where elsewhere it would tick.
                        Yogalagnafirst_Three.IsChecked = Convert.ToByte(values[0]) == 1;
                        Yogalagnafirst_Two.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Yogalagnafirst_Nine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Yogalagnasecond_One.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Yogalagnafirst_Six.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Yogalagnafirst_Eight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Yogalagnasecond_Seven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Yogalagnafirst_Five.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Yogalagnasecond_NineHse.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Yogalagnasecond_SixthHse.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Yogalagnasecond_Two.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        Yogalagnasecond_Four.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        Yogalagnasecond_EightHse.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                }
                // --------------------Dasha-------------
                else if (calcType == "Dasha")
                {
                    String[] parts = sections[index].Split(':');
                    if (parts[0] == "MDADPD")
                    {
                        String[] values = parts[1].Split(',');
                        // MDADPD takes 3 values, DashaPln and LordPln take 10, and LordPlnAspects
                        // takes 6.
                        DashaYogafirst_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        DashaYogafifth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        DashaYogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                    }
                    else if (parts[0] == "DashaPln")
                    {
                        String[] values = parts[1].Split(',');
                        Lord_one.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Lord_Yogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Lord_MidLagnafourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Lord_MidLagnafourth_Eight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Lord_MidLagnafourth_Two.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Lord_Plnsecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Lord_LagnaOf.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Lord_Yogasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Lord_Yogafourth_eight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Lord_Yogafourth_two.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "LordPln")
                    {
                        String[] values = parts[1].Split(',');
                        LordPln_YogaLord.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LordPln_Yogasecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LordPln_Yogasecond_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LordPln_MidLagnafourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LordPln_Yogafourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LordPln_Yogafifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LordPln_Yogafifth_Second.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LordPln_YogafirstMidLagna.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LordPln_Yogasecond_MidLagna.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LordPln_YogaLord_MidLagna.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "LordPlnAspects")
                    {
                        String[] values = parts[1].Split(',');
                        MainFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MainMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MainSgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MainHse.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MainPln.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MainYoga.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                    }
                }
                // --------------------Transit-------------
                else if (calcType == "Transit")
                {
                    String[] parts = sections[index].Split(':');
                    if (parts[0] == "OverNatalAsc")
                    {
                        String[] values = parts[1].Split(',');
                        // Transit sections come in two kinds. The base sections carry 10 values
                        // and the "HL" sections carry 13. In most base sections value 0 drives a
                        // group-level box, followed by nine item boxes.
                        GroupFourOption01CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        OvASC_Mon.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        OvASC_Mar.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        OvASC_Raa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        OvASC_Sat.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        OvASC_Asc.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        OvASC_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        OvASC_Jup.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        OvASC_Ket.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        OvASC_Nak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalAscHL")
                    {
                        String[] values = parts[1].Split(',');
                        OvASC_HLVen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        OvASC_HLMon.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        OvASC_HLMar.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        OvASC_HLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        OvASC_HLJup.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        OvASC_HLVen1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        OvASC_HLSat.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        OvASC_HLAsc.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        OvASC_HLSgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        OvASC_HLMon1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        OvASC_HLMon2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        OvASC_HLSat1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        OvASC_HLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalSun")
                    {
                        String[] values = parts[1].Split(',');
                        SunVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SunMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SunMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SunRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SunSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SunAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SunSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SunJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SunKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SunNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalSunHL")
                    {
                        String[] values = parts[1].Split(',');
                        SunHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SunHLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SunHLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SunHLRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SunHLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SunHLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SunHLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SunHLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SunHLKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SunHLNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SunHLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        SunHLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        SunHLMa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalMon")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption03CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MoMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MoMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MoRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MoSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MoAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MoSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MoJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MoKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MoNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalMonHL")
                    {
                        String[] values = parts[1].Split(',');
                        MoHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MoHLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MoHLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MoHLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MoHLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MoHLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MoHLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MoHLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MoHLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MoHLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        MoHLMo2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        MoHLSa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        MoHLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalMar")
                    {
                        String[] values = parts[1].Split(',');
                        MaVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MaMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MaMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MaRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MaSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MaAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MaSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MaJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MaKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MaNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalMarHL")
                    {
                        String[] values = parts[1].Split(',');
                        MaHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MaHLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MaHLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MaHLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MaHLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MaHLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MaHLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MaHLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MaHLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MaHLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        MaHLMo2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        MaHLSa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        MaHLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalMer")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption05CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MerMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MerMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MerRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MerSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MerAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MerSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MerJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MerKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MerNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalMerHL")
                    {
                        String[] values = parts[1].Split(',');
                        MerHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupOneOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupOneOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupOneOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupOneOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupOneOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupOneOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupOneOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupOneOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupOneOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupOneOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupOneOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupOneOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalJup")
                    {
                        String[] values = parts[1].Split(',');
                        JuVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        JuMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        JuMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        JuRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        JuSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        JuAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        JuSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        JuJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        JuKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        JuNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalJupHL")
                    {
                        String[] values = parts[1].Split(',');
                        JuHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        JuHLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        JuHLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        JuHLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        JuHLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        JuHLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        JuHLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        JuHLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        JuHLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        JuHLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        JuHLMo2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        JuHLSa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        JuHLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalVen")
                    {
                        String[] values = parts[1].Split(',');
                        VeVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        VeMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        VeMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        VeRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        VeSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        VeAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        VeSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        VeJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        VeKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        VeNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalVenHL")
                    {
                        String[] values = parts[1].Split(',');
                        VeHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTwoOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTwoOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTwoOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTwoOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTwoOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTwoOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTwoOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTwoOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTwoOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTwoOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupTwoOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupTwoOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalSat")
                    {
                        String[] values = parts[1].Split(',');
                        SaVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SaMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SaMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SaRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SaSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SaAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SaSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SaJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SaKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SaNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalSatHL")
                    {
                        String[] values = parts[1].Split(',');
                        SaHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupThreeOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupThreeOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupThreeOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupThreeOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupThreeOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupThreeOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupThreeOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupThreeOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupThreeOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupThreeOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupThreeOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupThreeOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalRah")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption09CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SaMo_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SaMa_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SaRa_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SaSa_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SaAs_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SaSg_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SaJu_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SaKe_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SaNa_RaHousePiada.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalRahHL")
                    {
                        String[] values = parts[1].Split(',');
                        RaHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupFourOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupFourOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupFourOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupFourOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupFourOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupFourOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupFourOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupFourOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupFourOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupFourOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupFourOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupFourOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNatalKet")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption10CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SaMo_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SaMa_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SaRa_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SaSa_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SaAs_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SaSg_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SaJu_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SaKe_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SaNa_KeRigveda.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNatalKetHL")
                    {
                        String[] values = parts[1].Split(',');
                        KeHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        KeHLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        KeHLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        KeHLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        KeHLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        KeHLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        KeHLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        KeHLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        KeHLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        KeHLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        KeHLMo2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        KeHLSa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        KeHLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd1")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption11CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdSg_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdJu_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd1HL")
                    {
                        String[] values = parts[1].Split(',');
                        LrdHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupFiveOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupFiveOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupFiveOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupFiveOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupFiveOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupFiveOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupFiveOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupFiveOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupFiveOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupFiveOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupFiveOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupFiveOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd2")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption12CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdSg_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdJu_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd2HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd2HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupSixOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupSixOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupSixOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupSixOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupSixOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupSixOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupSixOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupSixOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupSixOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupSixOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupSixOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupSixOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd3")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption13CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        // In the OverHouseLrd3, 5, 6, 7 to 12 sections, values 6 and 7 map to Ju
                        // and then Sg. Lrd1, 2 and 4 use the order Sg then Ju, so the saved order
                        // has to differ between these sections.
                        LrdJu_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd3HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd3HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Lrd3HLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Lrd3HLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Lrd3HLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Lrd3HLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Lrd3HLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Lrd3HLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Lrd3HLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Lrd3HLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Lrd3HLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Lrd3HLMo2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        Lrd3HLSa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        Lrd3HLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd4")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdSg_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdJu_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse4.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd4HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd4HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupSevenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupSevenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupSevenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupSevenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupSevenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupSevenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupSevenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupSevenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupSevenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupSevenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupSevenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupSevenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd5")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption15CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd5HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd5HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupEightOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupEightOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupEightOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupEightOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupEightOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupEightOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupEightOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupEightOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupEightOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupEightOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupEightOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupEightOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd6")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd6HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd6HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupNineOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupNineOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupNineOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupNineOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupNineOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupNineOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupNineOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupNineOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupNineOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupNineOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupNineOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupNineOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd7")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd7HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd7HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupTenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupTenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd8")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption18CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse8.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd8HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd8HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Lrd8HLMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Lrd8HLMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Lrd8HLMer.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Lrd8HLJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Lrd8HLVe1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Lrd8HLSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Lrd8HLAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Lrd8HLSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Lrd8HLMo1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Lrd8HLMo2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        Lrd8HLSa1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        Lrd8HLMer1.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd9")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd9HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd9HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupElevenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupElevenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupElevenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupElevenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupElevenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupElevenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupElevenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupElevenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupElevenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupElevenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupElevenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupElevenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd10")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption20CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd10HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd10HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTwelveOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTwelveOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTwelveOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTwelveOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTwelveOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTwelveOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTwelveOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTwelveOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTwelveOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTwelveOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupTwelveOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupTwelveOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd11")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd11HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd11HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupThirteenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupThirteenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupThirteenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupThirteenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupThirteenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupThirteenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupThirteenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupThirteenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupThirteenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupThirteenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupThirteenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupThirteenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverHouseLrd12")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdJu_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdSg_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdHouse12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverHouseLrd12HL")
                    {
                        String[] values = parts[1].Split(',');
                        Lrd12HLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupFourteenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupFourteenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupFourteenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupFourteenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupFourteenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupFourteenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupFourteenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupFourteenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupFourteenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupFourteenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupFourteenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupFourteenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverSgn")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFourOption23CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        OvSign_SgnMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        OvSign_SgnMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        OvSign_SgnRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        OvSign_SgnSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        OvSign_SgnAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        OvSign_SgnSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        OvSign_SgnJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        OvSign_SgnKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        OvSign_SgnNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverSgnHL")
                    {
                        String[] values = parts[1].Split(',');
                        SgnHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupFifteenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupFifteenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupFifteenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupFifteenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupFifteenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupFifteenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupFifteenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupFifteenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupFifteenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupFifteenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupFifteenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupFifteenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverSgnLrd")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdSg_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdJu_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_Sgn.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverSgnLrdHL")
                    {
                        String[] values = parts[1].Split(',');
                        OvSgnLrd_overHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupSeventeenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupSeventeenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupSeventeenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupSeventeenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupSeventeenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupSeventeenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupSeventeenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupSeventeenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupSeventeenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupSeventeenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupSeventeenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupSeventeenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNak")
                    {
                        String[] values = parts[1].Split(',');
                        OvNak_overNakVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        OvNak_overNakMo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        OvNak_overNakMa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        OvNak_overNakRa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        OvNak_overNakSa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        OvNak_overNakAs.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        OvNak_overNakSg.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        OvNak_overNakJu.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        OvNak_overNakKe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        OvNak_overNakNa.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNakHL")
                    {
                        String[] values = parts[1].Split(',');
                        NakOverHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupSixteenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupSixteenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupSixteenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupSixteenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupSixteenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupSixteenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupSixteenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupSixteenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupSixteenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupSixteenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupSixteenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupSixteenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                    else if (parts[0] == "OverNakLrd")
                    {
                        String[] values = parts[1].Split(',');
                        LrdVe_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        LrdMo_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        LrdMa_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        LrdRa_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        LrdSa_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        LrdAs_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        LrdSg_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        LrdJu_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        LrdKe_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        LrdNa_LrdNak.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                    }
                    else if (parts[0] == "OverNakLrdHL")
                    {
                        String[] values = parts[1].Split(',');
                        NakLrdOverHLVe.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupEighteenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupEighteenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupEighteenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupEighteenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupEighteenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupEighteenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupEighteenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupEighteenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupEighteenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupEighteenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                        GroupEighteenOption11.IsChecked = Convert.ToBoolean(Convert.ToByte(values[11]));
                        GroupEighteenOption12.IsChecked = Convert.ToBoolean(Convert.ToByte(values[12]));
                    }
                }
                // --------------------Match-------------
                else if (calcType == "Match")
                {
                    String[] parts = sections[index].Split(':');
                    // The eight Match kuta sections each read one value. Any extra values after it
                    // are ignored.
                    if (parts[0] == "Varan")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption01CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Vashya")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption02CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Tara")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption03CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Yoni")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption04CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Maitri")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption05CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Gana")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption06CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Bhakoot")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption07CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Nadi")
                    {
                        String[] values = parts[1].Split(',');
                        GroupFiveOption08CheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                    }
                    else if (parts[0] == "Match_InHouse_All")
                    {
                        String[] values = parts[1].Split(',');
                        // The Match_InHouse, InSign, InNak and InNak36 sections each need 11
                        // values.
                        Match_allFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupNineteenOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupNineteenOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupNineteenOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupNineteenOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupNineteenOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupNineteenOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupNineteenOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupNineteenOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupNineteenOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupNineteenOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Asc")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Asc_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTwentyThreeOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTwentyThreeOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTwentyThreeOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTwentyThreeOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTwentyThreeOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTwentyThreeOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTwentyThreeOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTwentyThreeOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTwentyThreeOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTwentyThreeOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Sun")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Ravi_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Ravi_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Ravi_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Ravi_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Ravi_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Ravi_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Ravi_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Ravi_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Ravi_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Ravi_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Ravi_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Mon")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Chandra_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Chandra_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Chandra_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Chandra_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Chandra_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Chandra_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Chandra_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Chandra_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Chandra_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Chandra_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Chandra_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Mar")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Kuja_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Kuja_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Kuja_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Kuja_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Kuja_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Kuja_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Kuja_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Kuja_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Kuja_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Kuja_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Kuja_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Mer")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Budha_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Budha_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Budha_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Budha_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Budha_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Budha_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Budha_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Budha_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Budha_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Budha_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Budha_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Jup")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Guru_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Guru_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Guru_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Guru_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Guru_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Guru_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Guru_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Guru_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Guru_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Guru_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Guru_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Ven")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Shukra_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Shukra_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Shukra_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Shukra_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Shukra_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Shukra_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Shukra_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Shukra_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Shukra_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Shukra_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Shukra_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Sat")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Shani_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Shani_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Shani_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Shani_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Shani_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Shani_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Shani_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Shani_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Shani_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Shani_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Shani_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Rah")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Rahu_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Rahu_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Rahu_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Rahu_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Rahu_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Rahu_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Rahu_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Rahu_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Rahu_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Rahu_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Rahu_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InHouse_Ket")
                    {
                        String[] values = parts[1].Split(',');
                        Match_Ketu_HouseFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        Match_Ketu_House.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        Match_Ketu_HouseThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        Match_Ketu_HouseSecondChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        Match_Ketu_HouseThirdChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        Match_Ketu_HouseFourChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        Match_Ketu_HouseFiveChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        Match_Ketu_HouseSixChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        Match_Ketu_HouseSevenChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        Match_Ketu_HouseEightChart.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        Match_Ketu_HouseNineChart_Mid.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_All")
                    {
                        String[] values = parts[1].Split(',');
                        SignAllFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTwentyOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTwentyOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTwentyOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTwentyOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTwentyOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTwentyOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTwentyOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTwentyOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTwentyOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTwentyOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Asc")
                    {
                        String[] values = parts[1].Split(',');
                        SignAscFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignAscSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignAscThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignAscFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignAscFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignAscSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignAscSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignAscEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignAscNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignAscTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignAscEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Sun")
                    {
                        String[] values = parts[1].Split(',');
                        SignSunFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignSunSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignSunThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignSunFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignSunFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignSunSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignSunSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignSunEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignSunNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignSunTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignSunEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Mon")
                    {
                        String[] values = parts[1].Split(',');
                        SignChandraFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignChandraSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignChandraThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignChandraFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignChandraFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignChandraSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignChandraSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignChandraEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignChandraNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignChandraTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignChandraEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Mar")
                    {
                        String[] values = parts[1].Split(',');
                        SignKujaFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignKujaSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignKujaThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignKujaFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignKujaFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignKujaSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignKujaSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignKujaEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignKujaNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignKujaTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignKujaEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Mer")
                    {
                        String[] values = parts[1].Split(',');
                        SignBudhaFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignBudhaSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignBudhaThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignBudhaFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignBudhaFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignBudhaSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignBudhaSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignBudhaEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignBudhaNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignBudhaTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignBudhaEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Jup")
                    {
                        String[] values = parts[1].Split(',');
                        SignGuruFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignGuruSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignGuruThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignGuruFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignGuruFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignGuruSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignGuruSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignGuruEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignGuruNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignGuruTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignGuruEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Ven")
                    {
                        String[] values = parts[1].Split(',');
                        SignShukraFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignShukraSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignShukraThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignShukraFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignShukraFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignShukraSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignShukraSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignShukraEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignShukraNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignShukraTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignShukraEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Sat")
                    {
                        String[] values = parts[1].Split(',');
                        SignShaniFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignShaniSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignShaniThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignShaniFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignShaniFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignShaniSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignShaniSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignShaniEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignShaniNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignShaniTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignShaniEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Rah")
                    {
                        String[] values = parts[1].Split(',');
                        SignRahuFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignRahuSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignRahuThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignRahuFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignRahuFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignRahuSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignRahuSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignRahuEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignRahuNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignRahuTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignRahuEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InSign_Ket")
                    {
                        String[] values = parts[1].Split(',');
                        SignKetuFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SignKetuSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SignKetuThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SignKetuFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SignKetuFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SignKetuSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SignKetuSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SignKetuEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SignKetuNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SignKetuTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SignKetuEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_All")
                    {
                        String[] values = parts[1].Split(',');
                        NakAllFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTwentyOneOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTwentyOneOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTwentyOneOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTwentyOneOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTwentyOneOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTwentyOneOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTwentyOneOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTwentyOneOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTwentyOneOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTwentyOneOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Asc")
                    {
                        String[] values = parts[1].Split(',');
                        NakAscFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakAscSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakAscThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakAscFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakAscFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakAscSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakAscSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakAscEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakAscNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakAscTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakAscEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Sun")
                    {
                        String[] values = parts[1].Split(',');
                        NakRaviFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakRaviSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakRaviThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakRaviFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakRaviFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakRaviSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakRaviSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakRaviEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakRaviNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakRaviTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakRaviEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Mon")
                    {
                        String[] values = parts[1].Split(',');
                        NakChandraFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakChandraSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakChandraThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakChandraFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakChandraFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakChandraSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakChandraSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakChandraEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakChandraNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakChandraTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakChandraEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Mar")
                    {
                        String[] values = parts[1].Split(',');
                        NakKujaFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakKujaSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakKujaThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakKujaFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakKujaFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakKujaSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakKujaSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakKujaEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakKujaNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakKujaTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakKujaEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Mer")
                    {
                        String[] values = parts[1].Split(',');
                        NakBudhaFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakBudhaSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakBudhaThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakBudhaFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakBudhaFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakBudhaSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakBudhaSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakBudhaEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakBudhaNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakBudhaTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakBudhaEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Jup")
                    {
                        String[] values = parts[1].Split(',');
                        NakGuruFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakGuruSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakGuruThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakGuruFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakGuruFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakGuruSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakGuruSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakGuruEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakGuruNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakGuruTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakGuruEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Ven")
                    {
                        String[] values = parts[1].Split(',');
                        NakShukraFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakShukraSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakShukraThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakShukraFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakShukraFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakShukraSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakShukraSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakShukraEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakShukraNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakShukraTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakShukraEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Sat")
                    {
                        String[] values = parts[1].Split(',');
                        NakShaniFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakShaniSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakShaniThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakShaniFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakShaniFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakShaniSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakShaniSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakShaniEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakShaniNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakShaniTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakShaniEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Rah")
                    {
                        String[] values = parts[1].Split(',');
                        NakRahuFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakRahuSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakRahuThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakRahuFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakRahuFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakRahuSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakRahuSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakRahuEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakRahuNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakRahuTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakRahuEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak_Ket")
                    {
                        String[] values = parts[1].Split(',');
                        NakKetuFirst.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        NakKetuSecond.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        NakKetuThird.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        NakKetuFourth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        NakKetuFifth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        NakKetuSixth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        NakKetuSeventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        NakKetuEighth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        NakKetuNinth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        NakKetuTenth.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        NakKetuEleventh.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_All")
                    {
                        String[] values = parts[1].Split(',');
                        AllStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        GroupTwentyTwoOption01.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        GroupTwentyTwoOption02.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        GroupTwentyTwoOption03.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        GroupTwentyTwoOption04.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        GroupTwentyTwoOption05.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        GroupTwentyTwoOption06.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        GroupTwentyTwoOption07.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        GroupTwentyTwoOption08.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        GroupTwentyTwoOption09.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        GroupTwentyTwoOption10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Asc")
                    {
                        String[] values = parts[1].Split(',');
                        AscStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        AscStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        AscStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        AscStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        AscStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        AscStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        AscStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        AscStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        AscStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        AscStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        AscStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Sun")
                    {
                        String[] values = parts[1].Split(',');
                        SunStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SunStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SunStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SunStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SunStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SunStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SunStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SunStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SunStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SunStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SunStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Mon")
                    {
                        String[] values = parts[1].Split(',');
                        MonStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MonStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MonStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MonStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MonStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MonStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MonStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MonStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MonStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MonStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        MonStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Mar")
                    {
                        String[] values = parts[1].Split(',');
                        MarStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MarStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MarStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MarStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MarStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MarStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MarStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MarStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MarStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MarStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        MarStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Mer")
                    {
                        String[] values = parts[1].Split(',');
                        MerStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        MerStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        MerStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        MerStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        MerStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        MerStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        MerStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        MerStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        MerStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        MerStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        MerStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Jup")
                    {
                        String[] values = parts[1].Split(',');
                        JupStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        JupStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        JupStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        JupStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        JupStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        JupStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        JupStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        JupStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        JupStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        JupStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        JupStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Ven")
                    {
                        String[] values = parts[1].Split(',');
                        VenStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        VenStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        VenStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        VenStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        VenStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        VenStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        VenStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        VenStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        VenStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        VenStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        VenStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Sat")
                    {
                        String[] values = parts[1].Split(',');
                        SatStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        SatStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        SatStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        SatStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        SatStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        SatStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        SatStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        SatStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        SatStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        SatStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        SatStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Rah")
                    {
                        String[] values = parts[1].Split(',');
                        RahuStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        RahuStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        RahuStatusThree.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        RahuStatusFour.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        RahuStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        RahuStatusSix.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        RahuStatusSeven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        RahuStatusEight.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        RahuStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        RahuStatusTen.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        RahuStatusEleven.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_InNak36_Ket")
                    {
                        String[] values = parts[1].Split(',');
                        KetuStatusOne.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        KetuStatusTwo.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                        // Here several positions map to differently named ItemCheckBox boxes. Only
                        // position matters, so renaming a box in the markup has to be matched
                        // here.
                        ItemCheckBox2.IsChecked = Convert.ToBoolean(Convert.ToByte(values[2]));
                        ItemCheckBox3.IsChecked = Convert.ToBoolean(Convert.ToByte(values[3]));
                        KetuStatusFive.IsChecked = Convert.ToBoolean(Convert.ToByte(values[4]));
                        ItemCheckBox5.IsChecked = Convert.ToBoolean(Convert.ToByte(values[5]));
                        ItemCheckBox6.IsChecked = Convert.ToBoolean(Convert.ToByte(values[6]));
                        ItemCheckBox7.IsChecked = Convert.ToBoolean(Convert.ToByte(values[7]));
                        KetuStatusNine.IsChecked = Convert.ToBoolean(Convert.ToByte(values[8]));
                        ItemCheckBox9.IsChecked = Convert.ToBoolean(Convert.ToByte(values[9]));
                        ItemCheckBox10.IsChecked = Convert.ToBoolean(Convert.ToByte(values[10]));
                    }
                    else if (parts[0] == "Match_FromTo")
                    {
                        String[] values = parts[1].Split(',');
                        // Match_FromTo needs 2 values.
                        KJ_Status.IsChecked = Convert.ToBoolean(Convert.ToByte(values[0]));
                        BK_Status.IsChecked = Convert.ToBoolean(Convert.ToByte(values[1]));
                    }
                }
            }
        }
    }
}
