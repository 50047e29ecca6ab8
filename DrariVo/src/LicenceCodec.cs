// A REFUSING STAND-IN of the licence codec and the licence store, which are not in the sources.
// The registration and activation screens (UserRegistration, UserRegistrationImode,
// ActvationImodePaid) call them under several names: CryptoHelper, Security and cm (the codec),
// TextEncoder and Base64Helper (the text form of a request), LResult, LicenseStore and b (the
// store). Nothing here can make a licence valid: there is no key and no licence format.
// - The machine id is the machine's name, the registration date today's date (yyyyMMdd).
// - A request goes to the activation server as it is (the cipher is not in the sources); the
//   server is the refusing stand-in stubs/ActivationService, at the Url setting.
// - Nothing decodes: every decoder gives "", so no screen ever reads "Activation Done".
// - The store keeps nothing: every write throws NotSupportedException, every read gives "".
using System;
using System.Text;

namespace DrariVo
{
    /// <summary>The licence codec (refusing stand-in; see the top of the file).</summary>
    internal static class CryptoHelper
    {
        /// <summary>The machine id that a request carries: the machine's name.</summary>
        internal static string GetHardwarePara()
        {
            return Environment.MachineName;
        }

        /// <summary>The registration date that a request carries: today, as yyyyMMdd.</summary>
        internal static long GetRegDate()
        {
            return Convert.ToInt64(DateTime.Today.ToString("yyyyMMdd"));
        }

        /// <summary>Request text: sent as it is (no cipher).</summary>
        internal static string EncryptString(string text)
        {
            return text;
        }

        /// <summary>Request text with a key: sent as it is (no cipher).</summary>
        internal static string EncodeLetter(string text, int key)
        {
            return text;
        }

        /// <summary>Text to store with a key: kept as it is (the store refuses it anyway).</summary>
        internal static string DeLetter(string text, int key)
        {
            return text;
        }

        /// <summary>A server answer: nothing decodes.</summary>
        internal static string DecryptString(string text)
        {
            return "";
        }

        /// <summary>A licence with a key: nothing decodes.</summary>
        internal static string DecryptWithKey(string text, int key)
        {
            return "";
        }
    }

    /// <summary>CryptoHelper under the names that ActvationImodePaid calls.</summary>
    internal static class cm
    {
        internal static string bbf() => CryptoHelper.GetHardwarePara();
        internal static long bbr() => CryptoHelper.GetRegDate();
        internal static string bbs(string text) => CryptoHelper.EncryptString(text);
        internal static string bbt(string text) => CryptoHelper.DecryptString(text);
        internal static string bbu(string text, int key) => CryptoHelper.DecryptWithKey(text, key);
        internal static string bbv(string text, int key) => CryptoHelper.DeLetter(text, key);
    }

    /// <summary>CryptoHelper under the names that UserRegistration calls.</summary>
    internal static class Security
    {
        internal static string GetMachineId() => CryptoHelper.GetHardwarePara();
        internal static long GetMachineNumber() => CryptoHelper.GetRegDate();
        internal static string EncodeRequest(string text, int key) => CryptoHelper.EncodeLetter(text, key);
        internal static string EncodeText(string text, int key) => CryptoHelper.DeLetter(text, key);
        internal static string DecodeText(string text, int key) => CryptoHelper.DecryptWithKey(text, key);
    }

    /// <summary>The text form in which a request travels: Base64.</summary>
    internal static class TextEncoder
    {
        internal static string Encode(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }
    }

    /// <summary>TextEncoder under the names that UserRegistration calls.</summary>
    internal static class Base64Helper
    {
        internal static string ToBase64(byte[] bytes) => TextEncoder.Encode(bytes);

        internal static byte[] FromBase64(string text)
        {
            return Convert.FromBase64String(text);
        }
    }

    /// <summary>The licence store (refusing stand-in; see the top of the file).</summary>
    internal sealed class LResult
    {
        private static NotSupportedException Refused()
        {
            return new NotSupportedException("The licence store is not in the sources: nothing is stored.");
        }

        /// <summary>The CPU part of a machine id: there is no licence format, so none.</summary>
        internal static string GetCPU(string hardwarePara)
        {
            return "";
        }

        internal static string ReadActivationMode()
        {
            return "";
        }

        internal static void Save_Path()
        {
            throw Refused();
        }

        internal static void SaveActivationMode(string text, string mode)
        {
            throw Refused();
        }

        internal static void SaveMisPath(string text)
        {
            throw Refused();
        }

        internal static void SaveAdminPath(string text)
        {
            throw Refused();
        }

        internal static void SaveSltUserLoggingByDate(string serial)
        {
            throw Refused();
        }

        internal static bool SaveKeyMode(string text)
        {
            throw Refused();
        }

        /// <summary>The registration record ("...##ActivationDone#..."), written after an activation.</summary>
        internal static void WriteLicenseInfo(string record)
        {
            throw Refused();
        }

        internal void LeoAssetBookProcess(int mode)
        {
            throw Refused();
        }
    }

    /// <summary>LResult under the names that ActvationImodePaid calls.</summary>
    internal static class b
    {
        internal static string dc(string hardwarePara) => LResult.GetCPU(hardwarePara);
        internal static string da() => LResult.ReadActivationMode();
        internal static void dq() => LResult.Save_Path();
        internal static void er(string text, string mode) => LResult.SaveActivationMode(text, mode);
        internal static void ea(string text) => LResult.SaveMisPath(text);
        internal static void eb(string text) => LResult.SaveAdminPath(text);
        internal static void dz(string serial) => LResult.SaveSltUserLoggingByDate(serial);
    }

    /// <summary>LResult under the names that UserRegistration calls.</summary>
    internal static class LicenseStore
    {
        internal static void SaveActivation(string text) => LResult.SaveActivationMode(text, "");
        internal static void SaveSerial(string serial) => LResult.SaveSltUserLoggingByDate(serial);
    }
}
