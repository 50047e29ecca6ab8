/*
 * Sets up application-wide text box behaviour and the report mode at startup. Two class handlers
 * make a click into an unfocused text box focus it and select all its text instead of placing the
 * caret. The first command-line argument, if non-empty, replaces GlobalState.ReportMode, which is
 * then passed through ad.aex with 1000. Any exception on that path stores a fixed fallback
 * instead.
 */
namespace Horoscope
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public sealed partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
// The trailing true makes the handlers run even for events already marked handled.
EventManager.RegisterClassHandler(typeof(TextBox), TextBox.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(TextBox_PreviewMouseLeftButtonDown), true);
EventManager.RegisterClassHandler(typeof(TextBox), TextBox.GotKeyboardFocusEvent, new RoutedEventHandler(TextBox_GotKeyboardFocus), true);
try
{
    int num1;
    string[] textArray1 = new string[e.Args.Length];
    string[] textArray2 = textArray1;
    for (num1 = 0; num1 < e.Args.Length; num1++)
    {
        textArray2[num1] = e.Args[num1];
    }
    // With no arguments this index throws, so startup takes the catch's fallback.
    if (textArray2[0].Length > 0)
    {
        GlobalState.ReportMode = textArray2[0];
    }
    GlobalState.ReportMode = ad.aex(GlobalState.ReportMode, 1000);
}
catch (Exception)
{
    GlobalState.ReportMode = "115-120-105-1000";
}
base.OnStartup(e);
        }

        private static void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
TextBox box = sender as TextBox;
// Handling the click stops the caret from moving, so the select-all done on focus survives.
if ((box != null) && (!box.IsKeyboardFocusWithin && (e.OriginalSource.GetType().Name == "TextBoxView")))
{
    e.Handled = true;
    box.Focus();
}
        }

        private static void TextBox_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
TextBox box = e.OriginalSource as TextBox;
if (box != null)
{
    box.SelectAll();
}
        }

        /// <summary>
        /// Turns on automatic vertical scrolling and two-way touch panning for the scroll viewer
        /// that raised the event.
        /// </summary>
        private static void EnableScrollViewerPanning(object sender, RoutedEventArgs e)
        {
ScrollViewer viewer1 = e.OriginalSource as ScrollViewer;
if (viewer1 != null)
{
    viewer1.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
    viewer1.PanningMode = PanningMode.Both;
}
        }
    }
}
