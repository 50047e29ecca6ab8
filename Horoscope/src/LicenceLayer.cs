// Stand-in for the start's licence layer (Form1, LicenseChecker, ValidationData, KeyDeriver), which
// no source file holds: the hardware/online key checks, the usage counter, the two machine ids the
// licence is bound to and the licence text's decryption. Written from its callers (Fixedpagelayout.cs,
// Fixedpagelayout.TemplateListAndSets.cs, Fixedpagelayout.RibbonHandlersAndMasters.cs, BirthDetails.ShowAndAddBirthDate,
// LeoPrintingOpt.PrintAndBorderChoices, MuhuratBirthDetails, AboutBox), in the
// plainest form that REFUSES: every key check fails (-1 / "false"), every online check fails (no
// "sucess"), the usage allowance counts as used up, no machine id is known and no key decrypts. The
// program runs unlicensed: nothing here can pass a check. The pieces name the same checks under
// several names (renamed versions of one class); each extra name calls the first.
namespace Horoscope
{
    /// <summary>The key and usage checks. Every check refuses.</summary>
    public class Form1
    {
        /// <summary>Version and date texts of the licence (AboutBox): none is known.</summary>
        public static string aeol = "";
        public static string aeok = "";

        /// <summary>USB flash key ("Flas"): not present.</summary>
        public int ReturnMasterKey() { return -1; }
        /// <summary>Key number check ("Imod"): never "true".</summary>
        public string ReturnMasterKey(string option) { return "false"; }
        /// <summary>Plain key check (other key kinds): not present.</summary>
        public int ReturnMasterKey1() { return -1; }
        /// <summary>HASP key ("Hasp"): not present.</summary>
        public int ReturnMasterKey2() { return -1; }
        /// <summary>Card key ("Card"): not present.</summary>
        public int ReturnMasterKey3() { return -1; }
        /// <summary>Usage counter (1 counts one use, 0 resets after an online check): the allowance is used up.</summary>
        public int checkdaysoverplus(int step) { return int.MaxValue; }
        /// <summary>Online authentication: never "sucess".</summary>
        public string GetAuthentication(string keyKind) { return ""; }
        /// <summary>Online authentication of an internet key: not valid.</summary>
        public bool validauthentication() { return false; }

        public int CheckDevice() { return ReturnMasterKey(); }
        public int aepr() { return ReturnMasterKey(); }
        public string CheckDeviceNo(string option) { return ReturnMasterKey(option); }
        public string aepl(string option) { return ReturnMasterKey(option); }
        public int CheckKeyPresent() { return ReturnMasterKey3(); }
        public int aeps() { return ReturnMasterKey3(); }
        public int CheckSd() { return ReturnMasterKey2(); }
        public int aeqb() { return ReturnMasterKey2(); }
        public int CheckHW() { return ReturnMasterKey1(); }
        public int aept() { return ReturnMasterKey1(); }
        public int CheckFlashKey() { return ReturnMasterKey(); }
        public string GetKeyOption(string option) { return ReturnMasterKey(option); }
        public int CheckHaspKey() { return ReturnMasterKey2(); }
        public int CheckUsbKey() { return ReturnMasterKey1(); }
        /// <summary>The flash key's number check ("Flas", after the key is found): never "true".</summary>
        public string VerifyFlashKey() { return "false"; }
        public string VerifyModule(string option) { return ReturnMasterKey(option); }
        public int CheckCardKey() { return ReturnMasterKey3(); }
        public int CheckDefaultKey() { return ReturnMasterKey1(); }
        public int ChkLoop(int step) { return checkdaysoverplus(step); }
        public int UpdateUsageCount(int step) { return checkdaysoverplus(step); }
        public string UpdateKeyLoop(string keyKind) { return GetAuthentication(keyKind); }
        public string SyncOnlineLicense(string keyKind) { return GetAuthentication(keyKind); }
        public string ValidateOnline(string keyKind) { return GetAuthentication(keyKind); }
    }

    /// <summary>The free-use and sheet-count checks. Every check refuses.</summary>
    public class LicenseChecker
    {
        private int installTicks;

        /// <summary>Takes the install time the checks are measured from.</summary>
        public void CheckIfFreeAuthentication(int ticks) { installTicks = ticks; }
        /// <summary>Sheet (usage) count: refused.</summary>
        public int CheckSheetCount() { return -1; }
        /// <summary>Card check: refused.</summary>
        public int ValidateCard() { return -1; }

        public void xku(int ticks) { CheckIfFreeAuthentication(ticks); }
        public void Initialize(int ticks) { CheckIfFreeAuthentication(ticks); }
        public int xky() { return CheckSheetCount(); }
        public int Check() { return CheckSheetCount(); }
        public int xld() { return ValidateCard(); }
        public int CheckCard() { return ValidateCard(); }
    }

    /// <summary>The two machine ids the licence is bound to: none is known, so no licence matches.</summary>
    public static class ValidationData
    {
        public static string xm() { return ""; }
        public static string xn() { return ""; }
    }

    /// <summary>Decrypts the stored licence key: no key decrypts ("error", as the caller tests).</summary>
    public class KeyDeriver
    {
        public KeyDeriver(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize, string hashAlgorithm, string salt, int passwordIterations) { }

        public string ws(string cipherText) { return "error"; }
    }
}
