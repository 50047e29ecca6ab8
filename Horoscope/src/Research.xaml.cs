/*
 * Scores each test record in GlobalState.SqlCache.TestRecords against the formula rows of one
 * named rule set, and shows the per-record grand totals in dataGrid11. For each record it rebuilds
 * a birth set from the SubDirDetail text and the stored planet degrees, installs that set as
 * GlobalFunction.ActiveSet and draws the chart. For every enabled rule, filter slot, chart-type
 * step and sex pass, it then adds weighted terms from GlobalState.ReportCache.ResearchVariableSet
 * to one shared HouseDivisor total. Yoga, Transit and Dasha rules read different calculation
 * options, and Match rules first require a paired record. Totals are tallied by sign for subgroups
 * 1 and 2, summed per subgroup, passed through HouseDivisor.Divide and probability banding, and
 * ActiveSet is finally set to the copy taken at the start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : UserControl
    {
/// <summary>
/// dtData is rebuilt from scratch, so any table passed in is discarded. TotalRec returns how many
/// records of subgroups 1 and 2 were scored. The returned array is the ResultCounts field as it
/// stands after the last record. RuleName selects which formula rows apply.
/// </summary>
public int[] ComputeResultOnTestRecords(ref DataTable dtData, string RuleName, int RecFilterNo, out int[] TotalRec)
{
	// divisor carries the running score in Total together with the current subgroup, sex pass and
	// dasha level, and it is handed to each helper object created further down.
	HouseDivisor divisor = new HouseDivisor();

	// A fresh ResultCounts means a call never sees counts from an earlier run; every record
	// afterwards overwrites both entries.
	ResultCounts = new int[2];

	TotalRec = new int[2];

	// totalrec and result split the records of subgroups 1 and 2 by score sign: totalrec counts
	// totals below zero and result counts totals of zero or more, with index 0 for subgroup 1 and
	// index 1 for subgroup 2.
	int[] totalrec = new int[2];

	int[] result = new int[2];

	dtData = new DataTable();

	DataColumnCollection myColumnCollection = dtData.Columns;

	// These ten fixed columns come first, and the test records' own attribute columns are appended
	// after them in sorted order.
	DataColumn[] columns = new DataColumn[]
	{
		new DataColumn("SNo", typeof(int)),
		new DataColumn("Name", typeof(string)),
		new DataColumn("Sex", typeof(string)),
		new DataColumn("DOB", typeof(string)),
		new DataColumn("TOB", typeof(string)),
		new DataColumn("Place", typeof(string)),
		new DataColumn("SubGroupNo", typeof(int)),
		new DataColumn("GrandTotal", typeof(double)),
		new DataColumn("Probability", typeof(int)),
		new DataColumn("Percent", typeof(double))
	};

	myColumnCollection.AddRange(columns);

	// The rule formulas are read from this research database.
	string myDBFile = @"Research\LeoResearch";

	ChartDataBuilder builder = new ChartDataBuilder();

	// Keeps the TestRecords columns that IsNotPdColumnAlt1 accepts and maps each through
	// GetColumnNameAlt1; the sort sets the order in which they appear as grid columns.
	List<string> memberlist2 = GlobalState.SqlCache.TestRecords.Columns.Cast<DataColumn>().Where(IsNotPdColumnAlt1).Select(GetColumnNameAlt1).ToList();

	memberlist2.Sort();

	for (int col = 0; col < memberlist2.Count; col++)
	{
		// Each kept column is added under the text after its first underscore, with the source
		// data type, so "Info_Age" shows as "Age". Every name needs an underscore, and no two
		// suffixes may be equal or match a fixed column name, or Split or Columns.Add throws.
		dtData.Columns.Add(new DataColumn(memberlist2[col].Split('_')[1], GlobalState.SqlCache.TestRecords.Columns[memberlist2[col].ToString()].DataType));
	}

	// counter numbers the output rows 1, 2, 3 in rowarray order, not by any key of the records.
	int counter = 1;

	// myScore, Floor_Rasi, Rasi_Index, House_of and Chart_Lord are all overwritten on each chart
	// pass before they are read.
	double[] myScore = new double[13];

	byte[] Floor_Rasi = new byte[13];

	byte[] Rasi_Index = new byte[13];

	byte[] House_of = new byte[13];

	byte[] Chart_Lord = new byte[13];

	byte[] Floor_Nakshtra;

	// VarshPhal_Chart goes by ref into every ShowChart call, so whatever one call leaves in it
	// carries into the next pass.
	VarshPhal VarshPhal_Chart = new VarshPhal();

	DallaRa.LeoChart thischart = new DallaRa.LeoChart();

	string ssql = "";

	// The four Copy calls take the caller's input values, calculations, astro options and horary
	// data. If ActiveSet is null at entry, myCopySet stays null and ActiveSet ends the call as
	// null.
	SetClass myCopySet = null;

	if (DallaRa.GlobalFunction.ActiveSet != null)
	{
	myCopySet = new SetClass();

	myCopySet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);

	myCopySet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);

	myCopySet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

	myCopySet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
	}

	//Loop through the all sub groups for getting suitable inputdatarow from the option set

	DataRow[] rowarray = GlobalState.SqlCache.TestRecords.Select("SubGroupNo>0", "SubGroupNo ASC");

	//Select the matched Rule 

	ssql = "Select * from ResearchFormula where RuleName='" + (RuleName ?? "").Replace("'", "''") + "' order by RuleNo";

	// Formula rows arrive ordered by RuleNo. Their position, not RuleNo itself, is the first index
	// into ResearchVariableSet._ResearchTypeVariables, so those tables must follow the same row
	// order. The rule name has its quotes doubled, and a null name becomes empty.
	DataTable myResearchFormDT = DBModule.GetDataTable(ssql, myDBFile, false);

	double TotalResult = 0;

	// divisor.Total is also zeroed at the start and end of each record; this reset clears any
	// value it held before the loop.
	divisor.Total = 0f;

	// Both arrays have one slot per SubGroupNumbers entry. TotalResult1 sums the raw totals per
	// subgroup, and TotalRow later receives the divided values.
	double[] TotalRow = new double[GlobalState.SqlCache.SubGroupNumbers.Count];

	double[] TotalResult1 = new double[GlobalState.SqlCache.SubGroupNumbers.Count];

	divisor.DashaLevel = 0;

	divisor.SubGroupIndex = 0;

	divisor.SexIndex = 2;

	// SexfilGender1 and SexfilGender2 bound the sex passes run for a rule. They start as 0 and 2,
	// and when a rule's Sex field has no flag set they keep the range left by the previous rule.
	byte SexfilGender1 = 0;

	byte SexfilGender2 = 2;

	// Fdashapln holds the per-planet flags from the last DashaPln option read. It is declared
	// outside all loops, so it carries over between rules and records and is null until a DashaPln
	// option has been seen.
	string[] Fdashapln = null;

	// data holds SubDirDetail split by commas: 0 is sex, 1 date, 2 time, 6 latitude, 7 longitude,
	// 8 zone and 9 the time-correction code, while 3 to 9 are also joined into Place, so at least
	// ten fields are needed.
	string[] data = null;

	// Only records with SubGroupNo above 0 reach this loop, in ascending subgroup order, and SNo
	// follows that order.
	for (int i = 0; i < rowarray.Length; i++)
	{
		//Splited the subdir details for Dob,Tob
		string subdirdetail = rowarray[i]["SubDirDetail"].ToString();

		data = subdirdetail.Split(',');

		//Convert date string to dtType
		DtType myDateType = new DtType();

		myDateType.StrToDtType((data[1]));

		DataRow rowNewData = dtData.NewRow();

		/* insert new information into a record  */

		rowNewData["SNo"] = counter++;

		rowNewData["Name"] = rowarray[i]["SubDirName"].ToString();

		// DOB is written as zero-padded year/month/day from the parsed date, so year 2001, month
		// 3, day 9 gives "2001/03/09" whatever form data[1] used.
		rowNewData["DOB"] = string.Format("{0:D4}/{1:D2}/{2:D2}", myDateType.Year, myDateType.Month, myDateType.Day);

		rowNewData["TOB"] = data[2];

		// Sex code 0 shows as Male and any other number as Female. data[0] must parse as a byte,
		// and the same value is later stored as ActiveSet.Sex.
		rowNewData["Sex"] = System.Convert.ToByte(data[0]) == 0 ? "Male" : "Female";

		rowNewData["Place"] = data[3] + "," + data[4] + "," + data[5] + "," + data[6] + "," + data[7] + "," + data[8] + "," + data[9];

		rowNewData["SubGroupNo"] = System.Convert.ToInt32(rowarray[i]["SubGroupNo"]);

		// SubGroupIndex is SubGroupNo minus 1, so subgroup 1 uses slot 0 of the subgroup-indexed
		// Transit and Dasha tables. A SubGroupNo above 255 makes Convert.ToByte throw
		// OverflowException.
		divisor.SubGroupIndex = (byte)(System.Convert.ToByte(rowarray[i]["SubGroupNo"]) - 1);

		for (int j = 0; j < memberlist2.Count; j++)
		{
			rowNewData[memberlist2[j].Split('_')[1]] = rowarray[i][memberlist2[j].ToString()].ToString();
		}

		int trplanetin = 0;

		byte planetIn = 0;

		// TotalResult and divisor.Total start at zero for each record, so no score carries over
		// from the previous record.
		TotalResult = 0;

		divisor.Total = 0f;

		string[] myCalc = null;

		// MaxRow is set to SubGroupNumbers.Count for each rule and serves as the row holding the
		// second factor of every Yoga term.
		int MaxRow = 1;

		byte xcolNo = 0;

		ChartRowCursor row = new ChartRowCursor();

		row.Index = 0;

		// row.Index walks the formula rows in RuleNo order. It is also the first index into the
		// research variable tables and reaches the helper objects through ViewIndex.
		for (; row.Index < myResearchFormDT.Rows.Count; row.Index++)
		{
			//Researchtype research loop

			xcolNo = 0;

			// A Match rule applies only when exactly two packets share this record's Pa_Pair. The
			// comparison counts matching rows in the filtered, sorted rowarray.
			if (myResearchFormDT.Rows[row.Index]["ResearchType"].ToString() == "Match")
			{
				// The scan covers every record, this one included, so a record with exactly one
				// partner counts 2; a record with no partner or with two partners skips the rule.
				for (int i1 = 0; i1 < rowarray.Length; i1++)
				{
					if (System.Convert.ToInt32(rowarray[i]["Pa_Pair"]) == System.Convert.ToInt32(rowarray[i1]["Pa_Pair"]))
					{
						xcolNo++;
					}
				}
				if (xcolNo != 2)
				{
					continue;
				}
			}

			MaxRow = GlobalState.SqlCache.SubGroupNumbers.Count;

			// The rule's Sex field holds five comma flags tested in order, and the first set flag
			// wins: flag 0 follows the research screen's sex settings, flag 1 limits the run to
			// pass 0, flag 2 to pass 1, flag 3 to pass 2, and flag 4 runs passes 0 and 1.
			if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["Sex"].ToString().Split(',')[0])))
			{
				// With BothSexes the passes are 0 and 1. Otherwise SexOption 0, 1 or 2 picks a
				// single pass, and any other SexOption value leaves the previous range in place.
				if (GlobalState.SqlCache.BothSexes)
				{
					SexfilGender1 = 0;

					SexfilGender2 = 1;
				}
				else
				{
					if (GlobalState.SqlCache.SexOption == 0)
					{
						SexfilGender1 = 0;

						SexfilGender2 = 0;
					}
					else if (GlobalState.SqlCache.SexOption == 1)
					{
						SexfilGender1 = 1;

						SexfilGender2 = 1;
					}
					else if (GlobalState.SqlCache.SexOption == 2)
					{
						SexfilGender1 = 2;

						SexfilGender2 = 2;
					}
				}
			}
			else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["Sex"].ToString().Split(',')[1])))
			{
				SexfilGender1 = 0;

				SexfilGender2 = 0;
			}
			else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["Sex"].ToString().Split(',')[2])))
			{
				SexfilGender1 = 1;

				SexfilGender2 = 1;
			}
			else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["Sex"].ToString().Split(',')[3])))
			{
				SexfilGender1 = 2;

				SexfilGender2 = 2;
			}
			else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["Sex"].ToString().Split(',')[4])))
			{
				SexfilGender1 = 0;

				SexfilGender2 = 1;
			}

			// filter.Index walks ten slots, each enabled by Filter flags 1 to 10 (flag 0 is not
			// read here). The slot number is also the planet index used to derive PlacementIndex,
			// and it reaches the helpers through StyleIndex.
			FilterIndexState filter = new FilterIndexState();

			filter.Index = 0;

			while (filter.Index < 10)
			{
				//Filter option loop 
				if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["Filter"].ToString().Split(',')[filter.Index + 1])))
				{
					//FilterType research loop
					if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[0])))
					{
						// Flag 0 takes the research screen's filter mode (PositionFilterMode).
						GlobalState.ReportCache.ChartStyle = GlobalState.SqlCache.PositionFilterMode;
					}
					else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[1])))
					{
						// FilterOption flags 1 to 6 fix ChartStyle at 0 to 5. The first set flag
						// wins, and if none is set ChartStyle keeps the value left by the last
						// slot or rule.
						GlobalState.ReportCache.ChartStyle = 0;
					}
					else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[2])))
					{
						GlobalState.ReportCache.ChartStyle = 1;
					}
					else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[3])))
					{
						GlobalState.ReportCache.ChartStyle = 2;
					}
					else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[4])))
					{
						GlobalState.ReportCache.ChartStyle = 3;
					}
					else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[5])))
					{
						GlobalState.ReportCache.ChartStyle = 4;
					}
					else if (Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["FilterOption"].ToString().Split(',')[6])))
					{
						GlobalState.ReportCache.ChartStyle = 5;
					}

					// iteration.Step also indexes the research variable tables and reaches the
					// helpers through SubsetIndex.
					FilterIterationState iteration = new FilterIterationState();

					iteration.Step = 0;

					// There are six chart-type passes. ChartType flag 0 keeps the global chart
					// type and scores it once, at step 0. Otherwise flag step+1 enables the step.
					for (; iteration.Step < 6; iteration.Step++)
					{
						//ChartType research loop
						HouseSignComparer signComparer = new HouseSignComparer();
						signComparer.SubsetIndex = iteration;
						signComparer.StyleIndex = filter;
						signComparer.ViewIndex = row;
						signComparer.Divisor = divisor;

						// UpdateIfChanged receives the screen's chart token and
						// ReportCache.ChartTypeToken by ref, and its result is kept in
						// ChartChanged; only step 0 continues, so this chart is scored once per
						// slot.
						if (Convert.ToBoolean(System.Convert.ToByte(myResearchFormDT.Rows[row.Index]["ChartType"].ToString().Split(',')[0])))
						{
							byte sourceChartType = GlobalState.SqlCache.ChartTypeToken;

							GlobalState.ReportCache.ChartChanged = builder.UpdateIfChanged(sourceChartType, ref GlobalState.ReportCache.ChartTypeToken);

							if (iteration.Step > 0)
							{
								continue;
							}
						}
						else
						{
							if (!Convert.ToBoolean(Convert.ToByte(myResearchFormDT.Rows[row.Index]["ChartType"].ToString().Split(',')[iteration.Step + 1])))
							{
								continue;
							}

							// Steps 0 to 4 map to chart indices 0 to 4 and step 5 maps to 12.
							// MapIndexToSignCode turns that index into the token that ShowChart
							// reads further down.
							int ChartIndex = iteration.Step;

							if (iteration.Step == 5)
							{
								ChartIndex = 12;
							}

							GlobalState.ReportCache.ChartTypeToken = builder.MapIndexToSignCode(ChartIndex);
						}

						// A new set is built from the record fields on every pass and replaces
						// ActiveSet; data[3] to data[5] are not used for it.
						DallaRa.SetClass researchSet = new DallaRa.SetClass();

						DtType researchDate = new DtType();
						researchDate.StrToDtType(data[1]);
						researchSet.DOB = researchDate;

						TmType researchTime = new TmType();
						researchTime.StrToTmType(data[2]);
						researchSet.TOB = researchTime;

						LatLongType latitude = new LatLongType();
						latitude.StrToLatLongType(data[6]);
						researchSet.Latitude = latitude;

						LatLongType longitude = new LatLongType();
						longitude.StrToLatLongType(data[7]);
						researchSet.Longitude = longitude;

						LatLongType zone = new LatLongType();
						zone.StrToLatLongType(data[8]);
						researchSet.Zone = zone;

						researchSet.TCorString = data[9];
						// TCor is looked up from the single character in data[9], and
						// Convert.ToChar throws unless that field is exactly one character long.
						researchSet.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(System.Convert.ToChar(researchSet.TCorString)));
						GlobalFunction.ActiveSet = null;

						GlobalFunction.ActiveSet = researchSet;

						// Sex is set on the new ActiveSet, and the sex-pass test further down
						// compares each pass against it.
						GlobalFunction.ActiveSet.Sex = System.Convert.ToByte(data[0]);

						Astronomy astro = new Astronomy();

						astro.SetAstroData();

						// ExactDays is the day count of the record's birth date and time. It is
						// passed to the dasha calculation together with the event day count.
						double ExactDays = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

						// Planet degrees come from the stored PlanetDegree and HelioDegree
						// strings, chosen by DegreeMode, rather than from a fresh calculation.
						// Rasi and Nakshatra are then derived from them through the Alt4 mappings.
						GlobalFunction.ActiveSet.PlanetDegree = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, rowarray[i]["PlanetDegree"].ToString(), rowarray[i]["HelioDegree"].ToString());

						GlobalFunction.ActiveSet.Rasi = GlobalFunction.ActiveSet.PlanetDegree.Select(ToSignNumberAlt4).ToArray();

						GlobalFunction.ActiveSet.Nakshatra = GlobalFunction.ActiveSet.PlanetDegree.Select(ToNakshatraNumberAlt4).ToArray();

						// myScore keeps the degrees for the part-of-sign tests of ChartStyle 3 and
						// 4. ShowChart replaces Floor_Rasi before it is used, while Floor_Nakshtra
						// keeps these nakshatras.
						myScore = GlobalFunction.ActiveSet.PlanetDegree.Select(PassThroughDegreeAlt7).ToArray();

						Floor_Rasi = GlobalFunction.ActiveSet.Rasi;

						Floor_Nakshtra = GlobalFunction.ActiveSet.Nakshatra;

						byte[] SignLord = new byte[5];

						// Days1 is the degree in slot 2 of the list and becomes the second
						// argument of GetDasaDetailsForResearch.
						double Days1 = myScore[2];

						// DashaLords gets a new three-slot array on every pass and stays all zero
						// unless the rule is Dasha.
						signComparer.DashaLords = new byte[3];

						// DashaLord1 to DashaLord3 tally the lord combination found, in nested
						// tables; DashaLord1 has ten slots.
						int[] DashaLord1 = new int[10];

						int[][] DashaLord2 = new int[10][];

						int[][][] DashaLord3 = new int[10][][];

						string dateText = "";

						double SunriseRef = 0;

						// Dasha and Transit use the date in EventColumnName at 12:00. When that
						// column is unset or blank they use today's date.
						if (myResearchFormDT.Rows[row.Index]["ResearchType"].ToString() == "Dasha")
						{
							if (GlobalState.SqlCache.EventColumnName != "")
							{
								if (rowarray[i][GlobalState.SqlCache.EventColumnName].ToString().Length == 0)
								{
									researchDate = new DtType();

									dateText = DateTime.Now.ToString("dd/MM/yyyy");

									researchDate.StrToDtType(dateText);

									researchTime = new TmType();

									researchTime.StrToTmType("12:00:00");
								}
								else
								{
									researchDate = new DtType();

									dateText = DateTime.Now.ToString("dd/MM/yyyy");

									researchDate.StrToDtType((rowarray[i][GlobalState.SqlCache.EventColumnName].ToString()));

									researchTime = new TmType();

									researchTime.StrToTmType("12:00:00");
								}
							}
							else
							{
								researchDate = new DtType();

								dateText = DateTime.Now.ToString("dd/MM/yyyy");

								researchDate.StrToDtType(dateText);

								researchTime = new TmType();

								researchTime.StrToTmType("12:00:00");
							}

							// SunriseRef is the day count of the event day at noon. Only Dasha and
							// Transit rules set it, and for other rules it stays 0.
							SunriseRef = astro.Days(researchDate, researchTime);

							// Level 4 is requested. SignLord slots 1, 2 and 3 hold the three dasha
							// lords copied next, and slot 0 is not read here.
							new DashasResearch().GetDasaDetailsForResearch(4, Days1, ExactDays, SunriseRef, out SignLord);

							signComparer.DashaLords[0] = SignLord[1];

							signComparer.DashaLords[1] = SignLord[2];

							signComparer.DashaLords[2] = SignLord[3];

							// The jagged tallies start out as arrays of nulls, so each slot is
							// filled through the Alt3 helpers before the counts below index them
							// with the lord values.
							DashaLord2 = DashaLord2.Select(CreateBuffer10FromArrayAlt3).ToArray();

							DashaLord3 = DashaLord3.Select(BuildRangeProjectionAlt3).ToArray();

							DashaLord1[(int)SignLord[1]]++;
							DashaLord2[(int)SignLord[1]][(int)SignLord[2]]++;
							DashaLord3[(int)SignLord[1]][(int)SignLord[2]][(int)SignLord[3]]++;
						}


						// Psec1, Plord1, NxLord, Nxlord and HLLord hold transit data and stay zero
						// unless the rule is Transit.
						double[] Psec1 = new double[13];

						byte[] Plord1 = new byte[13];

						byte[] NxLord = new byte[13];

						byte[] Nxlord = new byte[13];

						byte[] HLLord = new byte[13];

						if (myResearchFormDT.Rows[row.Index]["ResearchType"].ToString() == "Transit")
						{
							if (GlobalState.SqlCache.EventColumnName != "")
							{
								if (rowarray[i][GlobalState.SqlCache.EventColumnName].ToString().Length == 0)
								{
									researchDate = new DtType();

									dateText = DateTime.Now.ToString("dd/MM/yyyy");

									researchDate.StrToDtType(dateText);

									researchTime = new TmType();

									researchTime.StrToTmType("12:00:00");

									SunriseRef = astro.Days(researchDate, researchTime);

									// Both degree lists are joined into comma strings so that they
									// pass through ParseDegreeValues with DegreeMode, the same
									// path the stored PD and PDHelio columns take.
									double[] tempD = astro.CalcPlnDegreeSayan(SunriseRef, 3);

									string Pep = string.Join<double>(",", tempD);

									tempD = astro.CalcPlnDegreeSayan(SunriseRef, 2);

									string Pepx = string.Join<double>(",", tempD);

									Psec1 = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, Pep, Pepx);
								}
								else
								{
									//Get planetdegree and heliodegree from the db
									string PD = rowarray[i]["PD_" + GlobalState.SqlCache.EventName].ToString();

									string Helio = rowarray[i]["PDHelio_" + GlobalState.SqlCache.EventName].ToString();

									Psec1 = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, PD, Helio);
								}
							}
							else
							{
								researchDate = new DtType();

								dateText = DateTime.Now.ToString("dd/MM/yyyy");

								researchDate.StrToDtType(dateText);

								researchTime = new TmType();

								researchTime.StrToTmType("12:00:00");

								SunriseRef = astro.Days(researchDate, researchTime);

								double[] DD = astro.CalcPlnDegreeSayan(SunriseRef, 3);

								string Pep = string.Join<double>(",", DD);

								DD = astro.CalcPlnDegreeSayan(SunriseRef, 2);

								string Pepx = String.Join<double>(",", DD);

								Psec1 = builder.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, Pep, Pepx);
							}

							for (int j1 = 0; j1 < 13; j1++)
							{
								// Plord1 is each transit point's zero-based sign and NxLord its
								// zero-based nakshatra, a span of 40/3 degrees. For 95 degrees the
								// sign is floor(95/30) = 3 and the nakshatra floor(285/40) = 7.
								Plord1[j1] = (byte)Math.Floor(Psec1[j1] / 30);

								NxLord[j1] = (byte)Math.Floor(Psec1[j1] * 3 / 40);

								byte Nxlord1 = (byte)(Math.Floor(Psec1[j1] * 3 / 40) + 1);

								// Nxlord holds the nakshatra lord from Astronomy.nLord. Slots 0,
								// 10, 11 and 12 are forced back to 0 on every step, so only slots
								// 1 to 9 keep their lords.
								Nxlord[j1] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(Nxlord1 - 1, 9f) + 1);

								Nxlord[0] = 0;
								Nxlord[10] = 0;
								Nxlord[11] = 0;
								Nxlord[12] = 0;
							}

							// Plord2 is the zero-based transit sign of slot 0. HLLord[1] to
							// HLLord[12] then hold Astronomy.RLord for each of the twelve signs
							// counted from it, and the HL options use them as transit points.
							sbyte Plord2 = Convert.ToSByte(Math.Truncate(Psec1[0] / 30));

							for (int i1 = 1; i1 <= 12; i1++)
							{
								HLLord[i1] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(Plord2 + i1 - 1, 12f) + 1f));
							}
						}


						//Calculate Rasi chart & Lord of Rasi chart
						thischart.ShowChart(GlobalState.ReportCache.ChartTypeToken, out Floor_Rasi, out House_of, out Chart_Lord, ref VarshPhal_Chart);

						// House_Part[h] is the ModuloOneBased distance from slot 0's sign to the
						// sign in slot h, with House_Part[0] fixed at 1. House_Lord[h] is RLord of
						// the sign h places from Floor_Rasi[0], and House_Lord[0] stays 0.
						byte[] House_Part = new byte[13];
						byte[] House_Lord = new byte[13];
						House_Part[0] = 1;

						for (int house = 1; house <= 12; house++)
						{
							House_Part[house] = (byte)CalculationHelpers.ModuloOneBased(Floor_Rasi[house] - Floor_Rasi[0], 12);
							House_Lord[house] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(Floor_Rasi[0] + house - 2, 12f) + 1f));
						}

						// Rasi_Index is Floor_Rasi passed through DecrementByteAlt4, and the
						// transit options add 1 back to each entry before calling Astronomy.Mod.
						Rasi_Index = Floor_Rasi.Select(DecrementByteAlt4).ToArray();

						// PlacementIndex picks the placement slot in the research variable tables;
						// ChartStyle 5, or any style outside 0 to 4, leaves it at 0.
						signComparer.PlacementIndex = 0;

						if (GlobalState.ReportCache.ChartStyle == 0)
						{
							signComparer.PlacementIndex = Floor_Rasi[filter.Index];
						}
						else if (GlobalState.ReportCache.ChartStyle == 1)
						{
							signComparer.PlacementIndex = Floor_Nakshtra[filter.Index];
						}
						else if (GlobalState.ReportCache.ChartStyle == 2)
						{
							// Style 2 adds the nakshatra to floor(sign × 3 / 4), so sign 5 with
							// nakshatra 20 gives 20 + floor(3.75) = 23.
							signComparer.PlacementIndex = (byte)(Floor_Nakshtra[filter.Index] + System.Convert.ToInt32(Math.Floor((double)(Floor_Rasi[filter.Index] * 3 / 4f))));
						}
						else if (GlobalState.ReportCache.ChartStyle == 3)
						{
							// Style 3 splits a sign in halves: a FloorRemainder under 15 gives
							// sign × 2 − 1 and otherwise sign × 2, so sign 4 gives 7 for a
							// remainder of 10 and 8 for a remainder of 20.
							int pdindex = CalculationHelpers.FloorRemainder(myScore[filter.Index], 30d) < 15d ? 1 : 2;

							int rs = pdindex == 2 ? 0 : 1;

							signComparer.PlacementIndex = (byte)(Floor_Rasi[filter.Index] * 2 - rs);
						}
						else if (GlobalState.ReportCache.ChartStyle == 4)
						{
							// Below 10° gives part 1, from 10° to 20° part 2, and the rest part 3.
							// Index = 3*sign - rs1.
							int pdindex1 = CalculationHelpers.FloorRemainder(myScore[filter.Index], 30d) < 10d ? 1 : CalculationHelpers.FloorRemainder(myScore[filter.Index], 30d) >= 10d && CalculationHelpers.FloorRemainder(myScore[filter.Index], 30d) < 20d ? 2 : 3;

							// As an example, sign 2 with a remainder of 12 falls in part 2, so rs1
							// is 1 and the index is 2 × 3 − 1 = 5.
							int rs1 = pdindex1 == 3 ? 0 : pdindex1 == 2 ? 1 : 2;

							signComparer.PlacementIndex = (byte)(Floor_Rasi[filter.Index] * 3 - rs1);
						}

						// Passes run from SexfilGender1 to SexfilGender2. Pass 2 scores every
						// record, while passes 0 and 1 score only when they equal the record's
						// sex, so a 0-to-1 range scores each record once.
						divisor.SexIndex = SexfilGender1;

						while (divisor.SexIndex <= SexfilGender2)
						{
							if (divisor.SexIndex == 2 || (divisor.SexIndex == DallaRa.GlobalFunction.ActiveSet.Sex))
							{
								//Get Calc options from the db
								foreach (string SubOption in myResearchFormDT.Rows[row.Index]["CalculationOptions"].ToString().Split('#'))
								{
									// CalculationOptions is split on '#' into name:flags entries,
									// handled in the order written. myCalc[0] is the option name
									// and myCalc[1] its comma flags, where flag 0 switches the
									// option on.
									myCalc = SubOption.Split(':');

									/************************************************** Research for Sign *************************************************/

									if (myResearchFormDT.Rows[row.Index]["ResearchType"].ToString() == "Yoga")
									{
										if (myCalc[0] == "PlnInSgn")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												// Each Yoga term multiplies the table value at the
												// planet's position by slot 0 of row MaxRow for the
												// same planet, summed over planets 0 to 9.
												for (int i1 = 0; i1 < 10; i1++)
												{
													divisor.Total += typeVars._YogaVariablesForResearch.PlnInSign[0][i1][Floor_Rasi[i1]] * typeVars._YogaVariablesForResearch.PlnInSign[MaxRow][i1][0];
												}
											}
										}

										/************************************************** Research for House *************************************************/

										if (myCalc[0] == "PlnInHse")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 0; i1 < 10; i1++)
												{
													// The house is the value Astronomy.Mod gives for
													// planet i1's sign measured against slot 0's sign.
													planetIn = (byte)Astronomy.Mod(Floor_Rasi[i1], Floor_Rasi[0], 12, true);

													divisor.Total += typeVars._YogaVariablesForResearch.PlnInHse[0][i1][planetIn] *
														typeVars._YogaVariablesForResearch.PlnInHse[MaxRow][i1][0];
												}
											}
										}

										/************************************************** Research for Nakshtra *************************************************/

										if (myCalc[0] == "PlnInNak")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 0; i1 < 10; i1++)
												{
													divisor.Total += typeVars._YogaVariablesForResearch.PlnInNak[0][i1][Floor_Nakshtra[i1]] * typeVars._YogaVariablesForResearch.PlnInNak[MaxRow][i1][0];
												}
											}
										}

										/************************************************** Research for Planet In Planet Sep By House wise Yes*************************************************/

										var args = new string[] { "0-7", "0-6", "0-5", "0-4", "0-3", "0-2", "0-1" };

										// args limits the partners: base planet i1+1 pairs with
										// planets i1+2 up to 8. So i1 = 0 pairs planet 1 with
										// planets 2 to 8, and i1 = 6 pairs only 7 with 8; each
										// pair among planets 1 to 8 is scored once, provided flag
										// i1+1 is set.
										for (int i1 = 0; i1 < 7; i1++)
										{
											if (myCalc[0] == "PlnPlnHse")
											{
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
												{
													if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[i1 + 1])))
													{
														var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

														for (int ch = Convert.ToInt32(args[i1].Split('-')[0]); ch < Convert.ToInt32(args[i1].Split('-')[1]); ch++)
														{
															// The separation is ModuloOneBased of the partner's
															// house part minus the base planet's, so parts 3 and
															// 7 give 7 − 3 = 4 before the helper applies.
															planetIn = Convert.ToByte(CalculationHelpers.ModuloOneBased(House_Part[ch + (i1 + 2)] - House_Part[i1 + 1], 12));

															divisor.Total += typeVars._YogaVariablesForResearch.PlnPlnHse[0][i1 + 1][ch + (i1 + 2)][planetIn] * typeVars._YogaVariablesForResearch.PlnPlnHse[MaxRow][i1 + 1][ch + (i1 + 2)][0];
														}
													}
												}
											}

											if (myCalc[0] == "PlnPlnSgn")
											{
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
												{
													if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[i1 + 1])))
													{
														var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

														for (int ch = Convert.ToInt32(args[i1].Split('-')[0]); ch < Convert.ToInt32(args[i1].Split('-')[1]); ch++)
														{
															// PlnPlnSgn measures the same separation on signs
															// rather than house parts.
															planetIn = Convert.ToByte(CalculationHelpers.ModuloOneBased(Floor_Rasi[ch + (i1 + 2)] - Floor_Rasi[i1 + 1], 12));

															divisor.Total += typeVars._YogaVariablesForResearch.PlnPlnSgn[0][i1 + 1][ch + (i1 + 2)][planetIn] * typeVars._YogaVariablesForResearch.PlnPlnSgn[MaxRow][i1 + 1][ch + (i1 + 2)][0];
														}
													}
												}
											}
										}

										/***************************************************** Research for LrInSgn **********************************************/

										if (myCalc[0] == "LrInSgn")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int ch = 0; ch < 12; ch++)
												{
													// For house ch+1, pln is RLord of the sign ch steps
													// on from Floor_Rasi[0]. This term uses that lord's
													// sign, and LrInHse below uses its house part.
													byte pln = Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(Floor_Rasi[0] + ch - 1, 12f) + 1f));

													planetIn = Floor_Rasi[pln];

													divisor.Total += typeVars._YogaVariablesForResearch.LordOfHouseInSgn[0][ch + 1][planetIn] * typeVars._YogaVariablesForResearch.LordOfHouseInSgn[MaxRow][ch + 1][0];
												}
											}
										}

										/***************************************************** Research for LrInHse **********************************************/

										if (myCalc[0] == "LrInHse")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int ch = 0; ch < 12; ch++)
												{
													byte pln = Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(Floor_Rasi[0] + ch - 1, 12f) + 1f));

													planetIn = House_Part[pln];

													divisor.Total += typeVars._YogaVariablesForResearch.LordOfHouseInHse[0][ch + 1][planetIn] * typeVars._YogaVariablesForResearch.LordOfHouseInHse[MaxRow][ch + 1][0];
												}
											}
										}
									}

									/************************************************** Research for Transit *************************************************/

									if (myResearchFormDT.Rows[row.Index]["ResearchType"].ToString() == "Transit")
									{
										// OverNatal options measure transit positions against a
										// natal point named by the suffix, Asc to Ket mapping to
										// slots 0 to 9, and an unmatched suffix falls back to 0.
										// Names ending in HL use the house-lord transit points in
										// HLLord rather than transit planets.
										if ((myCalc[0]).StartsWith("OverNatal"))
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])) && !myCalc[0].EndsWith("HL"))
											{
												int Natalplanet1 = 0;

												if (myCalc[0] == "OverNatalAsc") Natalplanet1 = (byte)0;
												else if (myCalc[0] == "OverNatalSun") Natalplanet1 = (byte)1;
												else if (myCalc[0] == "OverNatalMon") Natalplanet1 = (byte)2;
												else if (myCalc[0] == "OverNatalMar") Natalplanet1 = (byte)3;
												else if (myCalc[0] == "OverNatalMer") Natalplanet1 = (byte)4;
												else if (myCalc[0] == "OverNatalJup") Natalplanet1 = (byte)5;
												else if (myCalc[0] == "OverNatalVen") Natalplanet1 = (byte)6;
												else if (myCalc[0] == "OverNatalSat") Natalplanet1 = (byte)7;
												else if (myCalc[0] == "OverNatalRah") Natalplanet1 = (byte)8;
												else if (myCalc[0] == "OverNatalKet") Natalplanet1 = (byte)9;

												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												// Transit planets 1 to 9 are each placed relative to
												// the natal point's sign, both made one-based with
												// +1. These tables are indexed by subgroup rather
												// than by MaxRow.
												for (int i1 = 1; i1 < 10; i1++)
												{
													planetIn = (byte)Astronomy.Mod((byte)(Plord1[i1] + 1), (byte)(Rasi_Index[Natalplanet1] + 1), 12, true);

													divisor.Total += typeVars._TransitVariablesForResearch.TrPlnOverPln[divisor.SubGroupIndex][i1][Natalplanet1][planetIn] *
														typeVars._TransitVariablesForResearch.TrPlnOverPln[divisor.SubGroupIndex][i1][Natalplanet1][0];
												}
											}
											else if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])) && myCalc[0].EndsWith("HL"))
											{
												int Natalplanet1 = 0;

												if (myCalc[0] == "OverNatalAscHL") Natalplanet1 = (byte)0;
												else if (myCalc[0] == "OverNatalSunHL") Natalplanet1 = (byte)1;
												else if (myCalc[0] == "OverNatalMonHL") Natalplanet1 = (byte)2;
												else if (myCalc[0] == "OverNatalMarHL") Natalplanet1 = (byte)3;
												else if (myCalc[0] == "OverNatalMerHL") Natalplanet1 = (byte)4;
												else if (myCalc[0] == "OverNatalJupHL") Natalplanet1 = (byte)5;
												else if (myCalc[0] == "OverNatalVenHL") Natalplanet1 = (byte)6;
												else if (myCalc[0] == "OverNatalSatHL") Natalplanet1 = (byte)7;
												else if (myCalc[0] == "OverNatalRahHL") Natalplanet1 = (byte)8;
												else if (myCalc[0] == "OverNatalKetHL") Natalplanet1 = (byte)9;

												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												// In the HL form, house i1 uses the transit sign of
												// planet HLLord[i1], so twelve terms are added
												// rather than nine.
												for (int i1 = 1; i1 <= 12; i1++)
												{
													trplanetin = Astronomy.Mod((byte)(Plord1[HLLord[i1]] + 1), (byte)(Rasi_Index[Natalplanet1] + 1), 12, true);

													divisor.Total += typeVars._TransitVariablesForResearch.TrHLOverPln[divisor.SubGroupIndex][i1][Natalplanet1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrHLOverPln[divisor.SubGroupIndex][i1][Natalplanet1][0];
												}
											}
										}

										// OverHouseLrd1 to OverHouseLrd12 take House_Lord of that
										// house as the natal point; Natalplanet1 holds the house
										// number minus 1, so the tables are read at +1.
										if ((myCalc[0]).StartsWith("OverHouseLrd"))
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])) && !myCalc[0].EndsWith("HL"))
											{
												int Natalplanet1 = 0;

												if (myCalc[0] == "OverHouseLrd1") Natalplanet1 = (byte)0;
												else if (myCalc[0] == "OverHouseLrd2") Natalplanet1 = (byte)1;
												else if (myCalc[0] == "OverHouseLrd3") Natalplanet1 = (byte)2;
												else if (myCalc[0] == "OverHouseLrd4") Natalplanet1 = (byte)3;
												else if (myCalc[0] == "OverHouseLrd5") Natalplanet1 = (byte)4;
												else if (myCalc[0] == "OverHouseLrd6") Natalplanet1 = (byte)5;
												else if (myCalc[0] == "OverHouseLrd7") Natalplanet1 = (byte)6;
												else if (myCalc[0] == "OverHouseLrd8") Natalplanet1 = (byte)7;
												else if (myCalc[0] == "OverHouseLrd9") Natalplanet1 = (byte)8;
												else if (myCalc[0] == "OverHouseLrd10") Natalplanet1 = (byte)9;
												else if (myCalc[0] == "OverHouseLrd11") Natalplanet1 = (byte)10;
												else if (myCalc[0] == "OverHouseLrd12") Natalplanet1 = (byte)11;

												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 < 10; i1++)
												{
													trplanetin = Astronomy.Mod((byte)(Plord1[i1] + 1), (byte)(Rasi_Index[House_Lord[Natalplanet1 + 1]] + 1), 12, true);

													divisor.Total += typeVars._TransitVariablesForResearch.TrPlnOverHL[divisor.SubGroupIndex][i1][Natalplanet1 + 1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrPlnOverHL[divisor.SubGroupIndex][i1][Natalplanet1 + 1][0];
												}
											}
											else if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])) && myCalc[0].EndsWith("HL"))
											{
												int Natalplanet1 = 0;

												if (myCalc[0] == "OverHouseLrd1HL") Natalplanet1 = (byte)0;
												else if (myCalc[0] == "OverHouseLrd2HL") Natalplanet1 = (byte)1;
												else if (myCalc[0] == "OverHouseLrd3HL") Natalplanet1 = (byte)2;
												else if (myCalc[0] == "OverHouseLrd4HL") Natalplanet1 = (byte)3;
												else if (myCalc[0] == "OverHouseLrd5HL") Natalplanet1 = (byte)4;
												else if (myCalc[0] == "OverHouseLrd6HL") Natalplanet1 = (byte)5;
												else if (myCalc[0] == "OverHouseLrd7HL") Natalplanet1 = (byte)6;
												else if (myCalc[0] == "OverHouseLrd8HL") Natalplanet1 = (byte)7;
												else if (myCalc[0] == "OverHouseLrd9HL") Natalplanet1 = (byte)8;
												else if (myCalc[0] == "OverHouseLrd10HL") Natalplanet1 = (byte)9;
												else if (myCalc[0] == "OverHouseLrd11HL") Natalplanet1 = (byte)10;
												else if (myCalc[0] == "OverHouseLrd12HL") Natalplanet1 = (byte)11;

												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 <= 12; i1++)
												{
													trplanetin = Astronomy.Mod((byte)(Plord1[HLLord[i1]] + 1), (byte)(Rasi_Index[House_Lord[Natalplanet1 + 1]] + 1), 12, true);

													divisor.Total += typeVars._TransitVariablesForResearch.TrHLOverHL[divisor.SubGroupIndex][i1][Natalplanet1 + 1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrHLOverHL[divisor.SubGroupIndex][i1][Natalplanet1 + 1][0];
												}
											}
										}

										if (myCalc[0] == "OverSgn")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 < 10; i1++)
												{
													// OverSgn uses the one-based transit sign itself as
													// the position, while OverSgnLrd below uses RLord of
													// that sign.
													trplanetin = Plord1[i1] + 1;

													divisor.Total += typeVars._TransitVariablesForResearch.TrPlnOverSgn[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrPlnOverSgn[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverSgnLrd")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 < 10; i1++)
												{
													trplanetin = Astronomy.RLord((byte)(Plord1[i1] + 1));

													divisor.Total += typeVars._TransitVariablesForResearch.TrPlnOverSgnLrd[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrPlnOverSgnLrd[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverNak")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 < 10; i1++)
												{
													// OverNak uses the one-based transit nakshatra,
													// while OverNakLrd uses the nakshatra lord held in
													// Nxlord.
													trplanetin = NxLord[i1] + 1;

													divisor.Total += typeVars._TransitVariablesForResearch.TrPlnOverNx[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrPlnOverNx[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverNakLrd")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 < 10; i1++)
												{
													trplanetin = Nxlord[i1];

													divisor.Total += typeVars._TransitVariablesForResearch.TrPlnOverNxLrd[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrPlnOverNxLrd[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverSgnHL")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 <= 12; i1++)
												{
													// The HL forms repeat these lookups for the transit
													// point HLLord[i1] of each house from 1 to 12.
													trplanetin = Plord1[HLLord[i1]] + 1;

													divisor.Total += typeVars._TransitVariablesForResearch.TrHLOverSgn[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrHLOverSgn[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverSgnLrdHL")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 <= 12; i1++)
												{
													trplanetin = Astronomy.RLord(Convert.ToByte(Plord1[HLLord[i1]] + 1));

													divisor.Total += typeVars._TransitVariablesForResearch.TrHLOverSgnLrd[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrHLOverSgnLrd[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverNakHL")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 <= 12; i1++)
												{
													trplanetin = NxLord[HLLord[i1]] + 1;

													divisor.Total += typeVars._TransitVariablesForResearch.TrHLOverNx[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrHLOverNx[divisor.SubGroupIndex][i1][0];
												}
											}
										}

										if (myCalc[0] == "OverNakLrdHL")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

												for (int i1 = 1; i1 <= 12; i1++)
												{
													trplanetin = Nxlord[HLLord[i1]];

													divisor.Total += typeVars._TransitVariablesForResearch.TrHLOverNxLrd[divisor.SubGroupIndex][i1][trplanetin] *
														typeVars._TransitVariablesForResearch.TrHLOverNxLrd[divisor.SubGroupIndex][i1][0];
												}
											}
										}
									}

									/************************************************** Rearch for Dasha*************************************************/

									if (myResearchFormDT.Rows[row.Index]["ResearchType"].ToString() == "Dasha")
									{
										// MDADPD sets the dasha level from its first set flag to
										// 0, 1 or 2, and with no flag set the earlier level stays.
										// It must precede LordPln options in the '#' list to apply
										// to them.
										if (myCalc[0] == "MDADPD")
										{
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												divisor.DashaLevel = 0;
											}
											else if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[1])))
											{
												divisor.DashaLevel = 1;
											}
											else if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[2])))
											{
												divisor.DashaLevel = 2;
											}
										}
										else if (myCalc[0] == "DashaPln")
										{
											// DashaPln stores the planet flags read by later
											// LordPln and LordPlnAspects options; it must come
											// before them, or flags left from an earlier rule are
											// used.
											Fdashapln = myCalc[1].Split(',');
										}
										else if (myCalc[0] == "LordPln")
										{
											// Flag 0 enables LordPln, and flags 1 to 9 each turn
											// on one kind of term, scored over the planet slots
											// enabled in Fdashapln.
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[1])))
												{
													for (int i1 = 0; i1 < 10; i1++)
													{
														// Each Fdashapln entry is already a single flag, so
														// splitting it again returns it unchanged.
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[i1].Split(',')[0])))
														{
															var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

															// Slot 0 scores the lord of the current level. A
															// slot from 1 up scores only when it matches a
															// higher lord: at level 0 the first lord, with the
															// second as position; at level 1 the first and
															// second lords, with the third as position; at level
															// 2 the second lord, with the third as position.
															if (i1 == 0)
															{
																planetIn = signComparer.DashaLords[divisor.DashaLevel];

																divisor.Total += typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][0][planetIn] * typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][0][0];
															}
															else
															{
																if (divisor.DashaLevel == 0 && signComparer.DashaLords[0] == i1)
																{
																	planetIn = signComparer.DashaLords[1];

																	divisor.Total += typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][0][planetIn] * typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][0][0];
																}
																if (divisor.DashaLevel == 1)
																{
																	for (int j = 0; j < 9; j++)
																	{
																		if ((signComparer.DashaLords[0] == i1) && (signComparer.DashaLords[1] == (j + 1)))
																		{
																			planetIn = signComparer.DashaLords[2];

																			divisor.Total += typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][(j + 1)][planetIn] * typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][(j + 1)][0];
																		}
																	}
																}
																if (divisor.DashaLevel == 2 && signComparer.DashaLords[1] == i1)
																{
																	planetIn = signComparer.DashaLords[2];

																	divisor.Total += typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][0][planetIn] * typeVars._DashaVariablesForResearch.DashaLord[divisor.SubGroupIndex][divisor.DashaLevel][i1][0][0];
																}
															}
														}
													}
												}
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[2])))
												{
													// lordHouse gets the shared indices, and each house
													// the current dasha lord rules, taken from
													// Lord_of_House, is passed with its index to
													// Accumulate. The houses do not change with
													// PlanetIndex, which is set on lordHouse alongside
													// them.
													LordHouseCallback lordHouse = new LordHouseCallback();
													lordHouse.SignComparer = signComparer;
													lordHouse.SubsetIndex = iteration;
													lordHouse.StyleIndex = filter;
													lordHouse.ViewIndex = row;
													lordHouse.Divisor = divisor;
													lordHouse.PlanetIndex = 0;

													while (lordHouse.PlanetIndex < 10)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[lordHouse.PlanetIndex].Split(',')[0])))
														{
															int[] lordHouses = astro.Lord_of_House((int)signComparer.DashaLords[divisor.DashaLevel], Floor_Rasi, true);

															if (lordHouses != null)
																ArrayHelpers.ForEachWithIndex<int>(lordHouses, lordHouse.Accumulate);
														}
														lordHouse.PlanetIndex++;
													}
												}
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[3])))
												{
													LordSignCallback lordSign = new LordSignCallback();
													lordSign.SignComparer = signComparer;
													lordSign.SubsetIndex = iteration;
													lordSign.StyleIndex = filter;
													lordSign.ViewIndex = row;
													lordSign.Divisor = divisor;
													lordSign.PlanetIndex = 1;

													while (lordSign.PlanetIndex < 8)
													{
														// Only planets 1 to 7 count here: each must be
														// enabled, must not be the dasha lord and must share
														// its sign, and its ruled houses go to
														// AccumulateRowLordOfHouses.
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[lordSign.PlanetIndex].Split(',')[0])) && signComparer.DashaLords[divisor.DashaLevel] != lordSign.PlanetIndex && Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]] == Floor_Rasi[lordSign.PlanetIndex])
														{
															int[] arracri = astro.Lord_of_House(lordSign.PlanetIndex, Floor_Rasi, true);

															if (arracri != null)
																ArrayHelpers.ForEachWithIndex<int>(arracri, lordSign.AccumulateRowLordOfHouses);
														}
														lordSign.PlanetIndex++;
													}
												}
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[4])))
												{
													for (int PcseqL = 0; PcseqL < 10; PcseqL++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[PcseqL].Split(',')[0])))
														{
															// The dasha lord's house from GetHousePosition is
															// the same for every enabled slot; only the slot
															// index differs between the terms.
															planetIn = (byte)astro.GetHousePosition(signComparer.DashaLords[divisor.DashaLevel], Floor_Rasi, true);

															var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

															divisor.Total += typeVars._DashaVariablesForResearch.DashaLordInHouses[divisor.SubGroupIndex][divisor.DashaLevel][PcseqL][planetIn] *
																typeVars._DashaVariablesForResearch.DashaLordInHouses[divisor.SubGroupIndex][divisor.DashaLevel][PcseqL][0];
														}
													}
												}

												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[5])))
												{
													// For each enabled slot, IndicesOf finds the planets
													// among the first ten that sit in the dasha lord's
													// sign. Those that signComparer.IsDifferentSign
													// accepts go to houseFilter.Accumulate, with a new
													// context built for every slot.
													HouseLordFilter lordFilter = new HouseLordFilter();
													lordFilter.Value = 0;

													while (lordFilter.Value < 10)
													{
														HouseFilterContext houseFilter = new HouseFilterContext();
														houseFilter.LordFilter = lordFilter;
														houseFilter.SignComparer = signComparer;
														houseFilter.SubsetIndex = iteration;
														houseFilter.StyleIndex = filter;
														houseFilter.ViewIndex = row;
														houseFilter.Divisor = divisor;

														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[lordFilter.Value].Split(',')[0])))
														{
															int[] arr = ArrayHelpers.IndicesOf<byte>(Floor_Rasi.Take(10), Convert.ToByte(Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]]));

															houseFilter.Planets = arr.Where(signComparer.IsDifferentSign).ToArray();

															ArrayHelpers.ForEachWithIndex<int>(houseFilter.Planets, houseFilter.Accumulate);
														}
														lordFilter.Value++;
													}
												}
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[6])))
												{
													for (int PcseqN = 0; PcseqN < 10; PcseqN++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[PcseqN].Split(',')[0])))
														{
															// The position is Lord_of_Planet of the dasha lord's
															// sign.
															planetIn = (byte)astro.Lord_of_Planet(Convert.ToInt32(Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]]));

															var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

															divisor.Total += typeVars._DashaVariablesForResearch.DashaLordInHouseofPlanet[divisor.SubGroupIndex][divisor.DashaLevel][PcseqN][planetIn] *
																typeVars._DashaVariablesForResearch.DashaLordInHouseofPlanet[divisor.SubGroupIndex][divisor.DashaLevel][PcseqN][0];
														}
													}
												}

												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[7])))
												{
													for (int PcseqNk = 0; PcseqNk < 10; PcseqNk++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[PcseqNk].Split(',')[0])))
														{
															// The lord is read from PlanetOrder at the dasha
															// lord's nakshatra reduced by FloorRemainderFloat
															// over 9; flags 8 and 9 reuse the same lookup for
															// that lord's house and the houses it rules.
															planetIn = (byte)CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(Floor_Nakshtra[signComparer.DashaLords[divisor.DashaLevel]], 9f)];

															var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

															divisor.Total += typeVars._DashaVariablesForResearch.DashaLordInNakofPlanet[divisor.SubGroupIndex][divisor.DashaLevel][PcseqNk][planetIn] *
																typeVars._DashaVariablesForResearch.DashaLordInNakofPlanet[divisor.SubGroupIndex][divisor.DashaLevel][PcseqNk][0];
														}
													}
												}

												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[8])))
												{
													for (int PcseqNkh = 0; PcseqNkh < 10; PcseqNkh++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[PcseqNkh].Split(',')[0])))
														{
															int LocalPCa = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(Floor_Nakshtra[signComparer.DashaLords[divisor.DashaLevel]], 9f)];

															planetIn = (byte)astro.GetHousePosition((byte)LocalPCa, Floor_Rasi, true);

															var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

															divisor.Total += typeVars._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[divisor.SubGroupIndex][divisor.DashaLevel][PcseqNkh][planetIn] *
																typeVars._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[divisor.SubGroupIndex][divisor.DashaLevel][PcseqNkh][0];
														}
													}
												}

												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[9])))
												{
													// nakLordHouse receives the divisor through
													// ResultRow rather than through a Divisor property.
													HouseLordAspectCallback nakLordHouse = new HouseLordAspectCallback();
													nakLordHouse.SignComparer = signComparer;
													nakLordHouse.SubsetIndex = iteration;
													nakLordHouse.StyleIndex = filter;
													nakLordHouse.ViewIndex = row;
													nakLordHouse.ResultRow = divisor;
													nakLordHouse.PlanetIndex = 0;

													while (nakLordHouse.PlanetIndex < 10)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[nakLordHouse.PlanetIndex].Split(',')[0])))
														{
															int Pmn2 = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(Floor_Nakshtra[signComparer.DashaLords[divisor.DashaLevel]], 9f)];

															int[] nakLordHouses = astro.Lord_of_House((int)(byte)Pmn2, Floor_Rasi, true);

															if (nakLordHouses != null)
																ArrayHelpers.ForEachWithIndex<int>(nakLordHouses, nakLordHouse.AccumulateNakOfLordsOfHouse);
														}
														nakLordHouse.PlanetIndex++;
													}
												}
											}
										}
										else if (myCalc[0] == "LordPlnAspects")
										{
											// Aspect offsets are read from AspectOffsets at the
											// current dasha lord minus 1, so that lord must be at
											// least 1.
											if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[0])))
											{
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[1])))
												{
													for (int i1 = 0; i1 < 10; i1++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[i1].Split(',')[0])))
														{
															// AspectOffsets holds comma offsets per lord. Empty
															// entries are skipped.
															string[] ab = GlobalState.ReportCache.AspectOffsets[signComparer.DashaLords[divisor.DashaLevel] - 1].Split(',');

															int Klocal = astro.GetHousePosition(signComparer.DashaLords[divisor.DashaLevel], Floor_Rasi, true);

															for (int hh = 0; hh < ab.Length; hh++)
															{
																if (ab[hh].ToString() != "")
																{
																	// The aspected house is WrapToTwelve of the lord's
																	// house minus 1 plus the offset, so house 3 with
																	// offset 7 gives 9.
																	planetIn = (byte)CalculationHelpers.WrapToTwelve(Klocal - 1 + Convert.ToInt32(ab[hh]));

																	var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

																	divisor.Total += typeVars._DashaVariablesForResearch.AspectsHouse[divisor.SubGroupIndex][divisor.DashaLevel][i1][planetIn] *
																		typeVars._DashaVariablesForResearch.AspectsHouse[divisor.SubGroupIndex][divisor.DashaLevel][i1][0];
																}
															}
														}
													}
												}
												// Flags 2 and 3 apply only to lords below 8. For
												// each offset they find planets 1 to 9 standing in
												// the aspected sign, then score either the houses
												// those planets rule (flag 2) or the planets
												// themselves (flag 3).
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[2])))
												{
													AspectsHouseAccumulator aspectHouse = new AspectsHouseAccumulator();
													aspectHouse.SignComparer = signComparer;
													aspectHouse.SubsetIndex = iteration;
													aspectHouse.StyleIndex = filter;
													aspectHouse.ViewIndex = row;
													aspectHouse.Divisor = divisor;
													aspectHouse.SlotIndex = 0;

													while (aspectHouse.SlotIndex < 10)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[aspectHouse.SlotIndex].Split(',')[0])))
														{
															string[] ab = GlobalState.ReportCache.AspectOffsets[signComparer.DashaLords[divisor.DashaLevel] - 1].Split(',');

															for (int o = 0; o < ab.Length; o++)
															{
																if (ab[o].ToString() != "" && signComparer.DashaLords[divisor.DashaLevel] < 8)
																{
																	for (int kp = 1; kp <= 9; kp++)
																	{
																		if (Floor_Rasi[kp] == CalculationHelpers.WrapToTwelve(Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]] + Convert.ToInt32(ab[o]) - 1))
																		{
																			int[] arr_d = astro.Lord_of_House(kp, Floor_Rasi, true);

																			if (arr_d != null)
																				ArrayHelpers.ForEachWithIndex<int>(arr_d, aspectHouse.Accumulate);
																		}
																	}
																}
															}
														}
														aspectHouse.SlotIndex++;
													}
												}
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[3])))
												{
													for (int i1 = 0; i1 < 10; i1++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[i1].Split(',')[0])))
														{
															string[] ab = GlobalState.ReportCache.AspectOffsets[signComparer.DashaLords[divisor.DashaLevel] - 1].Split(',');

															for (int o = 0; o < ab.Length; o++)
															{
																if ((ab[o].ToString() != "") && (signComparer.DashaLords[divisor.DashaLevel] < 8))
																{
																	for (int kp = 1; kp <= 9; kp++)
																	{
																		if (Floor_Rasi[kp] == CalculationHelpers.WrapToTwelve(Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]] + Convert.ToInt32(ab[o]) - 1))
																		{
																			var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

																			divisor.Total += typeVars._DashaVariablesForResearch.AspectsPlanet[divisor.SubGroupIndex][divisor.DashaLevel][i1][kp] *
																				typeVars._DashaVariablesForResearch.AspectsPlanet[divisor.SubGroupIndex][divisor.DashaLevel][i1][0];
																		}
																	}
																}
															}
														}
													}
												}
												// Flags 4 and 5 reverse the direction: planets 1 to
												// 7 whose offsets from their own sign reach the
												// dasha lord's sign are taken as aspecting it. Flag
												// 4 scores the houses they rule and flag 5 the
												// planets.
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[4])))
												{
													AspectedByLordHouseAccumulator aspectedBy = new AspectedByLordHouseAccumulator();
													aspectedBy.SignComparer = signComparer;
													aspectedBy.SubsetIndex = iteration;
													aspectedBy.StyleIndex = filter;
													aspectedBy.ViewIndex = row;
													aspectedBy.Divisor = divisor;
													aspectedBy.PlanetIndex = 0;

													while (aspectedBy.PlanetIndex < 10)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[aspectedBy.PlanetIndex].Split(',')[0])))
														{
															for (int Nseq = 1; Nseq <= 7; Nseq++)
															{
																string[] ab = GlobalState.ReportCache.AspectOffsets[Nseq - 1].Split(',');

																for (int o = 0; o < ab.Length; o++)
																{
																	if ((ab[o].ToString() != "") && (Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]] == CalculationHelpers.WrapToTwelve(Floor_Rasi[Nseq] + Convert.ToInt32(ab[o]) - 1)))
																	{
																		int[] arr_aal = astro.Lord_of_House(Nseq, Floor_Rasi, true);

																		if (arr_aal != null)
																			ArrayHelpers.ForEachWithIndex<int>(arr_aal, aspectedBy.Accumulate);
																	}
																}
															}
														}
														aspectedBy.PlanetIndex++;
													}
												}
												if (Convert.ToBoolean(Convert.ToByte(myCalc[1].Split(',')[5])))
												{
													for (int i1 = 0; i1 < 10; i1++)
													{
														if (Convert.ToBoolean(Convert.ToByte(Fdashapln[i1].Split(',')[0])))
														{
															for (int Nseq = 1; Nseq <= 7; Nseq++)
															{
																string[] ab = GlobalState.ReportCache.AspectOffsets[Nseq - 1].Split(',');

																for (int o = 0; o < ab.Length; o++)
																{
																	if ((ab[o].ToString() != "") && (Floor_Rasi[signComparer.DashaLords[divisor.DashaLevel]] == CalculationHelpers.WrapToTwelve(Floor_Rasi[Nseq] + Convert.ToInt32(ab[o]) - 1)))
																	{
																		var typeVars = GlobalState.ReportCache.ResearchVariableSet._ResearchTypeVariables[row.Index][filter.Index][signComparer.PlacementIndex][iteration.Step][divisor.SexIndex];

																		divisor.Total += typeVars._DashaVariablesForResearch.AspectedByPlanet[divisor.SubGroupIndex][divisor.DashaLevel][i1][Nseq] *
																		typeVars._DashaVariablesForResearch.AspectedByPlanet[divisor.SubGroupIndex][divisor.DashaLevel][i1][0];
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
							// Passes advance even when skipped, so the loop ends one past
							// SexfilGender2.
							divisor.SexIndex++;
						}
					}
				}
				// The slot advances whether or not its Filter flag was set, so a disabled slot
				// changes nothing.
				filter.Index++;
			}
		}

		// Once every rule has run, TotalResult holds the record's complete score.
		TotalResult = divisor.Total;

		// Records of subgroup 1 or 2 are tallied by sign, with a total of exactly 0 counted as
		// non-negative; other subgroups are not tallied here.
		if ((Convert.ToInt32(rowarray[i]["SubGroupNo"]) == 1) && (TotalResult < 0))
		{
			totalrec[0]++;
		}
		else if ((Convert.ToInt32(rowarray[i]["SubGroupNo"]) == 1) && (TotalResult >= 0))
		{
			result[0]++;
		}
		else if ((Convert.ToInt32(rowarray[i]["SubGroupNo"]) == 2) && (TotalResult < 0))
		{
			totalrec[1]++;
		}
		else if ((Convert.ToInt32(rowarray[i]["SubGroupNo"]) == 2) && (TotalResult >= 0))
		{
			result[1]++;
		}

		// ResultCounts is recomputed after each record. Slot 0 starts at subgroup 1's negative
		// count and slot 1 at subgroup 2's non-negative count, and each takes the smaller tally of
		// its group once more than two earlier records of that group were seen. For example,
		// subgroup 1 with 4 negative and 1 non-negative after four earlier records gives 1.
		ResultCounts[0] = totalrec[0];

		ResultCounts[1] = result[1];

		if ((totalrec[0] > result[0]) && (TotalRec[0] > 2))
		{
			ResultCounts[0] = result[0];
		}
		if ((totalrec[1] < result[1]) && (TotalRec[1] > 2))
		{
			ResultCounts[1] = totalrec[1];
		}

		// TotalRec counts scored records of subgroups 1 and 2 and is incremented only after the
		// check above, so that check sees the count of earlier records.
		if (Convert.ToInt32(rowarray[i]["SubGroupNo"]) == 1)
		{
			TotalRec[0]++;
		}
		else if (Convert.ToInt32(rowarray[i]["SubGroupNo"]) == 2)
		{
			TotalRec[1]++;
		}

		// The running total is indexed by SubGroupNo - 1. The array is sized by SubGroupNumbers.Count, so
		// each SubGroupNo must be between 1 and that count.
		TotalResult1[(Convert.ToInt32(rowarray[i]["SubGroupNo"])) - 1] = TotalResult1[(Convert.ToInt32(rowarray[i]["SubGroupNo"])) - 1] + TotalResult;

		// GrandTotal is rounded by formatting with two decimals and parsing back, so 3.14159
		// becomes 3.14.
		rowNewData["GrandTotal"] = Convert.ToDouble(
			String.Format("{0:f2}", TotalResult));

		// Probability is 0 in every row at this point, before ApplyProbabilityFromBands receives
		// the table.
		rowNewData["Probability"] = 0;

		dtData.Rows.Add(rowNewData);

		TotalResult = 0;

		divisor.Total = 0f;
	}

	// TotalRecords receives the per-subgroup counts through PassThroughInt before Divide is
	// applied.
	divisor.TotalRecords = TotalRec.Select(new Func<int, int>(PassThroughInt)).ToArray();

	// Each subgroup's summed score is passed with its index to divisor.Divide to form TotalRow.
	// ApplyProbabilityFromBands then receives the table and these values, and the table it returns
	// replaces dtData.
	TotalRow = TotalResult1.Select(new Func<double, int, double>(divisor.Divide)).ToArray();

	dtData = CalculationHelpers.ApplyProbabilityFromBands(dtData, TotalRow);

	// ActiveSet was replaced by each record's set inside the loop, so the copy taken at the start
	// is put back here.
	GlobalFunction.ActiveSet = myCopySet;

	// The grid is unbound and then bound to the final table's default view, the same table the
	// caller gets back through dtData.
	dataGrid11.ItemsSource = null;

	dataGrid11.ItemsSource = dtData.DefaultView;

	// The counts reflect the state after the last record; with no records both entries stay 0.
	return ResultCounts;
}
    }
}
