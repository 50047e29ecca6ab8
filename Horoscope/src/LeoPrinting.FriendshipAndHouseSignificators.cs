/*
 * Builds two printed tables and a title page from one planet-to-planet relationship matrix that
 * DallaRa.Teva.CallFriendShipCalc returns. Each table method sets the shared font-size fields from
 * ComputeScale, ScaleX and ScaleY. It then fills a WPF Grid with TextBlocks, wraps that grid in a
 * Viewbox placed inside a one-cell page grid set by the scaled margins, and appends the page grid
 * to Page. The friendship table prints the matrix cell by cell as labels. The house significators
 * table gathers, for each row planet, the planets whose stored value is 3, 2 or 1 into three
 * wrapped list columns. Both methods overwrite the same font-size fields, so the values left in
 * them come from whichever method ran last.
 */
using System;
using System.CodeDom;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Windows.Markup;
using DallaRa;

namespace Horoscope
{
  public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
  {
    /// <summary>
    /// Lays out a ten-column table: a title spanning two rows, a header row of planet names, then
    /// one row for each planet 1 to 9 holding a relationship label per column planet. rIndex starts
    /// at -1 and is incremented right after each RowDefinition is added, so it always holds the
    /// index of the newest row; it ends at 11, giving 12 rows. Rows get the default star height, so
    /// the Grid shares its height equally among them and the title takes 2 of the 12 shares.
    /// </summary>
    private void RenderFriendshipTable(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double widthBlock, double heightBlock)
    {
      double pLeftMargin = leftMargin;
      double pRightMargin = rightMargin;
      double pBottomMargin = bottomMargin;
      // BaseOffset is set to 0 and ComputeScale is called before ScaleHorizontal, ScaleVertical,
      // ScaleX and ScaleY are read below; the same order is used in the house significators table.
      this.BaseOffset = 0;
      this.ComputeScale(widthBlock, heightBlock);
      double xMargin = this.ScaleHorizontal(pLeftMargin);
      double yMargin = this.ScaleVertical(topMargin);
      double zzm = this.ScaleX;
      // The font scale is the smaller of the two factors, so text never grows beyond the tighter
      // direction. Column widths still use ScaleX alone.
      if (this.ScaleX > this.ScaleY)
      {
        zzm = this.ScaleY;
      }
      // The cast to int truncates rather than rounds. For example, a base of 9 plus a Padding of
      // 1, times a zzm of 0.85, gives 8.5, which becomes 8. These fields are shared, so each
      // render recomputes them before use.
      this.SmallFontSize2 = (int)(((double)(this.BaseSize + this.Padding)) * zzm);
      this.HeaderFontSize = (int)(((double)(this.HeaderFontBase + this.Padding)) * zzm);
      this.LabelFontSize = (int)(((double)(this.LabelBaseSize + this.Padding)) * zzm);
      this.TitleFontSize2 = (int)(((double)(this.TitleBaseSize + this.Padding)) * zzm);
      System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
      // The Grid is sized from the block size times WidthScale and HeightScale, while its ten
      // columns are sized from ScaleX alone: 10 × 35 × ScaleX, so 350 when ScaleX is 1.
      grid.Width = widthBlock * this.WidthScale;
      grid.Height = heightBlock * this.HeightScale;
      System.Windows.Controls.ColumnDefinition columnDefinition;
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      // A GridLength built from a plain double is an absolute pixel width, so these columns keep
      // 35 × ScaleX each and do not stretch to share the Grid's width.
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(35d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      int rIndex = -1;
      System.Windows.Controls.TextBlock tb;
      System.Windows.Controls.RowDefinition rd;
      // The page grid has a single row and column and holds only the Viewbox, which in turn holds
      // the table.
      System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
      rd = new System.Windows.Controls.RowDefinition();
      pageGrid.RowDefinitions.Add(rd);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      pageGrid.ColumnDefinitions.Add(columnDefinition);
      System.Windows.Controls.Viewbox pageGridBox;
      pageGridBox = new System.Windows.Controls.Viewbox();
      // Only the left and top margins go through ScaleHorizontal and ScaleVertical; the right and bottom margins are
      // applied as passed in.
      pageGrid.Margin = new System.Windows.Thickness(xMargin, yMargin, pRightMargin, pBottomMargin);
      pageGrid.Width = widthBlock * this.WidthScale;
      pageGrid.Height = heightBlock * this.HeightScale;
      pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      System.Windows.Controls.Grid.SetRow(pageGridBox, 0);
      System.Windows.Controls.Grid.SetColumn(pageGridBox, 0);
      pageGridBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      // With Stretch.Fill, the Viewbox scales its child separately in each direction to fill the
      // space it gets, so the table's aspect ratio can change to match the page grid.
      pageGridBox.Stretch = System.Windows.Media.Stretch.Fill;
      // The first two rows are reserved for the title. After these two increments rIndex is 1, so
      // the header row added next is row 2.
      rd = new System.Windows.Controls.RowDefinition();
      grid.RowDefinitions.Add(rd);
      rIndex++;
      rd = new System.Windows.Controls.RowDefinition();
      grid.RowDefinitions.Add(rd);
      rIndex++;
      tb = new System.Windows.Controls.TextBlock();
      tb.FontSize = (double)this.TitleFontSize2;
      tb.FontFamily = this.Fonts.TextFamily06;
      tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
      tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
      tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      System.Windows.Controls.Grid.SetRow(tb, 0);
      System.Windows.Controls.Grid.SetRowSpan(tb, 2);
      System.Windows.Controls.Grid.SetColumn(tb, 0);
      // The title spans rows 0 and 1 and all ten columns. Its text is segment 8 of the expanded
      // TevaAvakhadaOptNm template, the same string RenderHeaderPage shows.
      System.Windows.Controls.Grid.SetColumnSpan(tb, 10);
      tb.HorizontalAlignment = HorizontalAlignment.Center;
      tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaAvakhadaOptNm"), ref this.LanguageResources)[8];
      grid.Children.Add(tb);

      byte[][] frArr = new byte[10][];
      DallaRa.Teva leoProfile = new DallaRa.Teva();
      // The matrix comes back through the out parameter. The loops below read frArr[column
      // planet][row planet] with both indexes running from 1 to 9, so the returned array needs at
      // least ten rows of at least ten bytes each. Index 0 is never read.
      leoProfile.CallFriendShipCalc('P', out frArr);

      // Fill the rows for FreindShip
      string[] sFsNum = new string[7] { this.Separator + this.Separator + this.Separator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tFriendship3"), ref this.LanguageResources)[1], GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tFriendship3"), ref this.LanguageResources)[2], GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tFriendship3"), ref this.LanguageResources)[3], this.Separator + this.Separator + this.Separator, this.Separator + this.Separator + this.Separator, this.Separator + this.Separator + this.Separator };

      // This is the header row, row 2. Column 0 shows HeaderLabels[0], and columns 1 to 9 show
      // planet names.
      rd = new System.Windows.Controls.RowDefinition();
      grid.RowDefinitions.Add(rd);
      rIndex++;
      Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnFriendship"), ref this.LanguageResources);
      tb = new System.Windows.Controls.TextBlock();
      tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      tb.FontSize = (double)this.HeaderFontSize;
      tb.FontFamily = this.Fonts.TextFamily08;
      tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
      tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
      System.Windows.Controls.Grid.SetRow(tb, rIndex);
      System.Windows.Controls.Grid.SetColumn(tb, 0);
      tb.HorizontalAlignment = HorizontalAlignment.Center;
      tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb.Text = this.HeaderLabels[0];
      grid.Children.Add(tb);
      for (byte planet = 1; planet <= 9; planet++)
      {
        tb = new System.Windows.Controls.TextBlock();
        tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        tb.FontSize = (double)this.HeaderFontSize;
        tb.FontFamily = this.Fonts.TextFamily08;
        tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
        tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
        System.Windows.Controls.Grid.SetRow(tb, rIndex);
        System.Windows.Controls.Grid.SetColumn(tb, (int)planet);
        tb.HorizontalAlignment = HorizontalAlignment.Center;
        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        // The planet number doubles as the column number, so PlanetNames2 entries 1 to 9 label
        // columns 1 to 9. PlanetNames2 must have at least ten entries.
        tb.Text = PlanetNames2[(int)planet];
        grid.Children.Add(tb);
      }

      // Each of the nine planets gets one data row. rIndex runs from 3 to 11, so planet 1 sits in
      // row 3 and planet 9 in row 11.
      for (byte rowPlanet = 1; rowPlanet <= 9; rowPlanet++)
      {
        rd = new System.Windows.Controls.RowDefinition();
        grid.RowDefinitions.Add(rd);
        rIndex++;
        // 1 st Column
        tb = new System.Windows.Controls.TextBlock();
        tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        tb.FontSize = (double)this.LabelFontSize;
        tb.FontFamily = this.Fonts.TextFamily03;
        tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
        tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
        System.Windows.Controls.Grid.SetRow(tb, rIndex);
        System.Windows.Controls.Grid.SetColumn(tb, 0);
        tb.HorizontalAlignment = HorizontalAlignment.Center;
        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        // The row label uses the same PlanetNames2 entry as the matching column header, so planet
        // 4 labels both row 6 and column 4.
        tb.Text = PlanetNames2[(int)rowPlanet];
        grid.Children.Add(tb);
        for (byte columnPlanet = 1; columnPlanet <= 9; columnPlanet++)
        {
          {
            // Every cell is filled, including the diagonal where the row and column planet are the
            // same. Its text comes straight from the matrix value through sFsNum.
            tb = new System.Windows.Controls.TextBlock();
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tb.FontSize = (double)this.SmallFontSize2;
            tb.FontFamily = this.Fonts.TextFamily05;
            tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            System.Windows.Controls.Grid.SetRow(tb, rIndex);
            System.Windows.Controls.Grid.SetColumn(tb, (int)columnPlanet);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The value stored for a pair is used directly as an index into sFsNum, so it must lie
            // in 0..6 or this line throws. Values 1 to 3 print the three relationship labels; 0
            // and 4 to 6 print the triple separator. The outer index is the column planet columnPlanet and
            // the inner is the row planet rowPlanet, so each row reads how the other planets stand toward
            // the row planet.
            tb.Text = sFsNum[(int)frArr[(int)columnPlanet][(int)rowPlanet]].ToString();
            grid.Children.Add(tb);
          }
        }
      }
      // The Border always wraps the grid, but it is only drawn when BordersEnabled is set; otherwise it
      // carries no thickness or brush.
      System.Windows.Controls.Border myGrid = new System.Windows.Controls.Border();
      if (BordersEnabled)
      {
        myGrid.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
        myGrid.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        myGrid.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
      }
      // newIdx is 9, the last column index; in the house table it is 3, that table's last column
      // index. With rIndex at 11, the calls pass 12 as rIndex + 1 and 10 as newIdx + 1. If rows or
      // columns change, rIndex + 1 follows the row count automatically, but newIdx and the row
      // numbers 2 and 3 are fixed.
      int newIdx = 9;
      this.AddVerticalRules(ref grid, 2, rIndex + 1, newIdx);
      int[] sCol = new int[2] { 1, 2 };
      this.AddRowRules(ref grid, sCol, newIdx + 1, 2);
      this.AddRangeRowRules(ref grid, 3, newIdx + 1, rIndex);

      // The nesting is table Grid, then Border, then Viewbox, then page grid, then Page. When
      // BordersEnabled is false, the Border is still there but has no thickness or brush.
      myGrid.Child = grid;
      pageGridBox.Child = myGrid;
      pageGrid.Children.Add(pageGridBox);
      // Add Page to Document
      this.Page.Children.Add(pageGrid);
    }

    /// <summary>
    /// Builds a title-only page: segment 8 of the expanded TevaAvakhadaOptNm template, the same
    /// text as the friendship table's title, goes to AddStretchedTitle with the margins and block
    /// size passed unchanged.
    /// </summary>
    private void RenderHeaderPage(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double widthBlock, double heightBlock)
    {
      string titleTemplate = this.LanguageResources.GetString("TevaAvakhadaOptNm");
      this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(titleTemplate, ref this.LanguageResources)[8], leftMargin, rightMargin, topMargin, bottomMargin, widthBlock, heightBlock);
    }

