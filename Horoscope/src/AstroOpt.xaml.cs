/*
 * A WPF user control that keeps astrology option settings in private fields and defines handlers
 * for Ok, Oracle, send-message and window-load events. The constructor builds the visual tree and
 * then sets the KP note flags, while every other field keeps its type's default value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for AstroOpt.xaml
    /// </summary>
    public partial class AstroOpt : UserControl
    {
        /// <summary>
        /// These character-valued choices are not set by the constructor, so they start as '\0'.
        /// </summary>
        char MyCalType;
        char MyNodeType;
        bool MyHouseLord;
        bool MyStarLord;
        bool MySubLord;
        bool MySubSubLord;
        bool MySubSubSubLord;
        bool MySubSubSubSubLord;
        bool MyDwaSub;
        bool MyStiLord;
        byte MySet;
        byte MySetYears;
        byte MySetYears1;
        byte MySetYears2;
        byte MySetMonth;
        byte MySetDay;
        short MyBCut;
        short MyBCut1;
        DtType MyNyear;
        DtType MyOptDT;
        bool MyOptTCor;
        bool MyOptSave;
        byte MyRasiDrish;
        byte MyKpRasiDrish;
        byte MyAyanaType;
        byte MyTropicalType;
        bool MyKPNote;
        bool MyKPNote1;
        bool MyKPNote2;
        public AstroOpt()
        {
            // This builds the XAML-defined elements, so it must run before any code that touches
            // named controls.
            InitializeComponent();
            MyKPNote = true;
            MyKPNote1 = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {

        }

        private void G_Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void ButtonOracle_Click(object sender, RoutedEventArgs e)
        {

        }
     private void ButtonSendMsg_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
