/*
 * Keeps the chart forms (FrmShow) hosted in this window in step with settings chosen in the
 * window: language, font size, chart options, colors and set numbers. It also builds the print
 * popup, handles the option and language combo boxes, and fills the ribbon year galleries. Most
 * methods loop over HostGrid.Children, skip any child that is not exactly FrmShow, push new values
 * and then redraw through CallAfterSetChange, CallAfterMatchingSetChanged or CallOnTimeTool. Each
 * of these loops sets the static FrmShow.OuterCall to true before touching the forms and back to
 * false afterwards, so it is shared by every form for the duration of the update. Forms are told
 * apart by gPackageType: 0 is skipped by most redraw paths, 2 is a matching form with a first
 * (male) and second (female) set, and 11 is the print form.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.IO;
using DallaRa;
using Microsoft.Windows.Controls.Ribbon;
using CityDB;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        #region General Functions

        #region Horoscope Printing Related Functions

        #region File Views

        /// <summary>
        /// Builds acrn only on the first call and reuses that same instance afterwards. Each call
        /// sets it up again as a package-type-11 form with the current language, focused set and
        /// font size, shows it, and hosts it in SetPopup over PageHostGrid.
        /// </summary>
        private void ShowPrintPopup()
        {
            // Name is assigned only when the form is created. Later calls keep the existing
            // instance and its name.
            if (acrn == null)
            {
                acrn = new FrmShow();
                acrn.Name = "frmPrintBirth";
            }
            // OuterCall stays true only while acrn is being set up and shown, and is cleared
            // before the form is placed in the popup.
            FrmShow.OuterCall = true;
            acrn.SetPackageType = 11;
            acrn.SetLanguageCode = DisplayLanguageCode;
            acrn.SetCurrentActiveSetNo = CurrentFocusedSetNo;
            acrn.SetMuPrintFlag = 2;
            acrn.SetDisplayCancelFlag = true;
            acrn.SetDisplayPrintFlag = false;
            acrn.FixedChartViewbox.Stretch = Stretch.Fill;
            acrn.SetFontSize = GlobalState.DefaultFontSize;
            // The option indices are reset to 0, 0, 0 before CallShow, so the popup opens on the
            // first option every time whatever was shown last.
            acrn.CallSetOptIndex(0, 0, 0);
            acrn.CallShow();
            // The right and bottom margins both come from splitterThickness. The left and top margins stay at
            // zero.
            acrn.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
            FrmShow.OuterCall = false;
            // Because acrn is reused, the popup gets the same form object on every call, now
            // configured with the values set above.
            SetPopup.Child = acrn;
            SetPopup.PlacementTarget = PageHostGrid;
            // The host grid takes the theme's screen background each time the popup is prepared,
            // so a theme change is picked up on the next call.
            PageHostGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
            // The popup opens only while acrf is false. While it is open, the chart panel HostGrid is
            // disabled, and the report always starts again from page 0.
            if (!acrf)
            {
                acrf = false;
                HostGrid.IsEnabled = false;
                SetPopup.IsOpen = true;
                GlobalState.ReportPageIndex = 0;
            }
        }
        private void ReservedHook()
        {
        }
        /// <summary>
        /// Pushes the chosen language code to every FrmShow in HostGrid and in ChartGrid. Children of
        /// any other type are left alone.
        /// </summary>
        private void ApplyLanguage(byte opt)
        {
            // DisplayLanguageCode is stored first, because both loops below compare each form's
            // current code against it.
            DisplayLanguageCode = opt;
            FrmShow.OuterCall = true;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    // Forms with a nonzero package type are marked with the change flag only when
                    // their code differs. Calling again with the same code leaves them unmarked.
                    // For example, a form already on code 2 is skipped when opt is 2.
                    if (((FrmShow)HostGrid.Children[i]).gPackageType > 0)
                    {
                        byte lang = ((FrmShow)HostGrid.Children[i]).LanguageCode;
                        if (lang != DisplayLanguageCode)
                        {
                            ((FrmShow)HostGrid.Children[i]).SetLanguageCode = DisplayLanguageCode;
                            ((FrmShow)HostGrid.Children[i]).SetLanguageChangeFlag = 1;
                        }
                    }
                    else
                    {
                        ((FrmShow)HostGrid.Children[i]).SetLanguageCode = DisplayLanguageCode;
                    }
                }
            }
            // ChartGrid gets the same treatment as HostGrid: the same type check, the same
            // compare-then-flag rule, and a plain code assignment for package type 0.
            if (ChartGrid.Children.Count > 0)
            {
                for (int i = 0; i < ChartGrid.Children.Count; i++)
                {
                    if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                    {
                        if (((FrmShow)ChartGrid.Children[i]).gPackageType > 0)
                        {
                            byte lang = ((FrmShow)ChartGrid.Children[i]).LanguageCode;
                            if (lang != DisplayLanguageCode)
                            {
                                ((FrmShow)ChartGrid.Children[i]).SetLanguageCode = DisplayLanguageCode;
                                ((FrmShow)ChartGrid.Children[i]).SetLanguageChangeFlag = 1;
                            }
                        }
                        else
                        {
                            ((FrmShow)ChartGrid.Children[i]).SetLanguageCode = DisplayLanguageCode;
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Stores the size as the global default so newly built forms pick it up, then pushes it to
        /// every FrmShow in HostGrid, whatever its package type, and runs CallOnTimeTool on each.
        /// ChartGrid children are not touched here.
        /// </summary>
        private void ApplyFontSize(int typeSize)
        {
            // typeSize is already an int, so the conversion keeps the value as is. For example, 14
            // stays 14.
            GlobalState.DefaultFontSize = System.Convert.ToInt32(typeSize);
            FrmShow.OuterCall = true;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                // The next five lines read values that are not used afterwards. Only the
                // SetFontSize and CallOnTimeTool calls that follow change the form.
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    byte lang = ((FrmShow)HostGrid.Children[i]).LanguageCode;
                    byte optSub0 = ((FrmShow)HostGrid.Children[i]).optMain;
                    byte optSub1 = ((FrmShow)HostGrid.Children[i]).optSub;
                    byte optSub2 = ((FrmShow)HostGrid.Children[i]).optSubSub;
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    ((FrmShow)HostGrid.Children[i]).SetFontSize = GlobalState.DefaultFontSize;
                    ((FrmShow)HostGrid.Children[i]).CallOnTimeTool();
                }
            }
            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// Re-applies the global chart options to each FrmShow in HostGrid with package type 1 or
        /// more, after pulling any out-of-range set numbers back into range. Each form is then
        /// redrawn through the matching path or the active-set path.
        /// </summary>
        public void RefreshChartSettings()
        {
            FrmShow.OuterCall = true;
            // These locals are reloaded for each form, so nothing carries over between iterations.
            byte primarySet, secondarySet;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    // Forms with package type 0 get nothing, not even the context menus. Among the
                    // values copied below, ChartType is OptChartStyle plus one, so style 0 gives
                    // type 1 and style 2 gives type 3.
                    if (pktype >= 1)
                    {
                        primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                        secondarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                        // A set number above GlobalState.SetCharts.Count points at a set that no
                        // longer exists. It falls back to the number shown on RowsButton for the first
                        // set, or on ColumnsButton for the second. For example, with 3 sets a stored set 5
                        // is replaced by the label's number. The labels must hold numeric text, or
                        // Convert.ToByte throws.
                        if (System.Convert.ToByte(primarySet) > GlobalState.SetCharts.Count) primarySet = System.Convert.ToByte(RowsButton.Content);
                        if (System.Convert.ToByte(secondarySet) > GlobalState.SetCharts.Count) secondarySet = System.Convert.ToByte(ColumnsButton.Content);
                        // optMain is read before any setter runs and chooses the redraw path
                        // below.
                        byte me = ((FrmShow)HostGrid.Children[i]).optMain;
                        ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                        ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondarySet;
                        ((FrmShow)HostGrid.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                        ((FrmShow)HostGrid.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                        ((FrmShow)HostGrid.Children[i]).ChartStyle = GlobalFunction.OptChartStyle;
                        ((FrmShow)HostGrid.Children[i]).ChartType = (byte)(GlobalFunction.OptChartStyle + 1);
                        ((FrmShow)HostGrid.Children[i]).LocalActiveSet.AshtakVargaCalcFlag = false;
                        ((FrmShow)HostGrid.Children[i]).SetOptAshtakVarga = GlobalFunction.OptAshtakVarga;
                        ((FrmShow)HostGrid.Children[i]).SetOptAstPaddhatiType = GlobalFunction.OptAstPaddhatiType;
                        ((FrmShow)HostGrid.Children[i]).SetOptAstPlanetOrder = GlobalFunction.OptAstPlanetOrd;
                        ((FrmShow)HostGrid.Children[i]).SetOptAstRasiOrder = GlobalFunction.OptAstRasiOrd;
                        ((FrmShow)HostGrid.Children[i]).SetOptAstHouseAsPer = GlobalFunction.OptAstHouse;
                        ((FrmShow)HostGrid.Children[i]).LocalActiveSet.OptMatchingStyle = GlobalFunction.OptMatchingStyle;
                        ((FrmShow)HostGrid.Children[i]).LocalActiveSet.OptVarshphalMethod = GlobalFunction.OptVarshphalMethod;
                        // Only a matching form whose optMain is above 3 redraws as a pair, using
                        // the two set numbers just written. A matching form with optMain 0 to 3
                        // takes the active-set path like any other form. For example, type 2 with
                        // optMain 2 goes to the else branch.
                        if (pktype == 2 && me > 3)
                        {
                            ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                        }
                        else
                        {
                            // The active set gets the same range check as the first set. It falls
                            // back to RowsButton only, never to ColumnsButton.
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                            if (System.Convert.ToByte(primarySet) > GlobalState.SetCharts.Count) primarySet = System.Convert.ToByte(RowsButton.Content);
                            ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = primarySet;
                            ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Acot values 17 and 14 hand the work to other routines. For all other values, the two
        /// passes below spread the current set CurrentFocusedSetNo across the forms.
        /// </summary>
        public void ApplyMatchingSets()
        {
            // Both early exits return before OuterCall is set, so the routines they call handle
            // that flag themselves if they need it.
            if (packageNumber == 17)
            {
                RefreshFormsAfterSetChange("");
                return;
            }
            if (packageNumber == 14)
            {
                SyncSetsAcrossTabs();
                return;
            }
            FrmShow.OuterCall = true;
            byte primarySet, secondarySet;
            // primaryFoundAt records the first pass's result: 0 when not found, 1 when found as a
            // first set, 2 when found as a second set. currSet is 0 until the first pass gives it
            // a form's active set.
            int primaryFoundAt = 0;
            int currSet = 0;
            // The first pass finds where CurrentFocusedSetNo is already shown. primaryFoundAt becomes 1 when it
            // is a form's first set (the print form, type 11, excluded), and 2 when it is the
            // second set of a matching form. The loop stops at the first hit. If neither is found,
            // currSet keeps the active set of the first non-print form. Button content must be
            // numeric for Convert.ToInt32.
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    // Native1Button and CloseButton must hold numeric content, or Convert.ToInt32
                    // throws. For example, with CurrentFocusedSetNo 5, a non-print form labelled
                    // "5" ends the search with primaryFoundAt 1.
                    if (System.Convert.ToInt32(((FrmShow)HostGrid.Children[i]).Native1Button.Content) == CurrentFocusedSetNo
                        && ((FrmShow)HostGrid.Children[i]).gPackageType != 11)
                    {
                        primaryFoundAt = 1;
                        break;
                    }
                    else if (((FrmShow)HostGrid.Children[i]).gPackageType == 2 &&
                        System.Convert.ToInt32(((FrmShow)HostGrid.Children[i]).CloseButton.Content) == CurrentFocusedSetNo)
                    {
                        primaryFoundAt = 2;
                        break;
                    }
                    else if (currSet == 0 && ((FrmShow)HostGrid.Children[i]).gPackageType != 11)
                    {
                        currSet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                    }
                }
            }
            // The second pass refreshes forms according to the first pass. When CurrentFocusedSetNo was found as
            // a second set, matching forms get CurrentFocusedSetNo as their female set. When it was not found,
            // only the form whose first set equals currSet is moved to CurrentFocusedSetNo. If no form had an
            // active set, currSet stays 0.
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    // The form's own first and second set numbers are read at the top of each
                    // iteration. The found-as-first branch writes them back unchanged.
                    byte pk = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    secondarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                    primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                    // Unlike the first pass, this pass does not exclude package type 11. In the
                    // found branches the print form is redrawn along with the rest.
                    if (pk >= 1)
                    {
                        // When the set is already shown as a first set, every form with package
                        // type 1 or more is reset (settingType 1, NextSet 0) and redrawn, and no
                        // set numbers change. Matching forms redraw as a pair whatever their
                        // optMain.
                        if (primaryFoundAt == 1)
                        {
                            ((FrmShow)HostGrid.Children[i]).settingType = 1;
                            ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                            if (pk == 2)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                                ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondarySet;
                                ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            }
                            else
                            {
                                ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                            }
                        }
                        else if (primaryFoundAt == 2)
                        {
                            ((FrmShow)HostGrid.Children[i]).settingType = 1;
                            ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                            // In the found-as-second case, matching forms keep their first set and
                            // take CurrentFocusedSetNo as their second. All other forms are
                            // redrawn with their numbers unchanged.
                            if (pk == 2)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                                ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = CurrentFocusedSetNo;
                                ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            }
                            else
                            {
                                ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                            }
                        }
                        else if (System.Convert.ToInt32(((FrmShow)HostGrid.Children[i]).Native1Button.Content) == currSet)
                        {
                            ((FrmShow)HostGrid.Children[i]).settingType = 1;
                            ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                            ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = CurrentFocusedSetNo;
                            ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = CurrentFocusedSetNo;
                            // Reached only by the form whose Native1Button label equals currSet.
                            // Its first set and active set have both become CurrentFocusedSetNo.
                            // For example, with currSet 2 and CurrentFocusedSetNo 4, the form
                            // labelled 2 now shows set 4. When currSet is still 0, only a form
                            // labelled 0 would match.
                            if (pk == 2)
                            {
                                ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            }
                            else
                            {
                                ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                            }
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Redraws, with IsTimeToolOn raised, the forms that show CurrentFocusedSetNo, so each
        /// refresh runs in time-tool mode. The flag is lowered again on each form with package type
        /// 1 or more, whether or not it was redrawn.
        /// </summary>
        public void ApplyTimeToolState()
        {
            FrmShow.OuterCall = true;
            byte primarySet, secondarySet;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    // Both set numbers are captured before any change. The branches below write
                    // back the value that was read, so only the redraw call has an effect.
                    secondarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                    primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                    // The reset of settingType and NextSet, like the flag, applies to every form
                    // with package type 1 or more, including ones that are not redrawn.
                    if (pktype >= 1)
                    {
                        ((FrmShow)HostGrid.Children[i]).IsTimeToolOn = true;
                        ((FrmShow)HostGrid.Children[i]).settingType = 1;
                        ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                        if (pktype == 2)
                        {
                            // On a matching form, the first set is checked before the second. A
                            // form holding CurrentFocusedSetNo on both sides is therefore redrawn once, through
                            // the first branch.
                            if (((FrmShow)HostGrid.Children[i]).SetMaleSetNo == CurrentFocusedSetNo)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                                ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            }
                            else if (((FrmShow)HostGrid.Children[i]).SetFemaleSetNo == CurrentFocusedSetNo)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondarySet;
                                ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            }
                        }
                        else if (((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo == CurrentFocusedSetNo)
                        {
                            ((FrmShow)HostGrid.Children[i]).CallOnTimeTool();
                        }
                        ((FrmShow)HostGrid.Children[i]).IsTimeToolOn = false;
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Runs the same two-pass search as ApplyMatchingSets, but the print form (type 11) is left
        /// out of the second pass. Non-matching forms refresh through CallOnTimeTool rather than
        /// CallAfterSetChange, and VarshPhalLocalDateFlag is cleared at the end.
        /// </summary>
        public void ApplyActiveSetRefresh()
        {
            FrmShow.OuterCall = true;
            byte primarySet, secondarySet;
            int primaryFoundAt = 0;
            int currSet = 0;
            // The first pass matches ApplyMatchingSets: the first hit on Native1Button (type 11
            // excluded) or on a matching form's CloseButton stops the loop. Otherwise currSet
            // keeps the first non-print form's active set.
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    if (System.Convert.ToInt32(((FrmShow)HostGrid.Children[i]).Native1Button.Content) == CurrentFocusedSetNo
                        && ((FrmShow)HostGrid.Children[i]).gPackageType != 11)
                    {
                        primaryFoundAt = 1;
                        break;
                    }
                    else if (((FrmShow)HostGrid.Children[i]).gPackageType == 2 &&
                        System.Convert.ToInt32(((FrmShow)HostGrid.Children[i]).CloseButton.Content) == CurrentFocusedSetNo)
                    {
                        primaryFoundAt = 2;
                        break;
                    }
                    else if (currSet == 0 && ((FrmShow)HostGrid.Children[i]).gPackageType != 11)
                    {
                        currSet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                    }
                }
            }
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    secondarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                    primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                    if (pktype >= 1)
                    {
                        // Type 11 forms are skipped entirely in this pass: no reset and no redraw.
                        if (pktype != 11)
                        {
                            if (primaryFoundAt == 1)
                            {
                                ((FrmShow)HostGrid.Children[i]).settingType = 1;
                                ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                                if (pktype == 2)
                                {
                                    ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                                    ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondarySet;
                                    ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                                }
                                else
                                {
                                    ((FrmShow)HostGrid.Children[i]).CallOnTimeTool();
                                }
                            }
                            else if (primaryFoundAt == 2)
                            {
                                ((FrmShow)HostGrid.Children[i]).settingType = 1;
                                ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                                // As in ApplyMatchingSets, when the focused set is found as a
                                // second set, matching forms take it as their second set and keep
                                // their first.
                                if (pktype == 2)
                                {
                                    ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                                    ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = CurrentFocusedSetNo;
                                    ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                                }
                                else
                                {
                                    ((FrmShow)HostGrid.Children[i]).CallOnTimeTool();
                                }
                            }
                            else if (System.Convert.ToInt32(((FrmShow)HostGrid.Children[i]).Native1Button.Content) == currSet)
                            {
                                ((FrmShow)HostGrid.Children[i]).settingType = 1;
                                ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                                ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = CurrentFocusedSetNo;
                                ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = CurrentFocusedSetNo;
                                // The form labelled currSet has already been moved to
                                // CurrentFocusedSetNo. A matching form redraws as a pair, and any
                                // other form refreshes through the time tool.
                                if (pktype == 2)
                                {
                                    ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                                }
                                else
                                {
                                    ((FrmShow)HostGrid.Children[i]).CallOnTimeTool();
                                }
                            }
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
            // The flag is cleared once after the refresh, whichever branch each form took.
            GlobalFunction.VarshPhalLocalDateFlag = false;
        }
        /// <summary>
        /// Gives only print forms (type 11) the new first set number, and reattaches
        /// gridContextMenu to both buttons of every form with package type 1 or more. No form is
        /// redrawn here.
        /// </summary>
        public void ApplyPrintSetNo(byte primarySet)
        {
            FrmShow.OuterCall = true;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    if (pktype >= 1)
                    {
                        if (pktype == 11)
                        {
                            ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                        }
                        ((FrmShow)HostGrid.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                        ((FrmShow)HostGrid.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                    }
                }
            }
            FrmShow.OuterCall = false;
            return;
        }
        /// <summary>
        /// Re-applies colors to every FrmShow and reattaches gridContextMenu, package type 0
        /// included. Only forms with package type 1 or more are then redrawn. Unlike
        /// RefreshChartSettings, set numbers are not range-checked.
        /// </summary>
        public void RefreshSetColors()
        {
            FrmShow.OuterCall = true;
            byte primarySet, secondarySet;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    // Set numbers are read before SetShowColor and written back afterwards, so the
                    // values in place before the color change are the ones the redraw uses.
                    primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                    secondarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                    ((FrmShow)HostGrid.Children[i]).SetShowColor();
                    byte me = ((FrmShow)HostGrid.Children[i]).optMain;
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    ((FrmShow)HostGrid.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                    ((FrmShow)HostGrid.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                    if (pktype >= 1)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                        ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondarySet;
                        // The redraw choice is the same as in RefreshChartSettings: matching forms
                        // with optMain above 3 redraw as a pair, and everything else takes the
                        // active-set path.
                        if (pktype == 2 && me > 3)
                        {
                            ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                        }
                        else
                        {
                            // The active set is read and assigned back unchanged just before
                            // CallAfterSetChange.
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                            ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = primarySet;
                            ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Combines the range-checked set refresh of RefreshChartSettings with a language and color
        /// update. It writes LanguageCode directly rather than through SetLanguageCode, and marks
        /// each form with package type 1 or more with LanguageChangeFlag once it has been redrawn.
        /// </summary>
        public void ApplyLanguageAndSets()
        {
            FrmShow.OuterCall = true;
            byte primarySet, secondarySet;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                    secondarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                    ((FrmShow)HostGrid.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                    ((FrmShow)HostGrid.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                    // Out-of-range set numbers fall back to the RowsButton and ColumnsButton labels, as in
                    // RefreshChartSettings.
                    if (System.Convert.ToByte(primarySet) > GlobalState.SetCharts.Count) primarySet = System.Convert.ToByte(RowsButton.Content);
                    if (System.Convert.ToByte(secondarySet) > GlobalState.SetCharts.Count) secondarySet = System.Convert.ToByte(ColumnsButton.Content);
                    ((FrmShow)HostGrid.Children[i]).LanguageCode = DisplayLanguageCode;
                    ((FrmShow)HostGrid.Children[i]).SetShowColor();
                    // By this point LanguageCode and colors have been applied to every FrmShow
                    // child, package type 0 included. Only the redraw below depends on the package
                    // type.
                    byte me = ((FrmShow)HostGrid.Children[i]).optMain;
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    if (pktype >= 1)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = primarySet;
                        ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondarySet;
                        // LanguageChangeFlag is set to 1 after the redraw, on every form with
                        // package type 1 or more, whichever path it took.
                        if (pktype == 2 && me > 3)
                        {
                            ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                        }
                        else
                        {
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                            // The active set falls back to RowsButton only, as in
                            // RefreshChartSettings.
                            if (System.Convert.ToByte(primarySet) > GlobalState.SetCharts.Count) primarySet = System.Convert.ToByte(RowsButton.Content);
                            ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = primarySet;
                            ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                        }
                        ((FrmShow)HostGrid.Children[i]).LanguageChangeFlag = 1;
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Renumbers set oldAshta to newAshta on every FrmShow in HostGrid. Matching forms with
        /// optMain above 3 have their pair updated and also receive opt as SetMatchSet. Every other
        /// form changes only when its active set is oldAshta.
        /// </summary>
        public void ReplaceSetNumber(byte oldAshta, byte newAshta, int opt)
        {
            byte primarySet, currActSet, me;
            bool primaryFound = false;
            FrmShow.OuterCall = true;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    // primaryFound is reset for each form, so a first-set hit on one form does not
                    // block the second-set check on the next.
                    primaryFound = false;
                    currActSet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                    me = ((FrmShow)HostGrid.Children[i]).optMain;
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    ((FrmShow)HostGrid.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                    ((FrmShow)HostGrid.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                    // There is no package-type guard, so forms with package type 0 also reach the
                    // active-set check below.
                    if (pktype == 2)
                    {
                        if (me > 3)
                        {
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                            // Only one side of a pair is renumbered. If both sides equal oldAshta,
                            // only the first changes. For example, sets 3 and 3 with old 3 and new
                            // 1 become 1 and 3.
                            if (oldAshta == primarySet)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = newAshta;
                                primaryFound = true;
                            }
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                            if (oldAshta == primarySet && !primaryFound)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = newAshta;
                            }
                            ((FrmShow)HostGrid.Children[i]).SetMatchSet = (byte)opt;
                            ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            // Matching forms handled above skip the active-set step, so they
                            // redraw exactly once.
                            continue;
                        }
                    }
                    // Forms whose active set differs from oldAshta are neither changed nor
                    // redrawn.
                    if (oldAshta == currActSet)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = newAshta;
                        ((FrmShow)HostGrid.Children[i]).settingType = 1;
                        ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                        ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Does the same replacement inside the print layout chartHostGrid: first the FrmShow children of
        /// grdPrintFixedScr, then the forms held in borders BRName1 and BRName2 of lPrint. Each
        /// lookup may return null, and that part is then skipped.
        /// </summary>
        public void ReplaceSetNumberInPrint(byte oldAshta, byte newAshta, int opt)
        {
            byte primarySet, currActSet, me;
            bool primaryFound = false;
            FrmShow.OuterCall = true;
            // The grid is looked up by name under chartHostGrid on every call. When it is absent,
            // the loop is skipped and the borders are still processed.
            Grid grdPrintFixedScr = PageFinder.qfy<Grid>(chartHostGrid, "grdPrintFixedScr");
            if (grdPrintFixedScr != null)
            {
                for (int i = 0; i < grdPrintFixedScr.Children.Count; i++)
                {
                    if (grdPrintFixedScr.Children[i].GetType() == typeof(FrmShow))
                    {
                        primaryFound = false;
                        currActSet = ((FrmShow)grdPrintFixedScr.Children[i]).SetCurrentActiveSetNo;
                        me = ((FrmShow)grdPrintFixedScr.Children[i]).optMain;
                        byte pktype = ((FrmShow)grdPrintFixedScr.Children[i]).gPackageType;
                        ((FrmShow)grdPrintFixedScr.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                        ((FrmShow)grdPrintFixedScr.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                        // The loop body is the same as in ReplaceSetNumber, including the cast of
                        // opt to a byte for SetMatchSet. An int opt of 256 becomes 0.
                        if (pktype == 2)
                        {
                            if (me > 3)
                            {
                                primarySet = ((FrmShow)grdPrintFixedScr.Children[i]).SetMaleSetNo;
                                if (oldAshta == primarySet)
                                {
                                    ((FrmShow)grdPrintFixedScr.Children[i]).SetMaleSetNo = newAshta;
                                    primaryFound = true;
                                }
                                primarySet = ((FrmShow)grdPrintFixedScr.Children[i]).SetFemaleSetNo;
                                if (oldAshta == primarySet && !primaryFound)
                                {
                                    ((FrmShow)grdPrintFixedScr.Children[i]).SetFemaleSetNo = newAshta;
                                }
                                ((FrmShow)grdPrintFixedScr.Children[i]).SetMatchSet = (byte)opt;
                                ((FrmShow)grdPrintFixedScr.Children[i]).CallAfterMatchingSetChanged();
                                continue;
                            }
                        }
                        if (oldAshta == currActSet)
                        {
                            ((FrmShow)grdPrintFixedScr.Children[i]).SetCurrentActiveSetNo = newAshta;
                            ((FrmShow)grdPrintFixedScr.Children[i]).settingType = 1;
                            ((FrmShow)grdPrintFixedScr.Children[i]).NextSet = 0;
                            ((FrmShow)grdPrintFixedScr.Children[i]).CallAfterSetChange();
                        }
                    }
                }
            }
            // lPrint is searched by name under chartHostGrid. If it is missing, neither border
            // form is updated.
            LeoPrintingOpt lPrint = PageFinder.qfy<LeoPrintingOpt>(chartHostGrid, "lPrint");
            if (lPrint != null)
            {
                Border grd1 = PageFinder.qfy<Border>(lPrint, "BRName1");
                if (grd1 != null)
                {
                    // A border that exists but holds no child, or a child of another type, is
                    // skipped.
                    if (grd1.Child != null && grd1.Child.GetType() == typeof(FrmShow))
                    {
                        primaryFound = false;
                        currActSet = ((FrmShow)grd1.Child).SetCurrentActiveSetNo;
                        me = ((FrmShow)grd1.Child).optMain;
                        byte pktype2 = ((FrmShow)grd1.Child).gPackageType;
                        ((FrmShow)grd1.Child).Native1Button.ContextMenu = gridContextMenu;
                        ((FrmShow)grd1.Child).CloseButton.ContextMenu = gridContextMenu;
                        // A border form that is not a matching pair is redrawn only when its
                        // active set equals oldAshta. Unlike the grid forms, its settingType and
                        // NextSet are not reset first.
                        if (pktype2 == 2 && me > 3)
                        {
                            primarySet = ((FrmShow)grd1.Child).SetMaleSetNo;
                            if (oldAshta == primarySet)
                            {
                                ((FrmShow)grd1.Child).SetMaleSetNo = newAshta;
                                primaryFound = true;
                            }
                            primarySet = ((FrmShow)grd1.Child).SetFemaleSetNo;
                            if (oldAshta == primarySet && !primaryFound)
                            {
                                ((FrmShow)grd1.Child).SetFemaleSetNo = newAshta;
                            }
                            ((FrmShow)grd1.Child).SetMatchSet = (byte)opt;
                            ((FrmShow)grd1.Child).CallAfterMatchingSetChanged();
                        }
                        else if (oldAshta == currActSet)
                        {
                            ((FrmShow)grd1.Child).SetCurrentActiveSetNo = newAshta;
                            ((FrmShow)grd1.Child).CallAfterSetChange();
                        }
                    }
                }
                // BRName2 follows exactly the same rules as BRName1, on its own form.
                Border grd2 = PageFinder.qfy<Border>(lPrint, "BRName2");
                if (grd2 != null)
                {
                    if (grd2.Child != null && grd2.Child.GetType() == typeof(FrmShow))
                    {
                        primaryFound = false;
                        currActSet = ((FrmShow)grd2.Child).SetCurrentActiveSetNo;
                        me = ((FrmShow)grd2.Child).optMain;
                        byte pktype3 = ((FrmShow)grd2.Child).gPackageType;
                        ((FrmShow)grd2.Child).Native1Button.ContextMenu = gridContextMenu;
                        ((FrmShow)grd2.Child).CloseButton.ContextMenu = gridContextMenu;
                        if (pktype3 == 2 && me > 3)
                        {
                            primarySet = ((FrmShow)grd2.Child).SetMaleSetNo;
                            if (oldAshta == primarySet)
                            {
                                ((FrmShow)grd2.Child).SetMaleSetNo = newAshta;
                                primaryFound = true;
                            }
                            primarySet = ((FrmShow)grd2.Child).SetFemaleSetNo;
                            if (oldAshta == primarySet && !primaryFound)
                            {
                                ((FrmShow)grd2.Child).SetFemaleSetNo = newAshta;
                            }
                            ((FrmShow)grd2.Child).SetMatchSet = (byte)opt;
                            ((FrmShow)grd2.Child).CallAfterMatchingSetChanged();
                        }
                        else if (oldAshta == currActSet)
                        {
                            ((FrmShow)grd2.Child).SetCurrentActiveSetNo = newAshta;
                            ((FrmShow)grd2.Child).CallAfterSetChange();
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Visits every FrmShow in HostGrid with the given set numbers and redraws it. Matching
        /// forms with optMain above 3 redraw as a pair. Every other form, including package type 0,
        /// is reset (settingType 1, NextSet 0) and redrawn through CallAfterSetChange.
        /// </summary>
        public void ResetSetNumbers(byte firstSet, byte secondSet)
        {
            byte primarySet, currActSet, me;
            bool primaryFound = false;
            FrmShow.OuterCall = true;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    primaryFound = false;
                    currActSet = ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo;
                    me = ((FrmShow)HostGrid.Children[i]).optMain;
                    byte pktype = ((FrmShow)HostGrid.Children[i]).gPackageType;
                    ((FrmShow)HostGrid.Children[i]).Native1Button.ContextMenu = gridContextMenu;
                    ((FrmShow)HostGrid.Children[i]).CloseButton.ContextMenu = gridContextMenu;
                    if (pktype == 2)
                    {
                        if (me > 3)
                        {
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetMaleSetNo;
                            // The value assigned is the one the form already holds, because it is
                            // assigned only when equal. The pair keeps its numbers and the call
                            // that follows redraws it.
                            if (firstSet == primarySet)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetMaleSetNo = firstSet;
                                primaryFound = true;
                            }
                            primarySet = ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo;
                            if (secondSet == primarySet && !primaryFound)
                            {
                                ((FrmShow)HostGrid.Children[i]).SetFemaleSetNo = secondSet;
                            }
                            ((FrmShow)HostGrid.Children[i]).CallAfterMatchingSetChanged();
                            continue;
                        }
                    }
                    // As with the pair, a matching active set is assigned its own value again.
                    // Unlike ReplaceSetNumber, the reset and redraw below run for every such form,
                    // matched or not.
                    if (firstSet == currActSet)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = firstSet;
                    }
                    else if (secondSet == currActSet)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetCurrentActiveSetNo = secondSet;
                    }
                    ((FrmShow)HostGrid.Children[i]).settingType = 1;
                    ((FrmShow)HostGrid.Children[i]).NextSet = 0;
                    ((FrmShow)HostGrid.Children[i]).CallAfterSetChange();
                }
            }
            FrmShow.OuterCall = false;
        }

        #endregion File Views

        #region Combo And Item Selection

        private void OnOptionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // isUpdating suppresses the handler while the combo boxes are being filled or changed
            // in code.
            if (isUpdating) return; //On Process
            // The selected index maps to a tab code through GlobalState.InstalledLanguageCodes. The
            // index must be inside that array, and -1 (no selection) throws. A code of 0 resets
            // the display tab instead of refreshing it.
            byte tag = GlobalState.InstalledLanguageCodes[OptionComboBox.SelectedIndex];
            // The code is stored as ActiveTabIndex before the branch, so ResetDisplayTab and
            // RefreshDisplayTab both read the new value.
            GlobalState.ActiveTabIndex = tag;
            if (GlobalState.ActiveTabIndex == 0)
            {
                GlobalState.ResetDisplayTab();
                return;
            }
            GlobalState.RefreshDisplayTab();
        }
        private void OnLanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While isUpdating is set, the language change is ignored, just as in the option
            // handler.
            if (isUpdating) return;
            // Uses the same InstalledLanguageCodes mapping and the same reset on 0 as the option
            // combo box.
            byte tag = GlobalState.InstalledLanguageCodes[LanguageComboBox.SelectedIndex];
            // The language combo drives ActiveTabIndex in the same way as the option combo, so
            // whichever changed last wins.
            GlobalState.ActiveTabIndex = tag;
            if (GlobalState.ActiveTabIndex == 0)
            {
                GlobalState.ResetDisplayTab();
                return;
            }
            GlobalState.RefreshDisplayTab();
        }
        private void OnPageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating) return; //On Process
        }

        #endregion Combo And Item Selection

        #region Helper And Misc Functions

        #region Calling Helpers

        /// <summary>
        /// Fills StartYearCategory with 200 year buttons, 1900 to 2099. Each call adds another 200, so it should
        /// run only once.
        /// </summary>
        private void PopulateFirstYearGallery()
        {
            // acrp is reset to 1900 on each call, so every button's label is 1900 plus its index:
            // 0 gives "1900" and 199 gives "2099".
            int tempSpan=200;
            acrp = 1900;
            for (int i = 0; i < tempSpan; i++)
            {
                RibbonGalleryItem galleryItem = new RibbonGalleryItem();
                RibbonButton button = new RibbonButton();
                // Every year button shares OnYearSelected, so that handler has to tell the years
                // apart through the clicked button's label.
                button.Click += OnYearSelected;
                button.Cursor = Cursors.Hand;
                button.Label = System.Convert.ToString(acrp + i);
                galleryItem.Content = button;
                StartYearCategory.Items.Add(galleryItem);
            }
        }
        /// <summary>
        /// Fills FirstYearCategory with the same 200 buttons, 1900 to 2099, and also resets acrp to
        /// 1900. Like the first gallery, each call appends another 200 items.
        /// </summary>
        private void PopulateSecondYearGallery()
        {
            int tempSpan=200;
            acrp = 1900;
            for (int i = 0; i < tempSpan; i++)
            {
                RibbonGalleryItem galleryItem = new RibbonGalleryItem();
                RibbonButton button = new RibbonButton();
                button.Click += OnYearSelected;
                button.Cursor = Cursors.Hand;
                button.Label = System.Convert.ToString(acrp + i);
                galleryItem.Content = button;
                FirstYearCategory.Items.Add(galleryItem);
            }
        }

        #endregion Calling Helpers

        #endregion Helper And Misc Functions

        #endregion Horoscope Printing Related Functions

        #endregion General Functions
        /// <summary>
        /// Fills FirstYearCategory on the first mouse-down while it is empty. Later presses find
        /// 200 items and add nothing, so the gallery is built once and only when first used.
        /// </summary>
        private void OnGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (FirstYearCategory.Items.Count == 0) PopulateSecondYearGallery();
        }
    }
}
