/*
 * Holds, for one state code at a time, a list of built-in city names paired with city data
 * strings, and hands them to callers or merges them into a shared city list. InitializeCityArray
 * must run first with the expected guard value, because it stores the state code and fills the two
 * parallel arrays that every other method reads. GetCityOnState returns the name array and
 * GetCityData looks up one city's data by exact name. CopyCityData rebuilds the name and data
 * lists of a GlobalCityVar by interleaving the built-in pairs with rows that NewAdditionOnCity
 * reads for the same state code, ordered by name comparison.
 */
using System;
using System.Data;
namespace CityDB
{
    /// <summary>
    /// Holds no city data until InitializeCityArray succeeds. On a fresh instance both arrays are
    /// null, so GetCityOnState returns null and GetCityData or CopyCityData throw a
    /// NullReferenceException when they read MyCityArray.Length.
    /// </summary>
    public class CityRussia
    {
        /// <summary>
        /// City names for the current state, in the order the matching branch lists them.
        /// CopyCityData walks this order when it decides where file rows go, so the merged output
        /// follows it.
        /// </summary>
        string[] MyCityArray;
        /// <summary>
        /// Data strings parallel to MyCityArray: entry i belongs to name i. Every branch gives both
        /// arrays the same length, from one to four entries, and GetCityData depends on that
        /// because it reads this array at the index it found in the name array.
        /// </summary>
        string[] MyCityDataArray;
        /// <summary>
        /// State code from the last InitializeCityArray call that passed the guard. CopyCityData
        /// passes it to the file reader, so file rows follow the state even when no built-in branch
        /// matched it.
        /// </summary>
        string MyStateCode;
        /// <summary>
        /// Does nothing. Callers get a usable object only after a successful InitializeCityArray
        /// call.
        /// </summary>
        public CityRussia()
        {

        }

