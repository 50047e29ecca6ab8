using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// The varshphal (annual chart) birth details that PrintControl shows on its varshphal tab: the
    /// name, birth date, time and place of chart set SetNo, and the year of the varshphal
    /// (SetPageStyle, Fixedpagelayout.CurrentYear). It has only the members
    /// that PrintControl calls.
    /// </summary>
    public partial class VarshphalBirthDetail : UserControl
    {
        private byte setNo = 1;
        private int varshYear;

        public VarshphalBirthDetail()
        {
            InitializeComponent();
        }

        // The view shows names, dates and numbers only: it has no captions to translate.
        public void SetLangCode(byte code)
        {
        }

        public void OnInitialUpdate()
        {
            SetControlsColor();
        }

        public void SetNo(byte no)
        {
            setNo = no;
        }

        public void SetPageStyle(int year)
        {
            varshYear = year;
        }

        /// <summary>Shows the details of set SetNo and the varshphal year; an empty set shows nothing.</summary>
        public void SetDataChange()
        {
            SetClass set = (SetClass)GlobalState.SetCharts[(int)setNo];
            NameText.Text = set == null ? "" : set.Name;
            DateText.Text = set == null ? "" : set.DOB.DateToStr();
            TimeText.Text = set == null ? "" : set.TOB.TimeToStr();
            PlaceText.Text = set == null ? "" : set.City;
            YearText.Text = varshYear.ToString();
        }

        public void SetControlsColor()
        {
            cellGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            foreach (TextBlock text in new TextBlock[] { NameText, DateText, TimeText, PlaceText, YearText })
                text.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
        }
    }
}
