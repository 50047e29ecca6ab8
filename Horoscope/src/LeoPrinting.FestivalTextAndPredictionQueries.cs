/*
 * Builds printable content in four ways: a yearly festival listing appended to a StringBuilder, a
 * font-family name chosen from the global language settings, SQL text for prediction lookups, and
 * a scaled text block added to Page. The two query builders work through a '$'-separated spec one
 * part at a time. For each part they switch the global ActiveSet to the male or female set,
 * recompute astronomy data, compute a key value, and then put back a SetClass filled from the
 * earlier active set. Both replace the contents of BuiltQueries. RenderPredictionBlock loads its
 * text from dtHeaderTable into gPredictionText and then lays it out word by word.
 */
using System;
using System.Collections;
using System.Data;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Works in two passes through an in-memory DataTable. The first pass turns each festival
		/// into a row and adds a heading row (Date 0) whenever the month changes. The second pass
		/// writes a title line, then a month heading wherever MonthNo changes, then one line per
		/// festival.
		/// </summary>
		private void BuildFestivalReport2(ref StringBuilder report)
		{
			Hashtable festivalNames = default(Hashtable);
			Hashtable festivalDates = default(Hashtable);
			Hashtable auxTable1 = default(Hashtable);
			Hashtable auxTable2 = default(Hashtable);
			Hashtable weekdays = default(Hashtable);
			int festivalCount = 0;
			this.LoadDtTypes();
			DallaRa.DtType startDate = default(DallaRa.DtType);
			startDate.Day = this.StartDate.Day;
			startDate.Month = this.StartDate.Month;
			startDate.Year = this.StartDate.Year;
			DallaRa.DtType endDate = default(DallaRa.DtType);
			endDate.Day = this.EndDate.Day;
			endDate.Month = this.EndDate.Month;
			endDate.Year = this.EndDate.Year;
			string reportKey = "";
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			DataTable dataTable = new DataTable();
			DataColumnCollection columns = dataTable.Columns;
			DataColumn[] newColumns = new DataColumn[7]
			{
				new DataColumn("SNo", typeof(int)),
				new DataColumn("FestivalType", typeof(int)),
				new DataColumn("Date", typeof(int)),
				new DataColumn("MonthNo", typeof(int)),
				new DataColumn("Year", typeof(int)),
				new DataColumn("FestivalValue", typeof(string)),
				new DataColumn("Vaar", typeof(string))
			};
			columns.AddRange(newColumns);
			CalculationHelpers calculationHelpers = new CalculationHelpers();
			string title = "";
			int serialNo = 0;
			int currentMonth = 0;
			DataRow dataRow = default(DataRow);
			int festivalType = 0;
			panchang.FillSubEventFlag = false;
			reportKey = "Festival-FP";
			// The returned hashtables are keyed by int indexes 0..festivalCount-1, and each
			// festivalDates entry is read as a "day/month/year" string. For example, "14/1/2024"
			// gives day 14, month 1 and year 2024.
			festivalCount = panchang.PanchangYearlyFestivalReport_FP(startDate, endDate, reportKey, out festivalNames, out festivalDates, out auxTable1, out auxTable2, out weekdays, this.ChartType);
			festivalType = 1;
			for (int i = 0; i < festivalCount; i++)
			{
				// currentMonth starts at 0, so the first festival always gets a heading row. For
				// dates 5/3, 20/3 and 2/4 the rows are: heading March (SNo 1), 5 (2), 20 (3),
				// heading April (4), 2 (5).
				if (currentMonth != Convert.ToInt32(festivalDates[i].ToString().Split('/')[1]))
				{
					currentMonth = Convert.ToInt32(festivalDates[i].ToString().Split('/')[1]);
					serialNo++;
					dataRow = dataTable.NewRow();
					dataRow["SNo"] = serialNo;
					dataRow["FestivalType"] = festivalType;
					dataRow["Date"] = 0;
					dataRow["MonthNo"] = currentMonth;
					dataRow["Year"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[2]);
					// Vaar is a string column, so this stores the text "0". Heading rows are
					// skipped when lines are written, so this value is never looked up in
					// WeekdayNames.
					dataRow["Vaar"] = 0;
					dataRow["FestivalValue"] = "";
					dataTable.Rows.Add(dataRow);
				}
				serialNo++;
				dataRow = dataTable.NewRow();
				dataRow["SNo"] = serialNo;
				dataRow["FestivalType"] = festivalType;
				dataRow["Date"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[0]);
				dataRow["MonthNo"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[1]);
				dataRow["Year"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[2]);
				// Vaar holds the weekday index that the second pass uses to look up WeekdayNames.
				dataRow["Vaar"] = Convert.ToInt32(weekdays[i]);
				dataRow["FestivalValue"] = festivalNames[i].ToString();
				dataTable.Rows.Add(dataRow);
			}
			title = "Vrat, Parv and Jayanti";
			// Chart types 0 and 11 keep the English title, and every other chart type uses the
			// alternate title text.
			if (this.ChartType != 0 && this.ChartType != 11)
			{
				title = "ozr] ioZ ,oa t;afr;ka";
			}
			string[] headerParts = new string[6]
			{
				title,
				" ",
				startDate.Year.ToString(),
				this.Separator,
				null,
				null
			};
			// The header shows the full start year and the end year minus 2000. For 2024 and 2025
			// the header reads "2024" + Separator + "25", and an end year of 2005 would print "5".
			headerParts[4] = (endDate.Year - 2000).ToString();
			headerParts[5] = "\r\n\r\n";
			report.Append(string.Concat(headerParts));
			// currentMonth is reset so that the first table row prints its month heading again.
			currentMonth = 0;
			for (int j = 0; j < dataTable.Rows.Count; j++)
			{
				// Column 3 is MonthNo and column 4 is Year. The month heading text comes from MonthNames
				// with a zero-based index, so MonthNo must be 1..12.
				if (currentMonth != Convert.ToInt32(dataTable.Rows[j][3]))
				{
					DataRow monthRow = dataTable.Rows[j];
					currentMonth = Convert.ToInt32(monthRow[3]);
					object[] monthParts = new object[5]
					{
						"\r\n",
						this.MonthNames[currentMonth - 1],
						" ",
						Convert.ToInt32(monthRow[4]),
						"\r\n"
					};
					report.Append(string.Concat(monthParts));
				}
				string[] lineParts = new string[6];
				// Column 2 is Date, column 6 is Vaar and column 5 is FestivalValue. The day is
				// zero-padded to two digits, so 7 prints as "07".
				int day = Convert.ToInt32(dataTable.Rows[j][2]);
				// Heading rows have Date 0 and only start the month, so they produce no line.
				if (day == 0)
				{
					continue;
				}
				lineParts[0] = day.ToString().PadLeft(2, '0');
				lineParts[1] = "\t\t";
				lineParts[2] = this.WeekdayNames[Convert.ToInt32(dataTable.Rows[j][6])];
				lineParts[3] = "\t\t";
				lineParts[4] = dataTable.Rows[j][5].ToString();
				lineParts[5] = "\r\n";
				report.Append(string.Concat(lineParts));
			}
			// Clears the global active set once the report text has been built.
			DallaRa.GlobalFunction.ActiveSet = null;
		}

		/// <summary>
		/// Maps the pair TableLangName and LanguageFontCode to a font family name. Hindi, Nepali
		/// and Marathi share the same mapping for codes 1 and 2, and Punjabi also accepts code 8.
		/// Any pair not listed, including an unknown language, returns an empty string.
		/// </summary>
		private string GetFontName()
		{
			string result = "";
			if (DallaRa.GlobalFunction.TableLangName == "English")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 2)
				{
					result = "LeoPalmEng01";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Hindi" || DallaRa.GlobalFunction.TableLangName == "Nepali")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 1)
				{
					result = "LeoPalmHindi";
				}
				else if (DallaRa.GlobalFunction.LanguageFontCode == 2)
				{
					result = "LeoPalmHindi01K010";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Gujarati")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 3)
				{
					result = "LeoPalmGuj01";
				}
				else if (DallaRa.GlobalFunction.LanguageFontCode == 4)
				{
					result = "LeoPalmGuj";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Marathi")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 1)
				{
					result = "LeoPalmHindi";
				}
				else if (DallaRa.GlobalFunction.LanguageFontCode == 2)
				{
					result = "LeoPalmHindi01K010";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Punjabi")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 1)
				{
					result = "LeoPalmHindi";
				}
				else if (DallaRa.GlobalFunction.LanguageFontCode == 2)
				{
					result = "LeoPalmHindi01K010";
				}
				else if (DallaRa.GlobalFunction.LanguageFontCode == 8)
				{
					result = "LeoPunjabi";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Bengali")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 7)
				{
					result = "LeoBengali";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Tamil")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 5)
				{
					result = "LeoTamil";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Telugu")
			{
				if (DallaRa.GlobalFunction.LanguageFontCode == 6)
				{
					result = "LeoTelugu";
				}
			}
			else if (DallaRa.GlobalFunction.TableLangName == "Oriya" && DallaRa.GlobalFunction.LanguageFontCode == 10)
			{
				result = "LeoOrriya";
			}
			return result;
		}

		/// <summary>
		/// Parses a '$'-separated query spec into SQL text. Every part except the last two is
		/// "subject:column:keyName:keyExpr". The second-to-last part is the table name, and the
		/// last part is not read here. Built queries are also stored in BuiltQueries, and the last one
		/// built is returned.
		/// </summary>
		private string ParsePredictionQuery(string queryText, out bool hasMultipleKeys)
		{
			string query = "";
			string condition = "";
			string keyColumn = "";
			int keyCount = 0;
			string[] parts = queryText.Split(new char[1] { '$' });
			string[] fields = null;
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			int subject = 1;
			DallaRa.SetClass savedSet = null;
			int keyInput = 0;
			int valueCount = 0;
			byte pindex = 0;
			Hashtable values = new Hashtable();
			int conditionValue = 0;
			Hashtable keys = new Hashtable();
			// hasMultipleKeys reflects only the last part processed, because every part overwrites
			// it.
			hasMultipleKeys = false;
			// The last two '$' parts are never split here. A subject of 1 selects MaleSet, and any
			// other number selects FemaleSet.
			for (int i = 0; i < parts.Length - 2; i++)
			{
				fields = parts[i].Split(new char[1] { ':' });
				subject = Convert.ToInt32(fields[0]);
				if (subject == 1)
				{
					// The current active set is copied into savedSet before switching, and
					// savedSet is put back at the end of the iteration.
					savedSet = new DallaRa.SetClass();
					savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
					DallaRa.GlobalFunction.ActiveSet = null;
					DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
					// Astronomy data is recomputed for the newly selected set before
					// CalcPredictionKeysVars reads from it.
					Astronomy.SetAstroData();
				}
				else
				{
					savedSet = new DallaRa.SetClass();
					savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
					DallaRa.GlobalFunction.ActiveSet = null;
					DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
					Astronomy.SetAstroData();
				}
				// The first part starts the condition, and every later part appends to it with "
				// and ".
				if (i == 0)
				{
					if (fields[3].Length > 0)
					{
						if (fields[3].ToLower().Contains("<pindex>"))
						{
							// After "<pindex>" is replaced with PageIndex, the text must have the
							// form "a+b". For example, "<pindex>+2" with PageIndex 3 becomes
							// "3+2", so keyInput is 5; when alas and alat are both "Yes", Year is
							// added too, giving 2029 for Year 2024.
							fields[3] = fields[3].ToLower().Replace("<pindex>", PageIndex.ToString());
							if (alas == "Yes" && alat == "Yes")
							{
								keyInput = Year + Convert.ToInt32(fields[3].Split('+')[0]) + Convert.ToInt32(fields[3].Split('+')[1]);
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
							}
							else
							{
								keyInput = Convert.ToInt32(fields[3].Split('+')[0]) + Convert.ToInt32(fields[3].Split('+')[1]);
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
							}
							// A nonzero valueCount means CalcPredictionKeysVars filled
							// values[0..valueCount-1] with several candidate keys, rather than a
							// single pindex.
							if (valueCount == 0)
							{
								hasMultipleKeys = false;
							}
							else
							{
								hasMultipleKeys = true;
							}
							conditionValue = Convert.ToInt32(pindex);
						}
						else
						{
							// A plain number is used as keyInput directly. In this branch it is
							// the year argument, not keyInput, that gets PageIndex added when alas
							// and alat are both "Yes".
							keyInput = Convert.ToInt32(fields[3]);
							if (alas == "Yes" && alat == "Yes")
							{
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, Year + PageIndex, ref values, ref valueCount, ref pindex);
							}
							else
							{
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
							}
							if (valueCount == 0)
							{
								hasMultipleKeys = false;
							}
							else
							{
								hasMultipleKeys = true;
							}
							conditionValue = Convert.ToInt32(pindex);
						}
					}
					else
					{
						// With an empty key expression, keyInput keeps its earlier value: 0 on the
						// first part, or the value left by a previous part.
						if (alas == "Yes" && alat == "Yes")
						{
							DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, Year + PageIndex, ref values, ref valueCount, ref pindex);
						}
						else
						{
							DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
						}
						if (valueCount == 0)
						{
							hasMultipleKeys = false;
						}
						else
						{
							hasMultipleKeys = true;
						}
						conditionValue = Convert.ToInt32(pindex);
					}
					// A multi-key column is left out of the condition. Its name and values are
					// saved in keyColumn and keys so the loop after the parts can emit one query
					// per key.
					if (hasMultipleKeys)
					{
						keyColumn = fields[1];
						keyCount = valueCount;
						keys.Clear();
						for (int j = 0; j < keyCount; j++)
						{
							keys.Add(j, values[j].ToString());
						}
					}
					else
					{
						// Single-key case: the column is compared with pindex. For example, column
						// "Col" with pindex 5 starts the condition as "Col=5".
						condition = fields[1] + "=" + conditionValue;
					}
				}
				else
				{
					if (fields[3].Length > 0)
					{
						if (fields[3].ToLower().Contains("<pindex>"))
						{
							fields[3] = fields[3].ToLower().Replace("<pindex>", PageIndex.ToString());
							if (alas == "Yes" && alat == "Yes")
							{
								keyInput = Year + Convert.ToInt32(fields[3].Split('+')[0]) + Convert.ToInt32(fields[3].Split('+')[1]);
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
							}
							else
							{
								keyInput = Convert.ToInt32(fields[3].Split('+')[0]) + Convert.ToInt32(fields[3].Split('+')[1]);
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
							}
							if (valueCount == 0)
							{
								hasMultipleKeys = false;
							}
							else
							{
								hasMultipleKeys = true;
							}
							conditionValue = Convert.ToInt32(pindex);
						}
						else
						{
							keyInput = Convert.ToInt32(fields[3]);
							if (alas == "Yes" && alat == "Yes")
							{
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, Year + PageIndex, ref values, ref valueCount, ref pindex);
							}
							else
							{
								DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
							}
							if (valueCount == 0)
							{
								hasMultipleKeys = false;
							}
							else
							{
								hasMultipleKeys = true;
							}
							conditionValue = Convert.ToInt32(pindex);
						}
					}
					else
					{
						if (alas == "Yes" && alat == "Yes")
						{
							DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, Year + PageIndex, ref values, ref valueCount, ref pindex);
						}
						else
						{
							DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, (int)Year, ref values, ref valueCount, ref pindex);
						}
						if (valueCount == 0)
						{
							hasMultipleKeys = false;
						}
						else
						{
							hasMultipleKeys = true;
						}
						conditionValue = Convert.ToInt32(pindex);
					}
					// A later multi-key part overwrites keyColumn and keys, so only the last
					// multi-key part is turned into separate queries.
					if (hasMultipleKeys)
					{
						keyColumn = fields[1];
						keyCount = valueCount;
						keys.Clear();
						for (int k = 0; k < keyCount; k++)
						{
							keys.Add(k, values[k].ToString());
						}
					}
					else if (condition.Length > 1)
					{
						condition = condition + " and " + fields[1] + "=" + conditionValue;
					}
					else
					{
						condition = condition + fields[1] + "=" + conditionValue;
					}
				}
				// Puts back the saved set so that the next part, and the caller, start from the
				// set that was active before the switch.
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = savedSet;
				savedSet = null;
			}
			// BuiltQueries is cleared, so it only ever holds the queries from this call.
			BuiltQueries.Clear();
			// One query is built per key, stored under indexes 0..keyCount-1, and the last one is
			// returned. With condition "A=2", keyColumn "B" and keys 7 and 9, the two queries end
			// in "where A=2 and B=7" and "where A=2 and B=9".
			if (keyCount > 0)
			{
				for (int l = 0; l < keyCount; l++)
				{
					query = "Select Text from [" + parts[parts.Length - 2] + "] where " + condition + " and " + keyColumn + "=" + Convert.ToInt32(keys[l]);
					BuiltQueries.Add(l, query);
				}
			}
			else
			{
				query = "Select Text from [" + parts[parts.Length - 2] + "] where " + condition;
				// This branch is reached when no part set a positive key count, so the query is
				// stored under the last valueCount, which is 0 whenever no part reported values.
				BuiltQueries.Add(valueCount, query);
			}
			return query;
		}

		/// <summary>
		/// Same spec format as ParsePredictionQuery, but every key is computed from the given
		/// keyInput, positions and degrees. Each key adds one equality, and exactly one query is
		/// stored in BuiltQueries under index 0.
		/// </summary>
		private string BuildSimpleQuery(string queryText, int keyInput, short[] positions, double[] degrees)
		{
			string query = "";
			string condition = "";
			int conditionValue = 0;
			string[] parts = queryText.Split(new char[1] { '$' });
			string[] fields = null;
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			int subject = 1;
			DallaRa.SetClass savedSet = null;
			byte pindex = 0;
			for (int i = 0; i < parts.Length - 2; i++)
			{
				fields = parts[i].Split(new char[1] { ':' });
				subject = Convert.ToInt32(fields[0]);
				if (subject == 1)
				{
					savedSet = new DallaRa.SetClass();
					savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
					DallaRa.GlobalFunction.ActiveSet = null;
					DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
					Astronomy.SetAstroData();
				}
				else
				{
					savedSet = new DallaRa.SetClass();
					savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
					savedSet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
					DallaRa.GlobalFunction.ActiveSet = null;
					DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
					Astronomy.SetAstroData();
				}
				if (i == 0)
				{
					// This overload takes the caller's keyInput, positions and degrees, so the
					// same inputs are used for every part and only the key name in fields[2]
					// changes. Only fields 0 to 2 are read.
					DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, positions, degrees, ref pindex);
					conditionValue = Convert.ToInt32(pindex);
					condition = fields[1] + "=" + conditionValue;
				}
				else
				{
					DallaRa.GlobalFunction.CalcPredictionKeysVars(fields[2], keyInput, positions, degrees, ref pindex);
					conditionValue = Convert.ToInt32(pindex);
					if (condition.Length > 1)
					{
						condition = condition + " and " + fields[1] + "=" + conditionValue;
					}
					else
					{
						condition = condition + fields[1] + "=" + conditionValue;
					}
				}
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = savedSet;
				savedSet = null;
			}
			BuiltQueries.Clear();
			// For the spec "1:ColA:k1:$2:ColB:k2:$Table$x" with pindex values 3 and 7, the result
			// is "Select Text from [Table] where ColA=3 and ColB=7".
			query = "Select Text from [" + parts[parts.Length - 2] + "] where " + condition;
			BuiltQueries.Add(0, query);
			return query;
		}

		/// <summary>
		/// The template is split on "*#*". Item 0 selects the language mode, items 2 to 7 are
		/// "name:value" settings (alignment, bold, italic, extra size and two Yes/No flags), and
		/// the last item is a '$' spec. The third-from-last part of that spec is read as
		/// "tableInfo:columnName". The text and font found in dtHeaderTable are laid out inside a
		/// Viewbox at the scaled position.
		/// </summary>
		private void RenderPredictionBlock(double left, double right, double top, double bottom, double width, double height, string template)
		{
			BaseOffset = 0;
			ComputeScale(width, height);
			// The smaller of the two scale factors is used for font sizes, so the text fits both
			// dimensions.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			double offsetX = ScaleHorizontal(left);
			double offsetY = ScaleVertical(top);
			string blockSeparator = "*#*";
			string[] templateParts = template.Split(new string[1] { blockSeparator }, StringSplitOptions.None);
			DallaRa.GlobalFunction.gPredictionText = "";
			FontWeight fontWeight = FontWeights.Normal;
			FontStyle fontStyle = FontStyles.Normal;
			int extraSize = 0;
			TextAlignment alignment = TextAlignment.Center;
			string fontName = "LeoPalmEng01";
			// With six or fewer items, the defaults apply: centered, normal weight and style, the
			// default font, and empty text. The word loop then sees a single empty word.
			if (templateParts.Length > 5)
			{
				if (templateParts[2].Split(':')[1] == "Left")
				{
					alignment = TextAlignment.Left;
				}
				else if (templateParts[2].Split(':')[1] == "Right")
				{
					alignment = TextAlignment.Right;
				}
				else if (templateParts[2].Split(':')[1] == "Center")
				{
					alignment = TextAlignment.Center;
				}
				else if (templateParts[2].Split(':')[1] == "Justify")
				{
					alignment = TextAlignment.Justify;
				}
				if (templateParts[3].Split(':')[1] == "Yes")
				{
					fontWeight = FontWeights.Bold;
				}
				if (templateParts[4].Split(':')[1] == "Yes")
				{
					fontStyle = FontStyles.Italic;
				}
				if (templateParts[5].Split(':')[1] != "")
				{
					extraSize = Convert.ToInt32(templateParts[5].Split(':')[1]);
				}
				string[] lastParts = templateParts[templateParts.Length - 1].Split(new char[1] { '$' });
				string columnName = lastParts[lastParts.Length - 3].Split(':')[1];
				string tableInfo = lastParts[lastParts.Length - 3].Split(':')[0];
				string[] suffixes = new string[2]
				{
					"Heading",
					"Notes"
				};
				int number = 0;
				// When item 6 is "No", item 7 is "Yes" and PageIndex is positive, the number in
				// tableInfo is shifted by PageIndex. For example, "Heading3" with PageIndex 2
				// becomes "Heading5", and a bare "Notes" becomes "Notes2".
				if (templateParts[6].Split(':')[1] == "No")
				{
					// Reading templateParts[6] and templateParts[7] requires at least eight items, although the
					// guard above only ensures six.
					if (templateParts[7].Split(':')[1] == "Yes" && PageIndex > 0)
					{
						string numberText = tableInfo.Replace(suffixes[0], "").Replace(suffixes[1], "").Trim();
						if (numberText.Length > 0)
						{
							number = Convert.ToInt32(numberText);
							tableInfo = tableInfo.Replace(number.ToString(), "");
						}
						number += PageIndex;
						tableInfo = tableInfo + "" + number;
					}
				}
				byte languageIndex = 0;
				if (templateParts[0] == "English Like")
				{
					languageIndex = 0;
				}
				else if (templateParts[0] == "Hindi Like")
				{
					languageIndex = 1;
				}
				else
				{
					languageIndex = ChartType;
				}
				string languageFont = "Leo" + GlobalState.IntToLanguageName(languageIndex);
				// The font name comes from the same column of the 'TableFont' row, so that row
				// must exist. A missing tableInfo row only leaves the text empty.
				DataRow[] rows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='TableFont'");
				fontName = rows[0][columnName].ToString();
				rows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='" + tableInfo + "'");
				if (rows.Length == 0)
				{
					DallaRa.GlobalFunction.gPredictionText = "";
				}
				else
				{
					DallaRa.GlobalFunction.gPredictionText = rows[0][columnName].ToString();
				}
			}
			// Each size is (base + extraSize) * scale, truncated to an int. For example, a base of
			// 10, an extra size of 2 and a scale of 1.5 give 18. Only TitleFontSize is used by the
			// runs below.
			SmallFontSize2 = (int)((double)(BaseSize + extraSize) * scale);
			TitleFontSize = (int)((double)(HeaderFontBase + extraSize) * scale);
			TitleFontSize2 = (int)((double)(TitleFontBase + extraSize) * scale);
			FontFamily font = new FontFamily(fontName);
			StackPanel stackPanel = new StackPanel();
			stackPanel.Width = width * WidthScale;
			stackPanel.Height = height * HeightScale;
			// Only the left and top margins are scaled; the right and bottom margins are passed
			// through unchanged.
			stackPanel.Margin = new Thickness(offsetX, offsetY, right, bottom);
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			StackPanel innerPanel = new StackPanel();
			innerPanel.Width = width * WidthScale;
			innerPanel.Height = height * HeightScale;
			innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
			TextBlock textBlock = new TextBlock();
			textBlock.TextAlignment = alignment;
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Run run = new Run();
			// The text is split on single spaces and each word gets its own Run, so consecutive
			// spaces produce empty words. Each word goes through ReplacePredictionYear, and a
			// trailing space is added back.
			string[] words = DallaRa.GlobalFunction.gPredictionText.Split(' ');
			string wordText = "";
			for (int i = 0; i < words.Length; i++)
			{
				run = new Run();
				run.FontSize = TitleFontSize;
				run.FontFamily = font;
				run.FontWeight = fontWeight;
				run.FontStyle = fontStyle;
				wordText = ReplacePredictionYear(words[i], width * ScaleX, Fonts.TextFamily09, left, top, width, height);
				run.Text = wordText + " ";
				textBlock.Inlines.Add(run);
			}
			innerPanel.Children.Add(textBlock);
			viewbox.Child = innerPanel;
			stackPanel.Children.Add(viewbox);
			Page.Children.Add(stackPanel);
		}
	}
}