        /// <summary>
        /// Chooses the built-in city list for a state code. It tests the code against the strings
        /// from Crypto.MyEncoedStr branch by branch, and the first match assigns new name and data
        /// arrays. If no branch matches, both arrays keep whatever an earlier call left, which is
        /// null on a new instance. Calling it again with another code replaces the arrays wholesale
        /// rather than adding to them.
        /// </summary>
        public void InitializeCityArray(string MyStateCode, int Lmt1)
        {
            // Unless Lmt1 is exactly 15026574, the method returns at once and touches no field:
            // not the state code and not either array. A zero or any other value therefore leaves
            // a new instance with null arrays, and later calls on it throw.
            if (15026574 != Lmt1)
            {
                return;
            }
            // The code is stored before any matching, so it is kept even when every branch below
            // fails. CopyCityData can then still pull file rows for a state that has no built-in
            // cities, although its loop over MyCityArray needs the arrays to be non-null.
            this.MyStateCode = MyStateCode;
            // String == compares values ordinally and is case-sensitive, so a code that differs
            // only in case or spacing falls through every branch. Crypto.MyEncoedStr is called
            // once per branch tested, so a code matched near the end of the chain costs a call for
            // every branch before it.
            if (MyStateCode == Crypto.MyEncoedStr(940802134))
            {
                // Each branch builds two new arrays of equal length, so name index 0 here pairs
                // with data index 0, index 1 with index 1, and so on up to four pairs. Two names
                // in this branch use the same Crypto.MyEncoedStr arguments as names in the next
                // branch, but they are paired with different data arguments, so the data returned
                // depends on which state was chosen.
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940634955), Crypto.MyEncoedStr(940632542), Crypto.MyEncoedStr(940632495), Crypto.MyEncoedStr(940636010) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940625164), Crypto.MyEncoedStr(940636803), Crypto.MyEncoedStr(940636700), Crypto.MyEncoedStr(940623210) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940802089))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633155), Crypto.MyEncoedStr(940633053), Crypto.MyEncoedStr(940632495), Crypto.MyEncoedStr(940636010) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634192), Crypto.MyEncoedStr(940637968), Crypto.MyEncoedStr(940636733), Crypto.MyEncoedStr(940623115) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940802237))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633507), Crypto.MyEncoedStr(940633396), Crypto.MyEncoedStr(940633119), Crypto.MyEncoedStr(940632866) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634839), Crypto.MyEncoedStr(940634516), Crypto.MyEncoedStr(940638097), Crypto.MyEncoedStr(940637613) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940802060))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633088), Crypto.MyEncoedStr(940635463), Crypto.MyEncoedStr(940635276), Crypto.MyEncoedStr(940635047) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940638158), Crypto.MyEncoedStr(940622172), Crypto.MyEncoedStr(940625810), Crypto.MyEncoedStr(940625228) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940802053))
            {
                // A three-pair branch. GetCityData's loop runs at most three times here, and
                // CopyCityData emits three built-in pairs interleaved with any file rows.
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633364), Crypto.MyEncoedStr(940632299), Crypto.MyEncoedStr(940632077) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634582), Crypto.MyEncoedStr(940636313), Crypto.MyEncoedStr(940623728) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940802127))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633322), Crypto.MyEncoedStr(940633488), Crypto.MyEncoedStr(940632402), Crypto.MyEncoedStr(940632264) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634388), Crypto.MyEncoedStr(940634935), Crypto.MyEncoedStr(940636666), Crypto.MyEncoedStr(940636376) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940806129))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633203), Crypto.MyEncoedStr(940632600), Crypto.MyEncoedStr(940635435) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634161), Crypto.MyEncoedStr(940636997), Crypto.MyEncoedStr(940621976) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805963))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632984), Crypto.MyEncoedStr(940633013), Crypto.MyEncoedStr(940632560) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637839), Crypto.MyEncoedStr(940637774), Crypto.MyEncoedStr(940636832) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940806006))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940636035), Crypto.MyEncoedStr(940635315) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623469), Crypto.MyEncoedStr(940625778) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940844003))
            {
                // The second name here uses the same Crypto.MyEncoedStr argument as a name in a
                // later branch, again paired with a different data argument. A city name can
                // therefore return different data under different state codes.
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632589), Crypto.MyEncoedStr(940632615) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637092), Crypto.MyEncoedStr(940637026) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804242))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632848), Crypto.MyEncoedStr(940632147), Crypto.MyEncoedStr(940632161) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637581), Crypto.MyEncoedStr(940623856), Crypto.MyEncoedStr(940623760) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805710))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633467), Crypto.MyEncoedStr(940632615) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634645), Crypto.MyEncoedStr(940636931) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805820))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632833), Crypto.MyEncoedStr(940635478) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637676), Crypto.MyEncoedStr(940622207) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805367))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632419), Crypto.MyEncoedStr(940635998) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636570), Crypto.MyEncoedStr(940623181) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805257))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633350), Crypto.MyEncoedStr(940632998) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940844010), Crypto.MyEncoedStr(940843917) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843948))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632514), Crypto.MyEncoedStr(940632198) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636866), Crypto.MyEncoedStr(940636247) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940808033))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633035), Crypto.MyEncoedStr(940636061) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940638065), Crypto.MyEncoedStr(940623404) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843959))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633223), Crypto.MyEncoedStr(940635957) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634325), Crypto.MyEncoedStr(940623017) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805163))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633266), Crypto.MyEncoedStr(940632448) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634291), Crypto.MyEncoedStr(940636737) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843966))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632466), Crypto.MyEncoedStr(940632970) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636766), Crypto.MyEncoedStr(940637934) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843849))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635772), Crypto.MyEncoedStr(940635685) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622528), Crypto.MyEncoedStr(940622496) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843856))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632881), Crypto.MyEncoedStr(940632435) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637517), Crypto.MyEncoedStr(940636603) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805237))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633104), Crypto.MyEncoedStr(940632338) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940638193), Crypto.MyEncoedStr(940636537) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805896))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633452), Crypto.MyEncoedStr(940632355) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634738), Crypto.MyEncoedStr(940636441) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805784))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632370), Crypto.MyEncoedStr(940635873) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636472), Crypto.MyEncoedStr(940622852) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805244))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632215), Crypto.MyEncoedStr(940635719) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636276), Crypto.MyEncoedStr(940622658) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843867))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635341), Crypto.MyEncoedStr(940635303) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940621910), Crypto.MyEncoedStr(940625749) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843874))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632188), Crypto.MyEncoedStr(940632654) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623699), Crypto.MyEncoedStr(940637225) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843849))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633382), Crypto.MyEncoedStr(940632103) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634615), Crypto.MyEncoedStr(940623662) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805943))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633586), Crypto.MyEncoedStr(940632745), Crypto.MyEncoedStr(940632119) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634996), Crypto.MyEncoedStr(940637256), Crypto.MyEncoedStr(940623567) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804495))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940636125), Crypto.MyEncoedStr(940635575) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623500), Crypto.MyEncoedStr(940622268) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843885))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940636136), Crypto.MyEncoedStr(940635063) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623532), Crypto.MyEncoedStr(940625263) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843892))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632669), Crypto.MyEncoedStr(940636105) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637126), Crypto.MyEncoedStr(940623599) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805096))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940636074), Crypto.MyEncoedStr(940635118) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623311), Crypto.MyEncoedStr(940625391) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804800))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635984), Crypto.MyEncoedStr(940635659) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623274), Crypto.MyEncoedStr(940622560) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804910))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635133), Crypto.MyEncoedStr(940635191) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940625292), Crypto.MyEncoedStr(940625521) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804997))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635547), Crypto.MyEncoedStr(940635858) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622335), Crypto.MyEncoedStr(940622951) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805033))
            {
                // The only single-pair branch. GetCityOnState returns a one-element array, and in
                // CopyCityData all file rows either sort before this one name or are appended
                // after it.
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635912) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623048) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804921))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633251), Crypto.MyEncoedStr(940632733) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634258), Crypto.MyEncoedStr(940637355) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804966))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632227), Crypto.MyEncoedStr(940635927) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636181), Crypto.MyEncoedStr(940623081) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804773))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633438), Crypto.MyEncoedStr(940635843) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634709), Crypto.MyEncoedStr(940622918) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804762))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633296), Crypto.MyEncoedStr(940635892) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634455), Crypto.MyEncoedStr(940622884) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804235))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635254), Crypto.MyEncoedStr(940632812) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940625653), Crypto.MyEncoedStr(940637389) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804780))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633082), Crypto.MyEncoedStr(940635415) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637905), Crypto.MyEncoedStr(940622075) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843903))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633132), Crypto.MyEncoedStr(940635786) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940638129), Crypto.MyEncoedStr(940622789) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804699))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635834), Crypto.MyEncoedStr(940632628) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622754), Crypto.MyEncoedStr(940636962) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843782))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632913), Crypto.MyEncoedStr(940632928), Crypto.MyEncoedStr(940635735) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637708), Crypto.MyEncoedStr(940637740), Crypto.MyEncoedStr(940622691) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843793))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635748), Crypto.MyEncoedStr(940635972) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622595), Crypto.MyEncoedStr(940623245) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804650))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635673), Crypto.MyEncoedStr(940632481) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622467), Crypto.MyEncoedStr(940636799) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804632))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633147), Crypto.MyEncoedStr(940632799) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940638033), Crypto.MyEncoedStr(940637485) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804551))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633285), Crypto.MyEncoedStr(940635940) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634548), Crypto.MyEncoedStr(940622982) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804724))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635607), Crypto.MyEncoedStr(940635216) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622432), Crypto.MyEncoedStr(940625717) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940806062))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633169), Crypto.MyEncoedStr(940635760) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634224), Crypto.MyEncoedStr(940622624) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843800))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632826), Crypto.MyEncoedStr(940632280) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637418), Crypto.MyEncoedStr(940636408) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843811))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632759), Crypto.MyEncoedStr(940632697) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637288), Crypto.MyEncoedStr(940637063) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805134))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635586), Crypto.MyEncoedStr(940635821) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622403), Crypto.MyEncoedStr(940622725) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843818))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633575), Crypto.MyEncoedStr(940632769) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634964), Crypto.MyEncoedStr(940637546) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804215))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633423), Crypto.MyEncoedStr(940632899) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634804), Crypto.MyEncoedStr(940637807) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804576))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633338), Crypto.MyEncoedStr(940633189) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634420), Crypto.MyEncoedStr(940634128) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843829))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635619), Crypto.MyEncoedStr(940632324) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622337), Crypto.MyEncoedStr(940636504) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843836))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635395), Crypto.MyEncoedStr(940632128) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622042), Crypto.MyEncoedStr(940623827) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804439))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635236), Crypto.MyEncoedStr(940635088) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940625618), Crypto.MyEncoedStr(940625455) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804383))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632175), Crypto.MyEncoedStr(940635023) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623792), Crypto.MyEncoedStr(940625325) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804421))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632942), Crypto.MyEncoedStr(940635532) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637644), Crypto.MyEncoedStr(940622303) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804334))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633234), Crypto.MyEncoedStr(940635561) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634354), Crypto.MyEncoedStr(940622236) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804408))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635494), Crypto.MyEncoedStr(940635077) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622108), Crypto.MyEncoedStr(940625422) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804428))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632241), Crypto.MyEncoedStr(940635453) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636210), Crypto.MyEncoedStr(940622009) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940805672))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633518), Crypto.MyEncoedStr(940636148) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634871), Crypto.MyEncoedStr(940623437) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804123))
            {
                // This branch and the next share the second name's argument but not its data
                // argument, so the same name again maps to a different data string depending on
                // the state.
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940636025), Crypto.MyEncoedStr(940635357) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623147), Crypto.MyEncoedStr(940621943) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804204))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633310), Crypto.MyEncoedStr(940635357) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634484), Crypto.MyEncoedStr(940621844) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804179))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633409), Crypto.MyEncoedStr(940635382) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634775), Crypto.MyEncoedStr(940625876) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843719))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940636049), Crypto.MyEncoedStr(940632642) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623372), Crypto.MyEncoedStr(940637193) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804141))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632314), Crypto.MyEncoedStr(940635267) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636342), Crypto.MyEncoedStr(940625909) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843726))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635368), Crypto.MyEncoedStr(940635288) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940621876), Crypto.MyEncoedStr(940625845) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843737))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632682), Crypto.MyEncoedStr(940632528) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637159), Crypto.MyEncoedStr(940636899) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843744))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632712), Crypto.MyEncoedStr(940635200) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940637323), Crypto.MyEncoedStr(940625685) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940808071))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632088), Crypto.MyEncoedStr(940635144) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940623633), Crypto.MyEncoedStr(940625554) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940808107))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940632389), Crypto.MyEncoedStr(940635161) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940636637), Crypto.MyEncoedStr(940625587) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843755))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635511), Crypto.MyEncoedStr(940635177) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622141), Crypto.MyEncoedStr(940625488) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843762))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633065), Crypto.MyEncoedStr(940636088) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940638000), Crypto.MyEncoedStr(940623340) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843773))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635644), Crypto.MyEncoedStr(940635804) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622399), Crypto.MyEncoedStr(940622821) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940843652))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940635630), Crypto.MyEncoedStr(940635102) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940622366), Crypto.MyEncoedStr(940625358) };
            }
            else if (MyStateCode == Crypto.MyEncoedStr(940804291))
            {
                this.MyCityArray = new string[] { Crypto.MyEncoedStr(940633472), Crypto.MyEncoedStr(940632787) };
                this.MyCityDataArray = new string[] { Crypto.MyEncoedStr(940634900), Crypto.MyEncoedStr(940637450) };
            }
        }
        /// <summary>
        /// Returns the field itself, not a copy, so changes a caller makes to the array also change
        /// what GetCityData and CopyCityData see afterwards. Returns null until a successful
        /// InitializeCityArray call has assigned the array.
        /// </summary>
        public string[] GetCityOnState()
        {
            return MyCityArray;
        }
        /// <summary>
        /// Finds a city's data by a linear scan of the name array, using exact ordinal equality.
        /// For example, with names {A, B} and data {x, y}, passing "B" stops at index 1 and returns
        /// "y", while "C" or null matches nothing and returns the empty string. Only the built-in
        /// arrays are searched; rows that CopyCityData adds from the file are not visible here.
        /// </summary>
        public string GetCityData(string MyCity)
        {
            string MyData = string.Empty;
            // Throws if the arrays were never assigned. The index is used on both arrays, so it
            // relies on their equal lengths.
            for (int stv = 0; stv < MyCityArray.Length; stv++)
            {
                if (MyCity == MyCityArray[stv])
                {
                    MyData = MyCityDataArray[stv];
                    // Stopping at the first match means that if a name appeared twice in one
                    // state's array, the earlier entry's data would be returned.
                    break;
                }
            }
            return MyData;
        }
        /// <summary>
        /// Rebuilds GCity's parallel name and data lists for the current state. It clears them,
        /// optionally loads extra rows for MyStateCode from the city file, then performs a
        /// merge-style pass. Before each built-in city, it emits the file rows that compare lower
        /// than that city, and it appends the rows left over at the end. GCity is changed only
        /// through its members and gCode. The field itself is never reassigned.
        /// </summary>
        public void CopyCityData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first so that they hold only this call's output. Every later
            // Add is made in pairs, one name and one data entry, so the two lists stay the same
            // length and keep index i of one tied to index i of the other.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // An empty table is the default, so when no file is flagged both row loops run zero
            // times and the output is exactly the built-in pairs in array order.
            DataTable dt = new DataTable();
            // A static flag on GlobalCityVar decides whether the file is read at all. It is not
            // checked against MyStateCode.
            if (GlobalCityVar.CityFileExists) {
                NewAdditionOnCity MyNewAddition = new NewAdditionOnCity();
                // Rows come back for the stored state code. The loops below read four or five
                // named columns from each row, and the DataRow name indexer throws an
                // ArgumentException if a column is absent from the table.
                dt = MyNewAddition.GetDataFromFile(Crypto.MyEncoedStr(940816601), string.Empty, MyStateCode);
            }
            // rowStrt counts the file rows already emitted and is shared across all built-in
            // cities, so each outer pass resumes after the rows placed so far. This count matches
            // the emitted rows only if the table is in ascending name order, because then every
            // row added is the next one at rowStrt.
            int rowStrt=0;
            for (int stv = 0; stv < MyCityArray.Length; stv++)
            {
                // Scans from the first unemitted row to the end of the table, not just while rows
                // stay smaller. The behaviour still depends on ascending file order for the
                // emitted rows to form a prefix.
                for (int id = rowStrt; id < dt.Rows.Count; id++)
                {
                    // String.CompareTo is culture-sensitive, and only a strictly positive result
                    // (built-in name after the file name) emits the row. Example: built-ins {B, D}
                    // and file rows {A, C, E}. For B, A is emitted (rowStrt 1). For D, C is
                    // emitted (rowStrt 2). E is left for the tail, which gives A, B, C, D, E. A
                    // file row equal to a built-in name compares as 0, so it is emitted after that
                    // built-in, and both appear.
                    if (MyCityArray[stv].CompareTo(dt.Rows[id][Crypto.MyEncoedStr(940605767)].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[id][Crypto.MyEncoedStr(940605767)].ToString());
                        // The data entry joins four columns of the row, with the separator from
                        // Crypto.MyEncoedStr(940605788) after each one, including after the last.
                        // File-row data therefore always ends with that separator, while built-in
                        // data is taken from MyCityDataArray unchanged.
                        GCity.GlobalCityData.Add(dt.Rows[id][Crypto.MyEncoedStr(940605779)].ToString() + Crypto.MyEncoedStr(940605788) + dt.Rows[id][Crypto.MyEncoedStr(940605796)].ToString() + Crypto.MyEncoedStr(940605788) + dt.Rows[id][Crypto.MyEncoedStr(940605813)].ToString() + Crypto.MyEncoedStr(940605788) + dt.Rows[id][Crypto.MyEncoedStr(940605698)].ToString() + Crypto.MyEncoedStr(940605788));
                        // Advancing rowStrt keeps later outer passes, and the tail loop, from
                        // emitting this row again, provided rows are in ascending order.
                        rowStrt++;
                    }
                }
                // The built-in pair is added only after every file row that sorted before it,
                // which places it at its position in the merged order.
                GCity.GlobalCityName.Add(MyCityArray[stv]);
                GCity.GlobalCityData.Add(MyCityDataArray[stv]);
            }
            // File rows that sort after the last built-in city are appended at the end.
            for (int id = rowStrt; id < dt.Rows.Count; id++)
            {
                // Rows at or after rowStrt are the ones that no built-in name exceeded. With no
                // file, or when every row was already placed, rowStrt equals Rows.Count and
                // nothing is added.
                GCity.GlobalCityName.Add(dt.Rows[id][Crypto.MyEncoedStr(940605767)].ToString());
                // Uses the same four-column, separator-terminated format as the in-loop rows, so a
                // file row's data looks the same whether it was placed early or in this tail.
                GCity.GlobalCityData.Add(dt.Rows[id][Crypto.MyEncoedStr(940605779)].ToString() + Crypto.MyEncoedStr(940605788) + dt.Rows[id][Crypto.MyEncoedStr(940605796)].ToString() + Crypto.MyEncoedStr(940605788) + dt.Rows[id][Crypto.MyEncoedStr(940605813)].ToString() + Crypto.MyEncoedStr(940605788) + dt.Rows[id][Crypto.MyEncoedStr(940605698)].ToString() + Crypto.MyEncoedStr(940605788));
            }
            // gCode is emptied after every copy, so any value a caller set on GCity before this
            // call does not survive it and must be set again afterwards if it is needed.
            GCity.gCode = string.Empty;
        }
    }
}
