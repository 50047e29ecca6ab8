using Horoscope;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

internal sealed class WeakEventHelper
{

    /// <summary>
    /// Walks from the end so RemoveAt never shifts an entry not yet visited. Live handlers are
    /// copied into a strong array first, so none can be collected mid-raise, and a handler that
    /// edits the list cannot disturb the loop. They run in reverse order of registration, with a
    /// null sender.
    /// </summary>
    internal static void RaiseLiveHandlers(System.Collections.Generic.List<System.WeakReference> handlers)
    {
        if (handlers != null)
        {
            EventHandler[] staticHandlers = new EventHandler[handlers.Count];
            int staticHandlersCount = 0;

            for (int i = handlers.Count - 1; i >= 0; --i)
            {
                WeakReference weakRef = handlers[i];
                EventHandler handler = weakRef.Target as EventHandler;
                if (handler == null)
                {
                    handlers.RemoveAt(i);
                }
                else
                {
                    staticHandlers[staticHandlersCount] = handler;
                    ++staticHandlersCount;
                }
            }

            for (int i = 0; i < staticHandlersCount; ++i)
            {
                EventHandler handler = staticHandlers[i];
                handler(null, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Skips dead entries without removing them; only RaiseLiveHandlers and RemoveWeakHandler prune
    /// the list.
    /// </summary>
    internal static void AttachRequeryHandlers(System.Collections.Generic.List<System.WeakReference> handlers)
    {
        if (handlers != null)
        {
            foreach (WeakReference weakRef in handlers)
            {
                EventHandler handler = weakRef.Target as EventHandler;
                if (handler != null)
                {
                    CommandManager.RequerySuggested += handler;
                }
            }
        }
    }

    internal static void DetachRequeryHandlers(System.Collections.Generic.List<System.WeakReference> handlers)
    {
        if (handlers != null)
        {
            foreach (WeakReference weakRef in handlers)
            {
                EventHandler handler = weakRef.Target as EventHandler;
                if (handler != null)
                {
                    CommandManager.RequerySuggested -= handler;
                }
            }
        }
    }

    /// <summary>
    /// Only the delegate is held weakly, so the caller must keep its own strong reference to it, or
    /// the handler can be collected and silently dropped. Adding the same handler twice stores two
    /// entries.
    /// </summary>
    internal static void AddWeakHandler(ref System.Collections.Generic.List<System.WeakReference> handlers, EventHandler handler)
    {
        AddWeakHandlerWithCapacity(ref handlers, handler, -1);
    }

    internal static void AddWeakHandlerWithCapacity(ref System.Collections.Generic.List<System.WeakReference> handlers, EventHandler handler, int count)
    {
        // The list is created lazily through the ref parameter; a count of zero or less leaves the
        // default capacity.
        if (handlers == null)
        {
            handlers = (count > 0) ? new System.Collections.Generic.List<WeakReference>(count) : new System.Collections.Generic.List<WeakReference>();
        }

        handlers.Add(new WeakReference(handler));
    }

    internal static void RemoveWeakHandler(System.Collections.Generic.List<System.WeakReference> handlers, EventHandler handler)
    {
        if (handlers != null)
        {
            for (int i = handlers.Count - 1; i >= 0; --i)
            {
                WeakReference weakRef = handlers[i];
                EventHandler existingHandler = weakRef.Target as EventHandler;
                // Removes every entry equal to the handler, not just the first, and prunes dead
                // entries on the way.
                if ((existingHandler == null) || (existingHandler == handler))
                {
                    handlers.RemoveAt(i);
                }
            }
        }
    }
}

/// <summary>
/// All state is static and shared by every call. Controls are rebuilt on each show, but the prompt,
/// title and preset text carry over from the previous call unless set again.
/// </summary>
public sealed class InputDialog
{
    private static System.Windows.Controls.Button cancelButton = null;
    private static System.Windows.Controls.Button okButton = null;
    private static System.Windows.Controls.Grid layoutGrid = null;
    private static System.Windows.Controls.Label promptLabel = null;
    private static System.Windows.Controls.TextBox inputTextBox = null;
    private static System.Windows.Controls.Viewbox viewbox = null;
    private static System.Windows.Window dialogWindow = null;
    private static string defaultText = string.Empty;
    private static string dialogTitle = string.Empty;
    private static string promptText = string.Empty;
    /// <summary>
    /// The same instance is returned by every show and reset by PrepareDialog, so a result kept
    /// from an earlier call is overwritten by the next one.
    /// </summary>
    private static DialogOutcome outcome = new DialogOutcome();
    /// <summary>
    /// -1 marks "not set"; the setters ignore negative values and keep the stored one.
    /// </summary>
    private static int positionX = -1;
    private static int positionY = -1;

    public static void BuildDialog()
    {
        dialogWindow = new Window();
        promptLabel = new Label();
        okButton = new Button();
        cancelButton = new Button();
        inputTextBox = new TextBox();
        layoutGrid = new Grid();
        viewbox = new Viewbox();

        // promptLabel
        promptLabel.Name = "lblPrompt";
        promptLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
        promptLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
        promptLabel.FontFamily = new FontFamily("Microsoft Sans Serif");
        promptLabel.Margin = new Thickness(0, 0, 1, 1);
        promptLabel.FontSize = 11;
        promptLabel.BorderThickness = new Thickness(0);

        // okButton
        okButton.Name = "btnOK";
        okButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
        okButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
        okButton.Margin = new Thickness(1, 0, 0, 1);
        okButton.FontSize = 11;
        okButton.Width = 64;
        okButton.Height = 24;
        okButton.Content = "OK";
        okButton.Click += OnOkClick;

        // cancelButton
        cancelButton.Name = "btnCancel";
        cancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
        cancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
        cancelButton.Margin = new Thickness(1, 1, 0, 1);
        cancelButton.FontSize = 11;
        // Copied from the OK button so both buttons stay the same size.
        cancelButton.Width = okButton.Width;
        cancelButton.Height = okButton.Height;
        cancelButton.Content = "Cancel";
        cancelButton.Click += OnCancelClick;

        // inputTextBox
        inputTextBox.Name = "txtInput";
        inputTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
        inputTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
        inputTextBox.Margin = new Thickness(0, 1, 0, 0);
        inputTextBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
        inputTextBox.FontSize = 11;
        inputTextBox.Width = 379;
        inputTextBox.Height = 25;
        inputTextBox.TabIndex = 0;

        // layoutGrid
        layoutGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.90, GridUnitType.Star) });
        // An Auto column ignores the 0.10 value and sizes to the buttons.
        layoutGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.10, GridUnitType.Auto) });
        layoutGrid.RowDefinitions.Add(new RowDefinition());
        layoutGrid.RowDefinitions.Add(new RowDefinition());
        layoutGrid.RowDefinitions.Add(new RowDefinition());
        Grid.SetRow(promptLabel, 0);
        Grid.SetColumn(promptLabel, 0);
        // The label spans rows 0 and 1, beside OK and Cancel; the text box takes all of row 2.
        Grid.SetRowSpan(promptLabel, 2);
        Grid.SetRow(okButton, 0);
        Grid.SetColumn(okButton, 1);
        Grid.SetRow(cancelButton, 1);
        Grid.SetColumn(cancelButton, 1);
        Grid.SetRow(inputTextBox, 2);
        Grid.SetColumn(inputTextBox, 0);
        Grid.SetColumnSpan(inputTextBox, 2);
        layoutGrid.Margin = new Thickness(5);
        layoutGrid.Children.Add(promptLabel);
        layoutGrid.Children.Add(inputTextBox);
        layoutGrid.Children.Add(cancelButton);
        layoutGrid.Children.Add(okButton);

        // viewbox & dialogWindow
        viewbox.Margin = new Thickness(0);
        // Fill scales the grid to the window without keeping its aspect ratio, so the fixed sizes
        // above are design sizes, not screen sizes.
        viewbox.Stretch = System.Windows.Media.Stretch.Fill;
        viewbox.Child = layoutGrid;
        viewbox.StretchDirection = StretchDirection.Both;
        dialogWindow.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
        // For a 1920 by 1080 screen this gives 640 by about 196.
        dialogWindow.Width = System.Windows.SystemParameters.PrimaryScreenWidth / 3;
        dialogWindow.Height = System.Windows.SystemParameters.PrimaryScreenHeight / 5.5;
        dialogWindow.Content = viewbox;
        dialogWindow.Icon = new BitmapImage(new Uri(GlobalState.InstallFolder + @"\DataBase\Images\leostar.ico"));
        dialogWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        dialogWindow.ResizeMode = System.Windows.ResizeMode.NoResize;
        dialogWindow.Name = "InputBoxDialog";
    }

    private static void PrepareDialog()
    {
        // If the window is closed from its title bar, neither button handler runs, so Result stays
        // None and Message stays empty.
        GetOutcome().Result = System.Windows.MessageBoxResult.None;
        GetOutcome().Message = string.Empty;
        inputTextBox.Text = defaultText;
        promptLabel.Content = promptText;
        dialogWindow.Title = dialogTitle;
        inputTextBox.SelectionStart = 0;
        // The whole preset is selected so typing replaces it.
        inputTextBox.SelectionLength = inputTextBox.Text.Length;
        inputTextBox.Focus();
    }

    private static void OnCancelClick(object sender, System.Windows.RoutedEventArgs e)
    {
        GetOutcome().Result = System.Windows.MessageBoxResult.Cancel;
        GetOutcome().Message = string.Empty;
        dialogWindow.Close();
    }

    private static void OnOkClick(object sender, System.Windows.RoutedEventArgs e)
    {
        GetOutcome().Result = System.Windows.MessageBoxResult.OK;
        GetOutcome().Message = inputTextBox.Text;
        dialogWindow.Close();
    }

    public static DialogOutcome ShowWithArgs(string[] args)
    {
        BuildDialog();
        // Index 0 is the prompt, 1 the title, 2 the preset text; extra entries are ignored, and a
        // null array throws.
        for (int i = 0; i < args.Length; i++)
        {
            switch (i)
            {
                default:
                    break;
                case 0:
                    SetPrompt(args[i]);
                    break;
                case 1:
                    SetTitle(args[i]);
                    break;
                case 2:
                    SetDefaultText(args[i]);
                    break;
            }
        }
        return ShowAndGetOutcome();
    }

    public static DialogOutcome fwe(string[] args)
    {
        return ShowWithArgs(args);
    }

    public static DialogOutcome Prompt(string[] args)
    {
        return ShowWithArgs(args);
    }

    public static DialogOutcome Prompt(string prompt, string title, string defaultValue)
    {
        return ShowWithArgs(new string[] { prompt, title, defaultValue });
    }

    public static DialogOutcome Show(string[] args)
    {
        return ShowWithArgs(args);
    }

    public static DialogOutcome InputBox(string prompt, string title, string defaultValue)
    {
        return ShowInput(prompt, title, defaultValue, -1, -1);
    }

    public static DialogOutcome ShowWithFont(string[] args, FontFamily fontFamily, double fontSize)
    {
        BuildDialog();
        // Must follow BuildDialog, which creates a new text box with the default font.
        inputTextBox.FontFamily = fontFamily;
        inputTextBox.FontSize = fontSize;
        for (int i = 0; i < args.Length; i++)
        {
            switch (i)
            {
                default:
                    break;
                case 0:
                    SetPrompt(args[i]);
                    break;
                case 1:
                    SetTitle(args[i]);
                    break;
                case 2:
                    SetDefaultText(args[i]);
                    break;
            }
        }
        return ShowAndGetOutcome();
    }

    public static DialogOutcome ShowInput(string prompt, string title, string defaultValue, int x, int y)
    {
        BuildDialog();
        SetTitle(title);
        SetPrompt(prompt);
        SetDefaultText(defaultValue);
        SetPositionX(x);
        SetPositionY(y);
        return ShowAndGetOutcome();
    }

    private static DialogOutcome ShowAndGetOutcome()
    {
        PrepareDialog();
        // Blocks until a button handler or the title bar closes the window.
        dialogWindow.ShowDialog();
        return GetOutcome();
    }

    private static void SetDefaultText(string value)
    {
        defaultText = value;
    }

    private static void SetTitle(string value)
    {
        dialogTitle = value;
    }

    private static void SetPrompt(string value)
    {
        promptText = value;
    }

    private static DialogOutcome GetOutcome()
    {
        return outcome;
    }

    private static void SetOutcome(DialogOutcome value)
    {
        outcome = value;
    }

    private static void SetPositionX(int value)
    {
        if (value >= 0)
        {
            positionX = value;
        }
    }

    private static void SetPositionY(int value)
    {
        if (value >= 0)
        {
            positionY = value;
        }
    }
}