    /// <summary>
    /// Lays out a four-column table with one header row and nine planet rows, ten rows in all.
    /// rIndex ends at 9. For each row planet, the three right-hand columns list the planets whose
    /// stored value is 3, 2 or 1. The relationship matrix is read with the same [column planet][row
    /// planet] orientation as the friendship table.
    /// </summary>
    private void RenderHouseSignificatorsTable(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double widthBlock, double heightBlock)
    {
      double pLeftMargin = leftMargin;
      double pRightMargin = rightMargin;
      double pBottomMargin = bottomMargin;
      this.BaseOffset = 0;
      this.ComputeScale(widthBlock, heightBlock);
      double xMargin = this.ScaleHorizontal(pLeftMargin);
      double yMargin = this.ScaleVertical(topMargin);
      double zzm = this.ScaleX;
      if (this.ScaleX > this.ScaleY)
      {
        zzm = this.ScaleY;
      }
      // The same min(ScaleX, ScaleY) factor and truncation as the friendship table apply here.
      // This method also sets CellFontSize from ValueBaseSize.
      this.SmallFontSize2 = (int)(((double)(this.BaseSize + this.Padding)) * zzm);
      this.HeaderFontSize = (int)(((double)(this.HeaderFontBase + this.Padding)) * zzm);
      this.LabelFontSize = (int)(((double)(this.LabelBaseSize + this.Padding)) * zzm);
      this.TitleFontSize2 = (int)(((double)(this.TitleBaseSize + this.Padding)) * zzm);
      this.CellFontSize = (int)(((double)(this.ValueBaseSize + this.Padding)) * zzm);
      System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
      // The columns add up to 50 + 3 × 90 = 320 units times ScaleX, as absolute widths, while the
      // Grid itself is sized from widthBlock and WidthScale.
      grid.Width = widthBlock * this.WidthScale;
      grid.Height = heightBlock * this.HeightScale;
      System.Windows.Controls.ColumnDefinition columnDefinition;
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      // The name column is 50 units wide and the three list columns are 90 units each, scaled by
      // ScaleX. The wider list columns give room for several names per cell.
      columnDefinition.Width = new System.Windows.GridLength(50d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(90d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(90d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      columnDefinition.Width = new System.Windows.GridLength(90d * this.ScaleX);
      grid.ColumnDefinitions.Add(columnDefinition);
      int rIndex = -1;
      System.Windows.Controls.TextBlock tb;
      System.Windows.Controls.RowDefinition rd;
      System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
      rd = new System.Windows.Controls.RowDefinition();
      pageGrid.RowDefinitions.Add(rd);
      columnDefinition = new System.Windows.Controls.ColumnDefinition();
      pageGrid.ColumnDefinitions.Add(columnDefinition);
      System.Windows.Controls.Viewbox pageGridBox;
      pageGridBox = new System.Windows.Controls.Viewbox();
      pageGrid.Margin = new System.Windows.Thickness(xMargin, yMargin, pRightMargin, pBottomMargin);
      pageGrid.Width = widthBlock * this.WidthScale;
      pageGrid.Height = heightBlock * this.HeightScale;
      pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      System.Windows.Controls.Grid.SetRow(pageGridBox, 0);
      System.Windows.Controls.Grid.SetColumn(pageGridBox, 0);
      pageGridBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      pageGridBox.Stretch = System.Windows.Media.Stretch.Fill;

      byte[][] frArr = new byte[10][];
      DallaRa.Teva leoProfile = new DallaRa.Teva();
      // The matrix is read at indexes 1 to 9 on both levels, so at least ten rows of ten entries
      // are needed here as well.
      leoProfile.CallFriendShipCalc('P', out frArr);

      // Fill the rows for FreindShip
      string[] sFsNum = new string[7] { this.Separator + this.Separator + this.Separator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnFriendship"), ref this.LanguageResources)[1], GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnFriendship"), ref this.LanguageResources)[2], GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnFriendship"), ref this.LanguageResources)[3], this.Separator + this.Separator + this.Separator, this.Separator + this.Separator + this.Separator, this.Separator + this.Separator + this.Separator };


      // Row 0 is the header, as there is no title row. Only sFsNum entries 1 to 3 are used, in
      // reverse order: column 1 gets [3], column 2 gets [2] and column 3 gets [1]. Their text
      // comes from PrnFriendship segments, not from the tFriendship3 segments the friendship table
      // uses.
      rd = new System.Windows.Controls.RowDefinition();
      grid.RowDefinitions.Add(rd);
      rIndex++;
      Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnFriendship"), ref this.LanguageResources);
      tb = new System.Windows.Controls.TextBlock();
      tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      tb.FontSize = (double)this.HeaderFontSize;
      tb.FontFamily = this.Fonts.TextFamily08;
      tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
      tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
      System.Windows.Controls.Grid.SetRow(tb, rIndex);
      System.Windows.Controls.Grid.SetColumn(tb, 0);
      tb.HorizontalAlignment = HorizontalAlignment.Center;
      tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      // The name column header is segment 1 of the expanded tHouseSignificators template.
      tb.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tHouseSignificators"), ref this.LanguageResources)[1];
      grid.Children.Add(tb);

      tb = new System.Windows.Controls.TextBlock();
      tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      tb.FontSize = (double)this.HeaderFontSize;
      tb.FontFamily = this.Fonts.TextFamily08;
      tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
      tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
      System.Windows.Controls.Grid.SetRow(tb, rIndex);
      System.Windows.Controls.Grid.SetColumn(tb, 1);
      tb.HorizontalAlignment = HorizontalAlignment.Center;
      tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      // Header [3] sits over the list of value-3 planets built below, so headers and lists stay
      // matched value for value.
      tb.Text = sFsNum[3];
      grid.Children.Add(tb);

      tb = new System.Windows.Controls.TextBlock();
      tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      tb.FontSize = (double)this.HeaderFontSize;
      tb.FontFamily = this.Fonts.TextFamily08;
      tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
      tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
      System.Windows.Controls.Grid.SetRow(tb, rIndex);
      System.Windows.Controls.Grid.SetColumn(tb, 2);
      tb.HorizontalAlignment = HorizontalAlignment.Center;
      tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb.Text = sFsNum[2];
      grid.Children.Add(tb);

      tb = new System.Windows.Controls.TextBlock();
      tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      tb.FontSize = (double)this.HeaderFontSize;
      tb.FontFamily = this.Fonts.TextFamily08;
      tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
      tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
      System.Windows.Controls.Grid.SetRow(tb, rIndex);
      System.Windows.Controls.Grid.SetColumn(tb, 3);
      tb.HorizontalAlignment = HorizontalAlignment.Center;
      tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb.Text = sFsNum[1];
      grid.Children.Add(tb);

      // Each planet b1 gets one data row, rows 1 to 9, with its PlanetNames2 label left-aligned in
      // column 0.
      for (byte b1 = 1; b1 <= 9; b1++)
      {
        rd = new System.Windows.Controls.RowDefinition();
        grid.RowDefinitions.Add(rd);
        rIndex++;
        // 1 st Column
        tb = new System.Windows.Controls.TextBlock();
        tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        tb.FontSize = (double)this.LabelFontSize;
        tb.FontFamily = this.Fonts.TextFamily03;
        tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
        tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
        System.Windows.Controls.Grid.SetRow(tb, rIndex);
        System.Windows.Controls.Grid.SetColumn(tb, 0);
        // Names are left-aligned with an inset of BorderPadLeft + 3, unlike the centred names in the grid
        // table.
        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        tb.Margin = new Thickness(BorderPadLeft + 3, 0, 0, 0);
        tb.Text = PlanetNames2[(int)b1];
        grid.Children.Add(tb);
        // These three strings collect space-separated names for values 1 (sos), 2 (savv) and 3
        // (coplem). Each starts empty, so a row with no planet at some value prints an empty cell.
        string sos = "";
        string savv = "";
        string coplem = "";
        for (byte b2 = 1; b2 <= 9; b2++)
        {
          // Each column planet b2 lands in at most one list, chosen by frArr[b2][b1]. For example,
          // if frArr[5][1] is 2, planet 5's name is added to savv in row 1. Values 0 and 4 to 6
          // add the planet to no list. A planet can appear in its own row when its diagonal value
          // is 1 to 3. The list names come from PlanetNames, not PlanetNames2.
          if ((int)frArr[(int)b2][(int)b1] == 1)
            sos += this.PlanetNames[(int)b2] + " ";
          else if ((int)frArr[(int)b2][(int)b1] == 2)
            savv += this.PlanetNames[(int)b2] + " ";
          else if ((int)frArr[(int)b2][(int)b1] == 3)
            coplem += this.PlanetNames[(int)b2] + " ";
        }
        // Column 1 shows the value-3 list. Trim removes the trailing space left by the last name
        // added. Wrapping lets long lists break inside the fixed 90-unit column, with a 3-unit
        // margin on each side.
        tb = new System.Windows.Controls.TextBlock();
        tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        tb.FontSize = (double)this.SmallFontSize2;
        tb.FontFamily = this.Fonts.TextFamily05;
        tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        System.Windows.Controls.Grid.SetRow(tb, rIndex);
        System.Windows.Controls.Grid.SetColumn(tb, 1);
        tb.HorizontalAlignment = HorizontalAlignment.Stretch;
        tb.TextWrapping = TextWrapping.Wrap;
        tb.Margin = new Thickness(3, 0, 3, 0);
        tb.Text = coplem.Trim();
        grid.Children.Add(tb);

        // Column 2 shows the value-2 list, formatted the same way as column 1.
        tb = new System.Windows.Controls.TextBlock();
        tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        tb.FontSize = (double)this.SmallFontSize2;
        tb.FontFamily = this.Fonts.TextFamily05;
        tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        System.Windows.Controls.Grid.SetRow(tb, rIndex);
        System.Windows.Controls.Grid.SetColumn(tb, 2);
        tb.HorizontalAlignment = HorizontalAlignment.Stretch;
        tb.TextWrapping = TextWrapping.Wrap;
        tb.Margin = new Thickness(3, 0, 3, 0);
        tb.Text = savv.Trim();
        grid.Children.Add(tb);
        // Column 3 shows the value-1 list, formatted the same way as the other two list columns.
        tb = new System.Windows.Controls.TextBlock();
        tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        tb.FontSize = (double)this.SmallFontSize2;
        tb.FontFamily = this.Fonts.TextFamily05;
        tb.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        tb.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        System.Windows.Controls.Grid.SetRow(tb, rIndex);
        System.Windows.Controls.Grid.SetColumn(tb, 3);
        tb.HorizontalAlignment = HorizontalAlignment.Stretch;
        tb.Margin = new Thickness(3, 0, 3, 0);
        tb.TextWrapping = TextWrapping.Wrap;
        tb.Text = sos.Trim();
        grid.Children.Add(tb);
      }

      // With BordersEnabled set, the rule helpers draw the lines and a Border frames the grid. Otherwise the
      // GridSplitter lines below are added directly and there is no Border.
      if (BordersEnabled)
      {
        System.Windows.Controls.Border myGrid = new System.Windows.Controls.Border();
        myGrid.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
        myGrid.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        myGrid.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
        // newIdx is 3, the last column index. With rIndex at 9, the calls pass 10 as rIndex + 1
        // and 4 as newIdx + 1. The row arguments start at 0 and 1 because the header is row 0
        // here, where the friendship table starts at rows 2 and 3.
        int newIdx = 3;
        this.AddVerticalRules(ref grid, 0, rIndex + 1, newIdx);
        int[] sCol = new int[] { 0 };
        this.AddRowRules(ref grid, sCol, newIdx + 1, 1);
        this.AddRangeRowRules(ref grid, 1, newIdx + 1, rIndex);

        myGrid.Child = grid;
        pageGridBox.Child = myGrid;
      }
      else
      {

        // Without borders, the lines are 1-pixel GridSplitters in ThemeColor31. There are three
        // horizontal lines: the top of row 0, the top of row 1 under the header, and the bottom of
        // the last row. There are five vertical lines: the left edges of columns 0 to 3 and the
        // right edge of column 3. The planet rows have no lines between them.
        System.Windows.Controls.GridSplitter grd;
        grd = new System.Windows.Controls.GridSplitter();
        grd.Height = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
        System.Windows.Controls.Grid.SetRow(grd, 0);
        System.Windows.Controls.Grid.SetColumn(grd, 0);
        System.Windows.Controls.Grid.SetColumnSpan(grd, 4);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Height = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
        System.Windows.Controls.Grid.SetRow(grd, 1);
        System.Windows.Controls.Grid.SetColumn(grd, 0);
        System.Windows.Controls.Grid.SetColumnSpan(grd, 4);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Height = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
        // rIndex is 9 here, so this line sits on the bottom edge of the last planet row.
        System.Windows.Controls.Grid.SetRow(grd, rIndex);
        System.Windows.Controls.Grid.SetColumn(grd, 0);
        System.Windows.Controls.Grid.SetColumnSpan(grd, 4);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Width = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow(grd, 0);
        System.Windows.Controls.Grid.SetColumn(grd, 0);
        // rIndex + 1 is the full row count of 10, so each vertical line runs from the header
        // through the last planet row.
        System.Windows.Controls.Grid.SetRowSpan(grd, rIndex + 1);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Width = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow(grd, 0);
        System.Windows.Controls.Grid.SetColumn(grd, 1);
        System.Windows.Controls.Grid.SetRowSpan(grd, rIndex + 1);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Width = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow(grd, 0);
        System.Windows.Controls.Grid.SetColumn(grd, 2);
        System.Windows.Controls.Grid.SetRowSpan(grd, rIndex + 1);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Width = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow(grd, 0);
        System.Windows.Controls.Grid.SetColumn(grd, 3);
        System.Windows.Controls.Grid.SetRowSpan(grd, rIndex + 1);
        grid.Children.Add(grd);

        grd = new System.Windows.Controls.GridSplitter();
        grd.Width = 1;
        grd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
        grd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow(grd, 0);
        System.Windows.Controls.Grid.SetColumn(grd, 3);
        System.Windows.Controls.Grid.SetRowSpan(grd, rIndex + 1);
        grid.Children.Add(grd);
        // Here the Grid goes straight into the Viewbox, with no Border, so only the splitter lines
        // frame it.
        pageGridBox.Child = grid;
      }
      // Both branches have already set the Viewbox's child, so the page grid always receives a
      // Viewbox with the table inside.
      pageGrid.Children.Add(pageGridBox);
      // Add Page to Document
      this.Page.Children.Add(pageGrid);
    }

  }
}
