/*
 * Merges transit-table records into the list of muhurta periods, scores each period against ten
 * marriage rekhas, and builds a per-weekday summary table. The table readers walk MuhurtaArray in
 * date order and split a period wherever a record date falls inside it, so each period ends at its
 * MuDayNum and Cntr stays the index of the last one. MarkMrityuBaan splits periods the same way
 * and splits VivahArray with them. MarkVivahRekhas reads the nakshatras and rasis those readers
 * store, resets the shared DoshVector before each planet check and reads back the planets that
 * check stored, and relies on TrackPaatYoga's state carried from one period to the next.
 * ListWeekdayBlocks then groups the scored periods by weekday.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace DallaRa {
    public partial class MuhurtaProcess {
        /// <summary>
        /// Decodes the first type-3 record in the date range into period 0, then walks the periods
        /// in order. A period ending before the record's date passes its planet states on to the
        /// next period. When the record's date falls at or before a period's end, that period is
        /// split at the record date, the next record is read and decoded into the later half, and
        /// the same period is compared again against the new record.
        /// </summary>
        void ReadPlanetStatesFromTable() {
            byte rasi;
            byte nakshatra;
            int index = 0;
            if (TransitFile.ReadForward((Int16)3, MuFromDate, MuToDate)) {
                // Only planets 3 to 9 come from this table.
                for (int planet = 3; planet <= 9; planet++) {
                    MuhurtaArray[index].CombustFromTable[planet] = 0;
                    MuhurtaArray[index].Retro[planet] = 0;
                    // Each SRNP value packs three things: 72 or more flags combustion, then 36 or
                    // more flags retrograde, and the remainder mod 36 is the position. The 72 is
                    // subtracted from the record itself so the retrograde test sees only the lower
                    // part, e.g. 110 gives combust, then 38 gives retrograde and position 2.
                    if (TransitFile.N3TD.SRNP[planet] >= 72) {
                        MuhurtaArray[index].CombustFromTable[planet] = 1;
                        TransitFile.N3TD.SRNP[planet] -= 72;
                    }
                    if (TransitFile.N3TD.SRNP[planet] >= 36) {
                        MuhurtaArray[index].Retro[planet] = 1;
                    }
                    byte position = (byte)(TransitFile.N3TD.SRNP[planet] % 36);
                    // Each rasi takes three positions: position 7 gives rasi 2 and nakshatra 7 - 2
                    // + 0 = 5, and position 35 gives rasi 11 and nakshatra 35 - 11 + 2 = 26.
                    rasi = (byte)(position / 3);
                    nakshatra = (byte)(position - rasi + (rasi / 4));
                    MuhurtaArray[index].Nakshatra[planet] = nakshatra;
                    MuhurtaArray[index].Rasi[planet] = rasi;
                }
                index = 0;
                // Cntr is the last valid index, so the bound is inclusive and it grows as periods
                // are inserted.
                for (; index <= Cntr; index++) {
                    // A record dated after this period's end means the current state still holds,
                    // so it is copied into the next period; the last period has no successor to
                    // copy into.
                    if (TransitFile.N3TD.Date > MuhurtaArray[index].MuDayNum) {
                        if (index < Cntr) {
                            for (int planet = 3; planet <= 9; planet++) {
                                MuhurtaArray[index + 1].Retro[planet] = MuhurtaArray[index].Retro[planet];
                                MuhurtaArray[index + 1].CombustFromTable[planet] =
                                MuhurtaArray[index].CombustFromTable[planet];
                                MuhurtaArray[index + 1].Nakshatra[planet] = MuhurtaArray[index].Nakshatra[planet];
                                MuhurtaArray[index + 1].Rasi[planet] = MuhurtaArray[index].Rasi[planet];
                            }
                        }
                    } else {
                        // The copy inserted at index keeps the earlier state and now ends at the
                        // record date, while the original period moves to index+1 and receives the
                        // new record's state below.
                        MuhurtaArray.Insert(index, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[index]));
                        MuhurtaArray[index].MuDayNum = TransitFile.N3TD.Date;
                        Cntr++;
                        index++;
                        // If no further record exists, the loop stops and the later periods are
                        // left as they are.
                        if (TransitFile.ReadForward((Int16)3) == false) {
                            break;
                        }
                        for (int planet = 3; planet <= 9; planet++) {
                            MuhurtaArray[index].CombustFromTable[planet] = 0;
                            MuhurtaArray[index].Retro[planet] = 0;
                            if (TransitFile.N3TD.SRNP[planet] >= 72) {
                                MuhurtaArray[index].CombustFromTable[planet] = 1;
                                TransitFile.N3TD.SRNP[planet] -= 72;
                            }
                            if (TransitFile.N3TD.SRNP[planet] >= 36) {
                                MuhurtaArray[index].Retro[planet] = 1;
                            }
                            byte position = (byte)(TransitFile.N3TD.SRNP[planet] % 36);
                            rasi = (byte)(position / 3);
                            nakshatra = (byte)(position - rasi + (rasi / 4));
                            MuhurtaArray[index].Nakshatra[planet] = nakshatra;
                            MuhurtaArray[index].Rasi[planet] = rasi;
                        }
                        // Steps back so the loop's increment revisits the same original period,
                        // which is then compared with the newly read record.
                        index--;
                    }
                }
            }
        }
        /// <summary>
        /// Fills Rasi_Sayan from the type-4 records using the same walk-and-split scheme as the
        /// planet-state reader; nothing is done when mmSuninSign_Sayan[12] is 4.
        /// </summary>
        void ReadSayanSunSigns() {
            if (mmSuninSign_Sayan[12] != 4) {
                double sunDeg = 0;
                int index = 0;
                int sign = 0;
                if (TransitFile.ReadForward((Int16)4, MuFromDate, MuToDate)) {
                    // Every slot from 1 to 9 receives the same sign, computed from SunDeg alone.
                    for (byte planet = 1; planet < 10; planet++) {
                        sunDeg = Astronomy.Modulo(TransitFile.N4TD.SunDeg, 360);
                        // The sign is floor(deg / 30) - 1, with -1 wrapped to 11: 45° gives 0, 10°
                        // gives 11, and 350° gives 10.
                        sign = (int)(Math.Floor(sunDeg / 30) - 1);
                        if (sign < 0) {
                            sign = 11;
                        }
                        MuhurtaArray[index].Rasi_Sayan[planet] = (byte)sign;
                    }
                    index = 0;
                    for (; index <= Cntr; index++) {
                        if (TransitFile.N4TD.Date > MuhurtaArray[index].MuDayNum) {
                            if (index < Cntr) {
                                for (byte planet = 1; planet < 10; planet++) {
                                    MuhurtaArray[index + 1].Rasi_Sayan[planet] =
                                    MuhurtaArray[index].Rasi_Sayan[planet];
                                }
                            }
                        } else {
                            // This is a split at the record date, as in the planet-state reader;
                            // the index-- below makes the loop revisit the original period.
                            MuhurtaArray.Insert(index, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[index]));
                            MuhurtaArray[index].MuDayNum = TransitFile.N4TD.Date;
                            Cntr++;
                            index++;
                            if (TransitFile.ReadForward((Int16)4) == false) {
                                break;
                            }
                            for (byte planet = 1; planet < 10; planet++) {
                                sunDeg = Astronomy.Modulo(TransitFile.N4TD.SunDeg, 360);
                                sign = (int)(Math.Floor(sunDeg / 30) - 1);
                                if (sign < 0) {
                                    sign = 11;
                                }
                                MuhurtaArray[index].Rasi_Sayan[planet] = (byte)sign;
                            }
                            index--;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks each period for ten rekha faults and stores one flag per fault in Rekhaye: 0
        /// latta, 1 paat, 2 yuti, 3 vedha, 4 jamitra, 5 mrityu baan, 6 ekargal, 7 upagraha, 8
        /// kranti samya, 9 dagdha tithi. It then inverts the flags so that 1 means clear, and turns
        /// the clear count into marks in slot 62.
        /// </summary>
        void MarkVivahRekhas() {
            byte marsNak;
            byte mercuryNak;
            byte jupiterNak;
            byte sunNak;
            byte venusNak;
            byte saturnNak;
            byte rahuNak;
            byte moonNak;
            byte ketuNak;
            // Resets the state TrackPaatYoga carries from one period to the next, so the first
            // period always starts a new moon run.
            awt = 0;
            LastMoonNak = 0;
            LastYoga = 0;
            // Builds Cntr+1 entries, one per period, by inserting copies of a single blank entry.
            VivahArray = new List<_VivahArray>();
            VivahArray.Add(new _VivahArray());
            for (short copy = 1; copy <= Cntr; copy++) {
                VivahArray.Insert(1, AccessingBinaryFile.CopyVivahArrayObject(VivahArray[0]));
            }
            VivahArray.TrimExcess();
            for (int index = 0; index <= Cntr; index++) {
                int rekhaCount = 0;
                // Stored nakshatras are 0-based; every check below works on 1-based numbers.
                sunNak = (byte)(MuhurtaArray[index].Nakshatra[1] + 1);
                moonNak = (byte)(MuhurtaArray[index].Nakshatra[2] + 1);
                marsNak = (byte)(MuhurtaArray[index].Nakshatra[3] + 1);
                mercuryNak = (byte)(MuhurtaArray[index].Nakshatra[4] + 1);
                jupiterNak = (byte)(MuhurtaArray[index].Nakshatra[5] + 1);
                venusNak = (byte)(MuhurtaArray[index].Nakshatra[6] + 1);
                saturnNak = (byte)(MuhurtaArray[index].Nakshatra[7] + 1);
                rahuNak = (byte)(MuhurtaArray[index].Nakshatra[8] + 1);
                ketuNak = (byte)(MuhurtaArray[index].Nakshatra[9] + 1);
                // Each check writes the planets it finds into DoshVector from slot 1 upward (1
                // sun, 3 mars, 4 mercury, 5 jupiter, 6 venus, 7 saturn, 8 rahu, 9 ketu). It is
                // therefore renewed before every check, and only the first three planets are kept
                // in RekhaPlanet.
                DoshVector = new byte[10];
                if (HasLatta(sunNak, marsNak, mercuryNak, jupiterNak, venusNak, saturnNak, rahuNak, moonNak)) {
                    rekhaCount = 1;
                    VivahArray[index].Rekhaye[0] = 1;
                    VivahArray[index].RekhaPlanet[0] = DoshVector[1];
                    VivahArray[index].RekhaPlanet[1] = DoshVector[2];
                    VivahArray[index].RekhaPlanet[2] = DoshVector[3];
                }
                // Runs for every period, whatever the other checks found, because it follows runs
                // of moon nakshatra and yoga across consecutive periods and may mark earlier
                // periods too.
                TrackPaatYoga(moonNak, (byte)(MuhurtaArray[index].Yoga + 1), index);
                DoshVector = new byte[10];
                if (HasYuti(sunNak, marsNak, mercuryNak, jupiterNak, venusNak, saturnNak, rahuNak, ketuNak, moonNak, (byte)(MuhurtaArray[index].Rasi[2] + 1))) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[2] = 1;
                    VivahArray[index].RekhaPlanet[3] = DoshVector[1];
                    VivahArray[index].RekhaPlanet[4] = DoshVector[2];
                    VivahArray[index].RekhaPlanet[5] = DoshVector[3];
                }
                DoshVector = new byte[10];
                if (HasVedha(sunNak, marsNak, mercuryNak, jupiterNak, venusNak, saturnNak, rahuNak, moonNak)) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[3] = 1;
                    VivahArray[index].RekhaPlanet[6] = DoshVector[1];
                    VivahArray[index].RekhaPlanet[7] = DoshVector[2];
                    VivahArray[index].RekhaPlanet[8] = DoshVector[3];
                }
                DoshVector = new byte[10];
                if (HasJamitra(sunNak, marsNak, mercuryNak, jupiterNak, venusNak, saturnNak, rahuNak, ketuNak, moonNak)) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[4] = 1;
                    VivahArray[index].RekhaPlanet[9] = DoshVector[1];
                    VivahArray[index].RekhaPlanet[10] = DoshVector[2];
                    VivahArray[index].RekhaPlanet[11] = DoshVector[3];
                }
                // Ekargal, upagraha, kranti samya and dagdha tithi record no planets, so they do
                // not touch DoshVector.
                if (HasEkargal(sunNak, moonNak, (byte)(MuhurtaArray[index].Yoga + 1))) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[6] = 1;
                }
                if (HasUpagraha(sunNak, moonNak)) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[7] = 1;
                }
                // Unless mmSpecialCheck[12] is 4, the period's stored KrantiSamya value is used as
                // it is; otherwise the flag is computed from the 1-based sun and moon rasis.
                if (mmSpecialCheck[12] != 4) {
                    VivahArray[index].Rekhaye[8] = MuhurtaArray[index].KrantiSamya;
                    if (MuhurtaArray[index].KrantiSamya == 1) {
                        rekhaCount++;
                    }
                } else if (HasKrantiSamya((byte)(MuhurtaArray[index].Rasi[1] + 1), (byte)(MuhurtaArray[index].Rasi[2] + 1))) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[8] = 1;
                }
                // Tithis 16 to 30 fold onto 1 to 15, e.g. 21 becomes 6, so the dagdha check sees
                // the same number in both halves of the month.
                byte tithi = MuhurtaArray[index].Tithi;
                if (tithi > 15) {
                    tithi -= 15;
                }
                if (HasDagdhaTithi((byte)(MuhurtaArray[index].Rasi[1] + 1), tithi)) {
                    rekhaCount++;
                    VivahArray[index].Rekhaye[9] = 1;
                }
                // Added to, not replacing, the slot 1 count that the yoga tracker may have made.
                VivahArray[index].RekhaTotal += (byte)rekhaCount;
            }
            // May insert periods into both MuhurtaArray and VivahArray and raise Cntr, so the
            // scoring loop below runs over the new count.
            MarkMrityuBaan();
            for (int index = 0; index <= Cntr; index++) {
                // Flips every slot, so that from here a 1 means the rekha is clear.
                for (short rekha = 0; rekha < 10; rekha++) {
                    if (VivahArray[index].Rekhaye[rekha] == 1) {
                        VivahArray[index].Rekhaye[rekha] = 0;
                    } else {
                        VivahArray[index].Rekhaye[rekha] = 1;
                    }
                }
                // RekhaTotal counted faults, so ten minus it is the number of clear rekhas, scored
                // at 2 marks each out of 20: three faults give 7 clear rekhas and 14 marks.
                VivahArray[index].RekhaTotal = (byte)(10 - VivahArray[index].RekhaTotal);
                MuhurtaArray[index].MaxMarks[62] = 20;
                MuhurtaArray[index].Marks[62] = (byte)(2 * VivahArray[index].RekhaTotal);
                // The FlagRej value is 3 by default and 2 when either vivah special option is 1;
                // otherwise it is 1 when fewer than five rekhas are clear.
                MuhurtaArray[index].FlagRej[62] = 3;
                if (mmVivahSpecial[0] == 1 || mmVivahSpecial[4] == 1) {
                    MuhurtaArray[index].FlagRej[62] = 2;
                } else if (VivahArray[index].RekhaTotal < 5) {
                    MuhurtaArray[index].FlagRej[62] = 1;
                }
            }
        }
        /// <summary>
        /// Marks slot 5 and raises RekhaTotal for each affected period. When mmVivahSpecial[4] is
        /// 4, it scans type-2 records, treats a record whose (SunDeg % 30) % 9 is 1 as opening a
        /// span and the next record as closing it, and splits MuhurtaArray and VivahArray together
        /// at both ends. Otherwise it copies each period's stored MrityuBaan flag.
        /// </summary>
        void MarkMrityuBaan() {
            if (mmVivahSpecial[4] == 4) {
                TransitFile.ReadForward((Int16)2, MuFromDate, MuToDate);
                // The record position is saved so it can be restored after this method reads ahead
                // in the type-2 table.
                long savedRecord = TransitFile.CurrRec;
                int index = 0;
                // The end of the last period, taken before any insertion, bounds the record scan.
                double lastDay = MuhurtaArray[Cntr].MuDayNum;
                // A first record whose value is 2 is taken as closing a span already running at
                // the start. Every period ending before its date is marked, and the period holding
                // that date is split there with its earlier half marked.
                if ((TransitFile.N2TD.SunDeg % 30) % 9 == 2) {
                    while (TransitFile.N2TD.Date > MuhurtaArray[index].MuDayNum) {
                        VivahArray[index].Rekhaye[5] = 1;
                        VivahArray[index].RekhaTotal++;
                        index++;
                        if (index > Cntr) {
                            break;
                        }
                    }
                    // The index passes Cntr when every period ends before the record date; then
                    // there is nothing to split.
                    if (index < Cntr + 1) {
                        MuhurtaArray.Insert(index, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[index]));
                        MuhurtaArray[index].MuDayNum = TransitFile.N2TD.Date;
                        VivahArray.Insert(index, AccessingBinaryFile.CopyVivahArrayObject(VivahArray[index]));
                        VivahArray[index].Rekhaye[5] = 1;
                        VivahArray[index].RekhaTotal++;
                        index++;
                        Cntr++;
                    }
                }
                while (TransitFile.N2TD.Date < lastDay) {
                    // The period holding the opening date is split so that its earlier half, which
                    // ends at that date, stays unmarked.
                    if ((TransitFile.N2TD.SunDeg % 30) % 9 == 1) {
                        while (TransitFile.N2TD.Date > MuhurtaArray[index].MuDayNum) {
                            index++;
                        }
                        MuhurtaArray.Insert(index, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[index]));
                        MuhurtaArray[index].MuDayNum = TransitFile.N2TD.Date;
                        VivahArray.Insert(index, AccessingBinaryFile.CopyVivahArrayObject(VivahArray[index]));
                        index++;
                        Cntr++;
                        // The next record's date closes the span; if there is none, the scan ends.
                        if (TransitFile.ReadForward((Int16)2) == false) {
                            break;
                        }
                        // Periods ending before the closing date are marked, and the period
                        // holding it is split with its earlier half marked, as for the first
                        // record.
                        while (TransitFile.N2TD.Date > MuhurtaArray[index].MuDayNum) {
                            VivahArray[index].Rekhaye[5] = 1;
                            VivahArray[index].RekhaTotal++;
                            index++;
                            if (index > Cntr) {
                                break;
                            }
                        }
                        if (index < Cntr + 1) {
                            MuhurtaArray.Insert(index, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[index]));
                            MuhurtaArray[index].MuDayNum = TransitFile.N2TD.Date;
                            VivahArray.Insert(index, AccessingBinaryFile.CopyVivahArrayObject(VivahArray[index]));
                            VivahArray[index].Rekhaye[5] = 1;
                            VivahArray[index].RekhaTotal++;
                            index++;
                            Cntr++;
                        }
                    }
                    if (TransitFile.ReadForward((Int16)2) == false) {
                        break;
                    }
                }
                // Puts the type-2 table back at the saved record.
                TransitFile.SetPosToRecordNo(savedRecord, 2);
            } else if (mmVivahSpecial[3] != 4) {
                for (int index = 0; index <= Cntr; index++) {
                    if (MuhurtaArray[index].MrityuBaan == 1) {
                        VivahArray[index].Rekhaye[5] = 1;
                        VivahArray[index].RekhaTotal++;
                    }
                }
            }
        }
        /// <summary>
        /// Reports latta when a planet stands a set inclusive count of nakshatras from the moon.
        /// The count runs from the planet to the moon for sun 12, mars 3, jupiter 6, saturn 8 and
        /// rahu 9, and from the moon to the planet for mercury 7 and venus 5. Example: sun 5 and
        /// moon 16 give 16 - 5 + 1 = 12, so sun is listed.
        /// </summary>
        bool HasLatta(byte sun,
            byte mars, byte mercury, byte jupiter, byte venus, byte saturn, byte rahu, byte moon) {
            byte count;
            bool found = false;
            count = 0;
            if ((Astronomy.Modulo(moon - sun, 27) + 1) == 12) {
                found = true;
                DoshVector[++count] = 1;
            }
            if ((Astronomy.Modulo(moon - mars, 27) + 1) == 3) {
                found = true;
                DoshVector[++count] = 3;
            }
            if ((Astronomy.Modulo(mercury - moon, 27) + 1) == 7) {
                found = true;
                DoshVector[++count] = 4;
            }
            if ((Astronomy.Modulo(moon - jupiter, 27) + 1) == 6) {
                found = true;
                DoshVector[++count] = 5;
            }
            if ((Astronomy.Modulo(venus - moon, 27) + 1) == 5) {
                found = true;
                DoshVector[++count] = 6;
            }
            if ((Astronomy.Modulo(moon - saturn, 27) + 1) == 8) {
                found = true;
                DoshVector[++count] = 7;
            }
            if ((Astronomy.Modulo(moon - rahu, 27) + 1) == 9) {
                found = true;
                DoshVector[++count] = 8;
            }
            return found;
        }
        /// <summary>
        /// Tracks the moon nakshatra across calls. awt holds the first period of the current run,
        /// and MoonRunMarked says the run has already been marked.
        /// </summary>
        void TrackPaatYoga(byte moonNak, byte yoga, int index) {
            // A new moon nakshatra starts a fresh run at this period. Within the same run, once
            // the run has been marked, each later period is marked as it arrives.
            if (LastMoonNak != moonNak) {
                LastMoonNak = moonNak;
                awt = index;
                MoonRunMarked = false;
            } else {
                if (MoonRunMarked) {
                    VivahArray[index].RekhaTotal++;
                    VivahArray[index].Rekhaye[1] = 1;
                }
            }
            // When the yoga changes and the yoga just ended is 9, 10, 14, 17, 22 or 27, every
            // period from the start of the current moon run up to this one gets slot 1, and each
            // is counted only once. Example: a run starts at period 4 and yoga 17 gives way at
            // period 6, so periods 4 to 6 are marked.
            if (LastYoga != yoga) {
                if (LastYoga == 14 || LastYoga == 22 || LastYoga == 9 || LastYoga == 10 || LastYoga == 17 || LastYoga == 27) {
                    for (int marked = awt; marked <= index; marked++) {
                        if (VivahArray[marked].Rekhaye[1] != 1) {
                            VivahArray[marked].RekhaTotal++;
                        }
                        VivahArray[marked].Rekhaye[1] = 1;
                        MoonRunMarked = true;
                    }
                }
                LastYoga = yoga;
            }
        }
        /// <summary>
        /// Reports yuti when any of the eight planets shares the moon's 1-based nakshatra, listing
        /// each such planet in DoshVector.
        /// </summary>
        bool HasYuti(byte sun,
            byte mars, byte mercury, byte jupiter, byte venus, byte saturn, byte rahu, byte ketu, byte moon, byte moonRasi) {
            byte count = 0;
            if (sun == moon || mars == moon || mercury == moon || jupiter == moon || venus == moon || saturn == moon ||
            rahu == moon || ketu == moon) {
                if (sun == moon) {
                    DoshVector[++count] = 1;
                }
                if (mars == moon) {
                    DoshVector[++count] = 3;
                }
                if (mercury == moon) {
                    DoshVector[++count] = 4;
                }
                if (jupiter == moon) {
                    DoshVector[++count] = 5;
                }
                if (venus == moon) {
                    DoshVector[++count] = 6;
                }
                if (saturn == moon) {
                    DoshVector[++count] = 7;
                }
                if (rahu == moon) {
                    DoshVector[++count] = 8;
                }
                if (ketu == moon) {
                    DoshVector[++count] = 9;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Takes the nakshatra paired with the moon's from the opposite table, indexed by the
        /// moon's 1-based nakshatra. It reports vedha when sun, mars, mercury, jupiter, venus,
        /// saturn or rahu stands there.
        /// </summary>
        bool HasVedha(byte sun,
            byte mars, byte mercury, byte jupiter, byte venus, byte saturn, byte rahu, byte moon) {
            byte count = 0;
            bool found = false;
            byte[] opposite = { 0, 11, 17, 16, 0,
            21, 20, 19, 18, 23, 22, 1, 27, 26, 25, 24, 3,
            2, 8, 7, 6, 5, 10, 9, 15, 14, 13, 12 };
            byte target = opposite[moon];
            if (sun == target) {
                found = true;
                DoshVector[++count] = 1;
            }
            if (mars == target) {
                found = true;
                DoshVector[++count] = 3;
            }
            if (mercury == target) {
                found = true;
                DoshVector[++count] = 4;
            }
            if (jupiter == target) {
                found = true;
                DoshVector[++count] = 5;
            }
            if (venus == target) {
                found = true;
                DoshVector[++count] = 6;
            }
            if (saturn == target) {
                found = true;
                DoshVector[++count] = 7;
            }
            if (rahu == target) {
                found = true;
                DoshVector[++count] = 8;
            }
            return found;
        }
        /// <summary>
        /// The target is the 14th nakshatra counted from the moon inclusively, wrapping at 27: moon
        /// 1 gives 14, and moon 20 gives (32 % 27) + 1 = 6.
        /// </summary>
        bool HasJamitra(byte sun,
            byte mars, byte mercury, byte jupiter, byte venus, byte saturn,
            byte rahu, byte ketu, byte moon) {
            bool found = false;
            byte count = 0;
            byte target = (byte)(((moon + 12) % 27) + 1);
            if (sun == target) {
                found = true;
                DoshVector[++count] = 1;
            }
            if (mars == target) {
                found = true;
                DoshVector[++count] = 3;
            }
            if (mercury == target) {
                found = true;
                DoshVector[++count] = 4;
            }
            if (jupiter == target) {
                found = true;
                DoshVector[++count] = 5;
            }
            if (venus == target) {
                found = true;
                DoshVector[++count] = 6;
            }
            if (saturn == target) {
                found = true;
                DoshVector[++count] = 7;
            }
            if (rahu == target) {
                found = true;
                DoshVector[++count] = 8;
            }
            if (ketu == target) {
                found = true;
                DoshVector[++count] = 9;
            }
            return found;
        }
        /// <summary>
        /// Only the listed yogas qualify. Nakshatras above 21 move up by one, so both values sit on
        /// a 28-place count, and ekargal is reported when the inclusive count from sun to moon is
        /// odd. Example: sun 3 and moon 7 give 4 + 1 = 5, odd, so true; moon 6 gives 4, so false.
        /// </summary>
        bool HasEkargal(byte sunNak, byte moonNak,
            byte yoga) {
            switch (yoga) {
                case 1:
                case 15:
                case 19:
                case 6:
                case 9:
                case 13:
                case 27:
                case 17:
                    if (moonNak > 21) {
                        moonNak++;
                    }
                    if (sunNak > 21) {
                        sunNak++;
                    }
                    if (Astronomy.Modulo(Astronomy.Modulo(moonNak - sunNak, 28) + 1, 2) != 0) {
                        return true;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Reports upagraha when the inclusive count from fromNak to toNak is one of the listed
        /// values; the caller passes sun then moon, e.g. sun 2 and moon 8 give 7, so true.
        /// </summary>
        bool HasUpagraha(byte fromNak,
            byte toNak) {
            int distance = (int)(Astronomy.Modulo(Convert.ToDouble(toNak - fromNak), 27) + 1);
            switch (distance) {
                case 5:
                case 7:
                case 8:
                case 10:
                case 14:
                case 15:
                case 18:
                case 19:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// This is an order-free match on the six rasi pairs 1–5, 2–10, 3–9, 4–8, 6–12 and 7–11,
        /// called with the 1-based sun and moon rasis.
        /// </summary>
        bool HasKrantiSamya(byte firstRasi,
            byte secondRasi) {
            if (((firstRasi == 1 && secondRasi == 5) || (firstRasi == 5 && secondRasi == 1)) || ((firstRasi == 2 && secondRasi == 10) || (firstRasi == 10 && secondRasi == 2)) ||
            ((firstRasi == 3 && secondRasi == 9) || (firstRasi == 9 && secondRasi == 3)) || ((firstRasi == 4 && secondRasi == 8) || (firstRasi == 8 && secondRasi == 4)) ||
            ((firstRasi == 6 && secondRasi == 12) || (firstRasi == 12 && secondRasi == 6)) || ((firstRasi == 7 && secondRasi == 11) || (firstRasi == 11 && secondRasi == 7))) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Each pair of rasis has one tithi in 1 to 15 that matches, e.g. rasi 1 or 4 with tithi 6.
        /// The caller passes the sun's 1-based rasi and the folded tithi.
        /// </summary>
        bool HasDagdhaTithi(byte rasi,
            byte tithi) {
            if (((rasi == 1 || rasi == 4) && tithi == 6) || ((rasi == 2 || rasi == 11) && tithi == 4) ||
            ((rasi == 3 || rasi == 6) && tithi == 8) || ((rasi == 5 || rasi == 8) && tithi == 10) ||
            ((rasi == 7 || rasi == 10) && tithi == 12) || ((rasi == 9 || rasi == 12) && tithi == 2)) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// True when the inclusive count from fromNak to toNak is 1 to 5 or 14 to 21; e.g. 3 to 18
        /// gives 16, so true.
        /// </summary>
        bool axe(byte fromNak,
            byte toNak) {
            int distance = (int)(Astronomy.Modulo(Convert.ToDouble(toNak - fromNak), 27) + 1);
            if ((distance >= 1 && distance <= 5) || (distance >= 14 && distance <= 21)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for counts 1 to 7 or 19 to 27 and false for 8 to 18; e.g. 4 to 12 gives 9, so
        /// false.
        /// </summary>
        bool axf(byte fromNak,
            byte toNak) {
            int distance = (int)(Astronomy.Modulo(Convert.ToDouble(toNak - fromNak), 27) + 1);
            if ((distance >= 1 && distance <= 7) || (distance >= 19 && distance <= 27)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for counts 5, 7, 9, 12, 19 or 26; e.g. 1 to 12 gives 12, so true.
        /// </summary>
        bool axg(byte fromNak,
            byte toNak) {
            int distance = (int)(Astronomy.Modulo(Convert.ToDouble(toNak - fromNak), 27) + 1);
            switch (distance) {
                case 5:
                case 7:
                case 9:
                case 12:
                case 19:
                case 26:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Fills table with one row per run of consecutive periods that share a weekday: date,
        /// weekday, start time, end time, percent and a rejected flag. A period starts at the
        /// previous period's MuDayNum, so period 0 only supplies the first start. Mode 0 keeps
        /// every run; other modes keep only runs with an unrejected period, and mode 2 then keeps
        /// the twelve best by percent.
        /// </summary>
        void ListWeekdayBlocks(byte mode, ref
        DataTable table) {
            DtType date;
            date.Day = 0;
            date.Month = 0;
            date.Year = 0;
            TmType time;
            time.Hour = 0;
            time.Minute = 0;
            time.Second = 0;
            table.Clear();
            DataRow row;
            DataTable bestTable = table.Clone();
            List<int> percents = new List<int>();
            List<int> order = new List<int>();
            byte weekday = 0;
            int points = 0, maxMarks = 0;
            // The first run's date, weekday and score are seeded from period 1.
            date.NumToDateType(MuhurtaArray[1].MuDayNum);
            string dateText = date.DateToStr();
            weekday = MuhurtaArray[1].Vaar;
            points = MuhurtaArray[1].Points;
            maxMarks = TotMaxMarks[1];
            byte rejected = 1;
            // rejected stays 1 until the run has an unrejected period. The started flag records
            // that the run's start and score have already been taken from its first unrejected
            // period.
            byte started = 0;
            double startDay = MuhurtaArray[0].MuDayNum;
            double endDay = 0;
            ushort index;
            for (index = 1; index < MuhurtaArray.Count; index++) {
                if (weekday == MuhurtaArray[index].Vaar) {
                    if (MuhurtaArray[index].FlagReject < 1) {
                        rejected = 0;
                        // The run's start is the start of its first unrejected period, and points
                        // keeps the highest Points among unrejected periods together with that
                        // period's TotMaxMarks.
                        if (started == 0) {
                            startDay = MuhurtaArray[index - 1].MuDayNum;
                            started = 1;
                            points = MuhurtaArray[index].Points;
                            maxMarks = TotMaxMarks[index];
                        }
                        endDay = MuhurtaArray[index].MuDayNum;
                        if (points < MuhurtaArray[index].Points) {
                            points = MuhurtaArray[index].Points;
                            maxMarks = TotMaxMarks[index];
                        }
                    } else {
                        // While no period in the run is accepted, the end follows the rejected
                        // periods, so a fully rejected run covers its whole length; once one is
                        // accepted, later rejected periods do not extend it.
                        if (rejected != 0) {
                            endDay = MuhurtaArray[index].MuDayNum;
                        }
                    }
                } else {
                    // The weekday changed, so the finished run is written out before its values
                    // are reset from this period.
                    if (rejected == 0 || mode == 0) {
                        row = table.NewRow();
                        row[0] = dateText;
                        row[1] = weekday;
                        time.NumToTimeType(startDay);
                        // A time more than half a day after sunrise that shows an hour below 12
                        // gets 24 added, so 02:30 shows as 26:30 and the run stays on the day it
                        // began. The small offsets take sunrise for a moment inside the run.
                        if (startDay - Astro.SunRise(startDay + 0.0001) > 0.5 && time.Hour < 12) {
                            time.Hour = time.Hour + 24;
                        }
                        row[2] = time.TimeToStr();
                        time.NumToTimeType(endDay);
                        if (endDay - Astro.SunRise(endDay - 0.0001) > 0.5 && time.Hour < 12) {
                            time.Hour = time.Hour + 24;
                        }
                        row[3] = time.TimeToStr();
                        if (maxMarks != 0) {
                            // The percent uses integer division: 37 of 50 gives 3700 / 50 = 74. A
                            // run whose maximum is zero shows the text returned by q.ahw and ranks
                            // as 0.
                            row[4] = (points * 100 / maxMarks).ToString();
                            percents.Add(points * 100 / maxMarks);
                        } else {
                            row[4] = q.ahw((Int32)340684152);
                            percents.Add(0);
                        }
                        row[5] = rejected;
                        table.Rows.Add(row);
                    }
                    started = 0;
                    date.NumToDateType(MuhurtaArray[index].MuDayNum);
                    startDay = MuhurtaArray[index - 1].MuDayNum;
                    endDay = MuhurtaArray[index].MuDayNum;
                    dateText = date.DateToStr();
                    weekday = MuhurtaArray[index].Vaar;
                    points = MuhurtaArray[index].Points;
                    maxMarks = TotMaxMarks[index];
                    rejected = 1;
                    // Steps back so this period is processed again as the first period of the new
                    // run.
                    index--;
                }
            }
            // The last run never meets a weekday change, so it is written here under the same
            // rules.
            if (rejected == 0 || mode == 0) {
                row = table.NewRow();
                row[0] = dateText;
                row[1] = weekday;
                time.NumToTimeType(startDay);
                if (startDay - Astro.SunRise(startDay + 0.0001) > 0.5 && time.Hour < 12) {
                    time.Hour = time.Hour + 24;
                }
                row[2] = time.TimeToStr();
                time.NumToTimeType(endDay);
                if (endDay - Astro.SunRise(endDay - 0.0001) > 0.5 && time.Hour < 12) {
                    time.Hour = time.Hour + 24;
                }
                row[3] = time.TimeToStr();
                if (maxMarks != 0) {
                    row[4] = (points * 100 / maxMarks).ToString();
                    percents.Add(points * 100 / maxMarks);
                } else {
                    row[4] = q.ahw((Int32)340684152);
                    percents.Add(0);
                }
                row[5] = rejected;
                table.Rows.Add(row);
            }
            if (mode == 2) {
                percents.TrimExcess();
                // order holds table row numbers; percents has exactly one entry per row written,
                // so the two lists stay aligned.
                for (int position = 0; position < percents.Count; position++) {
                    order.Add(position);
                }
                order.TrimExcess();
                // Bubble sort, highest percent first, moving row numbers along with their
                // percents; the strict comparison keeps equal percents in table order.
                bool swapped = true;
                while (swapped) {
                    swapped = false;
                    for (int position = 0; position < percents.Count - 1; position++) {
                        if (percents[position] < percents[position + 1]) {
                            swapped = true;
                            int temp = percents[position];
                            percents[position] = percents[position + 1];
                            percents[position + 1] = temp;
                            temp = order[position];
                            order[position] = order[position + 1];
                            order[position + 1] = temp;
                        }
                    }
                }
                foreach (int rowNumber in order) {
                    ushort sourceRow = (ushort)rowNumber;
                    DataRow bestRow = bestTable.NewRow();
                    bestRow[0] = table.Rows[sourceRow][0];
                    bestRow[1] = table.Rows[sourceRow][1];
                    bestRow[2] = table.Rows[sourceRow][2];
                    bestRow[3] = table.Rows[sourceRow][3];
                    bestRow[4] = table.Rows[sourceRow][4];
                    bestRow[5] = table.Rows[sourceRow][5];
                    bestTable.Rows.Add(bestRow);
                    // At most twelve rows are kept.
                    if (bestTable.Rows.Count == 12) {
                        break;
                    }
                }
            }
            if (mode == 2) {
                table.Clear();
                // table is passed by ref, so the caller receives the new copy holding only the
                // best rows.
                table = bestTable.Copy();
            }
        }
    }
}
