using System.Globalization;
using System.Resources;

namespace DallaRa.Resources.Language
{
    /// <summary>
    /// The strings of Resources/Language/Language.resx, as a designer would give them: the keys
    /// that Panchang.DailyPanchangDetails reads as Resources.Language.Language.Key_* and hands to GlobalFunction.GetDesc
    /// (a key of the Descriptions table). The sources hold no such resource; each value is its own
    /// key, so GetDesc finds the key's text in Descriptions, or shows the key. Key_NA is "NA": the
    /// moonrise text that Panchang.DailyPanchangDetails tests against it is tested against "NA" at the same step of
    /// Panchang.WebAppPanchDetails.
    /// </summary>
    internal static class Language
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("DallaRa.Resources.Language.Language", typeof(Language).Assembly);
                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string Key_Abhijit { get { return ResourceManager.GetString("Key_Abhijit", Culture); } }
        internal static string Key_AgniVaas { get { return ResourceManager.GetString("Key_AgniVaas", Culture); } }
        internal static string Key_Amavasya { get { return ResourceManager.GetString("Key_Amavasya", Culture); } }
        internal static string Key_AmritSiddhi { get { return ResourceManager.GetString("Key_AmritSiddhi", Culture); } }
        internal static string Key_Ardhaprahar { get { return ResourceManager.GetString("Key_Ardhaprahar", Culture); } }
        internal static string Key_Artha { get { return ResourceManager.GetString("Key_Artha", Culture); } }
        internal static string Key_Bhadra { get { return ResourceManager.GetString("Key_Bhadra", Culture); } }
        internal static string Key_Dayhrs { get { return ResourceManager.GetString("Key_Dayhrs", Culture); } }
        internal static string Key_Days { get { return ResourceManager.GetString("Key_Days", Culture); } }
        internal static string Key_Dwipushkar { get { return ResourceManager.GetString("Key_Dwipushkar", Culture); } }
        internal static string Key_End { get { return ResourceManager.GetString("Key_End", Culture); } }
        internal static string Key_English { get { return ResourceManager.GetString("Key_English", Culture); } }
        internal static string Key_Gada { get { return ResourceManager.GetString("Key_Gada", Culture); } }
        internal static string Key_GatikaYoga { get { return ResourceManager.GetString("Key_GatikaYoga", Culture); } }
        internal static string Key_Gulik { get { return ResourceManager.GetString("Key_Gulik", Culture); } }
        internal static string Key_GulikEnd { get { return ResourceManager.GetString("Key_GulikEnd", Culture); } }
        internal static string Key_GulikStart { get { return ResourceManager.GetString("Key_GulikStart", Culture); } }
        internal static string Key_GuruPushya { get { return ResourceManager.GetString("Key_GuruPushya", Culture); } }
        internal static string Key_Hindu { get { return ResourceManager.GetString("Key_Hindu", Culture); } }
        internal static string Key_Kala { get { return ResourceManager.GetString("Key_Kala", Culture); } }
        internal static string Key_KalaVela { get { return ResourceManager.GetString("Key_KalaVela", Culture); } }
        internal static string Key_Karana { get { return ResourceManager.GetString("Key_Karana", Culture); } }
        internal static string Key_Month { get { return ResourceManager.GetString("Key_Month", Culture); } }
        internal static string Key_Moonrise { get { return ResourceManager.GetString("Key_Moonrise", Culture); } }
        internal static string Key_Moonset { get { return ResourceManager.GetString("Key_Moonset", Culture); } }
        internal static string Key_Mrityu { get { return ResourceManager.GetString("Key_Mrityu", Culture); } }
        internal static string Key_MrityuInt { get { return ResourceManager.GetString("Key_MrityuInt", Culture); } }
        internal static string Key_Muhurat { get { return ResourceManager.GetString("Key_Muhurat", Culture); } }
        internal static string Key_NA { get { return ResourceManager.GetString("Key_NA", Culture); } }
        internal static string Key_Nakshartra { get { return ResourceManager.GetString("Key_Nakshartra", Culture); } }
        internal static string Key_National { get { return ResourceManager.GetString("Key_National", Culture); } }
        internal static string Key_NonSpecial { get { return ResourceManager.GetString("Key_NonSpecial", Culture); } }
        internal static string Key_OldCalender { get { return ResourceManager.GetString("Key_OldCalender", Culture); } }
        internal static string Key_Parva { get { return ResourceManager.GetString("Key_Parva", Culture); } }
        internal static string Key_Purnima { get { return ResourceManager.GetString("Key_Purnima", Culture); } }
        internal static string Key_Purnima_Smapt { get { return ResourceManager.GetString("Key_Purnima_Smapt", Culture); } }
        internal static string Key_RahuEnd { get { return ResourceManager.GetString("Key_RahuEnd", Culture); } }
        internal static string Key_RahuKaal { get { return ResourceManager.GetString("Key_RahuKaal", Culture); } }
        internal static string Key_RahuStart { get { return ResourceManager.GetString("Key_RahuStart", Culture); } }
        internal static string Key_RaviPushya { get { return ResourceManager.GetString("Key_RaviPushya", Culture); } }
        internal static string Key_Roga { get { return ResourceManager.GetString("Key_Roga", Culture); } }
        internal static string Key_SarInt { get { return ResourceManager.GetString("Key_SarInt", Culture); } }
        internal static string Key_Sarvartha { get { return ResourceManager.GetString("Key_Sarvartha", Culture); } }
        internal static string Key_Siddha { get { return ResourceManager.GetString("Key_Siddha", Culture); } }
        internal static string Key_Start { get { return ResourceManager.GetString("Key_Start", Culture); } }
        internal static string Key_Sunrise { get { return ResourceManager.GetString("Key_Sunrise", Culture); } }
        internal static string Key_Sunset { get { return ResourceManager.GetString("Key_Sunset", Culture); } }
        internal static string Key_TimesZone_00 { get { return ResourceManager.GetString("Key_TimesZone_00", Culture); } }
        internal static string Key_Tripushkar { get { return ResourceManager.GetString("Key_Tripushkar", Culture); } }
        internal static string Key_Visha { get { return ResourceManager.GetString("Key_Visha", Culture); } }
        internal static string Key_Weekday { get { return ResourceManager.GetString("Key_Weekday", Culture); } }
        internal static string Key_YamaGhanta { get { return ResourceManager.GetString("Key_YamaGhanta", Culture); } }
        internal static string Key_Yamaganda { get { return ResourceManager.GetString("Key_Yamaganda", Culture); } }
        internal static string Key_YamagandaEnd { get { return ResourceManager.GetString("Key_YamagandaEnd", Culture); } }
        internal static string Key_YamagandaStart { get { return ResourceManager.GetString("Key_YamagandaStart", Culture); } }
        internal static string Key_Yoga { get { return ResourceManager.GetString("Key_Yoga", Culture); } }
        internal static string Key_YogaGadat { get { return ResourceManager.GetString("Key_YogaGadat", Culture); } }
        internal static string Key_YogaMrityu { get { return ResourceManager.GetString("Key_YogaMrityu", Culture); } }
        internal static string Key_YogaSumukh { get { return ResourceManager.GetString("Key_YogaSumukh", Culture); } }
    }
}
