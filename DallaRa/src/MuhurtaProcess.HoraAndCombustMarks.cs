/*
 * Fills in each entry's hora number, widens two combust flag columns out to whole weekdays with
 * extra days before and after, and flags entries inside Jupiter-in-Leo new moon windows read from
 * a database table. Each method walks MuhurtaArray from index 0 to Cntr, which is the last valid
 * index, and relies on MuDayNum rising with the index. AssignHora and MarkJupiterInLeo can insert
 * a split entry so a period starts at an exact time; each insert moves later entries up by one and
 * raises Cntr to match. Both use the field awt as their walking cursor. Each method does nothing
 * when a setting element it checks holds 4.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace DallaRa {
    public partial class MuhurtaProcess {

        /// <summary>
        /// Members take the values 0 through 8 in the order listed.
        /// </summary>
        public enum Planets {
            Sun,
            Mon,
            Mar,
            Mer,
            Jup,
            Ven,
            Sat,
            Rah,
            Ket
        }

        /// <summary>
        /// Walks the entries one sunrise-to-sunrise day at a time and stores a 1-based hora number
        /// in each. When an entry at or past the next sunrise is reached, the 24 hours from the
        /// current sunrise are stepped through, and each earlier entry whose time a step has
        /// reached takes that step's hora. The day then restarts from that entry's sunrise. Entries
        /// after the last restart are filled by the final loop.
        /// </summary>
        private void AssignHora() {
            // When this setting holds 4 no hora is assigned.
            if (this.mmHora[7] != 4) {
                double time;
                double nextSunRise;
                byte dayLord;
                byte horaLord;
                byte hour;
                double horaLength;
                double dayStart;
                time = this.Astro.SunRise(this.MuhurtaArray[0].MuDayNum);
                // The day lord comes from the weekday at sunrise shifted by the zone term. It is
                // reduced with Modulo by 7 and then made 1-based, so the hour sequence below starts
                // from it.
                dayLord = (byte)((DallaRa.Astronomy.Modulo((this.DayStart((double)(time + (this.Zone / 360)))) - 2, 7) + 1));
                // Adding 1.5 days looks past the current sunrise so the call returns the next one
                // (SunRise applies the zone itself). Entries at or after that moment move the walk
                // on to a new day.
                nextSunRise = this.Astro.SunRise((double)(time + 1.5));
                dayStart = time;
                // Because dayStart was just set to time, this comes to 1/24, so each of the 24
                // steps below moves time forward by one twenty-fourth of a day unit.
                horaLength = (dayStart + 1 - time) / 24;
                // awt marks the first entry that has not yet been given a hora.
                this.awt = 0;
                for (var index = 1; index <= this.Cntr; index++) {
                    // Only an entry at or after the next sunrise sets off the fill of the finished
                    // day; entries before it are passed over here and picked up by the inner while
                    // loop.
                    if ((!(this.MuhurtaArray[index].MuDayNum < nextSunRise))) {
                        for (hour = 1; hour <= 24; hour++) {
                            horaLord = hour;
                            time = time + horaLength;
                            // Each hour advances the lord by 5 modulo 7. Starting from dayLord 7,
                            // which reduces to 0, hours 1 to 7 give 0, 5, 3, 1, 6, 4, 2 and hour 8
                            // returns to 0. The stored Hora is that value plus one.
                            horaLord = (byte)(DallaRa.Astronomy.Modulo(dayLord + 5 * (horaLord - 1), 7));
                            // Gives this hour's hora to every unfilled entry whose time is at or
                            // before the hour's end. The walk stops at index, so the entry that
                            // began the new day is left for the next day's walk.
                            while (time >= this.MuhurtaArray[awt].MuDayNum & awt < index) {
                                this.MuhurtaArray[awt].Hora = (byte)(horaLord + 1);
                                awt = awt + 1;
                            }

                            // A boundary that falls strictly between two entries gets its own
                            // entry when it is less than 0.000001 after the previous entry and
                            // less than 0.000001 before the next. The result of
                            // CopyMuhurtaArrayObject on the next entry is inserted at the boundary
                            // time with this hour's hora. index and Cntr rise by one because
                            // everything after the insert moved up, and awt passes the new entry.
                            if (awt > 0) {
                                if ((time < this.MuhurtaArray[awt].MuDayNum & (this.MuhurtaArray[awt].MuDayNum - time) < 0.000001)) {
                                    if ((time > this.MuhurtaArray[awt - 1].MuDayNum & (time - this.MuhurtaArray[awt - 1].MuDayNum) < 0.000001)) {
                                        this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                        this.MuhurtaArray[awt].MuDayNum = time;
                                        this.MuhurtaArray[awt].Hora = (byte)(horaLord + 1);
                                        this.Cntr = this.Cntr + 1;
                                        index = index + 1;
                                        awt = awt + 1;
                                    }
                                }
                            }
                            else if ((time < this.MuhurtaArray[awt].MuDayNum & (this.MuhurtaArray[awt].MuDayNum - time) < 0.000001)) {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = time;
                                this.MuhurtaArray[awt].Hora = (byte)(horaLord + 1);
                                this.Cntr = this.Cntr + 1;
                                index = index + 1;
                                awt = awt + 1;
                            }
                        }

                        // The day restarts at the entry that set off this fill. Its sunrise, lord,
                        // next sunrise and hour length are worked out the same way as before the
                        // loop.
                        awt = index;
                        time = this.Astro.SunRise(this.MuhurtaArray[index].MuDayNum + 0.001);
                        dayLord = (byte)((DallaRa.Astronomy.Modulo((this.DayStart((double)(time + (this.Zone / 360)))) - 2, 7) + 1));
                        nextSunRise = this.Astro.SunRise((double)(time + 1.5));
                        dayStart = time;
                        horaLength = (dayStart + 1 - time) / 24;
                    }
                }
                // The entries from the last sunrise walked to the end of the array have no later
                // day's entry to set off the walk above, so they take the hours of the day that
                // starts at time here.
                for (hour = 1; hour <= 24; hour++) {
                    time = time + horaLength;
                    horaLord = (byte)(DallaRa.Astronomy.Modulo(dayLord + 5 * (hour - 1), 7));
                    // The && evaluates awt <= Cntr first, so the walk stops at the last entry
                    // without reading past it.
                    while (awt <= this.Cntr && time >= this.MuhurtaArray[awt].MuDayNum) {
                        this.MuhurtaArray[awt].Hora = (byte)(horaLord + 1);
                        awt = awt + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Finds each run of flagged entries in CombustFromTable[5], and in a second pass in
        /// CombustFromTable[6], and widens it by weekday (Vaar). Entries sharing the start's or
        /// end's weekday become 1. Earlier entries of the start's weekday and of a set number of
        /// preceding weekdays become 2. Later entries of the end's weekday and of a set number of
        /// following weekdays become 3.
        /// </summary>
        private void MarkCombustDays() {
            // A 4 in element 6 skips both passes; elements 0 and 3 each skip one pass on its own.
            if (this.mmPlanetCombust[6] != 4) {

                if (this.mmPlanetCombust[0] != 4) {
                    byte weekDay = this.MuhurtaArray[0].Vaar;
                    byte extraDays = 1;
                    int boundaryCount = 0;
                    int boundaryIndex = 0;
                    int forwardStop = 0;
                    int backwardStop = 0;
                    // Keys run 0..boundaryCount-1 in pairs. Even keys hold the first index of a
                    // flagged run and odd keys hold the last index of that run.
                    Hashtable boundaries = new Hashtable();
                    // Collects the runs. Example: flags of 1 at entries 4, 5 and 6 with entry 7 at
                    // 0 store key 0 = 4 and key 1 = 6. The for loop's increment then resumes the
                    // scan at entry 8.
                    for (var index = 1; index <= this.Cntr; index++) {
                        if (this.MuhurtaArray[index].CombustFromTable[5] != 0) {
                            boundaries.Add(boundaryCount, index);
                            boundaryCount = boundaryCount + 1;
                            while (this.MuhurtaArray[index].CombustFromTable[5] == 1 && index < this.Cntr) {
                                index = index + 1;
                            }

                            // The while stops at Cntr, so a run that still holds 1 at the last
                            // entry keeps that entry as its end.
                            boundaries.Add(boundaryCount, this.MuhurtaArray[index].CombustFromTable[5] == 1 ? index : index - 1);
                            boundaryCount = boundaryCount + 1;
                        }
                    }

                    for (var boundary = 0; boundary < boundaryCount; boundary++) {
                        boundaryIndex = Convert.ToInt32(boundaries[boundary]);
                        weekDay = this.MuhurtaArray[boundaryIndex].Vaar;
                        // Start boundary: the walk forward marks the rest of the start's weekday
                        // with 1. The walk back gives 2 to entries of the same weekday that lie
                        // before the run. Each walk records the index where the weekday changed.
                        if (boundary % 2 == 0) {
                            for (var forward = boundaryIndex; forward <= this.Cntr; forward++) {
                                if ((weekDay == this.MuhurtaArray[forward].Vaar)) {
                                    this.MuhurtaArray[forward].CombustFromTable[5] = 1;
                                }
                                else {
                                    forwardStop = forward;
                                    break;
                                }
                            }

                            for (var backward = boundaryIndex - 1; backward >= 0; backward--) {
                                if ((weekDay == this.MuhurtaArray[backward].Vaar)) {
                                    this.MuhurtaArray[backward].CombustFromTable[5] = 2;
                                }
                                else {
                                    backwardStop = backward;
                                    break;
                                }
                            }

                            // A setting of n adds n - 1 whole weekdays before the start day. With
                            // a setting of 3 and a run starting on weekday 0, weekdays 6 and then
                            // 5 are marked 2. Each walk begins at the entry where the previous one
                            // stopped.
                            extraDays = (byte)(this.mmPlanetCombust[1] - 1);
                            for (var day = 0; day < extraDays; day++) {
                                weekDay = (byte)((weekDay + 6) % 7);
                                for (var backward = backwardStop; backward >= 0; backward--) {
                                    if ((weekDay == this.MuhurtaArray[backward].Vaar)) {
                                        this.MuhurtaArray[backward].CombustFromTable[5] = 2;
                                    }
                                    else {
                                        backwardStop = backward;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (boundary % 2 != 0) {
                            for (var forward = boundaryIndex + 1; forward <= this.Cntr; forward++) {
                                if ((weekDay == this.MuhurtaArray[forward].Vaar)) {
                                    this.MuhurtaArray[forward].CombustFromTable[5] = 3;
                                }
                                else {
                                    forwardStop = forward;
                                    break;
                                }
                            }

                            for (var backward = boundaryIndex; backward >= 0; backward--) {
                                if ((weekDay == this.MuhurtaArray[backward].Vaar)) {
                                    this.MuhurtaArray[backward].CombustFromTable[5] = 1;
                                }
                                else {
                                    backwardStop = backward;
                                    break;
                                }
                            }

                            // A setting of n adds n - 1 whole following weekdays marked 3. The
                            // weekday steps with (w + 1) % 7, so 6 wraps to 0.
                            extraDays = (byte)(this.mmPlanetCombust[2] - 1);
                            for (var day = 0; day < extraDays; day++) {
                                weekDay = (byte)((weekDay + 1) % 7);
                                for (var forward = forwardStop; forward <= this.Cntr; forward++) {
                                    if ((weekDay == this.MuhurtaArray[forward].Vaar)) {
                                        this.MuhurtaArray[forward].CombustFromTable[5] = 3;
                                    }
                                    else {
                                        forwardStop = forward;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Repeats the same scheme for CombustFromTable[6]. Element 3 is its switch, and
                // elements 4 and 5 give the day counts before and after.
                if (this.mmPlanetCombust[3] != 4) {
                    byte weekDay = this.MuhurtaArray[0].Vaar;
                    byte extraDays = 1;
                    int boundaryCount = 0;
                    int boundaryIndex = 0;
                    int forwardStop = 0;
                    int backwardStop = 0;
                    Hashtable boundaries = new Hashtable();
                    for (var index = 1; index <= this.Cntr; index++) {
                        if (this.MuhurtaArray[index].CombustFromTable[6] != 0) {
                            boundaries.Add(boundaryCount, index);
                            boundaryCount = boundaryCount + 1;
                            while (this.MuhurtaArray[index].CombustFromTable[6] == 1 && index < this.Cntr) {
                                index = index + 1;
                            }

                            boundaries.Add(boundaryCount, this.MuhurtaArray[index].CombustFromTable[6] == 1 ? index : index - 1);
                            boundaryCount = boundaryCount + 1;
                        }
                    }

                    for (var boundary = 0; boundary < boundaryCount; boundary++) {
                        boundaryIndex = Convert.ToInt32(boundaries[boundary]);
                        weekDay = this.MuhurtaArray[boundaryIndex].Vaar;
                        if (boundary % 2 == 0) {
                            for (var forward = boundaryIndex; forward <= this.Cntr; forward++) {
                                if ((weekDay == this.MuhurtaArray[forward].Vaar)) {
                                    this.MuhurtaArray[forward].CombustFromTable[6] = 1;
                                }
                                else {
                                    forwardStop = forward;
                                    break;
                                }
                            }

                            for (var backward = boundaryIndex - 1; backward >= 0; backward--) {
                                if ((weekDay == this.MuhurtaArray[backward].Vaar)) {
                                    this.MuhurtaArray[backward].CombustFromTable[6] = 2;
                                }
                                else {
                                    backwardStop = backward;
                                    break;
                                }
                            }

                            extraDays = (byte)(this.mmPlanetCombust[4] - 1);
                            for (var day = 0; day < extraDays; day++) {
                                weekDay = (byte)((weekDay + 6) % 7);
                                for (var backward = backwardStop; backward >= 0; backward--) {
                                    if ((weekDay == this.MuhurtaArray[backward].Vaar)) {
                                        this.MuhurtaArray[backward].CombustFromTable[6] = 2;
                                    }
                                    else {
                                        backwardStop = backward;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (boundary % 2 != 0) {
                            for (var forward = boundaryIndex + 1; forward <= this.Cntr; forward++) {
                                if ((weekDay == this.MuhurtaArray[forward].Vaar)) {
                                    this.MuhurtaArray[forward].CombustFromTable[6] = 3;
                                }
                                else {
                                    forwardStop = forward;
                                    break;
                                }
                            }

                            for (var backward = boundaryIndex; backward >= 0; backward--) {
                                if ((weekDay == this.MuhurtaArray[backward].Vaar)) {
                                    this.MuhurtaArray[backward].CombustFromTable[6] = 1;
                                }
                                else {
                                    backwardStop = backward;
                                    break;
                                }
                            }

                            extraDays = (byte)(this.mmPlanetCombust[5] - 1);
                            for (var day = 0; day < extraDays; day++) {
                                weekDay = (byte)((weekDay + 1) % 7);
                                for (var forward = forwardStop; forward <= this.Cntr; forward++) {
                                    if ((weekDay == this.MuhurtaArray[forward].Vaar)) {
                                        this.MuhurtaArray[forward].CombustFromTable[6] = 3;
                                    }
                                    else {
                                        forwardStop = forward;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Jupiter-in-Leo new moon windows that overlap MuFromDate to MuToDate and sets
        /// JupInLeo to 1 on the entries inside each window. Entries are inserted at a window's
        /// start and end times when these fall between existing entries.
        /// </summary>
        private void MarkJupiterInLeo() {
            // Nothing is marked when either of these two setting elements holds 4.
            if (this.mmSpecialCheck[21 - 1] != 4 & this.mmSpecialCheck[18 - 1] != 4) {
                string sql;

                // A row is kept when its window overlaps the requested range: it ends on or after
                // MuFromDate and starts on or before MuToDate. The invariant culture keeps a
                // period as the decimal separator in the numbers written into the text.
                sql = "SELECT NewMoonStart,NewMoonEnd FROM Lists_NewMoonJupInLeo WHERE NewMoonEnd >= " + MuFromDate.ToString(CultureInfo.InvariantCulture) + " AND NewMoonStart <= " + MuToDate.ToString(CultureInfo.InvariantCulture) + ";";

                DataTable table = DBModule.GetDataTable(sql, "RootTable", true);

                double startDay;
                double endDay;
                int skipCount;
                int rowIndex;
                int index;

                startDay = 0.0;
                endDay = 0.0;
                skipCount = 0;
                for (rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++) {
                    startDay = Convert.ToDouble(table.Rows[rowIndex]["NewMoonStart"]);
                    endDay = Convert.ToDouble(table.Rows[rowIndex]["NewMoonEnd"]);
                    for (index = 0; index <= this.Cntr; index++) {
                        skipCount = 0;
                        if (!(this.MuhurtaArray[index].MuDayNum < startDay)) {
                            this.awt = index;
                            // Splits the entry when the window starts strictly between it and the
                            // entry before it, more than 0.0001 ahead of it, and ends after it.
                            // The inserted entry takes the start time, and awt moves on to the
                            // original entry, which is now one higher.
                            if ((endDay > this.MuhurtaArray[this.awt].MuDayNum) && this.awt < this.Cntr && startDay < this.MuhurtaArray[this.awt].MuDayNum && this.awt > 0 && startDay > this.MuhurtaArray[this.awt - 1].MuDayNum && (this.MuhurtaArray[this.awt].MuDayNum - startDay) > 0.0001) {
                                this.MuhurtaArray.Insert(this.awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[this.awt]));
                                this.MuhurtaArray[this.awt].MuDayNum = startDay;
                                this.Cntr = this.Cntr + 1;
                                this.awt = this.awt + 1;
                            }

                            // Walks awt to the first entry at or after the window's end. Reaching
                            // the last entry ends the walk and sets index to Cntr, which also ends
                            // the for loop after this pass.
                            while (endDay > this.MuhurtaArray[this.awt].MuDayNum) {
                                if (this.awt == this.Cntr) {
                                    index = this.Cntr;
                                    break;
                                }
                                else {
                                    this.awt = this.awt + 1;
                                    skipCount = this.awt - index;
                                }
                            }

                            // If the window ends more than 0.0001 before the entry awt stopped on,
                            // and awt has moved past index, an entry at the end time is inserted
                            // there. The marked block then stops exactly at the window's end.
                            if (endDay != this.MuhurtaArray[this.awt].MuDayNum) {
                                if (this.awt > index) {
                                    if ((this.MuhurtaArray[this.awt].MuDayNum - endDay) > 0.0001) {
                                        this.MuhurtaArray.Insert(this.awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[this.awt]));
                                        this.MuhurtaArray[this.awt].MuDayNum = endDay;
                                        this.Cntr = this.Cntr + 1;
                                    }
                                }
                            }

                            // Marks entries from awt down to index + 1. The entry at index itself
                            // is not marked, and awt ends back at index.
                            while (this.awt > index) {
                                this.MuhurtaArray[this.awt].JupInLeo = 1;
                                this.awt = this.awt - 1;
                            }

                            // Moves the scan past the block just walked, so the for loop's
                            // increment lands after it.
                            index = index + skipCount;
                        }
                    }
                }
            }
        }
    }
}
