/*
 * Scores every row of MuhurtaArray, from 0 to Cntr, by testing its calendar and planetary fields
 * against many rules and writing a mark, a maximum mark and a flag code into numbered slots of
 * that row's Marks, MaxMarks and FlagRej arrays. Setting arrays such as mmVaar, mmSpecialCheck,
 * mmYogaAusp, mmYogaInausp and mmYatra decide which rules run and how they score, and a value of 4
 * skips a single rule or a whole group. Small helpers turn a setting into a slot write: SPT,
 * MarkWeekdaySlot, MarkAuspiciousYoga, MarkInauspiciousYoga and FRW, and each of them clears the
 * slot to zeros with flag 5 for any setting it does not recognize. After the rules run, each row's
 * slots are summed into its Points and into TotMaxMarks, and any slot flagged 1 sets the row's
 * FlagReject.
 */
using System;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Scores rows 0 through Cntr, so MuhurtaArray needs at least Cntr+1 rows, and each row
        /// needs Marks, MaxMarks and FlagRej arrays long enough for slot 116, the highest slot
        /// written here. A slot that no rule writes for a row keeps whatever value it already had.
        /// Points is added to rather than reset. The summing loop at the end therefore also picks
        /// up any state the rows held before this call.
        /// </summary>
        void InitMarking()
        {
            ushort ii = 0;
            ushort jj = 0;
            ushort kk = 0x00;
            // A new array is allocated on every call, with one byte per row, so totals from an
            // earlier call are not kept.
            TotMaxMarks = new byte[Cntr + 1];

            // The slot count is read once from row 0 and used for every row in the summing loop,
            // so every row's Marks, MaxMarks and FlagRej are expected to be at least this long.
            // Reading row 0 here also means the method cannot run when there are no rows.
            kk = (ushort)MuhurtaArray[ii].Marks.Length;
            byte TF;
            byte OP;
            ii = 0;

            // The bound is inclusive, so Cntr is the last row index, not a count. For each row,
            // the first step scores slot 3 through MarkWeekdaySlot. It uses mmVaar[7] as the mode
            // and the weekday's own entry as the grade; for example, Vaar 3 uses mmVaar[3].
            for (; ii <= Cntr; ii += 1)
            {
                /////MARKING//// 0
                MarkWeekdaySlot((byte)mmVaar[7], (byte)mmVaar[MuhurtaArray[ii].Vaar], MuhurtaArray[ii].Vaar, 3, ii);

                // Scratch hit flag. Each switch-based rule below sets it to false, sets it to true
                // on a match, and scores the slot only if it ended up true.
                bool Mula;

                // When mmSpecialCheck[20] is 4, none of the twenty checks below writes its slot
                // (66 to 80, 108 to 111 and 115) for this row. Otherwise each condition that holds
                // passes its own setting, mmSpecialCheck[0] through [19], to SPT. A setting of 0
                // on any check whose condition holds therefore gets the row rejected.
                if (mmSpecialCheck[20] != 4)
                {
                    if ((MuhurtaArray[ii].Sankranti > 0) && (MuhurtaArray[ii].Sankranti < 13))
                    {
                        SPT(mmSpecialCheck[0], 66, ii); //Marking for Sunanti 30 Deg
                    }

                    // Sankranti 13 goes to its own setting and slot (67). Values 1 to 12 share
                    // slot 66, and 0 or negative values mark neither.
                    if (MuhurtaArray[ii].Sankranti == 13)
                    {
                        SPT(mmSpecialCheck[1], 67, ii);
                    }
                    if ((MuhurtaArray[ii].Ayan_Gola > 0))
                    {
                        SPT(mmSpecialCheck[2], 68, ii);
                    }

                    // The values 1 and 2 of TithiAdhik_Kshay are scored separately, in slots 69
                    // and 70, and each has its own setting.
                    if (MuhurtaArray[ii].TithiAdhik_Kshay == 1)
                    {
                        SPT(mmSpecialCheck[3], 69, ii);
                    }

                    if (MuhurtaArray[ii].TithiAdhik_Kshay == 2)
                    {
                        SPT(mmSpecialCheck[4], 70, ii);
                    }

                    if (MuhurtaArray[ii].Paksh13Day == 1)
                    {
                        SPT(mmSpecialCheck[5], 71, ii);
                    }

                    if (MuhurtaArray[ii].NakshatraEnd > 0)
                    {
                        SPT(mmSpecialCheck[6], 72, ii);
                    }
                    if (MuhurtaArray[ii].TithiEnd > 0)
                    {
                        SPT(mmSpecialCheck[7], 73, ii);
                    }
                    if (MuhurtaArray[ii].Paat > 0)
                    {
                        SPT(mmSpecialCheck[8], 74, ii);
                    }
                    // Any one of the four conjunction flags is enough. All four share setting 9
                    // and slot 75, so two conjunctions on one row still write the slot only once.
                    if ((MuhurtaArray[ii].MarsYuti == 1) || (MuhurtaArray[ii].SatYuti == 1) || (MuhurtaArray[ii].RahuYuti == 1) || (MuhurtaArray[ii].KetuYuti == 1))
                    {
                        SPT(mmSpecialCheck[9], 75, ii);
                    }
                    // The five vedh flags likewise share setting 10 and slot 76. A single hit
                    // gives the same result as all five.
                    if ((MuhurtaArray[ii].SunVedh == 1) || (MuhurtaArray[ii].MarsVedh == 1) || (MuhurtaArray[ii].SatVedh == 1) || (MuhurtaArray[ii].RahuVedh == 1) || (MuhurtaArray[ii].KetuVedh == 1))
                    {
                        SPT(mmSpecialCheck[10], 76, ii);
                    }
                    if (MuhurtaArray[ii].RogaBaan == 1)
                        SPT(mmSpecialCheck[11], 77, ii);
                    if (MuhurtaArray[ii].KrantiSamya == 1)
                        SPT(mmSpecialCheck[12], 78, ii);
                    if (MuhurtaArray[ii].Parigh_VishkumbhYoga == 1)
                        SPT(mmSpecialCheck[13], 79, ii);
                    // The values 1 and 2 of Parigh_VishkumbhYoga use settings 13 and 14 and slots
                    // 79 and 80. Any other value marks nothing.
                    if (MuhurtaArray[ii].Parigh_VishkumbhYoga == 2)
                        SPT(mmSpecialCheck[14], 80, ii);

                    // The gandaant, Jupiter-in-Leo and paad vedh checks write slots 108 to 111
                    // rather than continuing from 80. NripBaan writes slot 115.
                    if (MuhurtaArray[ii].NakshatraGandaant > 0)
                        SPT(mmSpecialCheck[15], 108, ii);
                    if (MuhurtaArray[ii].TithiGandaant > 0)
                        SPT(mmSpecialCheck[16], 109, ii);
                    if (MuhurtaArray[ii].JupInLeo > 0)
                        SPT(mmSpecialCheck[17], 110, ii);
                    if (MuhurtaArray[ii].PaadVedh > 0)
                        SPT(mmSpecialCheck[18], 111, ii);
                    if (MuhurtaArray[ii].NripBaan == 1)
                        SPT(mmSpecialCheck[19], 115, ii);
                }

                // Both mmVivahSpecial[4] and [2] must differ from 4. Entry 2 is also the setting
                // passed to SPT, and entry 4 reappears in the rekha test after the summing loop.
                if ((mmVivahSpecial[4] != 4) && (mmVivahSpecial[2] != 4))
                {
                    // Any one of the five panch shalaka vedh flags marks slot 112.
                    if ((MuhurtaArray[ii].PanchShalaka_SunVedh == 1) || (MuhurtaArray[ii].PanchShalaka_MarsVedh == 1) || (MuhurtaArray[ii].PanchShalaka_SatVedh == 1) || (MuhurtaArray[ii].PanchShalaka_RahuVedh == 1) || (MuhurtaArray[ii].PanchShalaka_KetuVedh == 1))
                    {
                        SPT(mmVivahSpecial[2], 112, ii);
                    }
                }

                // mmEclipse[4] gates the group. Entries 0 and 3 are the settings for the full or
                // partial eclipse check (slot 82) and the eclipse nakshatra check (slot 83).
                if (mmEclipse[4] != 4)
                {
                    if (MuhurtaArray[ii].Full_PartialEclipse == 1)
                    {
                        SPT(mmEclipse[0], 82, ii);
                    }
                    if (MuhurtaArray[ii].EclipseNakshatra == 1)
                    {
                        SPT(mmEclipse[3], 83, ii);
                    }
                }

                if (mmMahPaksh[26] != 4)
                {
                    if (MuhurtaArray[ii].MahPakshFlag == 1)
                    {
                        int dt = 0;
                        // The setting index is twice Mah, plus one when the tithi is past 15 and
                        // the month is not adhik. So each Mah value has two adjacent settings, one
                        // for each half. For example, Mah 3 with Tithi 20 and Adhik 0 gives dt = 6
                        // + 1 = 7, while the same row with Adhik 1 stays at 6. The chosen setting
                        // scores slot 84.
                        dt = MuhurtaArray[ii].Mah * 2;
                        if (mmMahPaksh[25] == 1)
                        {
                            if ((MuhurtaArray[ii].Tithi > 15) && (MuhurtaArray[ii].Adhik == 0))
                            {
                                dt++;
                            }
                        }
                        else
                        {
                            if ((MuhurtaArray[ii].Tithi > 15) && (MuhurtaArray[ii].Adhik == 0))
                            {
                                dt++;
                            }
                        }
                        SPT(mmMahPaksh[dt], 84, ii);
                    }
                }

                if (mmPlanetCombust[6] != 4)//sun moon combust
                {
                    // CombustFromTable entries 5 and 6 map to settings 0 and 3 and to slots 19 and
                    // 20. A value of 0 or less leaves the slot as it was.
                    if (MuhurtaArray[ii].CombustFromTable[5] > 0)
                    {
                        SPT(mmPlanetCombust[0], 19, ii);
                    }
                    if (MuhurtaArray[ii].CombustFromTable[6] > 0)
                    {
                        SPT(mmPlanetCombust[3], 20, ii);
                    }
                }
                /////Marking DLG-OFFICE SCROLL///chaugharia///3(mokel),7(rahu ket bnt)
                if (mmChaugharia[10] != 4)
                {
                    if (MuhurtaArray[ii].Chaughariya > 0)
                    {
                        // The Chaughariya value picks both the setting and the slot. Value 3 uses
                        // mmChaugharia[2] and slot 87, and in general value n uses setting n-1 and
                        // slot n+84. Settings 7 to 9 belong to the kaal flags below, and 10 is the
                        // group gate.
                        SPT(mmChaugharia[MuhurtaArray[ii].Chaughariya - 1], (short)(MuhurtaArray[ii].Chaughariya + 84), ii);
                    }
                    /////Marking Flag-OFFICE SCROLL //chaugharia
                    if (MuhurtaArray[ii].RahuKaal == 1)
                    {
                        // The three kaal flags are tested on their own, apart from the Chaughariya
                        // value, so a row can have all three of slots 92 to 94 marked as well as
                        // its Chaughariya slot.
                        SPT(mmChaugharia[7], 92, ii);
                    }
                    if (MuhurtaArray[ii].GulikKaal == 1)
                    {
                        SPT(mmChaugharia[8], 93, ii);
                    }
                    if (MuhurtaArray[ii].YumghantakKaal == 1)
                    {
                        SPT(mmChaugharia[9], 94, ii);
                    }
                }
                //////////Marking Hora

                if (mmHora[7] != 4)
                {
                    if (MuhurtaArray[ii].Hora > 0)
                    {
                        // The setting depends on the Hora value (for example, Hora 4 uses
                        // mmHora[3]), but every Hora value writes the same slot, 95. mmHora[7] is
                        // the gate, and a Hora of 0 or less marks nothing.
                        SPT(mmHora[MuhurtaArray[ii].Hora - 1], 95, ii);
                    }
                }

                /////YOGA//Pushya-Vaar Yog//////
                TF = (byte)((MuhurtaArray[ii].Tithi + 1) % 5);
                // TF, computed just above, is (Tithi + 1) mod 5. OP is Tithi mod 15 plus 1, so for
                // a non-negative tithi it runs from 1 to 15 and is the same in both halves of the
                // month. For Tithi 7, TF = 8 % 5 = 3 and OP = 8; for Tithi 20, TF = 1 and OP = 6.
                // All the yoga and yatra rules below read these keys, and OP is reused at the end
                // as the reject flag.
                OP = (byte)((MuhurtaArray[ii].Tithi % 15) + 1);

                // mmYogaAusp[9] gates all nine auspicious yogas. Each yoga also has its own
                // setting, entries 0 to 8, and its own slot, 25 to 33. MarkAuspiciousYoga gives
                // credit only for setting 2, so in this group the other settings just clear the
                // slot.
                if (mmYogaAusp[9] != 4)
                {
                    if (mmYogaAusp[0] != 4)
                    {
                        Mula = false;
                        // Each weekday has its own list of Nakshatra[2] values. For example, Vaar
                        // 6 with Nakshatra[2] 14 sets the hit, while Vaar 6 with 12 does not, even
                        // though 12 is in Vaar 0's list.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 12) || (MuhurtaArray[ii].Nakshatra[2] == 18) || (MuhurtaArray[ii].Nakshatra[2] == 11) || (MuhurtaArray[ii].Nakshatra[2] == 20) || (MuhurtaArray[ii].Nakshatra[2] == 25) || (MuhurtaArray[ii].Nakshatra[2] == 7) || (MuhurtaArray[ii].Nakshatra[2] == 0))
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 21) || (MuhurtaArray[ii].Nakshatra[2] == 3) || (MuhurtaArray[ii].Nakshatra[2] == 4) || (MuhurtaArray[ii].Nakshatra[2] == 7) || (MuhurtaArray[ii].Nakshatra[2] == 16))
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 0) || (MuhurtaArray[ii].Nakshatra[2] == 25) || (MuhurtaArray[ii].Nakshatra[2] == 2) || (MuhurtaArray[ii].Nakshatra[2] == 8))
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 3) || (MuhurtaArray[ii].Nakshatra[2] == 16) || (MuhurtaArray[ii].Nakshatra[2] == 12) || (MuhurtaArray[ii].Nakshatra[2] == 2) || (MuhurtaArray[ii].Nakshatra[2] == 4))
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 26) || (MuhurtaArray[ii].Nakshatra[2] == 16) || (MuhurtaArray[ii].Nakshatra[2] == 0) || (MuhurtaArray[ii].Nakshatra[2] == 6) || (MuhurtaArray[ii].Nakshatra[2] == 7))
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 26) || (MuhurtaArray[ii].Nakshatra[2] == 16) || (MuhurtaArray[ii].Nakshatra[2] == 0) || (MuhurtaArray[ii].Nakshatra[2] == 6) || (MuhurtaArray[ii].Nakshatra[2] == 21))
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 21) || (MuhurtaArray[ii].Nakshatra[2] == 3) || (MuhurtaArray[ii].Nakshatra[2] == 14))
                                {
                                    Mula = true;
                                }
                                break;

                        }
                        if (Mula == true)
                        {
                            MarkAuspiciousYoga((byte)mmYogaAusp[0], 25, ii);
                        }
                    }

                    /////YOGA//Dwipushkar Yog////// TrisPushkar
                    if (mmYogaAusp[1] != 4)
                    {
                        Mula = false;
                        // Each weekday needs one TF value. For example, Vaar 0 with Tithi 2 gives
                        // TF = 3 and matches, and Tithi 7 matches as well, because 8 % 5 is also
                        // 3.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (TF == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (TF == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (TF == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (TF == 2)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (TF == 0)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if (TF == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (TF == 4)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            MarkAuspiciousYoga((byte)mmYogaAusp[1], 26, ii);
                        }
                    }

                    /////YOGA//Sarvarath Sidhi Yog//////
                    if (mmYogaAusp[2] != 4)
                    {
                        Mula = false;
                        // This uses the same TF key as the previous rule with a different table.
                        // For example, Vaar 4 needs TF 3, which Tithi 7 gives. The two tables
                        // never share a value for the same weekday, so one row cannot hit both
                        // slot 26 and slot 27.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (TF == 0)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (TF == 0)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (TF == 2)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (TF == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (TF == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if (TF == 4)
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (TF == 1)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            MarkAuspiciousYoga((byte)mmYogaAusp[2], 27, ii);
                        }
                    }

                    /////YOGA//Tripushkar Yog///////
                    if (mmYogaAusp[3] != 4)
                    {
                        // TF 2 means Tithi + 1 leaves remainder 2 when divided by 5, which is
                        // Tithi 1, 6, 11, 16 and so on. The rule also needs Vaar 0, 2 or 6 and one
                        // of six nakshatras.
                        if ((MuhurtaArray[ii].Vaar == 0) || (MuhurtaArray[ii].Vaar == 2) || (MuhurtaArray[ii].Vaar == 6))
                        {
                            if (TF == 2)
                            {
                                if ((MuhurtaArray[ii].Nakshatra[2] == 2) || (MuhurtaArray[ii].Nakshatra[2] == 6) || (MuhurtaArray[ii].Nakshatra[2] == 11) || (MuhurtaArray[ii].Nakshatra[2] == 15) || (MuhurtaArray[ii].Nakshatra[2] == 20) || (MuhurtaArray[ii].Nakshatra[2] == 24))
                                {
                                    MarkAuspiciousYoga((byte)mmYogaAusp[3], 28, ii);
                                }
                            }
                        }
                    }

                    /////YOGA//Poorn Pushkar Yog///////
                    if (mmYogaAusp[4] != 4)
                    {
                        // The weekday and TF test is the same as the previous rule's, but the
                        // nakshatra list (4, 13, 22) shares no value with the previous list. So a
                        // row hits at most one of slots 28 and 29.
                        if ((MuhurtaArray[ii].Vaar == 0) || (MuhurtaArray[ii].Vaar == 2) || (MuhurtaArray[ii].Vaar == 6))
                        {
                            if (TF == 2)
                            {
                                if ((MuhurtaArray[ii].Nakshatra[2] == 4) || (MuhurtaArray[ii].Nakshatra[2] == 13) || (MuhurtaArray[ii].Nakshatra[2] == 22))
                                {
                                    MarkAuspiciousYoga((byte)mmYogaAusp[4], 29, ii);
                                }
                            }
                        }
                    }

                    /////YOGA//Mrig Ravivar Yog///////
                    if (mmYogaAusp[5] != 4)
                    {
                        // The rule needs Nakshatra[2] 7 on Vaar 0. The next rule needs the same
                        // nakshatra on Vaar 4 and scores slot 31 instead of 30.
                        if ((MuhurtaArray[ii].Vaar == 0) && (MuhurtaArray[ii].Nakshatra[2] == 7))
                        {
                            MarkAuspiciousYoga((byte)mmYogaAusp[5], 30, ii);
                        }
                    }

                    /////YOGA// Mrig Sombar Yog///////
                    if (mmYogaAusp[6] != 4)
                    {
                        if ((MuhurtaArray[ii].Vaar == 4) && (MuhurtaArray[ii].Nakshatra[2] == 7))
                        {
                            MarkAuspiciousYoga((byte)mmYogaAusp[6], 31, ii);
                        }
                    }

                    /////YOGA//Buddha Pusya Yog///////
                    if (mmYogaAusp[7] != 4)
                    {
                        // TF 4 means Tithi 3, 8, 13 and so on. The rule also needs Vaar 2 or 6.
                        if ((MuhurtaArray[ii].Vaar == 2) || (MuhurtaArray[ii].Vaar == 6))
                        {
                            if (TF == 4)
                            {
                                MarkAuspiciousYoga((byte)mmYogaAusp[7], 32, ii);
                            }
                        }
                    }

                    /////YOGA//Sarvasiddhi Deergak Yog/////
                    jj = (ushort)((MuhurtaArray[ii].Nakshatra[2] - MuhurtaArray[ii].Nakshatra[1] + 27) % 27);
                    // jj, computed just above, is the forward distance from Nakshatra[1] to
                    // Nakshatra[2] around a cycle of 27. Adding 27 keeps the difference
                    // non-negative before the modulo. For example, Nakshatra[1] 20 and
                    // Nakshatra[2] 5 give (5 - 20 + 27) % 27 = 12, which is one of the listed
                    // distances.
                    if (mmYogaAusp[8] != 4)
                    {
                        if ((jj == 3) || (jj == 5) || (jj == 8) || (jj == 9) || (jj == 12) || (jj == 19))
                        {
                            MarkAuspiciousYoga((byte)mmYogaAusp[8], 33, ii);
                        }
                    }
                }
                /////YOGA//Ardha-Pushkar Yog Danta Danda Nadidanda(rejection)///////
                if (mmYogaInausp[6] != 4)
                {
                    if (mmYogaInausp[0] != 4)
                    {
                        Mula = false;
                        // Each weekday needs one TF value. For example, Vaar 6 needs TF 0, which
                        // Tithi 4 or 9 gives.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (TF == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (TF == 2)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (TF == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (TF == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (TF == 4)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if (TF == 2)
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (TF == 0)
                                {
                                    Mula = true;
                                }
                                break;

                        }
                        if (Mula == true)
                        {
                            MarkInauspiciousYoga((byte)mmYogaInausp[0], 34, ii);
                        }
                    }

                    /////YOGA//Dagdhayog(rejection)///////
                    if (mmYogaInausp[1] != 4)
                    {
                        Mula = false;
                        // Each weekday except Vaar 5 has one nakshatra here. Vaar 5 has no match
                        // at all, so this rule never marks slot 35 on that weekday.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (MuhurtaArray[ii].Nakshatra[2] == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (MuhurtaArray[ii].Nakshatra[2] == 5)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (MuhurtaArray[ii].Nakshatra[2] == 9)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (MuhurtaArray[ii].Nakshatra[2] == 13)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (MuhurtaArray[ii].Nakshatra[2] == 17)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                break;
                            case 6:
                                if (MuhurtaArray[ii].Nakshatra[2] == 24)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            MarkInauspiciousYoga((byte)mmYogaInausp[1], 35, ii);
                        }
                    }

                    /////YOGA//Vinashtak Yog(rejection)///////
                    if (mmYogaInausp[2] != 4)
                    {
                        Mula = false;
                        // This matches on OP, so both halves of the month count. For example, Vaar
                        // 2 matches OP 5, which both Tithi 4 and Tithi 19 give.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (OP == 12)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (OP == 11)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (OP == 5)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (OP == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (OP == 6)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if (OP == 8)
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (OP == 9)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            MarkInauspiciousYoga((byte)mmYogaInausp[2], 36, ii);
                        }
                    }

                    /////YOGA//Yamdant Yog(rejection)///////
                    if (mmYogaInausp[3] != 4)
                    {
                        // OP must be Vaar + 5. Vaar 0 needs OP 5 (Tithi 4 or 19), and Vaar 6 needs
                        // OP 11.
                        if ((OP) == (MuhurtaArray[ii].Vaar + 5))
                        {
                            MarkInauspiciousYoga((byte)mmYogaInausp[3], 37, ii);
                        }
                    }

                    /////YOGA//Kadak Yog(rejection)///////
                    if (mmYogaInausp[4] != 4)
                    {
                        // jj is reused to hold the weekday. Vaar 0 is moved to 7, so on that
                        // weekday this rule needs OP 12 rather than the 5 that Yamdant needs. For
                        // Vaar 1 to 6 the test equals Yamdant's, so both slots 37 and 38 are
                        // marked together.
                        jj = MuhurtaArray[ii].Vaar;
                        if (jj == 0)
                        { jj = 7; }
                        if ((OP) == jj + 5)
                        {
                            MarkInauspiciousYoga((byte)mmYogaInausp[4], 38, ii);
                        }
                    }

                    /////YOGA//Mrityuyoga(rejection)///////
                    if (mmYogaInausp[5] != 4)
                    {
                        Mula = false;
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (MuhurtaArray[ii].Nakshatra[2] == 9)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (MuhurtaArray[ii].Nakshatra[2] == 15)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (MuhurtaArray[ii].Nakshatra[2] == 5)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (MuhurtaArray[ii].Nakshatra[2] == 18)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (MuhurtaArray[ii].Nakshatra[2] == 2)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if (MuhurtaArray[ii].Nakshatra[2] == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (MuhurtaArray[ii].Nakshatra[2] == 12)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            MarkInauspiciousYoga((byte)mmYogaInausp[5], 39, ii);
                        }
                    }
                }
                /////Direction yatra

                YatraDirectionGroup = mmDirection[0];
                // YatraDirectionGroup (set just above) and YatraDirection come from mmDirection[0]
                // and [1] on every row, so all rows are tested against the same chosen direction.
                // The group drives the bhuta and dakshin rules, and the direction drives the other
                // switch rules.
                YatraDirection = mmDirection[1];

                // mmYatra[6] gates the yatra rules. Entries 0 to 5 are their settings, scored
                // through SPT into slots 40 to 44 and 116, so a setting of 0 on a matching rule
                // gets the row rejected.
                if (mmYatra[6] != 4)
                {
                    if (mmYatra[0] != 4)
                    {
                        Mula = false;
                        // Some weekdays list more than one direction. For example, Vaar 5 matches
                        // directions 8, 4 and 5, while Vaar 3 matches only 5.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if ((YatraDirection == 8) || (YatraDirection == 4))
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if ((YatraDirection == 2) || (YatraDirection == 6))
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if ((YatraDirection == 7) || (YatraDirection == 1))
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (YatraDirection == 5)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if ((YatraDirection == 3) || (YatraDirection == 6))
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if ((YatraDirection == 8) || (YatraDirection == 4) || (YatraDirection == 5))
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (YatraDirection == 2)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            SPT(mmYatra[0], 40, ii);
                        }
                    }

                    /////Yatra dsa shool(rejection)///////
                    if (mmYatra[1] != 4)
                    {
                        Mula = false;
                        // Each weekday has exactly one direction here. Direction 6, for example,
                        // matches only on Vaar 5.
                        switch (MuhurtaArray[ii].Vaar)
                        {
                            case 0:
                                if (YatraDirection == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 1:
                                if (YatraDirection == 7)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (YatraDirection == 4)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (YatraDirection == 8)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (YatraDirection == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 5:
                                if (YatraDirection == 6)
                                {
                                    Mula = true;
                                }
                                break;
                            case 6:
                                if (YatraDirection == 2)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            SPT(mmYatra[1], 41, ii);
                        }
                    }

                    /////Yatra bhuta(rejection)///////
                    if (mmYatra[2] != 4)
                    {
                        Mula = false;
                        // The match depends on the direction group, not on the weekday. Group 3
                        // also matches on Rasi[2] 10 or 11. A group outside 1 to 4 never matches.
                        switch (YatraDirectionGroup)
                        {
                            case 1:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 10) || (MuhurtaArray[ii].Nakshatra[2] == 11) || (MuhurtaArray[ii].Nakshatra[2] == 12) || (MuhurtaArray[ii].Nakshatra[2] == 15))
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 17) || (MuhurtaArray[ii].Nakshatra[2] == 19) || (MuhurtaArray[ii].Nakshatra[2] == 20))
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 15) || (MuhurtaArray[ii].Nakshatra[2] == 21) || (MuhurtaArray[ii].Nakshatra[2] == 24) || (MuhurtaArray[ii].Rasi[2] == 10) || (MuhurtaArray[ii].Rasi[2] == 11))
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if ((MuhurtaArray[ii].Nakshatra[2] == 3) || (MuhurtaArray[ii].Nakshatra[2] == 7) || (MuhurtaArray[ii].Nakshatra[2] == 18))
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            SPT(mmYatra[2], 42, ii);
                        }
                    }

                    /////Yatra kaal yoginee(rejection)///////
                    if (mmYatra[3] != 4)
                    {
                        Mula = false;
                        // Tithi 14 and Tithi 29 both give OP 15, so the direct tithi tests tell
                        // them apart: northeast matches only on 29, and northwest matches only on
                        // 14. A direction outside 1 to 8 never matches.
                        switch (YatraDirection)
                        {
                            case 1://east
                                if ((OP == 2) || (OP == 10))
                                {
                                    Mula = true;
                                }
                                break;
                            case 2://west
                                if ((OP == 1) || (OP == 9))
                                {
                                    Mula = true;
                                }
                                break;
                            case 3://north
                                if ((OP == 5) || (OP == 13))
                                {
                                    Mula = true;
                                }
                                break;
                            case 4://south
                                if ((OP == 6) || (OP == 14))
                                {
                                    Mula = true;
                                }
                                break;
                            case 5://northeast
                                if ((OP == 8) || (MuhurtaArray[ii].Tithi == 29))
                                {
                                    Mula = true;
                                }
                                break;
                            case 6://southeast
                                if ((OP == 3) || (OP == 11))
                                {
                                    Mula = true;
                                }
                                break;
                            case 7://northweat
                                if ((OP == 7) || (MuhurtaArray[ii].Tithi == 14))
                                {
                                    Mula = true;
                                }
                                break;
                            case 8://southwest
                                if ((OP == 4) || (OP == 12))
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            SPT(mmYatra[3], 43, ii);
                        }
                    }

                    /////Yatra Dakshin gayan(rejection)///////
                    if (mmYatra[4] != 4)
                    {
                        // The rasi is folded into a cycle of 4 and matched against YatraDirectionGroup. For
                        // example, Rasi 5 gives 1, which matches YatraDirectionGroup 1.
                        jj = (byte)(MuhurtaArray[ii].Rasi[2] % 4);
                        Mula = false;

                        // Group 4 matches remainder 0, for example Rasi 4 or 8. A group outside 1
                        // to 4 never matches.
                        switch (YatraDirectionGroup)
                        {
                            case 1:
                                if (jj == 1)
                                {
                                    Mula = true;
                                }
                                break;
                            case 2:
                                if (jj == 2)
                                {
                                    Mula = true;
                                }
                                break;
                            case 3:
                                if (jj == 3)
                                {
                                    Mula = true;
                                }
                                break;
                            case 4:
                                if (jj == 0)
                                {
                                    Mula = true;
                                }
                                break;
                        }
                        if (Mula == true)
                        {
                            SPT(mmYatra[4], 44, ii);
                        }
                    }

                    /////Yatra Chor-Baan(rejection)///////
                    if (mmYatra[5] != 4)
                    {
                        // Chor-Baan is tested only for the value 1.
                        if (MuhurtaArray[ii].ChorBaan == 1)
                        {
                            SPT(mmYatra[5], 116, ii);
                        }
                    }
                }

                /////Marking Flags Points etc////
                OP = 0x00;
                // OP is no longer needed as a tithi key and now records whether any slot of this
                // row has FlagRej 1. Both it and this row's total start at 0 before the sum.
                TotMaxMarks[ii] = (byte)0x00;

                // Adds each of the first kk slots into Points on top of its existing value and
                // into TotMaxMarks. TotMaxMarks entries are bytes, so a sum past 255 wraps unless
                // the build checks overflow.
                for (jj = 0x00; jj < kk; jj++)
                {
                    MuhurtaArray[ii].Points += MuhurtaArray[ii].Marks[jj];
                    // Only flag 1 counts as a rejection here. Flags 2 to 5 add their marks and
                    // maxima but never reject.
                    if (MuhurtaArray[ii].FlagRej[jj] == 1)
                    {
                        OP = 0x01;
                    }
                    TotMaxMarks[ii] += MuhurtaArray[ii].MaxMarks[jj];

                }
                MuhurtaArray[ii].FlagReject = OP;
                // With both vivah settings not 4, a RekhaTotal below 5, for example 4, rejects the
                // row even when no slot carries flag 1. The && stops before VivahArray is read
                // when either setting is 4. This step can only set FlagReject to 1, never clear
                // it.
                if ((mmVivahSpecial[0] != 4) && (mmVivahSpecial[4] != 4) && (VivahArray[ii].RekhaTotal < 5))
                    {
                        MuhurtaArray[ii].FlagReject = 1;
                    } 

            }
        }


        /// <summary>
        /// Marks the weekday slot (slot, of row index) by mode and grade; weekDay is not read.
        /// In mode 1, grades 0, 1 and other give 0, 3 and 5 out of 5, with no
        /// rejection. In mode 0, grade 0 rejects with 0 out of 10, grade 1 gives 5 and any other
        /// grade gives 10. Any other mode clears the slot with flag 5.
        /// </summary>
        void MarkWeekdaySlot(byte mode, byte grade, byte weekDay, short slot, ushort index)
        {
            if (mode == 1)
            {
                if (grade == 0)
                {
                    MuhurtaArray[index].FlagRej[slot] = 2;
                    MuhurtaArray[index].Marks[slot] = 0;

                }
                else if (grade == 1)
                {
                    MuhurtaArray[index].FlagRej[slot] = 2;
                    MuhurtaArray[index].Marks[slot] = 3;

                }
                else
                {
                    MuhurtaArray[index].FlagRej[slot] = 2;
                    MuhurtaArray[index].Marks[slot] = 5;
                }
                MuhurtaArray[index].MaxMarks[slot] = 5;
            }
            else if (mode == 0)
            {
                // This is the only branch here that writes flag 1, which the summing loop in
                // InitMarking turns into FlagReject for the row.
                if (grade == 0)
                {
                    MuhurtaArray[index].FlagRej[slot] = 1;
                    MuhurtaArray[index].Marks[slot] = 0;
                }
                else if (grade == 1)
                {
                    MuhurtaArray[index].FlagRej[slot] = 2;
                    MuhurtaArray[index].Marks[slot] = 5;

                }
                else
                {
                    MuhurtaArray[index].FlagRej[slot] = 3;
                    MuhurtaArray[index].Marks[slot] = 10;
                }
                MuhurtaArray[index].MaxMarks[slot] = 10;
            }
            else
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 0;
                MuhurtaArray[index].FlagRej[slot] = 5;
            }

        }

        /// <summary>
        /// Scores a single rule hit in the given slot of row index. Setting 1 gives 0 out of 5 with
        /// flag 2. Setting 0 gives 0 out of 20 with flag 1, which makes InitMarking reject the row.
        /// Any other setting clears the slot with flag 5. The mark is 0 in every branch, so a hit
        /// only raises the row's maximum. For example, setting 1 on three checks adds 15 to
        /// TotMaxMarks and nothing to Points.
        /// </summary>
        void SPT(byte setting, short slot, ushort index)
        {
            if (setting == 1)
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 5;
                MuhurtaArray[index].FlagRej[slot] = 2;
            }
            else if (setting == 0)
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 20;
                MuhurtaArray[index].FlagRej[slot] = 1;
            }
            else
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 0;
                MuhurtaArray[index].FlagRej[slot] = 5;
            }
        }

        /// <summary>
        /// Gives a full 2 out of 2 with flag 3 only for setting 2. Settings 0, 1 and 3 all clear
        /// the slot. So an auspicious yoga never rejects a row, and on a hit it adds the same
        /// amount to Points and to TotMaxMarks.
        /// </summary>
        void MarkAuspiciousYoga(byte setting, short slot, ushort index)//for 2 marking high
        {
            if (setting == 2)
            {
                MuhurtaArray[index].FlagRej[slot] = 3;
                MuhurtaArray[index].Marks[slot] = 2;
                MuhurtaArray[index].MaxMarks[slot] = 2;

            }
            else
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 0;
                MuhurtaArray[index].FlagRej[slot] = 5;
            }
        }

        /// <summary>
        /// Setting 2 gives 5 out of 5 with flag 3, setting 3 gives 10 out of 10 with flag 4, and
        /// any other setting clears the slot with flag 5. The mark always equals the maximum, and
        /// flag 1 is never written, so this scorer cannot reject a row.
        /// </summary>
        void FRW(byte setting, short slot, ushort index)
        {
            if (setting == 2)//assign 3 where really not recommended
            {
                MuhurtaArray[index].FlagRej[slot] = 3;
                MuhurtaArray[index].Marks[slot] = 5;
                MuhurtaArray[index].MaxMarks[slot] = 5;
            }
            else if (setting == 3)
            {
                MuhurtaArray[index].Marks[slot] = 10;
                MuhurtaArray[index].MaxMarks[slot] = 10;
                MuhurtaArray[index].FlagRej[slot] = 4;
            }
            else
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 0;
                MuhurtaArray[index].FlagRej[slot] = 5;
            }
        }

        /// <summary>
        /// Setting 1 gives 0 out of 1 with flag 2, which adds only to the maximum. Setting 0 gives
        /// 0 out of 2 with flag 1, so InitMarking rejects the row. Other settings clear the slot.
        /// The maxima are far smaller than SPT's 5 and 20, so a yoga hit weighs less in TotMaxMarks
        /// than a special-check hit.
        /// </summary>
        void MarkInauspiciousYoga(byte setting, short slot, ushort index)
        {
            if (setting == 1)
            {
                MuhurtaArray[index].FlagRej[slot] = 2;
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 1;

            }
            else if (setting == 0)
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 2;
                MuhurtaArray[index].FlagRej[slot] = 1;
            }
            else
            {
                MuhurtaArray[index].Marks[slot] = 0;
                MuhurtaArray[index].MaxMarks[slot] = 0;
                MuhurtaArray[index].FlagRej[slot] = 5;
            }
        }
    }
}
