namespace Horoscope
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Stand-in: the table builders that the dispatchers of LeoPlanetDegree.ReportDispatchers.cs and
    /// 3.xaml.cs call and that no piece holds, under these names or any other (their bodies are
    /// not in the sources). Each is written from its caller only: it takes the previous table
    /// off ChartGrid, as every builder beside it does first, and shows what its caller has just
    /// computed where that is plain (the two mundane predictions). What the lost tables laid out
    /// is not invented; their selections show an empty table. README names this file.
    /// </summary>
    public sealed partial class LeoPlanetDegree
    {
        /// <summary>Takes the previous table off ChartGrid.</summary>
        private void ClearLostTable()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
        }

        /// <summary>
        /// Shows the prediction that Mundane.CallTrinadiPrediction / CallSaptanadiPrediction has
        /// just put into GlobalFunction.gPredictionText, in the prediction font of the mundane
        /// nakshatra grid (PLANETDEGREE.xaml.cs).
        /// </summary>
        private void ShowMundanePrediction()
        {
            this.ClearLostTable();
            TextBlock tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
            tb.FontSize = this.fontSettings.TextSize23;
            tb.FontFamily = (this.SignIndex == 0 || this.SignIndex == 11) ? this.fontSettings.TextFamily11 : this.fontSettings.TextFamily27;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = DallaRa.GlobalFunction.gPredictionText;
            this.ChartGrid.Children.Add(tb);
        }

        private void AstroChaturashityamTable() { this.ShowMundanePrediction(); }
        private void AstroSandhisahaTable() { this.ShowMundanePrediction(); }

        private void BuildVargaGrid() { this.ClearLostTable(); }
        private void BuildDegreeGrid2() { this.ClearLostTable(); }
        private void BuildQuadrantGrid() { this.ClearLostTable(); }
        private void BuildQuintetGrid() { this.ClearLostTable(); }
        private void BuildNumberGrid() { this.ClearLostTable(); }
        private void BuildTransitTable() { this.ClearLostTable(); }
        private void BuildEclipseTable() { this.ClearLostTable(); }
        private void BuildSignTable2() { this.ClearLostTable(); }
        private void BuildSecondarySignTable() { this.ClearLostTable(); }
        private void ajya() { this.ClearLostTable(); }
        private void ajyb() { this.ClearLostTable(); }
        private void ajyc() { this.ClearLostTable(); }
        private void ajyd() { this.ClearLostTable(); }
        private void ajye() { this.ClearLostTable(); }
        private void ajyf() { this.ClearLostTable(); }
        private void ajyg() { this.ClearLostTable(); }
        private void ajyh() { this.ClearLostTable(); }
        private void ajyi() { this.ClearLostTable(); }
        private void ajyj() { this.ClearLostTable(); }
        private void ajyk() { this.ClearLostTable(); }
        private void ajyl() { this.ClearLostTable(); }
        private void ajym() { this.ClearLostTable(); }
        private void ajyn() { this.ClearLostTable(); }
        private void ajyo() { this.ClearLostTable(); }
        private void ajyp() { this.ClearLostTable(); }
        private void ajyq() { this.ClearLostTable(); }
        private void ajyr() { this.ClearLostTable(); }
        private void ajys() { this.ClearLostTable(); }
        private void ajyt() { this.ClearLostTable(); }
    }
}
