using System;
using Microsoft.VisualBasic;

namespace DallaRa
{
    /// <summary>
    /// This class provides the decompression functions
    /// </summary>
    public class Compression
    {
        /// <summary>
        /// Add(ald) 1 to 8 to the bytes of byte array by their position in each group of 8 bytes
        /// </summary>
        /// <returns>Return processed array</returns>
        internal static byte[] ald(byte[] d)
        {
            try
            {
                //Implementing Adding a Value Dynamic to the bytes of a byte array
                //First step: Adding the first 8 bytes from an array by: 1,2,3,4,5,6,7,8
                //and each following group of 8 bytes the same way
                int n, t, a = d.Length;
                int l = a % 8;
                // Number of complete groups of eight; an empty array skips both loops.
                l = (a - l) / 8;
                n = 0;
                while (n < l)
                {
                    byte b = 1;
                    while (b <= 8)
                    {
                        // Wraps modulo 256 through the byte cast; the array is changed in place
                        // and also returned.
                        d[n * 8 + b - 1] = (byte)(d[n * 8 + b - 1] + b);
                        b += 1;
                    }
                    n += 1;
                }
                // n equals the number of full groups here, so the tail continues at index n*8 with
                // additions restarting at 1.
                t = 1;
                //Adding remaining bytes by: 1,2,3,...
                while (t <= a % 8)
                {
                    d[n * 8 + t - 1] = (byte)(d[n * 8 + t - 1] + t);
                    t += 1;
                }

            } catch (Exception)
            {
            }
            return d;
        }

        /// <summary>
        /// Add(ald) 1 to 8 to the characters of a string by their position in each group of 8 characters
        /// </summary>       
        /// <returns>Return processed string</returns>
        internal static string ald(string d)
        {
            string result = string.Empty;
            try
            {
                //Implementing Adding dynamic to get back the real input string
                //s + 1, s + 2, ..., s + 8 for each group of 8 characters
                int t, a = d.Length;
                int i = 0;
                i = a / 8;

                t = 0;
                while (t < i)
                {
                    byte b = 1;
                    while (b <= 8)
                    {
                        // Builds a new string; the input is left unchanged. Any failure returns
                        // only the characters built before it.
                        result += Strings.Chr(Strings.Asc(d.Substring((t) * 8 + b - 1, 1)) + b);
                        b += 1;
                    }
                    t += 1;
                }
                byte p = 1;
                while (p <= a % 8)
                {
                    result += Strings.Chr(Strings.Asc(d.Substring((t) * 8 + p - 1, 1)) + p);
                    p += 1;
                }
            } catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// check whether the Decompressed string need to perform ALD operation or table lookup
        /// </summary>       
        /// <returns>returns the deccompress string</returns>
        public static string DecompressEngString(byte[] InputStr)
        {
            string result = string.Empty;
            string TmpStr;
            try
            {
                string TempStr;
                byte[] OutputByte;
                short LowByte = 0, HByte = 0;
                ushort IIndex = 0, dIndex, ei, nl;
                // The language text and character table are reloaded only when the loaded language
                // or font differs from the current one, so repeated calls reuse them.
                if (GlobalFunction.LanguageFileName != GlobalFunction.LanguageName || GlobalFunction.TableLangName != GlobalFunction.LanguageName || GlobalFunction.LanguageFileFontCode != GlobalFunction.LanguageFontCode)
                {
                    GlobalFunction.LanguageFileName = GlobalFunction.LanguageName;
                    // A differing table language takes precedence over the display language as the
                    // file to load.
                    if (GlobalFunction.TableLangName != GlobalFunction.LanguageName)
                        GlobalFunction.LanguageFileName = GlobalFunction.TableLangName;
                    GlobalFunction.LanguageFileFontCode = GlobalFunction.LanguageFontCode;
                    GlobalFunction.LanguageLoader.LoadLanguageTextFile();
                    GlobalFunction.LanguageLoader.BuildCharstringTableFile();
                }
                //For English the bytes only need the ald operation before conversion to characters
                if ((GlobalFunction.TableLangName == "English") && (GlobalFunction.gPackageType != (long)GlobalFunction.PackageList.DB_Demo))
                {
                    OutputByte = ald(InputStr);
                    for (int k = 0; k < OutputByte.Length; k++)
                        result += Convert.ToChar(OutputByte[k]);
                }
                else
                {
                    //Decode each byte; two-byte codes are looked up in the character table
                    for (IIndex = 0; IIndex < InputStr.Length; IIndex++)
                    {
                        // Adds 1..8 by position within each group of eight, as ald does; the byte
                        // cast wraps, e.g. 250 at index 7 becomes 2.
                        LowByte = (byte)(InputStr[IIndex] + ((long)((IIndex % 8) + 1)));
                        // Results 14..31 mark the first byte of a two-byte table code, and the
                        // index advances past its partner. A marker in the last position makes the
                        // partner read throw, and the catch returns what was decoded so far.
                        if (LowByte < 32 && LowByte > 13)
                        {
                            IIndex += 1;
                            HByte = (byte)(InputStr[IIndex] + ((long)((IIndex % 8) + 1)));
                            // Each marker value covers 224 entries: marker 15 with second byte 40
                            // gives (15-14)*224+8 = 232.
                            dIndex = (ushort)Math.Abs((LowByte - 14) * 224 + (HByte - 32));

                            // Entries dIndex and dIndex+1 bound the text for this code; the
                            // starting offset is 1-based, hence nl - 1.
                            nl = GlobalFunction.Offset[(int)dIndex];
                            ei = GlobalFunction.Offset[dIndex + 1];
                            TempStr = GlobalFunction.MCharstring.Substring(nl - 1, (int)(ei - nl));
                            result += TempStr;
                        }
                        else
                            result += Convert.ToChar(LowByte);
                    }
                }
            }
            catch (Exception)
            {
            }
            TmpStr = result;
            return TmpStr;
        }       
    }
}
