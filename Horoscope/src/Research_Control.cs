/*
 * Hosts a bar graph and several data grids in a WPF user control, passes chart settings on to the
 * graph, chooses which panel is shown, pages through a cached totals table, and fills four cached
 * tables of transit counts per subgroup. LoadGraph must run first, because most Set* properties
 * store a value and then forward it to leoBarGraph1. A caller then invokes one of the
 * CallDrawBarChart* methods, which draws on the graph and passes the element to show to
 * ControlVisibility. The paging handlers and the Fill* methods read and write
 * GlobalState.SqlCache, which holds the input record tables, the count arrays and the flags that
 * mark each count array as built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DallaRa;
using LC = DallaRa.Astronomy;
using System.Windows.Ink;

namespace Horoscope
{
    public partial class Research_Control : UserControl
    {
        // Fields that the pieces read and set and that none of them declared.
        private int mainFontSize;
        private int astg;
        private string astc;
        private string[] asto;
        private static Func<int, int[]> BuildIntArray;
        // One two-slot match count that the pieces name differently (each piece allocates it anew).
        private int[] ResultCounts { get { return matchCounts; } set { matchCounts = value; } }
        /// <summary>
        /// These properties all read and write matchCounts, so an array assigned through one name
        /// is what the other three return.
        /// </summary>
        private int[] AspCnt { get { return matchCounts; } set { matchCounts = value; } }
        private int[] SubGroupMatches { get { return matchCounts; } set { matchCounts = value; } }
        private int[] gMatchTotalNo { get { return matchCounts; } set { matchCounts = value; } }
        // The grids and the peek table's host under the names FrmShow uses: the totals grid, the
        // planet grid (shown without a flag, as ResultGrid is here), and the peek table's viewbox.
        public DataGrid leoGridDisplayTotal { get { return GrandTotalGrid; } }
        public DataGrid leoGridDisplayPlanet { get { return ResultGrid; } }
        public Viewbox PeekTableHost { get { return PeekTableViewbox; } }

        public Research_Control()
        {
            // Builds the XAML elements (GraphPanel, the grids and the panels) that every other
            // member uses; the graph itself is created later, by LoadGraph.
            InitializeComponent();
        }

        #region Fields

        public Color[] _fillcolor;
        public byte LanguageCode = 0;
        private string workingText = "";
        private string pathSeparator = "\\";
        private DataTable gridDataTable = null;
        private int rowIndex = 0;
        private int columnIndex = 0;
        private FontFamily fontFamily;
        private byte modeFlag = 0;
        private int lineBarGraphType = 1;
        private double[][] dataArray = null;
        private double[] dataArrayNew = null;
        private BirthDetails birthDetails = new BirthDetails();
        private ResourceManager resourceManager;
        private string[] gridRowHeader = null;
        private string[] xLabelArray = null;
        private int xMax = 0;
        private int xStart = -1;
        private int xTicks = -1;
        private double yMax = 0;
        private double yMin = 0;
        private int yTicks = -1;
        public LeoBarGraph leoBarGraph1;
        private bool transitFlag = false;
        private int xMultiple = 0;
        /// <summary>
        /// The rows of GlobalState.SqlCache.sfo shown in GrandTotalGrid, given as an inclusive
        /// window that the page buttons move 20 at a time, starting at 0 to 20.
        /// </summary>
        private int pageStart = 0;
        private int pageEnd = 20;
        /// <summary>
        /// Height given to GrandTotalGrid or MatchGrid after they are made visible by the
        /// grand-total and age-graph methods.
        /// </summary>
        public double Gridheight;
        public string ResearchTableName;
        public int CurrentSetNo1;
        public int CurrentSetNo2;
        private int[] matchCounts;
        private bool initialized = false;

        #endregion

        #region Properties

        /// <summary>
        /// The setter stores the colours and also hands them to leoBarGraph1, so it throws
        /// NullReferenceException if LoadGraph has not run; the getter reads only the local copy.
        /// </summary>
        public Color[] FillColor
        {
            get { return _fillcolor; }
            set
            {
                _fillcolor = value;
                leoBarGraph1.FillColor = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Each call creates a new graph and adds it to GraphPanel; a graph from an earlier call
        /// stays a child of the panel, and ControlVisibility collapses it along with the other
        /// children.
        /// </summary>
        public void LoadGraph()
        {
            leoBarGraph1 = new LeoBarGraph();
            ApplyLanguage();
            // Starts the new graph with no data until a caller sets SetDataArray.
            leoBarGraph1.SetDataArray = null;
            GraphPanel.Children.Add(leoBarGraph1);
        }
        /// <summary>
        /// This property, and each Set* below that forwards, stores the value before passing it to
        /// leoBarGraph1, so setting it before LoadGraph throws only after the local field already
        /// holds the new value.
        /// </summary>
        public double[][] SetDataArray
        {
            get { return dataArray; }
            set
            {
                dataArray = value;
                leoBarGraph1.SetDataArray = value;
            }
        }
        public bool SetTransitFlag
        {
            get { return transitFlag; }
            set
            {
                transitFlag = value;
                leoBarGraph1.SetTransitFlag = value;
            }
        }
        public double[] SetDataArraynew
        {
            get { return dataArrayNew; }
            set
            {
                dataArrayNew = value;
                leoBarGraph1.SetDataArraynew = value;
            }
        }
        /// <summary>
        /// A null table throws when .DefaultView is read, after gridDataTable has changed and
        /// ResultGrid has been unbound.
        /// </summary>
        public DataTable SetGridDataTable
        {
            get { return gridDataTable; }
            set
            {
                gridDataTable = value;
                // Unbinding first makes the grid drop the old view before binding the new one,
                // even when the same table is set again.
                ResultGrid.ItemsSource = null;
                ResultGrid.ItemsSource = value.DefaultView;
                ResultGrid.UpdateLayout();
            }
        }
        /// <summary>
        /// Only stored here; unlike the neighbouring setters it is not forwarded to the graph or
        /// applied to any grid.
        /// </summary>
        public string[] SetGridRowHeader
        {
            get { return gridRowHeader; }
            set { gridRowHeader = value; }
        }
        public int SetLineBarGraphType
        {
            get { return lineBarGraphType; }
            set
            {
                lineBarGraphType = value;
                leoBarGraph1.SetLineBarGraphType = value;
            }
        }
        /// <summary>
        /// Each set runs ApplyLanguage again, so the change takes effect at once rather than
        /// waiting for the next LoadGraph.
        /// </summary>
        public byte SetLocalLanguage
        {
            get { return LanguageCode; }
            set
            {
                LanguageCode = value;
                ApplyLanguage();
            }
        }
        public string[] SetXLabelArray
        {
            get { return xLabelArray; }
            set
            {
                xLabelArray = value;
                leoBarGraph1.SetXLabelArray = value;
            }
        }
        /// <summary>
        /// Keeps no local copy: both get and set go to leoBarGraph1, so even reading needs
        /// LoadGraph to have run. The two label heads below work the same way.
        /// </summary>
        public string[] SetXLabelToolTipArray
        {
            get { return leoBarGraph1.SetXLabelToolTipArray; }
            set { leoBarGraph1.SetXLabelToolTipArray = value; }
        }
        public string SetXLabelHead
        {
            get { return leoBarGraph1.SetXLabelHead; }
            set { leoBarGraph1.SetXLabelHead = value; }
        }
        public string SetYLabelHead
        {
            get { return leoBarGraph1.SetYLabelHead; }
            set { leoBarGraph1.SetYLabelHead = value; }
        }


        public int SetXMax
        {
            get { return xMax; }
            set
            {
                xMax = value;
                leoBarGraph1.SetXMax = value;
            }
        }

        public int SetXTicks
        {
            get { return xTicks; }
            set
            {
                xTicks = value;
                leoBarGraph1.SetXTicks = value;
            }
        }

        public double SetYMax
        {
            get { return yMax; }
            set
            {
                yMax = value;
                leoBarGraph1.SetYMax = value;
            }
        }

        public double SetYMin
        {
            get { return yMin; }
            set
            {
                yMin = value;
                leoBarGraph1.SetYMin = value;
            }
        }

        public int SetYTicks
        {
            get { return yTicks; }
            set
            {
                yTicks = value;
                leoBarGraph1.SetYTicks = value;
            }
        }
        public int SetXMultiple
        {
            get { return xMultiple; }
            set
            {
                xMultiple = value;
                leoBarGraph1.SetXMultiple = value;
            }
        }
        public int SetXStart
        {
            get { return xStart; }
            set
            {
                xStart = value;
                leoBarGraph1.SetXStart = value;
            }
        }

        /// <summary>
        /// Uses the one-argument ControlVisibility, which collapses every GraphPanel child and
        /// shows GrandTotalPanel without touching the other panels.
        /// </summary>
        public void CallDataGrid()
        {
            ControlVisibility(GrandTotalPanel);
        }

        /// <summary>
        /// Moves the window forward one page: from 0 to 20 it becomes 20 to 40. Because both bounds
        /// are inclusive, the row at value 20 appears on both pages.
        /// </summary>
        private void ShowNextPage(object sender, RoutedEventArgs e)
        {
            pageStart = pageEnd;
            pageEnd = pageEnd + 20;
            // Past the end, only the start is pulled back: with 50 rows, moving from 40 to 60
            // gives 60 to 80, so the start becomes 30 and the filter covers 30 to 80.
            if (pageStart > GlobalState.SqlCache.sfo.Rows.Count) pageStart = GlobalState.SqlCache.sfo.Rows.Count - 20;
            if (pageStart < 0) pageStart = 0;
            if (pageEnd <= 0) pageEnd = 20;
            GrandTotalGrid.ItemsSource = null;
            // If no row falls inside the range, CopyToDataTable throws InvalidOperationException,
            // and the grid stays unbound because ItemsSource was set to null just before.
            GrandTotalGrid.ItemsSource = GlobalState.SqlCache.sfo.Select("S․No․>=" + pageStart + " AND S․No․<=" + pageEnd).CopyToDataTable().DefaultView;
        }
        /// <summary>
        /// Moves the window back one page. From 0 to 20 the start drops to -20 and is raised to 0,
        /// and the end drops to 0 and is reset to 20, so the first page stays put.
        /// </summary>
        private void ShowPreviousPage(object sender, RoutedEventArgs e)
        {
            pageStart = pageStart - 20;
            pageEnd = pageEnd - 20;
            if (pageStart > GlobalState.SqlCache.sfo.Rows.Count) pageStart = GlobalState.SqlCache.sfo.Rows.Count - 20;
            if (pageStart < 0) pageStart = 0;
            if (pageEnd <= 0) pageEnd = 20;
            GrandTotalGrid.ItemsSource = null;
            GrandTotalGrid.ItemsSource = GlobalState.SqlCache.sfo.Select("S․No․>=" + pageStart + " AND S․No․<=" + pageEnd).CopyToDataTable().DefaultView;

        }

        /// <summary>
        /// Always draws on the graph, then keeps ResultGrid in view if it was visible, so redrawing
        /// does not switch away from a grid the user is looking at. The Charan, C and New variants
        /// below follow the same rule.
        /// </summary>
        public void CallDrawBarChart(string TopHeader)
        {
            leoBarGraph1.CallDrawBarChart(TopHeader);
            if (ResultGrid.Visibility == System.Windows.Visibility.Visible)
                ControlVisibility(ResultGrid);
            else
                ControlVisibility(leoBarGraph1);
        }
        /// <summary>
        /// Flag 1 brings up the totals panel and viewbox; the height is set after the switch so it
        /// applies to the grid now on screen.
        /// </summary>
        public void CallDrawBarChartGrandTotal(string TopHeader)
        {
            leoBarGraph1.CallDrawBarChartGrandTotal(TopHeader);
            if (GrandTotalGrid.Visibility == System.Windows.Visibility.Visible)
            {
                ControlVisibility(GrandTotalGrid, 1);
                GrandTotalGrid.Height = Gridheight;
            }
            else
                ControlVisibility(leoBarGraph1, 2);
        }
        /// <summary>
        /// Draws with the same graph call as the grand-total view, but the grid checked and shown
        /// is MatchGrid, under flag 3, which makes DbPanel the visible panel.
        /// </summary>
        public void CallDrawBarChartGrandTotalForMatch(string TopHeader)
        {
            leoBarGraph1.CallDrawBarChartGrandTotal(TopHeader);
            if (MatchGrid.Visibility == System.Windows.Visibility.Visible)
            {
                ControlVisibility(MatchGrid, 3);
                MatchGrid.Height = Gridheight;
            }
            else
                ControlVisibility(leoBarGraph1, 2);
        }
        /// <summary>
        /// Unlike the two methods above, this always switches to the graph panel, whatever grid was
        /// visible.
        /// </summary>
        public void CallDrawBarChartGrandTotal1(string TopHeader)
        {
            leoBarGraph1.CallDrawBarChartGrandTotal(TopHeader);
            ControlVisibility(leoBarGraph1, 2);
        }



        /// <summary>
        /// When GraphDisplayFlag is false nothing is drawn; only the totals grid is shown, at
        /// Gridheight.
        /// </summary>
        public void CallDrawBarChartAgeGraph(string TopHeader, bool GraphDisplayFlag)
        {

            if (GraphDisplayFlag)
            {
                leoBarGraph1.CallDrawBarChartAgeGraph(TopHeader);
                ControlVisibility(leoBarGraph1, 2);
            }
            else
            {
                ControlVisibility(GrandTotalGrid, 1);
                GrandTotalGrid.Height = Gridheight;
            }
            

        }


        public void CallDrawBarChartCharan(string TopHeader)
        {
            leoBarGraph1.CallDrawBarChartCharan(TopHeader);
            if (ResultGrid.Visibility == System.Windows.Visibility.Visible)
                ControlVisibility(ResultGrid);
            else
                ControlVisibility(leoBarGraph1);
        }

        /// <summary>
        /// The width is passed only to the graph's draw call; the control's own layout does not use
        /// it.
        /// </summary>
        public void CallDrawBarChartC(string TopHeader, int width)
        {
            leoBarGraph1.CallDrawBarChartC(TopHeader, width);
            if (ResultGrid.Visibility == System.Windows.Visibility.Visible)
                ControlVisibility(ResultGrid);
            else
                ControlVisibility(leoBarGraph1);
        }
        public void CallDrawBarChartNew(string TopHeader)
        {
            leoBarGraph1.CallDrawBarChartNew(TopHeader);
            if (ResultGrid.Visibility == System.Windows.Visibility.Visible)
                ControlVisibility(ResultGrid);
            else
                ControlVisibility(leoBarGraph1);
        }
        /// <summary>
        /// Collapses each child of GraphPanel through ForEachDoEvents, then shows uie. The other
        /// panels are left as they were.
        /// </summary>
        public void ControlVisibility(System.Windows.UIElement uie)
        {
            IEnumerable<UIElement> uied = from r in GraphPanel.Children.Cast<UIElement>()
                                          select r;
            uied.ForEachDoEvents((r1) =>
                                              {
                                                  r1.Visibility = System.Windows.Visibility.Collapsed;
                                              });
            // With null, every GraphPanel child stays collapsed and nothing is shown.
            if (uie != null)
                uie.Visibility = System.Windows.Visibility.Visible;
        }


        /// <summary>
        /// The flag then picks the visible panel: 1 for GrandTotalPanel, 2 for GraphPanel, 3 for
        /// DbPanel, and any other value hides all four panels. With a null uie no panel changes.
        /// </summary>
        public void ControlVisibility(System.Windows.UIElement uie, int flag)
        {

            IEnumerable<UIElement> uied = from r in GraphPanel.Children.Cast<UIElement>()
                                          select r;
            uied.ForEachDoEvents((r1) =>
                                              {
                                                  r1.Visibility = System.Windows.Visibility.Collapsed;
                                              });
            if (uie != null)
            {
                uie.Visibility = System.Windows.Visibility.Visible;
                if (flag == 1)
                {
                    GrandTotalPanel.Visibility = Visibility.Visible;
                    GrandTotalViewbox.Visibility = Visibility.Visible;
                    // Hidden, not Collapsed, so these elements keep their layout space. Only flag
                    // 1 touches the peek table and GrandTotalViewbox; flags 2 and 3 leave them as
                    // they were.
                    PeekTableViewbox.Visibility = Visibility.Hidden;
                    PeekTableGrid.Visibility = Visibility.Hidden;
                    GraphPanel.Visibility = Visibility.Hidden;
                    DetailPanel.Visibility = Visibility.Hidden;
                    DbPanel.Visibility = Visibility.Hidden;
                    return;
                }
                else if (flag == 2)
                {
                    GrandTotalPanel.Visibility = Visibility.Hidden;
                    GraphPanel.Visibility = Visibility.Visible;
                    DetailPanel.Visibility = Visibility.Hidden;
                    DbPanel.Visibility = Visibility.Hidden;
                    return;
                }
                else if (flag == 3)
                {
                    DbPanel.Visibility = Visibility.Visible;
                    GrandTotalPanel.Visibility = Visibility.Hidden;
                    GraphPanel.Visibility = Visibility.Hidden;
                    DetailPanel.Visibility = Visibility.Hidden;
                    return;
                }
                else
                {
                    // A flag outside 1 to 3 leaves uie visible while all four panels around it are
                    // hidden.
                    GrandTotalPanel.Visibility = Visibility.Hidden;
                    GraphPanel.Visibility = Visibility.Hidden;
                    DetailPanel.Visibility = Visibility.Hidden;
                    DbPanel.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Function to Fill Transit Over Planet Collection.
        /// </summary>
        public void FillTransitOverPlanet()
        {
            // The table is built once per cache. To rebuild it, another caller must reset
            // IsTransitOverPlanetFilled, because this method never clears sdl.
            if (GlobalState.SqlCache.IsTransitOverPlanetFilled)
            {
                return;
            }
            // sdl must already have at least SubGroupNameCount slots. Each slot gets counts by
            // planet (10) by aspect (9) by place (12), stored as doubles that start at 0. Every
            // SubGroupNumbers value must lie between 1 and SubGroupNameCount, or the -1 index
            // below goes out of range.
            for (int b = 0; b < GlobalState.SqlCache.SubGroupNameCount; b++)
            {
                GlobalState.SqlCache.sdl[b] = new double[10][][];
                for (int c = 0; c < 10; c++)
                {
                    GlobalState.SqlCache.sdl[b][c] = new double[9][];
                    for (int d = 0; d < 9; d++)
                    {
                        // The place index from LC.Mod must fall between 0 and 11 to fit these 12
                        // slots.
                        GlobalState.SqlCache.sdl[b][c][d] = new double[12];
                    }
                }
            }
            // Each row e of RecordDasaLords is matched with row e of ResearchRecords, TransitSigns and RecordSigns, so these must have the
            // same row count and order.
            for (int e = 0; e < GlobalState.SqlCache.RecordDasaLords.Length; e++)
            {
                for (int planetno = 0; planetno <= 9; planetno++)
                {
                    for (int aspect = 0; aspect <= 8; aspect++)
                    {
                        // A row counts for entry s when its SubGroupNo equals SubGroupNumbers[s], or when
                        // SubGroupNames[s] is "All" and the row's SubGroupNo is anywhere in SubGroupNumbers. Group
                        // numbers in SubGroupNumbers are 1-based, hence the -1 on the first index. If the same
                        // number appears twice in SubGroupNumbers, matching rows are counted once per entry.
                        for (int s = 0; s < GlobalState.SqlCache.SubGroupNumbers.Count; s++)
                            if (Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) || (GlobalState.SqlCache.SubGroupNames[s].ToString() == "All" && GlobalState.SqlCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]))))
                                GlobalState.SqlCache.sdl[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) - 1][planetno][aspect][LC.Mod(GlobalState.SqlCache.TransitSigns[e][aspect + 1], GlobalState.SqlCache.RecordSigns[e][planetno], 12)]++;
                    }
                }
            }
            // The flag is set only after every row is counted. If an exception happens earlier,
            // the next call rebuilds sdl from scratch.
            GlobalState.SqlCache.IsTransitOverPlanetFilled = true;
        }

        /// <summary>
        /// Function to Fill Transit Over House Lord Collection.
        /// </summary>
        public void FillTransitOverHouseLord()
        {
            // Same once-per-cache rule as FillTransitOverPlanet, kept through
            // IsTransitOverHouseLordFilled.
            if (GlobalState.SqlCache.IsTransitOverHouseLordFilled)
            {
                return;
            }
            // The first level after the group has 12 entries, one for each house, not 10 for
            // planets. The rest of the shape matches sdl.
            for (int i = 0; i < GlobalState.SqlCache.SubGroupNameCount; i++)
            {
                GlobalState.SqlCache.sdm[i] = new double[12][][];
                for (int ctr1 = 0; ctr1 < 12; ctr1++)
                {
                    GlobalState.SqlCache.sdm[i][ctr1] = new double[9][];
                    for (int ctr2 = 0; ctr2 < 9; ctr2++)
                    {
                        GlobalState.SqlCache.sdm[i][ctr1][ctr2] = new double[12];
                    }
                }
            }
            for (int e = 0; e < GlobalState.SqlCache.RecordDasaLords.Length; e++)
            {
                // planetno here indexes houses 0 to 11. Each RecordHouseLords[e] row therefore
                // needs columns up to 12, and every value in them must be a valid column of
                // RecordSigns[e].
                for (int planetno = 0; planetno <= 11; planetno++)
                {
                    for (int aspect = 0; aspect <= 8; aspect++)
                    {
                        // Same group rule as in FillTransitOverPlanet. Here the place is measured
                        // from the position of the lord of house planetno+1. RecordHouseLords[e] is read from
                        // column 1 to 12, and its value selects the column of RecordSigns[e].
                        for (int s = 0; s < GlobalState.SqlCache.SubGroupNumbers.Count; s++)
                            if (Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) || (GlobalState.SqlCache.SubGroupNames[s].ToString() == "All" && GlobalState.SqlCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]))))
                                GlobalState.SqlCache.sdm[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) - 1][planetno][aspect][LC.Mod(GlobalState.SqlCache.TransitSigns[e][aspect + 1], GlobalState.SqlCache.RecordSigns[e][(int)GlobalState.SqlCache.RecordHouseLords[e][planetno + 1]], 12)]++;
                    }
                }
            }
            GlobalState.SqlCache.IsTransitOverHouseLordFilled = true;
        }

        /// <summary>
        /// Function to Fill Transit Over Sign Collection.
        /// </summary>
        public void FillTransitOverSign()
        {
            // Same once-per-cache rule, kept through IsTransitOverSignFilled.
            if (GlobalState.SqlCache.IsTransitOverSignFilled)
            {
                return;
            }
            for (int i = 0; i < GlobalState.SqlCache.SubGroupNameCount; i++)
            {
                // There is no planet or house level: one 9-by-12 table per group, counting aspect
                // against sign.
                GlobalState.SqlCache.sdj[i] = new double[9][];
                for (int ctr1 = 0; ctr1 < 9; ctr1++)
                {
                    GlobalState.SqlCache.sdj[i][ctr1] = new double[12];
                }
            }
            // Aspect 0 to 8 reads TransitSigns columns 1 to 9; column 0 of TransitSigns is never read here.
            for (int e = 0; e < GlobalState.SqlCache.RecordDasaLords.Length; e++)
            {
                for (int aspect = 0; aspect <= 8; aspect++)
                {
                    // Example of the group rule: with SubGroupNumbers 1, 2, 3 and SubGroupNames[2]
                    // set to "All", a row whose SubGroupNo is 2 counts once in sdj[1] and once in
                    // sdj[2]. The sign value, cast to int, is used directly as the index, so it
                    // must lie between 0 and 11.
                    for (int s = 0; s < GlobalState.SqlCache.SubGroupNumbers.Count; s++)
                        if (Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) || (GlobalState.SqlCache.SubGroupNames[s].ToString() == "All" && GlobalState.SqlCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]))))
                            GlobalState.SqlCache.sdj[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) - 1][aspect][(int)GlobalState.SqlCache.TransitSigns[e][aspect + 1]]++;
                }
            }
            GlobalState.SqlCache.IsTransitOverSignFilled = true;
        }

        /// <summary>
        /// Function to Fill Transit Over House Collection.
        /// </summary>
        public void FillTransitOverHouse()
        {
            // Same once-per-cache rule, kept through IsTransitOverHouseFilled.
            if (GlobalState.SqlCache.IsTransitOverHouseFilled)
            {
                return;
            }
            for (int i = 0; i < GlobalState.SqlCache.SubGroupNameCount; i++)
            {
                // Shaped like sdj, 9 aspects by 12 places per group, but the places come from
                // LC.Mod against a reference sign rather than straight from the transit sign.
                GlobalState.SqlCache.sdk[i] = new double[9][];
                for (int ctr1 = 0; ctr1 < 9; ctr1++)
                {
                    GlobalState.SqlCache.sdk[i][ctr1] = new double[12];
                }
            }
            for (int e = 0; e < GlobalState.SqlCache.RecordDasaLords.Length; e++)
            {
                for (int aspect = 0; aspect <= 8; aspect++)
                {
                    // Houses are counted relative to RecordSigns[e][0], the same column every row uses as
                    // its reference.
                    for (int s = 0; s < GlobalState.SqlCache.SubGroupNumbers.Count; s++)
                        if (Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]) == Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) || (GlobalState.SqlCache.SubGroupNames[s].ToString() == "All" && GlobalState.SqlCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.SqlCache.ResearchRecords.Rows[e]["SubGroupNo"]))))
                            GlobalState.SqlCache.sdk[Convert.ToInt32(GlobalState.SqlCache.SubGroupNumbers[s]) - 1][aspect][LC.Mod(GlobalState.SqlCache.TransitSigns[e][aspect + 1], GlobalState.SqlCache.RecordSigns[e][0], 12)]++;
                }
            }
            // Setting the flag last means a failed pass leaves it false, so the next call
            // reallocates sdk and counts again.
            GlobalState.SqlCache.IsTransitOverHouseFilled = true;
        }

        #endregion
    }
}
