/*
 * Sets up page size and offsets for printing. ApplyPageSize looks up a semicolon-separated size
 * string for the named paper, takes fields 1 and 2 as width and height, and applies them to the
 * print document's paginator. SwapOffsets and RestoreDefaultOffsets work only when PrintOption is
 * positive: the first swaps MarginLeft and ActiveOffsetY on even pages, the second resets both
 * from their defaults.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        private void ApplyPageSize(string b)
        {
            try
            {
                string query;
                // Doubling quotes keeps a name with an apostrophe inside the SQL literal, and a
                // null name becomes empty.
                query = "Select distinct PageSize from PageDesign_SetUpMaster where PaperName like '" + (b ?? string.Empty).Replace("'", "''") + "' and PageType='All'";
                string pageSize;
                pageSize = DallaRa.DBModule.GetExecuteScalar(query, "LeoMaster", true).ToString();
                this.PaperName = b;

                if (pageSize.Length > 0)
                {
                    string[] size = pageSize.Split(';');
                    // Field 0 is skipped: "x;595;842" gives width 595 and akve 842, and any later
                    // fields are ignored.
                    for (int I = 1; I < size.Length; I++)
                    {
                        switch (I)
                        {
                            case 1:
                                this.PageWidth = Convert.ToSingle(size[I]);
                                break;
                            case 2:
                                this.akve = Convert.ToSingle(size[I]);
                                break;
                        }
                    }
                }

                PrintDocument.DocumentPaginator.PageSize = new Size(this.PageWidth, this.akve);

            }
            catch (Exception ex)
            {
                // A non-numeric second field throws after PageWidth is already set, so the
                // paginator keeps its old size.
                MessageBox.Show(ex.Message + " SetPageSetupControls()");
            }
        }

        private void SwapOffsets()
        {
            double temp = 0;

            if (GlobalState.PrintOption > 0)
            {
                // Calling this twice on the same even page swaps the values back.
                if (this.PageNumber % 2 == 0)
                {
                    temp = this.MarginLeft;
                    this.MarginLeft = this.ActiveOffsetY;
                    this.ActiveOffsetY = temp;
                }
            }
        }

        private void RestoreDefaultOffsets()
        {
            if (GlobalState.PrintOption > 0)
            {
                this.MarginLeft = this.DefaultOffsetX;
                this.ActiveOffsetY = this.DefaultOffsetY;
            }
        }
    }
}
