using System;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// Switches the Windows keyboard layout through user32. The id last chosen by SetLayout is kept in
/// _currentInputLanguage.
/// </summary>
public sealed class ViewRenderer
{
    static ViewRenderer()
    {
        // Starts with the same US English layout id that LoadEnglishUsLayout uses, until SetLayout
        // is called.
        _currentInputLanguage = "00000409";//default value is eng
    }

    [DllImport("user32.dll")]
    static extern IntPtr LoadKeyboardLayout(string pwszKLID, uint Flags);
    [DllImport("user32.dll")]
    static extern long GetKeyboardLayoutName(System.Text.StringBuilder pwszKLID);

    static string _currentInputLanguage;

    public static string GetCurrentLayoutName()
    {
        // Nine characters hold an eight-digit hexadecimal layout id plus its terminating null.
        System.Text.StringBuilder name = new System.Text.StringBuilder(9);
        long inputLanguageGet = GetKeyboardLayoutName(name);
        return name.ToString();
    }//end of GetCurrentLayoutName

    public static void LoadHebrewLayout()
    {
        // Flag 1 activates the layout as well as loading it.
        LoadKeyboardLayout("0000040d", 1);
    }

    public static void LoadEnglishUsLayout()
    {
        LoadKeyboardLayout("00000409", 1);
    }//end of LoadEnglishUsLayout

    public static void LoadHindiLayout()
    {
        LoadKeyboardLayout("00000439", 1);
    }

    public static void LoadGujaratiLayout()
    {
        LoadKeyboardLayout("00000447", 1);
    }

    public static void SetLayout(int InputLanguageId)
    {
        // Case numbers follow the caller's numbering and are not in order. Each maps to one
        // eight-digit layout id, which is stored and then loaded.
        switch (InputLanguageId)
        {
            case 1:
                {
                    _currentInputLanguage = "00000439";
                }
                break;
            case 2:
                {
                    _currentInputLanguage = "00000447";
                }
                break;
            case 7:
                {
                    _currentInputLanguage = "00000445";
                }
                break;
            case 3:
                {
                    _currentInputLanguage = "0000044e";
                }
                break;
            case 9:
                {
                    _currentInputLanguage = "00000461";
                }
                break;
            case 10:
                {
                    _currentInputLanguage = "00000448";
                }
                break;
            case 8:
                {
                    _currentInputLanguage = "00000446";
                }
                break;
            case 4:
                {
                    _currentInputLanguage = "00000449";
                }
                break;
            case 5:
                {
                    _currentInputLanguage = "0000044a";
                }
                break;
            case 12:
                {
                    _currentInputLanguage = "0000044c";
                }
                break;
            case 11:
                {
                    _currentInputLanguage = "00000c0a";
                }
                break;
            case 13:
                {
                    _currentInputLanguage = "0000045b";
                }
                break;
            default:
                {
                    _currentInputLanguage = "";
                }
                break;
        }
        
        LoadKeyboardLayout(_currentInputLanguage, 1);

    }
}
