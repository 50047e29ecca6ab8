/*
 * Records a prediction entry for this editing window when a comma-separated line begins with a
 * known prediction section name. The first field is checked against a shared name-to-number table
 * built on first use. A match appends the entry text to the window's entries list, tagged with the
 * current item index when that index is positive.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;

namespace Horoscope 
{
	
	/// <summary>
	/// Interaction logic for LeoPrintingEditingForm.xaml
	/// </summary>
	public sealed partial class LeoPrintingEditingForm : Window
	{
		/// <summary>
		/// Only the first comma-separated field of line is used, and line must not be null because
		/// Split is called on it directly.
		/// </summary>
		private void AddPredictionEntry(string line, string entry)
		{
			string[] p;
			char[] s = new char[] { ',' };
			// Split returns at least one element, so p[0] exists even without a comma; for
			// "PlanetPrediction,3" p[0] is "PlanetPrediction".
			string[] a = line.Split(s);
			p = a;
			string str;
			str = p[0];
			if(str != null)
			{
				// The table lives in the shared LookupTables holder and is filled only on the
				// first call that finds it null; later calls reuse it.
				if(LookupTables.Table35 == null)
				{
					// The default comparer matches keys exactly and case-sensitively, so
					// "planetprediction" or a name with surrounding spaces is not found; the 92
					// names are numbered 0 to 91.
					LookupTables.Table35 = new Dictionary<string, int>(92)
					{
						{ "NavamsaPrediction", 0},
						{ "M-NavamsaPrediction", 1},
						{ "S-NavamsaPrediction", 2},
						{ "PlanetPrediction", 3},
						{ "M-PlanetPrediction", 4},
						{ "S-PlanetPrediction", 5},
						{ "HousePrediction", 6},
						{ "M-HousePrediction", 7},
						{ "S-HousePrediction", 8},
						{ "TransitPrediction", 9},
						{ "M-TransitPrediction", 10},
						{ "S-TransitPrediction", 11},
						{ "DetailedYearlyPrediction", 12},
						{ "TransitPredictionDailyNew", 13},
						{ "TransitPredictionMonthlyNew", 14},
						{ "MahaDasaPrediction", 15},
						{ "M-MahaDasaPrediction", 16},
						{ "MahaDasaPrediction1", 17},
						{ "M-MahaDasaPrediction1", 18},
						{ "MahaDasaPrediction2", 19},
						{ "M-MahaDasaPrediction2", 20},
						{ "MahaDasaPrediction5", 21},
						{ "M-MahaDasaPrediction5", 22},
						{ "MahaDasaPrediction10", 23},
						{ "M-MahaDasaPrediction10", 24},
						{ "MahaDasaPrediction20", 25},
						{ "M-MahaDasaPrediction20", 26},
						{ "MahaDasaPrediction30", 27},
						{ "M-MahaDasaPrediction30", 28},
						{ "AntarDasaPrediction", 29},
						{ "M-AntarDasaPrediction", 30},
						{ "AntarDasaPrediction1", 31},
						{ "M-AntarDasaPrediction1", 32},
						{ "AntarDasaPrediction2", 33},
						{ "M-AntarDasaPrediction2", 34},
						{ "AntarDasaPrediction5", 35},
						{ "M-AntarDasaPrediction5", 36},
						{ "AntarDasaPrediction10", 37},
						{ "M-AntarDasaPrediction10", 38},
						{ "AntarDasaPrediction20", 39},
						{ "M-AntarDasaPrediction20", 40},
						{ "AntarDasaPrediction30", 41},
						{ "M-AntarDasaPrediction30", 42},
						{ "ManglikVicharPrediction", 43},
						{ "M-ManglikVicharPrediction", 44},
						{ "KaalSarpYogaPrediction", 45},
						{ "M-KaalSarpYogaPrediction", 46},
						{ "NakshatraPrediction", 47},
						{ "RudrakshPrediction", 48},
						{ "PitridoshVicharPrediction", 49},
						{ "RatnaVicharPrediction", 50},
						{ "LuckyStonePrediction", 51},
						{ "MatchingPrediction", 52},
						{ "M-MatchingPrediction", 53},
						{ "MKaalSarpYoga", 54},
						{ "MNumPrediction", 55},
						{ "MNavamsaPrediction", 56},
						{ "MPlanetReading", 57},
						{ "MHouseReading", 58},
						{ "MNakshatraPhal", 59},
						{ "MRashiPhal", 60},
						{ "MPayaVichar", 61},
						{ "MGanaReading", 62},
						{ "MYoniReading", 63},
						{ "MMahaDashaReading", 64},
						{ "LKDebtsPrediction", 65},
						{ "M-LKDebtsPrediction", 66},
						{ "LKPlanetaryPrediction", 67},
						{ "M-LKPlanetaryPrediction", 68},
						{ "LKTeva", 69},
						{ "M-LKTeva", 70},
						{ "LKVarshPrediction", 71},
						{ "M-LKVarshPrediction", 72},
						{ "LKNotePrediction", 73},
						{ "M-LKNotePrediction", 74},
						{ "LKIntroduction", 75},
						{ "M-LKIntroduction", 76},
						{ "LKRatnaIntroduction", 77},
						{ "NumPrediction", 78},
						{ "M-NumPrediction", 79},
						{ "NumRemediePrediction", 80},
						{ "M-NumRemediePrediction", 81},
						{ "VarsheshPrediction", 82},
						{ "M-VarsheshPrediction", 83},
						{ "MunthaPrediction", 84},
						{ "M-MunthaPrediction", 85},
						{ "MuntheshPrediction", 86},
						{ "M-MuntheshPrediction", 87},
						{ "VarshLagneshPrediction", 88},
						{ "M-VarshLagneshPrediction", 89},
						{ "VYogaPrediction", 90},
						{ "M-VYogaPrediction", 91}
					};
				}
				int num2;
				// For an unknown name TryGetValue returns false, and the method ends without
				// adding anything.
				if(LookupTables.Table35.TryGetValue(str, out num2))
				{
					if(num2 < 0 || num2 > 91)
					{
						return;
					}
					// A positive ItemIndex is appended in brackets, so entry "Sun" with ItemIndex
					// 2 is stored as "Sun[2]"; zero or negative leaves it unchanged.
					if(this.ItemIndex > 0)
					{
						ArrayList arrayList = this.entries;
						object[] array = new object[4];
						array[0] = entry;
						array[1] = "[";
						array[2] = this.ItemIndex;
						array[3] = "]";
						arrayList.Add(string.Concat(array));
						return;
					}
					// The matched number only confirms that the name is known and is not stored.
					this.entries.Add(entry);
					return;
				}
			}
			return;
		}

	}
}
