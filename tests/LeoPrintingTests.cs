using System;
using System.Data;
using System.IO;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The logic under the printing control LeoPrinting. LeoPrinting is a WPF UserControl, and
    /// neither it nor GlobalState loads under Mono, so the test makes the calls that its print log
    /// makes (LogPrintAccount, LeoPrinting_Div529_Github.cs), in the same order and form, on the
    /// options record that the printing-options screen fills (LeoPrintingOpt.4: Line01..Line08).
    /// </summary>
    [Collection("DallaRa engine")]
    public class LeoPrintingTests
    {
        /// <summary>SqlText of LeoPrinting_Div529_Github.cs: quotes doubled, null as empty.</summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// A print job logged as LogPrintAccount logs it: the options that LeoPrintingOpt stored
        /// under Line01..Line08 are read back under the log's names (zil..zis) and land in the
        /// PrintAccount columns Name1 .. User of the table DBModule.CreateTableAccount makes,
        /// a quote in a value included.
        /// </summary>
        [Fact]
        public void PrintLogPutsEachOptionInItsColumn()
        {
            TextRecord options = default(TextRecord);
            options.Line01 = "Ram";
            options.Line02 = "Sita";
            options.Line03 = "All";
            options.Line04 = "*$*PredictionYear:2024";
            options.Line05 = "Q1 Horary";
            options.Line06 = "D'Souza";
            options.Line07 = "English";
            options.Line08 = "Admin";
            string folder = Path.Combine(Path.GetTempPath(), "leoprint" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                string query = "Insert into [PrintAccount](SrNo,Name1,Name2,PrintPages,OtherInfo,PrintDate,Astrologer,Model,Language,User,FileType) values("
                    + 7 + ",'"
                    + SqlText(options.zil) + "','"
                    + SqlText(options.zim) + "','"
                    + SqlText(options.zin) + "','"
                    + SqlText(options.zio) + "','"
                    + "2024-3-7" + "','"
                    + SqlText(options.zip) + "','"
                    + SqlText(options.ziq) + "','"
                    + SqlText(options.zir) + "','"
                    + SqlText(options.zis) + "','"
                    + SqlText("PDF") + "')";
                DBModule.CreateTableAccount("PrintAccount");
                DBModule.GetExecuteNonQuery(query, "LeoAccounting", false);

                DataTable log = DBModule.GetDataTable("select * from PrintAccount", "LeoAccounting", false);
                Assert.Equal(1, log.Rows.Count);
                DataRow row = log.Rows[0];
                Assert.Equal("7", row["SrNo"].ToString());
                Assert.Equal("Ram", row["Name1"]);
                Assert.Equal("Sita", row["Name2"]);
                Assert.Equal("All", row["PrintPages"]);
                Assert.Equal("*$*PredictionYear:2024", row["OtherInfo"]);
                Assert.Equal("Q1 Horary", row["Astrologer"]);
                Assert.Equal("D'Souza", row["Model"]);
                Assert.Equal("English", row["Language"]);
                Assert.Equal("Admin", row["User"]);
                Assert.Equal("PDF", row["FileType"]);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
