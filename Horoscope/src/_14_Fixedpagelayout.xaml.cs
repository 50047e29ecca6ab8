/*
 * Holds helpers for the fixed page layout window. A timer callback hands page refreshing to the
 * window's Dispatcher, so RefreshPages and then ApplyDateOffset run on the UI thread. String
 * predicates sort codes by their first three characters, and row handlers copy the first column of
 * DataRows into combo boxes. Small wrapper classes parse indexed strings as doubles. The package
 * helpers open a module on a FrmShow only for particular gPackageType values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;


namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {



        private delegate void UpdateDelegate();

        
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. Invoke blocks that thread
        /// until RefreshPages has run on the UI thread at ContextIdle priority, which comes after
        /// pending layout and input work, so the controls are touched only by the thread that owns
        /// them.
        /// </summary>
        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.ContextIdle, new UpdateDelegate(RefreshPages));
        }

        private void RefreshPages()
        {
            ApplyDateOffset();
        }
        /// <summary>
        /// The code must be at least three characters long: "PD_x" gives true, and "PD" throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static bool HasUnderscoreAtThird(string code)
        {
            return code[2] == '_';
        }

        private static bool IsNotPdCodeA(string code)
        {
            // StartsWith(string) compares case-sensitively under the current culture, so "PD_12"
            // gives false and "Pd_12" gives true.
            return !code.StartsWith("PD_");
        }
        private static bool IsNotEventCode(string code)
        {
            return !code.StartsWith("Ev_");
        }
        private static bool HasUnderscoreAtThirdB(string code)
        {
            return code[2] == '_';
        }
        private static bool IsNotPdCodeB(string code)
        {
            return !code.StartsWith("PD_");
        }
        private static bool IsNotPackageCode(string code)
        {
            return !code.StartsWith("Pa_");
        }
        /// <summary>
        /// Only package type 14 opens the research module, and the calculation flag is cleared
        /// first so the module starts with it off. Any other value does nothing.
        /// </summary>
        private static void ShowResearchForPackage(FrmShow show)
        {
            if (show.gPackageType == 14)
            {
                show.DoCalculationFlag = false;
                show.ShowResearchModule();
            }
        }
        /// <summary>
        /// Appends only the first column of the row as text, so repeated values in the table appear
        /// as repeated combo entries.
        /// </summary>
        private void AddResearchRow(DataRow row)
        {
            researchControl.PageComboBox.Items.Add(row[0].ToString());
        }

        private sealed class PageValueReader
        {
            public string[] Tokens;

            public double ReadTokenAsDouble(int index)
            {
                return Convert.ToDouble(Tokens[index]);
            }
        }
        private static bool HasUnderscoreAtThirdC(string code)
        {
            return code[2] == '_';
        }

        private static bool IsNotPdCodeC(string code)
        {
            return !code.StartsWith("PD_");
        }
        private static bool IsNotEventCodeB(string code)
        {
            return !code.StartsWith("Ev_");
        }
        private static bool HasUnderscoreAtThirdD(string code)
        {
            return code[2] == '_';
        }
        private static bool IsNotPdCodeD(string code)
        {
            return !code.StartsWith("PD_");
        }
        private static bool IsNotPackageCodeB(string code)
        {
            return !code.StartsWith("Pa_");
        }
        /// <summary>
        /// Like the other row handlers, this copies column zero of each row into a combo on
        /// LayoutControls. The target combo is what differs from one handler to the next.
        /// </summary>
        private void AddParticularsRow(DataRow row)
        {
            LayoutControls.DetailsSecondCombo.Items.Add(row[0].ToString());
        }
        private void AddParticularsRowB(DataRow row)
        {
            LayoutControls.ayey.Items.Add(row[0].ToString());
        }
        private void AddParticularsRowC(DataRow row)
        {
            LayoutControls.ayey.Items.Add(row[0].ToString());
        }
        private static bool HasUnderscoreAtThirdE(string code)
        {
            return code[2] == '_';
        }
        private static bool IsNotPdCodeE(string code)
        {
            return !code.StartsWith("PD_");
        }
        private static bool HasUnderscoreAtThirdF(string code)
        {
            return code[2] == '_';
        }
        private static bool IsNotPdCodeF(string code)
        {
            return !code.StartsWith("PD_");
        }
        /// <summary>
        /// Uses the same culture-dependent parsing and throws FormatException on text that is not a
        /// number.
        /// </summary>
        private static double ParseDoubleA(string text)
        {
            return Convert.ToDouble(text);
        }
        private static double ParseDoubleB(string text)
        {
            return Convert.ToDouble(text);
        }

        private sealed class PrimaryDashaParser
        {
            public string[] Scores;

            public double ReadScoreAsDouble(int index)
            {
                return Convert.ToDouble(Scores[index]);
            }
        }

        private sealed class KpDashaParser
        {
            public string[] Signs;

            public double ReadSignAsDouble(int index)
            {
                return Convert.ToDouble(Signs[index]);
            }
        }

        private sealed class DashaLevelParser
        {
            public string[] Spans;

            public double ReadSpanAsDouble(int index)
            {
                return Convert.ToDouble(Spans[index]);
            }
        }

        private sealed class OffsetValueReader
        {
            public string[] Offsets;

            public double ReadOffsetAsDouble(int index)
            {
                return Convert.ToDouble(Offsets[index]);
            }
        }

        private sealed class FileListHolder
        {
            public List<string> FileNames;

            /// <summary>
            /// FileNames starts out null, so it must be assigned before the first call. For
            /// example, "charts/report.pdf" adds "report".
            /// </summary>
            public void AddFileStem(string path)
            {
                FileNames.Add(Path.GetFileNameWithoutExtension(path));
            }
        }

        /// <summary>
        /// Only package type 17 shows statistics. Unlike the research helper, this leaves
        /// DoCalculationFlag as it is.
        /// </summary>
        private static void ShowStatisticsForPackage(FrmShow show)
        {
            if (show.gPackageType == 17)
            {
                show.ShowStatisticsModule();
            }
        }
    }
}
