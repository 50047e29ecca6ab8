/*
 * Loads printing presets and font choices from the LeoMaster database, copies them into shared
 * global state and this control's combo boxes, and handles the image, page list and editing form
 * buttons. A preset change goes through OnPrintingStyleChanged, then ApplyPrintingStyle, then
 * ApplyStyleAndRefresh, then SaveOption. ApplyPrintingStyle copies the preset's first row into
 * GlobalState and DallaRa.GlobalFunction. ApplyStyleAndRefresh mirrors those values into the
 * controls. The shared updatingControls flag is raised while code sets selections, so the
 * SelectionChanged handlers return early instead of reapplying or saving. Font choice is also
 * recorded in fontmaster.schselect, which the fallback query reads in ascending order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using DallaRa;
using Horoscope;
using System.Data;

namespace Horoscope
{
    public sealed partial class LeoPrintingOpt : UserControl
    {
        //===========================================================
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil. A null input returns null.
            return value == null ? null : value.Replace("'", "''");
        }

        //===========================================================
        private void LoadFontSelection()
        {
            // Handlers that test updatingControls return early while it is true. Clearing ItemsSource can
            // raise SelectionChanged with nothing selected, so the flag is raised around it.
            updatingControls = true;
            fontCombo.ItemsSource = null;
            updatingControls = false;

            // The flag is lowered while the new list is assigned and raised again before the
            // selection is set. Only the programmatic SelectedItem assignment below is hidden from
            // the handlers.
            string[] fontNames = DallaRa.DBModule.GetDataTable("select schname from fontmaster where schlangCode=" + GlobalState.LanguageIndex + " and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true).Select().Select<DataRow, string>(GetSchnameFromRow).ToArray();
            fontCombo.ItemsSource = fontNames;
            updatingControls = true;

            string s_Sch = "";

            // A PrintFont of "Default" in the preset, or a named font not listed for the current
            // language and display level, falls back to the schselect-ordered query. Otherwise the
            // preset's own font is kept.
            if (GlobalState.PrintingStyleTable.Rows[0]["PrintFont"].ToString() != "Default")
            {
                if (DallaRa.DBModule.CountRecord("select count(*) from fontmaster where schlangCode=" + GlobalState.LanguageIndex + " and schName like '" + EscapeSql(GlobalState.PrintingStyleTable.Rows[0]["PrintFont"].ToString()) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true) > 0)
                    s_Sch = GlobalState.PrintingStyleTable.Rows[0]["PrintFont"].ToString();
                else
                {
                    // The query orders the qualifying rows by schselect ascending, and the scalar
                    // result is taken as the scheme name. It is converted with ToString directly,
                    // so the query is expected to find a row.
                    s_Sch = DallaRa.DBModule.GetExecuteScalar("select schname from fontmaster where schselect>=1 and schlangCode=" + GlobalState.LanguageIndex + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by schselect", "LeoMaster", true).ToString();
                }
            }
            else
                s_Sch = DallaRa.DBModule.GetExecuteScalar("select schname from fontmaster where schselect>=1 and schlangCode=" + GlobalState.LanguageIndex + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by schselect", "LeoMaster", true).ToString();
            fontCombo.SelectedItem = s_Sch;
            // The chosen scheme is stored globally as well as shown, because
            // OnOpenEditingFormClick and RefreshFontNames read GlobalState.PrintFontScheme later.
            GlobalState.PrintFontScheme = s_Sch;

            updatingControls = false;
            // These two updates re-rank fonts for this language. Every rank of 2 or more drops by
            // 2, then the chosen scheme gains 2. For example, a previously chosen font at 3 and
            // the new one at 1 become 1 and 3. The order matters: reversed, the new choice would
            // be lowered straight back.
            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-2 where schselect>=2 and schlangCode=" + GlobalState.LanguageIndex, "LeoMaster", true);
            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect+2 where schlangCode=" + GlobalState.LanguageIndex + " and schname='" + EscapeSql(GlobalState.PrintFontScheme) + "'", "LeoMaster", true);
        }

        //===========================================================
        private void OnPrinterTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Programmatic changes made by LoadOptionsIntoControls are ignored here. That method
            // syncs duplexMode itself.
            if (updatingControls) return;
            duplexMode = duplexCombo.SelectedIndex;
        }
        //===========================================================
        private void OnOpenPageListClick(object sender, RoutedEventArgs e)
        {
            // A blank model name stops the page list from opening. The dialog is modal, so this
            // handler waits until it closes.
            if (anib.Text != "")
            {
                PageList plview = new PageList();
                plview.SetModelName(anib.Text);
                plview.SetSelectedModel(chartTypeCombo.SelectedItem.ToString());
                plview._language = LangCode;
                // The page list receives this control itself, so it can call back into these
                // printing options while editing.
                plview.printingOptions = this;
                plview.editing_flag = true;
                plview.ShowDialog();
            }
            else
            {
                MessageBox.Show("Model name must not be blank.");
            }
        }

        //===========================================================
        private void OnOpenEditingFormClick(object sender, RoutedEventArgs e)
        {
            int dasaOffset;
            // The handler stops before any form is created when chartNameBox does not hold an
            // integer.
            if (!int.TryParse(chartNameBox.Text, out dasaOffset))
            {
                MessageBox.Show("Enter only Numerics.");
                return;
            }
            LeoPrintingEditingForm frmEdit = new LeoPrintingEditingForm();
            // The first birth frame is cast and used without a null check. Its Native1Button
            // content must be an integer string.
            FrmShow LabelPrW = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.birthFrame1Border, "frmBirth1");
            frmEdit.SetMaleSetIndex(Convert.ToInt32(LabelPrW.Native1Button.Content));

            LabelPrW = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.birthFrame2Border, "frmBirth2");
            // When the second birth frame is not present, the female set index defaults to 2.
            if (LabelPrW != null)
                frmEdit.SetFemaleSetIndex(Convert.ToInt32(LabelPrW.Native1Button.Content));
            else
                frmEdit.SetFemaleSetIndex(2);
            frmEdit.modelNames = anib.Text;
            frmEdit.SetLanguageCode(GlobalState.LanguageIndex);
            // The same anio selection is converted twice: to an Int32 for the transit sign and to
            // an Int16 for the varsh year.
            frmEdit.SetTransitSign(Convert.ToInt32(anio.SelectedItem));
            frmEdit.SetVarshYear(Convert.ToInt16(anio.SelectedItem));
            // chartNameBox was parsed as an integer at the start of this handler.
            frmEdit.SetDasaOffset(dasaOffset);

            // The session start time's year and month are passed as the natal sign and selected
            // dasa values.
            frmEdit.SetNatalSign(GlobalState.SessionStartTime.Year);
            frmEdit.SetSelectedDasa(GlobalState.SessionStartTime.Month);
            frmEdit.SetFontPath(GlobalState.DisplayColorSchemeAlt);
            frmEdit.SetChartFile(GlobalState.PrintFontScheme);
            // The model list is loaded before RefreshPage, and the form opens non-modally, so this
            // handler returns at once.
            frmEdit.LoadModelList();
            frmEdit.RefreshPage();
            frmEdit.Show();
        }

        //===========================================================
        private void OnImageModeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;

            // The selected index is stored in LeoPrinting.alba as a byte. Index 0 enables the
            // image path and preview controls, and any other index disables and collapses them.
            LeoPrinting.alba = (byte)anja.SelectedIndex;
            if (anja.SelectedIndex == 0)
            {
                aniy.IsEnabled = true;
                aniz.IsEnabled = true;
                imagePathBox.Visibility = Visibility.Visible;
                imageBorder.Visibility = Visibility.Visible;
                // The old preview is cleared in both branches. In mode 0 it is redrawn only when a
                // path has already been entered.
                imageBorder.Background = null;
                if (imagePathBox.Text != "")
                    ShowImagePreview();
            }
            else
            {
                aniy.IsEnabled = false;
                aniz.IsEnabled = false;
                imagePathBox.Visibility = Visibility.Collapsed;
                imageBorder.Visibility = Visibility.Collapsed;
                imageBorder.Background = null;
            }
        }

        //===========================================================
        private void OnBrowseImageClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            // With no path entered, the dialog starts in DallaRa.GlobalFunction.SetDBPath.
            // Otherwise it starts in the folder part of the current path, everything before the
            // last backslash.
            if (imagePathBox.Text == "")
            {
                fd.InitialDirectory = DallaRa.GlobalFunction.SetDBPath;
            }
            else
            {
                fd.InitialDirectory = imagePathBox.Text.Substring(0, imagePathBox.Text.LastIndexOf("\\"));
            }
            fd.FilterIndex = 1;
            fd.Filter = "Image Files|*.jpg;*.gif;*.png;*.bmp";
            // imageName is cleared before the dialog opens, so a cancelled dialog leaves it empty
            // while the path box keeps its old text.
            imageName = "";
            if (fd.ShowDialog() == true)
            {
                imagePathBox.Text = fd.FileName;
                fd = null;
                string[] FileName = imagePathBox.Text.Split('\\');
                // imageName is the file name up to its first dot. For example, C:\pics\logo.v2.png
                // gives logo.
                imageName = FileName[FileName.Length - 1].Split('.')[0];
                ShowImagePreview();
            }
        }

        //===========================================================
        private void ShowImagePreview()
        {
            ImageBrush clDPic = new ImageBrush();
            // The path text is used directly as a Uri, so it must be an absolute file path.
            clDPic.ImageSource = new BitmapImage(new Uri(imagePathBox.Text));
            clDPic.TileMode = TileMode.None;
            // Uniform stretch keeps the image's aspect ratio inside imageBorder, and TileMode.None
            // draws it once.
            clDPic.Stretch = Stretch.Uniform;
            imageBorder.Background = null;
            imageBorder.Background = clDPic;
            clDPic = null;
        }

        //===========================================================
        private void OnEditImageClick(object sender, RoutedEventArgs e)
        {
            // FileInfo.Extension includes the leading dot and is lower-cased before the lookup. A
            // file named PHOTO.JPG therefore passes the check.
            string[] sarrAvailableFormats = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };

            FrmPrintImage ImgFrm = new FrmPrintImage();

            List<string> s_AvailableFormats = new List<string>();

            s_AvailableFormats.AddRange(sarrAvailableFormats);
            if (!imagePathBox.Text.Equals(string.Empty))
            {
                FileInfo fi = new FileInfo(imagePathBox.Text);
                if (s_AvailableFormats.Contains(fi.Extension.ToLower()))
                {
                    // The edit dialog is modal. An empty SavedImageUrl after it closes leaves the
                    // path, name and preview unchanged.
                    ImgFrm.SavedImageUrl = imagePathBox.Text;
                    ImgFrm.ImageName = imageName;
                    ImgFrm.ShowDialog();
                    if (ImgFrm.SavedImageUrl != "")
                    {
                        imagePathBox.Text = "";
                        imagePathBox.Text = ImgFrm.SavedImageUrl;
                        // The saved file's name is trimmed to the part before its first dot, as in
                        // OnBrowseImageClick.
                        string[] FileName = imagePathBox.Text.Split('\\');
                        imageName = "";
                        imageName = FileName[FileName.Length - 1].Split('.')[0];
                        ShowImagePreview();
                        // SavedImageUrl is reset so a later reuse of this dialog object starts
                        // with no saved path.
                        ImgFrm.SavedImageUrl = "";
                    }
                }
                else
                {
                    MessageBox.Show("Invalid file type");
                }
            }
            else
                MessageBox.Show("You did pick a file to use");
        }

        //===========================================================
        private void OnChartSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            ApplyChartDesign();
        }

        //===========================================================
        private void ApplyChartDesign()
        {
            // Both design tables are emptied after the style name changes, so rows built for the
            // previous chart style do not remain. The ribbon labels are then refreshed to show the
            // new style.
            GlobalState.SetChartStyleName(anik.SelectedItem.ToString());
            GlobalState.ChalitDesignTable.Rows.Clear();
            GlobalState.ChartDesignTable.Rows.Clear();
            UpdateRibbonLabels();
        }

        //===========================================================
        private void OnRefreshMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each of these mouse handlers only reloads one list by calling the matching loader
            // method.
            PopulateStyles();
        }

        //===========================================================
        private void OnFontListMouseDown(object sender, MouseButtonEventArgs e)
        {
            LoadFontSelection();
        }

        //===========================================================
        private void OnStyleMouseDown(object sender, MouseButtonEventArgs e)
        {
            LoadSchemes();
        }

        //===========================================================
        private void OnUpdateMouseDown(object sender, MouseButtonEventArgs e)
        {
            LoadCategories();
        }

        //===========================================================
        private void LoadPrintingStyles()
        {
            // Only styles whose DisplayFlag reaches GlobalState.MinDisplayFlag are listed, sorted
            // by name.
            string sQuery = "Select StyleName from PrintingStyle where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by StyleName";
            DataTable dtStyles = DallaRa.DBModule.GetDataTable(sQuery, "LeoMaster", true);
            // With no rows, the combo keeps its old items and no preset is applied.
            if (dtStyles.Rows.Count > 0)
            {
                updatingControls = true;
                anig.Items.Clear();
                for (int i = 0; i < dtStyles.Rows.Count; i++)
                {
                    anig.Items.Add(dtStyles.Rows[i]["StyleName"]);
                }
                // The list is filled and the stored style is selected while updatingControls is raised. This
                // keeps OnPrintingStyleChanged from saving the option again during the load.
                anig.SelectedItem = GlobalState.PrintingStyleName;
                updatingControls = false;
                // This applies the preset to the global options only. Controls other than anig are
                // not refreshed here.
                ApplyPrintingStyle();
            }
        }

        //===========================================================
        private void OnBlankMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        //===========================================================
        private void OnPrintingStyleChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            // A cleared selection sets the style name to "", which makes ApplyPrintingStyle return
            // without changing anything.
            if (anig.SelectedItem != null)
                GlobalState.PrintingStyleName = anig.SelectedItem.ToString();
            else
                GlobalState.PrintingStyleName = "";

            // The order matters. Globals are set from the preset first, then copied into the
            // controls, and only then is the chosen name saved.
            ApplyPrintingStyle();
            ApplyStyleAndRefresh();
            SaveOption("PrintingStyleName", GlobalState.PrintingStyleName, GlobalState.PrintingStyleName);
        }

        //===========================================================
        private void ApplyPrintingStyle()
        {
            // Throughout this method, a text column of "Default" or a numeric column of 100 leaves
            // the current option unchanged. Any other value replaces it. Only the first row of
            // PrintingStyleTable is read.
            if (GlobalState.PrintingStyleName == "")
                return;
            GlobalState.SetPrintingStyleName(GlobalState.PrintingStyleName);
            DataTable dt = GlobalState.PrintingStyleTable;
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["Ayanamsa"].ToString() != "Default")
                {
                    // Ayanamsa is stored as a single character. Its index is then looked up
                    // through a new DallaRa.Astronomy instance, and LoadOptionsIntoControls uses
                    // that index in GlobalState.AyanamsaNames.
                    DallaRa.GlobalFunction.OptAyanamsaName = Convert.ToChar(dt.Rows[0]["Ayanamsa"]);
                    DallaRa.GlobalFunction.OptAyanamsaIndex = (byte)new DallaRa.Astronomy().GetAyanamsaIndex(DallaRa.GlobalFunction.OptAyanamsaName);
                }
                if (dt.Rows[0]["ForKPAyan"].ToString() != "Default")
                {
                    DallaRa.GlobalFunction.OptAyanamsaNameForPrinting = Convert.ToChar(dt.Rows[0]["ForKPAyan"]);
                    DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting = (byte)new DallaRa.Astronomy().GetAyanamsaIndex(DallaRa.GlobalFunction.OptAyanamsaNameForPrinting);
                }
                // LanguageCode is applied before PrintFont because the font lookup below filters
                // fontmaster by GlobalState.LanguageIndex. Reversing the order would check the
                // font against the old language.
                if (Convert.ToInt32(dt.Rows[0]["LanguageCode"]) != 100)
                    GlobalState.LanguageIndex = Convert.ToByte(dt.Rows[0]["LanguageCode"].ToString());
                if (dt.Rows[0]["PrintFont"].ToString() != "Default")
                {
                    // This uses the same rule as LoadFontSelection: a font not listed for the
                    // language is replaced by the first name from the schselect-ordered query.
                    // Unlike that method, the fontmaster ranks are not changed here.
                    if (DallaRa.DBModule.CountRecord("select count(*) from fontmaster where schlangCode=" + GlobalState.LanguageIndex + " and schName like '" + EscapeSql(dt.Rows[0]["PrintFont"].ToString()) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true) > 0)
                        GlobalState.PrintFontScheme = dt.Rows[0]["PrintFont"].ToString();
                    else
                        GlobalState.PrintFontScheme = DallaRa.DBModule.GetExecuteScalar("select schname from fontmaster where schselect>=1 and schlangCode=" + GlobalState.LanguageIndex + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by schselect", "LeoMaster", true).ToString();
                }

                if (dt.Rows[0]["StylesForChartDesign"].ToString() != "Default")
                    GlobalState.ChartStyleName = dt.Rows[0]["StylesForChartDesign"].ToString();
                if (dt.Rows[0]["DisplayColor"].ToString() != "Default")
                    GlobalState.DisplayColorSchemeAlt = dt.Rows[0]["DisplayColor"].ToString();

                if (Convert.ToInt32(dt.Rows[0]["Calender"]) != 100)
                    DallaRa.GlobalFunction.OptCalanderMode = Convert.ToByte(dt.Rows[0]["Calender"].ToString());

                if (Convert.ToInt32(dt.Rows[0]["Ashtottari"]) != 100)
                    DallaRa.GlobalFunction.OptAshtottariMode = Convert.ToByte(dt.Rows[0]["Ashtottari"].ToString());

                if (Convert.ToInt32(dt.Rows[0]["Combust"]) != 100)
                    DallaRa.GlobalFunction.OptCombustionMode = Convert.ToByte(dt.Rows[0]["Combust"].ToString());

                // anhn takes the preset's PaperSide, or keeps the last value held in layoutMode.
                // LoadOptionsIntoControls later shows it in marginCombo.
                if (Convert.ToInt32(dt.Rows[0]["PaperSide"]) != 100)
                    anhn = Convert.ToInt32(dt.Rows[0]["PaperSide"].ToString());
                else
                    anhn = layoutMode;

                if (dt.Rows[0]["PrintBorder"].ToString() != "Default")
                    GlobalState.PrintBorderName = dt.Rows[0]["PrintBorder"].ToString();
                if (dt.Rows[0]["DisplayBorder"].ToString() != "Default")
                    GlobalState.DisplayBorderName = dt.Rows[0]["DisplayBorder"].ToString();
                if (dt.Rows[0]["PrintColor"].ToString() != "Default")
                    GlobalState.PrintColorScheme = dt.Rows[0]["PrintColor"].ToString();

                if (Convert.ToInt32(dt.Rows[0]["HouseAsPer"]) != 100)
                    DallaRa.GlobalFunction.OptAstHouse = Convert.ToByte(dt.Rows[0]["HouseAsPer"].ToString());
                if (Convert.ToInt32(dt.Rows[0]["RasiOrder"]) != 100)
                    DallaRa.GlobalFunction.OptAstRasiOrd = Convert.ToByte(dt.Rows[0]["RasiOrder"].ToString());
                if (Convert.ToInt32(dt.Rows[0]["PlanetOrder"]) != 100)
                    DallaRa.GlobalFunction.OptAstPlanetOrd = Convert.ToByte(dt.Rows[0]["PlanetOrder"].ToString());

                if (dt.Rows[0]["Paper"].ToString() != "Default")
                    GlobalState.PageName = dt.Rows[0]["Paper"].ToString();
                if (dt.Rows[0]["EndPage"].ToString() != "Default")
                    GlobalState.EndPageName = dt.Rows[0]["EndPage"].ToString();

                if (Convert.ToInt32(dt.Rows[0]["Varshphal"]) != 100)
                    DallaRa.GlobalFunction.OptVarshphalMethod = Convert.ToByte(dt.Rows[0]["Varshphal"].ToString());
                if (Convert.ToInt32(dt.Rows[0]["MatchingStyle"]) != 100)
                    DallaRa.GlobalFunction.OptMatchingStyle = Convert.ToByte(dt.Rows[0]["MatchingStyle"].ToString());
                if (Convert.ToInt32(dt.Rows[0]["ChartStyle"]) != 100)
                    DallaRa.GlobalFunction.OptChartStyle = Convert.ToByte(dt.Rows[0]["ChartStyle"].ToString());
                // Boolean options are stored as bytes, where 0 means false and any nonzero value
                // means true.
                if (Convert.ToInt32(dt.Rows[0]["Rahu"]) != 100)
                    DallaRa.GlobalFunction.OptRahu = Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["Rahu"]));
                if (Convert.ToInt32(dt.Rows[0]["TableFormat"]) != 100)
                    LeoPrinting.SetBordersEnabled(Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["TableFormat"])));

                if (dt.Rows[0]["AddToPageNo"].ToString() != "Default")
                    ankb.Text = dt.Rows[0]["AddToPageNo"].ToString();

                if (Convert.ToInt32(dt.Rows[0]["Ashtakvarga"]) != 100)
                    ApplyAshtakVargaMode(Convert.ToByte(dt.Rows[0]["Ashtakvarga"]));

                if (Convert.ToInt32(dt.Rows[0]["ChartDeg"]) != 100)
                    GlobalState.ShowChartDegrees = Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["ChartDeg"]));
                if (Convert.ToInt32(dt.Rows[0]["HouseDeg"]) != 100)
                    GlobalState.ShowHouseDegrees = Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["HouseDeg"]));
                // The same fallback pattern applies here: anho takes either the preset's
                // PrinterType or the last value held in duplexMode.
                if (Convert.ToInt32(dt.Rows[0]["PrinterType"]) != 100)
                {
                    // A preset PrinterType also becomes GlobalState.DisplayIndex. The fallback
                    // value taken from duplexMode does not.
                    GlobalState.DisplayIndex = Convert.ToInt32(dt.Rows[0]["PrinterType"]);
                    anho = GlobalState.DisplayIndex;
                }
                else
                    anho = duplexMode;
            }
        }

        //===========================================================
        private void ApplyStyleAndRefresh()
        {
            // The controls are filled first, and the ribbon labels are updated afterwards from the
            // same global state.
            LoadOptionsIntoControls();
            UpdateRibbonLabels();
        }

        //===========================================================
        private void LoadOptionsIntoControls()
        {
            updatingControls = true;
            // GlobalState.PageName must match an item in anjf, because the selected item is
            // converted to a string straight away.
            anjf.SelectedItem = GlobalState.PageName;
            LoadPageBinding(anjf.SelectedItem.ToString());
            LoadPageSize(paperName);
            LoadPrinterSettings();

            // updatingControls is raised again because the calls above may have lowered it.
            updatingControls = true;
            anim.SelectedItem = GlobalState.EndPageName;
            // OptChartStyle indexes chartStyleNames directly, so it must stay within chartStyleNames's bounds.
            // SelectedTheme is one-based, meaning combo index 0 gives theme 1.
            chartStyleCombo.SelectedItem = chartStyleNames[(int)DallaRa.GlobalFunction.OptChartStyle];
            LeoPrinting.SelectedTheme = (byte)(chartStyleCombo.SelectedIndex + 1);

            anik.SelectedItem = GlobalState.ChartStyleName;
            // The chart style is applied as in ApplyChartDesign, but here it is also saved through
            // SaveOption.
            GlobalState.SetChartStyleName(anik.SelectedItem.ToString());
            GlobalState.ChalitDesignTable.Rows.Clear();
            GlobalState.ChartDesignTable.Rows.Clear();
            SaveOption("StyleForCharts", GlobalState.ChartStyleName, GlobalState.ChartStyleName);

            optionsComboBox4.SelectedItem = GlobalState.PrintColorScheme;
            anju.SelectedItem = GlobalState.DisplayColorSchemeAlt;

            int iLanguage = 0;
            // The loop finds the combo position whose installed language code equals
            // LanguageIndex. If no code matches, position 0 is selected. If several match, the
            // last one wins.
            for (int i = 0; i < GlobalState.InstalledLanguageCodes.Length; i++)
            {
                if (GlobalState.InstalledLanguageCodes[i] == GlobalState.LanguageIndex)
                    iLanguage = i;
            }

            anid.SelectedIndex = iLanguage;
            // The font list is rebuilt after the language is selected, because font names depend
            // on the language.
            RefreshFontNames();

            anjs.Background = Brushes.White;
            // A border name is shown only when its file exists in the install folder's
            // DataBase\Images\Borders directory. A missing file resets the name to "None" and
            // leaves the white background, so the combo below shows "None".
            if (GlobalState.PrintBorderName != "None")
            {
                string imgPath = GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\";
                if (File.Exists(imgPath + GlobalState.PrintBorderName))
                {
                    ImageBrush clDPic = new ImageBrush();
                    clDPic.ImageSource = new BitmapImage(new Uri(imgPath + GlobalState.PrintBorderName));
                    clDPic.Stretch = Stretch.Fill;
                    clDPic.TileMode = TileMode.None;
                    anjs.Background = clDPic;
                }
                else
                {
                    GlobalState.PrintBorderName = "None";
                }
            }

            anjx.Background = Brushes.White;
            if (GlobalState.DisplayBorderName != "None")
            {
                string imgPath = GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\";
                if (File.Exists(imgPath + GlobalState.DisplayBorderName))
                {
                    ImageBrush clDPic = new ImageBrush();
                    clDPic.ImageSource = new BitmapImage(new Uri(imgPath + GlobalState.DisplayBorderName));
                    clDPic.Stretch = Stretch.Fill;
                    clDPic.TileMode = TileMode.None;
                    anjx.Background = clDPic;
                }
                else
                {
                    GlobalState.DisplayBorderName = "None";
                }
            }
            // Both border combos are set after the file checks, so they show any name that was
            // reset to "None".
            birthTimeCombo.SelectedItem = GlobalState.DisplayBorderName;
            anjr.SelectedItem = GlobalState.PrintBorderName;

            updatingControls = true;
            // Setting these indexes with updatingControls raised keeps OnPrinterTypeChanged from overwriting
            // duplexMode. duplexMode and layoutMode are then synced by hand.
            duplexCombo.SelectedIndex = anho;
            marginCombo.SelectedIndex = anhn;

            // duplexMode and layoutMode receive the preset-derived values, and ApplyPrintingStyle
            // falls back to them when a later preset holds 100.
            duplexMode = anho;
            layoutMode = anhn;

            // In the yes/no combos below, index 0 means borders are enabled, while for chart and
            // house degrees index 0 means degrees are hidden.
            if (LeoPrinting.GetBordersEnabled())
                this.optionsComboBox8.SelectedIndex = 0;
            else
                this.optionsComboBox8.SelectedIndex = 1;
            //---Chart Degrees

            if (!GlobalState.ShowChartDegrees)
                astroComboBox13.SelectedIndex = 0;
            else
                astroComboBox13.SelectedIndex = 1;
            //---End of Chart Degrees

            //---House Degrees

            if (!GlobalState.ShowHouseDegrees)
                anle.SelectedIndex = 0;
            else
                anle.SelectedIndex = 1;
            //--End of House degrees

            ankw.SelectedItem = rasiOrderNames[(int)DallaRa.GlobalFunction.OptAstRasiOrd];
            // Each option byte is used both as an index into its names array and as the value
            // copied into LeoPrinting. The stored byte must therefore stay within that array's
            // bounds.
            LeoPrinting.RasiOrderOption = DallaRa.GlobalFunction.OptAstRasiOrd;

            anky.SelectedItem = planetOrderNames[(int)DallaRa.GlobalFunction.OptAstPlanetOrd];
            LeoPrinting.PlanetOrderOption = DallaRa.GlobalFunction.OptAstPlanetOrd;

            anla.SelectedItem = houseAsPerNames[(int)DallaRa.GlobalFunction.OptAstHouse];
            LeoPrinting.HouseOption = DallaRa.GlobalFunction.OptAstHouse;

            // rahuNames[0] is shown when OptRahu is true and rahuNames[1] when it is false.
            if (DallaRa.GlobalFunction.OptRahu)
                anke.SelectedItem = rahuNames[0];
            else
                anke.SelectedItem = rahuNames[1];

            // Two ayanamsa combos are filled from the same GlobalState.AyanamsaNames array. One
            // uses the general index and the other uses the index for printing.
            ankg.SelectedItem = GlobalState.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndex];
            anki.SelectedItem = GlobalState.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting];

            ankk.SelectedItem = combustOptions[(int)DallaRa.GlobalFunction.OptCombustionMode];
            ankm.SelectedItem = calendarTypeNames[(int)DallaRa.GlobalFunction.OptCalanderMode];
            anko.SelectedItem = ashtottariOptions[(int)DallaRa.GlobalFunction.OptAshtottariMode];
            matchingStyleCombo.SelectedItem = matchingStyleNames[(int)DallaRa.GlobalFunction.OptMatchingStyle];
            anks.SelectedItem = varshphalMethodNames[(int)DallaRa.GlobalFunction.OptVarshphalMethod];

            // The flag is lowered only here, after every control has been set, so no
            // SelectionChanged handler ran during the refresh.
            updatingControls = false;
        }

        //===========================================================
        private void RefreshFontNames()
        {
            // This follows the steps of LoadFontSelection but starts from the current
            // GlobalState.PrintFontScheme instead of the preset's PrintFont. It has no "Default"
            // case.
            updatingControls = true;
            fontCombo.ItemsSource = null;
            updatingControls = false;

            string[] fontNames = DallaRa.DBModule.GetDataTable("select schname from fontmaster where schlangCode=" + GlobalState.LanguageIndex + " and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true).Select().Select<DataRow, string>(GetSchnameFromDataRow).ToArray();
            fontCombo.ItemsSource = fontNames;
            updatingControls = true;

            string s_Sch = "";
            // If the current scheme is not listed for the language at this display level, the
            // first name from the schselect-ordered query replaces it.
            if (DallaRa.DBModule.CountRecord("select count(*) from fontmaster where schlangCode=" + GlobalState.LanguageIndex + " and schName like '" + EscapeSql(GlobalState.PrintFontScheme) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true) > 0)
                s_Sch = GlobalState.PrintFontScheme;
            else
                s_Sch = DallaRa.DBModule.GetExecuteScalar("select schname from fontmaster where schselect>=1 and schlangCode=" + GlobalState.LanguageIndex + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by schselect", "LeoMaster", true).ToString();

            fontCombo.SelectedItem = s_Sch;
            GlobalState.PrintFontScheme = s_Sch;

            // The ranks are shifted as in LoadFontSelection. Here updatingControls stays raised
            // until the updates finish.
            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-2 where schselect>=2 and schlangCode=" + GlobalState.LanguageIndex, "LeoMaster", true);
            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect+2 where schlangCode=" + GlobalState.LanguageIndex + " and schname='" + EscapeSql(GlobalState.PrintFontScheme) + "'", "LeoMaster", true);
            updatingControls = false;
        }
    }
}
