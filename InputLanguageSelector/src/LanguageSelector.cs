/*
 * Switches the Windows input language by passing keyboard layout id strings to the user32
 * LoadKeyboardLayout function, and reads the active layout's name back with GetKeyboardLayoutName.
 * Each fixed helper loads one layout. SetKeyBoardLanguage maps a language name to a position
 * through a dictionary that it builds on first use and keeps in LayoutCache. A switch then maps
 * that position to a layout id, which is stored in a shared static field and loaded. A null name
 * or a name that is not in the dictionary ends with a load of the empty string, and every id and
 * name string comes from a StringTable.u call.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Holds the name-to-position dictionary. It stays null until SetKeyBoardLanguage first runs with a
/// non-null name, and that instance is reused afterwards.
/// </summary>
internal sealed class LayoutCache
{
    // Static fields
    internal static Dictionary<string, int> LanguageIndex;
}

internal static partial class StringTable
{
    // Static fields
    private static BinaryReader o;
    private static byte[] p;
    private static short q;
    private static int r;
    private static byte[] s;
    private static int t;
    private static readonly Dictionary<int, string> n = new Dictionary<int, string>(40);
}

namespace InputLanguageSelector
{
    /// <summary>
    /// Every member is static, so the layout id chosen by SetKeyBoardLanguage is one value shared
    /// by all callers rather than state per instance.
    /// </summary>
    public class LanguageSelector
    {
        // Fields
        private static string keyboardLayoutId = StringTable.u(2004610682);

        // Constructors
        public LanguageSelector() { }
        

        // Methods
        [DllImport("user32.dll", EntryPoint = "LoadKeyboardLayout")]
        private static extern long LoadKeyboardLayout(string pwszKLID, uint Flags);

        /// <summary>
        /// The marshaller copies the layout identifier that Windows writes back into the
        /// StringBuilder. Windows writes at most KL_NAMELENGTH (9) characters, counting the
        /// terminating null.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyboardLayoutName")]
        private static extern long GetKeyboardLayoutName(StringBuilder pwszKLID);

        public static string getName()
        {
            // Capacity 9 equals KL_NAMELENGTH: eight hexadecimal digits of the layout identifier
            // plus the terminator.
            StringBuilder layoutName = new StringBuilder(9);
            // Reports the active layout of the calling thread, so it reflects the helpers below
            // only when they run on that same thread.
            GetKeyboardLayoutName(layoutName);
            return layoutName.ToString();
        }

        public static void Hebrew()
        {
            // Flag 1 is KLF_ACTIVATE, so the layout is made active as well as loaded.
            LoadKeyboardLayout(StringTable.u(2004610669), 1u);
        }

        public static void English()
        {
            // Same id string as the initial value of keyboardLayoutId.
            LoadKeyboardLayout(StringTable.u(2004610682), 1u);
        }

        public static void Hindi()
        {
            // Same StringTable.u argument that SetKeyBoardLanguage assigns for dictionary position
            // 0.
            LoadKeyboardLayout(StringTable.u(2004610635), 1u);
        }

        public static void Gujarati()
        {
            // Same StringTable.u argument that SetKeyBoardLanguage assigns for dictionary position
            // 1.
            LoadKeyboardLayout(StringTable.u(2004610648), 1u);
        }

        public static void SetKeyBoardLanguage(string languageName)
        {
            string languageKey;
            // A null name skips the lookup and goes straight to the empty-id load at the end of
            // the method.
            if ((languageKey = languageName) != null)
            {
                Dictionary<string, int> indexes;
                // The dictionary is built only on the first call with a non-null name; later calls
                // reuse the cached instance.
                if ((indexes = LayoutCache.LanguageIndex) == null)
                {
                    // Nineteen names map to positions 0 to 18, one for each switch case below, and
                    // capacity 19 fits them exactly. Lookup uses the default case-sensitive string
                    // comparer, so a name that differs only in letter case is not found.
                    LayoutCache.LanguageIndex = (indexes = new Dictionary<string, int>(19)
                    {
                        { StringTable.u(2004610601), 0 },
                        { StringTable.u(2004610597), 1 },
                        { StringTable.u(2004610610), 2 },
                        { StringTable.u(2004610560), 3 },
                        { StringTable.u(2004610590), 4 },
                        { StringTable.u(2004610797), 5 },
                        { StringTable.u(2004610800), 6 },
                        { StringTable.u(2004610764), 7 },
                        { StringTable.u(2004610778), 8 },
                        { StringTable.u(2004610774), 9 },
                        { StringTable.u(2004610725), 10 },
                        { StringTable.u(2004610741), 11 },
                        { StringTable.u(2004610690), 12 },
                        { StringTable.u(2004610707), 13 },
                        { StringTable.u(2004610913), 14 },
                        { StringTable.u(2004610940), 15 },
                        { StringTable.u(2004610891), 16 },
                        { StringTable.u(2004610905), 17 },
                        { StringTable.u(2004610903), 18 }
                    });
                }
                int index;
                // On a miss, control falls out of both ifs to the empty-id path rather than
                // keeping the previous layout.
                if ((indexes).TryGetValue(languageKey, out index) != false)
                {
                    // Example: a name stored under position 0 sets keyboardLayoutId to the same
                    // string that Hindi() loads, and the load after the switch then activates it.
                    switch (index)
                    {
                        case 0:
                        {
                            keyboardLayoutId = StringTable.u(2004610635);
                            break;
                        }
                        case 1:
                        {
                            keyboardLayoutId = StringTable.u(2004610648);
                            break;
                        }
                        case 2:
                        {
                            keyboardLayoutId = StringTable.u(2004610853);
                            break;
                        }
                        case 3:
                        {
                            keyboardLayoutId = StringTable.u(2004610866);
                            break;
                        }
                        case 4:
                        {
                            keyboardLayoutId = StringTable.u(2004610819);
                            break;
                        }
                        case 5:
                        {
                            keyboardLayoutId = StringTable.u(2004610832);
                            break;
                        }
                        case 6:
                        {
                            keyboardLayoutId = StringTable.u(2004611041);
                            break;
                        }
                        case 7:
                        {
                            keyboardLayoutId = StringTable.u(2004611070);
                            break;
                        }
                        case 8:
                        {
                            keyboardLayoutId = StringTable.u(2004611023);
                            break;
                        }
                        case 9:
                        {
                            keyboardLayoutId = StringTable.u(2004611036);
                            break;
                        }
                        case 10:
                        {
                            keyboardLayoutId = StringTable.u(2004610989);
                            break;
                        }
                        case 11:
                        {
                            keyboardLayoutId = StringTable.u(2004611002);
                            break;
                        }
                        case 12:
                        {
                            keyboardLayoutId = StringTable.u(2004610955);
                            break;
                        }
                        case 13:
                        {
                            keyboardLayoutId = StringTable.u(2004610968);
                            break;
                        }
                        case 14:
                        {
                            keyboardLayoutId = StringTable.u(2004610153);
                            break;
                        }
                        case 15:
                        {
                            keyboardLayoutId = StringTable.u(2004610150);
                            break;
                        }
                        case 16:
                        {
                            keyboardLayoutId = StringTable.u(2004610167);
                            break;
                        }
                        case 17:
                        {
                            keyboardLayoutId = StringTable.u(2004610116);
                            break;
                        }
                        case 18:
                        {
                            keyboardLayoutId = StringTable.u(2004610133);
                            break;
                        }
                        // Reached only for a position outside 0 to 18. The field then keeps
                        // whatever id an earlier call left in it, and that id is loaded again.
                        default:
                        {
                            break;
                        }
                    }
                    // Loads and activates the chosen id. The field still holds it after return, so
                    // it records the last layout requested through this method.
                    LoadKeyboardLayout(keyboardLayoutId, 1u);
                    // Returning here skips the empty-id load below.
                    return;
                }
            }
            // Overwrites the stored id, so a null or unknown name also clears the last choice
            // before the empty string is loaded.
            keyboardLayoutId = string.Empty;
            LoadKeyboardLayout(keyboardLayoutId, 1u);
        }
    }
}
