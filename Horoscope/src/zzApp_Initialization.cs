using System;
using Horoscope;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Reflection;

/// <summary>
/// Builds the themed styles and the localized name lists for language and package type choices, all
/// read from GlobalState.
/// </summary>
public sealed class LanguageHelpers
{
    /// <summary>
    /// Each call makes new brushes from the theme colors as they are at that moment, so a style
    /// built before a theme change keeps the old colors.
    /// </summary>
    internal static Style CalendarStyle()
    {
        Style style = new Style(typeof(Calendar));
        style.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(GlobalState.ThemeColors.UIStyleForeground)));
        style.Setters.Add(new Setter(Control.BackgroundProperty, new SolidColorBrush(GlobalState.ThemeColors.UIStyleBackground)));
        return style;
    }
    internal static Style ControlStyle()
    {
        Style style = new Style(typeof(Control));
        style.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(GlobalState.ThemeColors.UIStyleControlForeground)));
        style.Setters.Add(new Setter(Control.BackgroundProperty, new SolidColorBrush(GlobalState.ThemeColors.UIStyleControlBackground)));
        return style;
    }

    internal static string[] GetShortLanguageNames()
    {
        // The first five names are always added. Each code at index j maps to name j + 5: for
        // example code "8" sits at index 3 and gives "Pun".
        string[] languageNames = { "All", "Eng", "Eng like", "Hnd", "Hnd Like", "Guj", "Mar", "Nep", "Pun", "Ben", "Tam", "Tel", "Ori", "Spa" };
        string[] languageCodes = { "2", "3", "9", "8", "7", "4", "5", "10", "11" };
        System.Collections.ArrayList arr1 = new System.Collections.ArrayList();
        int i;
        for (i = 0; i < 5; i++)
        {
            arr1.Add(languageNames[i]);
        }
        // Output order follows InstalledLanguageCodes, not the table order; a code with no match is
        // skipped, and a repeated code adds its name twice.
        for (int k = 0; k < GlobalState.InstalledLanguageCodes.Length; k++)
        {
            for (int j = 0; j < languageCodes.Length; j++)
            {
                // The code string is parsed to a byte for each comparison against the installed
                // code.
                if (Convert.ToByte(languageCodes[j]) == GlobalState.InstalledLanguageCodes[k])
                {
                    arr1.Add(languageNames[j + 5]);
                    break;
                }
            }
        }
        string[] result = new string[arr1.Count];
        for (i = 0; i < arr1.Count; i++)
        {
            result[i] = arr1[i].ToString();
        }
        return result;
    }
    /// <summary>
    /// This uses the same code table and offset as the short-name method, so for the same installed
    /// codes the two results line up index by index.
    /// </summary>
    internal static string[] GetFullLanguageNames()
    {
        string[] languageNames = { "All", "English", "English Like", "Hindi", "Hindi Like", "Gujarati", "Marathi", "Nepali", "Punjabi", "Bengali", "Tamil", "Telegu", "Oriya", "Spanish" };
        string[] languageCodes = { "2", "3", "9", "8", "7", "4", "5", "10", "11" };
        System.Collections.ArrayList arr1 = new System.Collections.ArrayList();
        int i;
        for (i = 0; i < 5; i++)
        {
            arr1.Add(languageNames[i]);
        }
        for (int k = 0; k < GlobalState.InstalledLanguageCodes.Length; k++)
        {
            for (int j = 0; j < languageCodes.Length; j++)
            {
                if (Convert.ToByte(languageCodes[j]) == GlobalState.InstalledLanguageCodes[k])
                {
                    arr1.Add(languageNames[j + 5]);
                    break;
                }
            }
        }
        string[] result = new string[arr1.Count];
        for (i = 0; i < arr1.Count; i++)
        {
            result[i] = arr1[i].ToString();
        }
        return result;
    }

    /// <summary>
    /// Installed package types are 1-based positions into the expanded resource list, so type 3
    /// takes allNames[2]. Any failure, such as a missing resource or an out-of-range type, shows a
    /// message and returns either null or an array whose later entries are null.
    /// </summary>
    internal static string[] LoadPackageTypeNames(ResourceManager trm)
    {
        string[] allNames = null, packageNames = null;

        try
        {
            allNames = GlobalState.ExpandTemplateSegments(trm.GetString("DBPackageTypeNm"), ref trm);

            packageNames = new string[GlobalState.InstalledPackageTypes.Length];
            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {
                // TrimStart given an empty array removes leading white space.
                packageNames[i] = allNames[GlobalState.InstalledPackageTypes[i] - 1].TrimStart(new char[] { });
            }
        }
        catch (Exception e)
        {
            // A StackFrame made with no arguments describes the current method, so its name is
            // added to the message.
            System.Windows.MessageBox.Show(e.Message + " " + (new System.Diagnostics.StackFrame()).GetMethod().Name);
        }

        return packageNames;
    }
}


public sealed class TextHolder
{
    private string _Text_;

    public string Text
    {
        get { return _Text_; }
        set { _Text_ = value; }
    }

    /// <summary>
    /// Wherever the object is turned into a string, it gives Text, which is null until Text is set.
    /// </summary>
    public override string ToString()
    {
        return this.Text;
    }
}
