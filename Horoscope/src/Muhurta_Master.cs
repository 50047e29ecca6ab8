/*
 * Lets the user add, rename, delete and save muhurta groups and the muhurtas inside them. It keeps
 * two stores in step: the rule table muhurthaaccess in the "LeoMaster" database, and the name
 * table MuhurthaMaster in the database named by langDbName. Each action reads the current
 * selection from MuhurtaValues, whose Flag is the group index and whose Status is the muhurta
 * index. MVtoString flattens the on-screen settings into a string array, and slots 4 to 36
 * (leaving out 31) map in order onto the rule columns. After a successful change the handlers call
 * GlobalFunction.GetConnectionForMuhurta and then rerun Muhurta_Master_Loaded with isRefreshing
 * set, so the screen reloads from the changed tables.
 */
using CityDB;
using DallaRa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
namespace Horoscope
{
	public partial class Muhurta_Master : UserControl
	{
		/// <summary>
		/// Creates a group whose first muhurta, sub index 1, copies the rule settings now on
		/// screen. Slot 1 holds the group name and slot 3 the muhurta name taken from ComboBox2.
		/// Neither name goes into the rule row; both are written only to MuhurthaMaster below.
		/// </summary>
		private void AddNewCat(byte maxCatIndex,string newCatName)
		{
			string[] strParam=MVtoString(MuhurtaValues);
			strParam[0]=maxCatIndex.ToString();
			strParam[1]=newCatName;
			strParam[2]="1";
			strParam[3]=ComboBox2.Text.ToString();
			string strQueryAccess = string.Empty;
			// Values follow the column list in order. The two indexes and Period (slot 6) are left
			// unquoted, and every other value is quoted text. Slot 31 is skipped, so slots 32 to
			// 36 fill SpecialCheck through VastuSpecial.
			strQueryAccess=("insert into muhurthaaccess"+"(CategoryIndex, SubIndex, FromTime, ToTime, Period, Nakshatra, Tithi, Karan, Yoga, Vaar, SunInSign, TaraBala, ChandraBala, SuryaBala, VivahSpecial, YatraSpecialCheck, PlanetCombust, InauspiciousYoga, InauspiciousTithi, AuspiciousYoga, AuspiciousTithi, MoonInHouse, LagnaNature, PlanetInHouse, Chaugharia, Hora, Rahukaal, [Direction_TimeSetting], MoonInSign,SpecialCheck,Eclipse,MahPaksh,SunInSign_Sayan,VastuSpecial)"+
	" values("+strParam[0]+
	","+strParam[2]+","+
	"'"+strParam[4]+"'"+
	",'"+strParam[5]+"'"+
	","+strParam[6]+
	",'"+strParam[7]+"'"+
	",'"+strParam[8]+"'"+
	",'"+strParam[9]+"'"+
	",'"+strParam[10]+"'"+
	",'"+strParam[11]+"'"+
	",'"+strParam[12]+"'"+
	",'"+strParam[13]+"'"+
	",'"+strParam[14]+"'"+
	",'"+strParam[15]+"'"+
	",'"+strParam[16]+"'"+
	",'"+strParam[17]+"'"+
	",'"+strParam[18]+"'"+
	",'"+strParam[19]+"'"+
	",'"+strParam[20]+"'"+
	",'"+strParam[21]+"'"+
	",'"+strParam[22]+"'"+
	",'"+strParam[23]+"'"+
	",'"+strParam[24]+"'"+
	",'"+strParam[25]+"'"+
	",'"+strParam[26]+"'"+
	",'"+strParam[27]+"'"+
	",'"+strParam[28]+"'"+
	",'"+strParam[29]+"'"+
	",'"+strParam[30]+"'"+
	",'"+strParam[32]+"'"+
	",'"+strParam[33]+"'"+
	",'"+strParam[34]+"'"+
	",'"+strParam[35]+"'"+
	",'"+ strParam[36]+"')");
			DBModule.GetExecuteNonQuery(strQueryAccess,"LeoMaster",true);
			// The name row is inserted with only its two keys, so that the three updates below
			// have a row to set.
			string strQueryMain =("insert into MuhurthaMaster(CategoryIndex, SubIndex)"+" values("+strParam[0]+","+strParam[2]+")");
			DBModule.GetExecuteNonQuery(strQueryMain,langDbName,true);
			byte encodecompress = 0;
			// Substring(3) drops the first three characters of langDbName before passing it on.
			// This call comes before the header table is read below.
			GlobalFunction.GetConnectionForTable("MuhurthaMaster",langDbName.ToString().Substring(3));
			// The query text sits in this shared field and must be set before each
			// UpdatePrediction call, with @p1 standing for the value passed to that call. Each of
			// the three updates replaces it; this one targets the Category column of the new row.
			GlobalFunction.PredictionUpdateQueryStr = "Update ["+"MuhurthaMaster"+"] set [" + "Category" + "]=@p1 where CategoryIndex="+strParam[0]+" and  SubIndex="+strParam[2];
			// The row whose TableInfo is 'Encoding' holds a marker string per column. dr[0]
			// requires such a row to exist; otherwise the indexing throws.
			DataRow[] dr = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
			// The mode passed to UpdatePrediction is 1 for "Encoded" and 2 for
			// "Encoding+Compression". Any other value, including an empty one, gives 0.
			if (dr[0]["Category"].ToString() == "Encoded")
			{
				encodecompress = 1;
			}
			else if (dr[0]["Category"].ToString() == "Encoding+Compression")
			{
				encodecompress = 2;
			}
			else
			{
				encodecompress = 0;
			}
			// Stores the new group name in Category.
			GlobalFunction.UpdatePrediction(strParam[1],encodecompress);
			// Repoints the shared query at the SubCategory column of the same row, keyed by slots
			// 0 and 2.
			GlobalFunction.PredictionUpdateQueryStr = "Update ["+"MuhurthaMaster"+"] set [" + "SubCategory" + "]=@p1 where CategoryIndex="+strParam[0]+" and  SubIndex="+strParam[2];
			if (dr[0]["SubCategory"].ToString() == "Encoded")
			{
				encodecompress = 1;
			}
			else if (dr[0]["SubCategory"].ToString() == "Encoding+Compression")
			{
				encodecompress = 2;
			}
			else
			{
				encodecompress = 0;
			}
			// Stores the muhurta name from ComboBox2 in SubCategory.
			GlobalFunction.UpdatePrediction(strParam[3],encodecompress);
			// The Text column is set to an empty string, so the new muhurta starts with no text.
			string pr = "";
			GlobalFunction.PredictionUpdateQueryStr = "Update ["+"MuhurthaMaster"+"] set [" + "Text" + "]=@p1 where CategoryIndex="+strParam[0]+" and  SubIndex="+strParam[2];
			if (dr[0]["SubCategory"].ToString() == "Encoded")
			{
				encodecompress = 1;
			}
			else if (dr[0]["SubCategory"].ToString() == "Encoding+Compression")
			{
				encodecompress = 2;
			}
			else
			{
				encodecompress = 0;
			}
			GlobalFunction.UpdatePrediction(pr,encodecompress);
		}
		/// <summary>
		/// Adds a muhurta to an existing group by the same steps as AddNewCat. Here slot 2 is the
		/// given sub index, slot 1 is the current group name from apns, and slot 3 is the new
		/// muhurta name. The rule row again copies the settings on screen.
		/// </summary>
		private void AddNewSubCat(byte maxCatIndex,byte maxsubCatIndex,string newsubCatName)
		{
			string[] strParam=MVtoString(MuhurtaValues);
			strParam[0]=maxCatIndex.ToString();
			strParam[1]=apns.Text.ToString();
			strParam[2]=maxsubCatIndex.ToString();
			strParam[3]=newsubCatName;
			string strQueryAccess = string.Empty;
			strQueryAccess=("insert into muhurthaaccess"+"(CategoryIndex, SubIndex, FromTime, ToTime, Period, Nakshatra, Tithi, Karan, Yoga, Vaar, SunInSign, TaraBala, ChandraBala, SuryaBala, VivahSpecial, YatraSpecialCheck, PlanetCombust, InauspiciousYoga, InauspiciousTithi, AuspiciousYoga, AuspiciousTithi, MoonInHouse, LagnaNature, PlanetInHouse, Chaugharia, Hora, Rahukaal, [Direction_TimeSetting], MoonInSign,SpecialCheck,Eclipse,MahPaksh,SunInSign_Sayan,VastuSpecial)"+
	" values("+strParam[0]+
	","+strParam[2]+","+
	"'"+strParam[4]+"'"+
	",'"+strParam[5]+"'"+
	","+strParam[6]+
	",'"+strParam[7]+"'"+
	",'"+strParam[8]+"'"+
	",'"+strParam[9]+"'"+
	",'"+strParam[10]+"'"+
	",'"+strParam[11]+"'"+
	",'"+strParam[12]+"'"+
	",'"+strParam[13]+"'"+
	",'"+strParam[14]+"'"+
	",'"+strParam[15]+"'"+
	",'"+strParam[16]+"'"+
	",'"+strParam[17]+"'"+
	",'"+strParam[18]+"'"+
	",'"+strParam[19]+"'"+
	",'"+strParam[20]+"'"+
	",'"+strParam[21]+"'"+
	",'"+strParam[22]+"'"+
	",'"+strParam[23]+"'"+
	",'"+strParam[24]+"'"+
	",'"+strParam[25]+"'"+
	",'"+strParam[26]+"'"+
	",'"+strParam[27]+"'"+
	",'"+strParam[28]+"'"+
	",'"+strParam[29]+"'"+
	",'"+strParam[30]+"'"+
	",'"+strParam[32]+"'"+
	",'"+strParam[33]+"'"+
	",'"+strParam[34]+"'"+
	",'"+strParam[35]+"'"+
	",'"+ strParam[36]+"')");
			// Writes the rule row keyed by the existing group index and the new sub index.
			DBModule.GetExecuteNonQuery(strQueryAccess,"LeoMaster",true);
			string strQueryMain =("insert into MuhurthaMaster(CategoryIndex, SubIndex)"+" values("+strParam[0]+","+strParam[2]+")");
			DBModule.GetExecuteNonQuery(strQueryMain,langDbName,true);
			byte encodecompress = 0;
			GlobalFunction.GetConnectionForTable("MuhurthaMaster",langDbName.ToString().Substring(3));
			GlobalFunction.PredictionUpdateQueryStr = "Update ["+"MuhurthaMaster"+"] set [" + "Category" + "]=@p1 where CategoryIndex="+strParam[0]+" and  SubIndex="+strParam[2];
			DataRow[] dr = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
			if (dr[0]["Category"].ToString() == "Encoded")
			{
				encodecompress = 1;
			}
			else if (dr[0]["Category"].ToString() == "Encoding+Compression")
			{
				encodecompress = 2;
			}
			else
			{
				encodecompress = 0;
			}
			// Category gets the group name shown in apns, so the new row carries the same group
			// name as the rest of the group.
			GlobalFunction.UpdatePrediction(strParam[1],encodecompress);
			GlobalFunction.PredictionUpdateQueryStr = "Update ["+"MuhurthaMaster"+"] set [" + "SubCategory" + "]=@p1 where CategoryIndex="+strParam[0]+" and  SubIndex="+strParam[2];
			if (dr[0]["SubCategory"].ToString() == "Encoded")
			{
				encodecompress = 1;
			}
			else if (dr[0]["SubCategory"].ToString() == "Encoding+Compression")
			{
				encodecompress = 2;
			}
			else
			{
				encodecompress = 0;
			}
			// Stores the new muhurta name in SubCategory.
			GlobalFunction.UpdatePrediction(strParam[3],encodecompress);
			string pr = "";
			GlobalFunction.PredictionUpdateQueryStr = "Update ["+"MuhurthaMaster"+"] set [" + "Text" + "]=@p1 where CategoryIndex="+strParam[0]+" and  SubIndex="+strParam[2];
			if (dr[0]["SubCategory"].ToString() == "Encoded")
			{
				encodecompress = 1;
			}
			else if (dr[0]["SubCategory"].ToString() == "Encoding+Compression")
			{
				encodecompress = 2;
			}
			else
			{
				encodecompress = 0;
			}
			// Leaves the new muhurta's Text empty.
			GlobalFunction.UpdatePrediction(pr,encodecompress);
		}
		/// <summary>
		/// After a first confirmation, Yes on the second prompt creates a group and No creates a
		/// muhurta in the current group. Cancel or No on the first prompt changes nothing and skips
		/// the reload.
		/// </summary>
		private void btnAdd_Click(object sender, RoutedEventArgs e)
		{
			bool boolChanged = false;
			MessageBoxResult result;
			byte mcategoryIndex;
			DialogOutcome objval;
			try
			{
				if (MessageBox.Show("Are you sure you want to add new item","New",MessageBoxButton.YesNo,MessageBoxImage.Question,MessageBoxResult.No) == MessageBoxResult.Yes)
				{
					result = MessageBox.Show("Press 'YES' to add new Group\r\nPress 'NO' to add new Muhurta","New",MessageBoxButton.YesNoCancel,MessageBoxImage.Question,MessageBoxResult.Cancel);
					if (result == MessageBoxResult.Yes)
					{
						// The new group index is one above the highest in muhurthaaccess. For
						// example, if the highest is 22, the new group gets 23.
						byte maxCatIndex=(byte)(Convert.ToByte(DBModule.GetExecuteScalar("select max(categoryindex) from muhurthaaccess","LeoMaster",true))+1);
						mcategoryIndex=maxCatIndex;
						// The dialog arguments are the prompt, the title and the default text,
						// which is the current group name with "-1" appended.
						string [] v1=
						{
							"Enter the name of the new Group you want to create.","Group",apns.Text.ToString()+"-1"};
						{
							objval=InputDialog.ShowWithFont(v1,BaseFontFamily,BaseFontSize);
						}
						if (objval.Result==MessageBoxResult.OK)
						{
							// An empty reply falls back to that default name, so the group is
							// never created without a name.
							AddNewCat(mcategoryIndex,!string.IsNullOrEmpty(objval.Message)? objval.Message : apns.Text.ToString()+"-1");
							boolChanged=true;
							GlobalFunction.GetConnectionForMuhurta();
						}
					}
							else if (result == MessageBoxResult.No)
					{
						// The sub index is one above the highest in the current group
						// (MuhurtaValues.Flag). If that group's highest is 5, the new muhurta gets
						// 6.
						byte maxsubCatIndex=(byte)(Convert.ToByte(DBModule.GetExecuteScalar("select max(subindex) from muhurthaaccess where categoryindex="+MuhurtaValues.Flag,"LeoMaster",true))+1);
						{
							DialogOutcome objvals;
							string[] v1={"Enter the name of the new Muhurta you want to create","Muhurta",ComboBox2.Text.ToString()+"-1"};

							objvals=InputDialog.ShowWithFont(v1,BaseFontFamily,BaseFontSize);
							if (objvals.Result==MessageBoxResult.OK)
							{
								// The muhurta joins the group now selected, using the index worked
								// out before the dialog opened.
								AddNewSubCat(MuhurtaValues.Flag,maxsubCatIndex,!string.IsNullOrEmpty(objvals.Message)? objvals.Message : ComboBox2.Text.ToString()+"-1");
								boolChanged=true;
								GlobalFunction.GetConnectionForMuhurta();
							}
						}
					}
					// isRefreshing stays true only while the screen reloads, and is cleared right
					// after.
					if (boolChanged)
					{
						MessageBox.Show("Successfully added");
						isRefreshing=true;
						Muhurta_Master_Loaded(null,null);
						isRefreshing=false;
					}
				}
			}
			catch (Exception ex)
			{
				// The message also names the method, taken from the current stack frame.
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);;
			}
		}
		/// <summary>
		/// After confirmation, Yes removes the whole group and No removes only the selected
		/// muhurta. Either way the rows are removed from both databases.
		/// </summary>
		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			bool boolevent = false;
			MessageBoxResult resultDelete;
			object[] v1, v2;
			try
			{
				if (MessageBox.Show("Are you sure you want to delete?","Delete",MessageBoxButton.YesNo,MessageBoxImage.Question,MessageBoxResult.No) == MessageBoxResult.Yes)
				{
					resultDelete = MessageBox.Show("Press YES to delete this Group\r\nPress NO to delete this Muhurta","Delete Settings",MessageBoxButton.YesNoCancel,MessageBoxImage.Question,MessageBoxResult.Cancel);
					if (resultDelete==MessageBoxResult.Yes)
					{
						// Groups 1 to 20 are built in and cannot be deleted. Only indexes above 20
						// are removed, together with all their rules, in both databases.
						if (MuhurtaValues.Flag > 20)
						{
							DBModule.GetExecuteNonQuery("delete from muhurthaaccess where categoryindex="+MuhurtaValues.Flag,"LeoMaster",true);
							DBModule.GetExecuteNonQuery("delete from MuhurthaMaster where categoryindex="+MuhurtaValues.Flag,langDbName,true);
							MessageBox.Show("Category Deleted");
							boolevent=true;
							GlobalFunction.GetConnectionForMuhurta();
							
						}
						else
						{
							// Returning here skips the reload, so the selection stays as it was.
							MessageBox.Show("You can't Delete this Category.");return;
						}
					}
					else if (resultDelete == MessageBoxResult.No)
					{
						// In groups 1 to 20, a muhurta can be deleted only when its index is above
						// that group's built-in count. For example, group 1 keeps 1 to 8, so
						// Status 9 can go but Status 8 cannot. Group 6 has no entry, so none of
						// its muhurtas can be deleted, while any muhurta in a group above 20 can.
						if (
							MuhurtaValues.Flag > 20 ||
							MuhurtaValues.Flag==1 && MuhurtaValues.Status > 8||
							MuhurtaValues.Flag==2 && MuhurtaValues.Status > 6||
							MuhurtaValues.Flag==3 && MuhurtaValues.Status > 7||
							MuhurtaValues.Flag==4 && MuhurtaValues.Status > 4||
							MuhurtaValues.Flag==5 && MuhurtaValues.Status > 3||
							MuhurtaValues.Flag==7 && MuhurtaValues.Status > 4||
							MuhurtaValues.Flag==8 && MuhurtaValues.Status > 4||
							MuhurtaValues.Flag==9 && MuhurtaValues.Status > 6||
							MuhurtaValues.Flag==10 && MuhurtaValues.Status > 3||
							MuhurtaValues.Flag==11 && MuhurtaValues.Status > 10||
							MuhurtaValues.Flag==12 && MuhurtaValues.Status > 3||
							MuhurtaValues.Flag==13 && MuhurtaValues.Status > 9||
							MuhurtaValues.Flag==14 && MuhurtaValues.Status > 2||
							MuhurtaValues.Flag==15 && MuhurtaValues.Status > 3||
							MuhurtaValues.Flag==16 && MuhurtaValues.Status > 12||
							MuhurtaValues.Flag==17 && MuhurtaValues.Status > 2||
							MuhurtaValues.Flag==18 && MuhurtaValues.Status > 5||
							MuhurtaValues.Flag==19 && MuhurtaValues.Status > 11||
								(
								MuhurtaValues.Flag==20 && MuhurtaValues.Status > 13)
							)
						{
							// string.Concat joins the parts into one query, for example "delete
							// from muhurthaaccess where categoryindex=1 and subindex=9".
							v1 = new object[]{"delete from muhurthaaccess where categoryindex=",MuhurtaValues.Flag," and subindex=",MuhurtaValues.Status};
							DBModule.GetExecuteNonQuery(string.Concat(v1),"LeoMaster",true);
							
							v2 = new object[]{"delete from MuhurthaMaster where categoryindex=",MuhurtaValues.Flag," and subindex=",MuhurtaValues.Status};
							DBModule.GetExecuteNonQuery(string.Concat(v2),langDbName,true);
							
							MessageBox.Show("SubCategory Deleted");
							boolevent=true;
							GlobalFunction.GetConnectionForMuhurta();
						}
						else 
						{
							// Returning here leaves everything unchanged and skips the reload.
							MessageBox.Show("You can't Delete this SubCategory.");return;
						}
					}
					if (boolevent)
					{
						// The selection is reset to group 1 and calendarType 1 before reloading,
						// so the reload does not start from the removed entry.
						categoryIndex=1;
						calendarType=1;
						isRefreshing=true;
						Muhurta_Master_Loaded(null,null);isRefreshing=false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}
		/// <summary>
		/// Renames the selected group or muhurta. Group names live in MuhurthaMaster in the
		/// language database. Muhurta names live in a column of muhurthaaccess chosen by
		/// LanguageCode. The screen reloads only after a successful update.
		/// </summary>
		private void btnEdit_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to Edit item?","Updation",MessageBoxButton.YesNo,MessageBoxImage.Question,MessageBoxResult.No) == MessageBoxResult.Yes)
			{
				bool boolEdit = false;
				MessageBoxResult resultEdit = MessageBox.Show("Press YES to Edit Group\r\nPress NO to Edit Muhurta","Updation",MessageBoxButton.YesNoCancel,MessageBoxImage.Asterisk,MessageBoxResult.Cancel);
				DialogOutcome objValue;
				if (resultEdit==MessageBoxResult.Yes)
				{
					{string[] v1={"Edit the name of the Group","Group",apns.Text.ToString()};
						objValue=InputDialog.ShowWithFont(v1,BaseFontFamily,BaseFontSize);
					}
					if (objValue.Result==MessageBoxResult.OK)
					{
						// A null reply becomes an empty name. Single quotes are doubled so that a
						// name containing one stays inside the SQL string literal. Every row of
						// the group is updated, since only categoryindex is matched.
						DBModule.GetExecuteNonQuery("update MuhurthaMaster set Category='"+(objValue.Message ?? "").Replace("'","''")+"' where categoryindex="+MuhurtaValues.Flag,langDbName,true);
						MessageBox.Show("Category Updated");boolEdit=true;GlobalFunction.GetConnectionForMuhurta();
					}
				}
				else if (resultEdit == MessageBoxResult.No)
				{
					{string[] v1={"Edit the Muhurta","Muhurta",ComboBox2.Text.ToString()};
						objValue=InputDialog.ShowWithFont(v1,BaseFontFamily,BaseFontSize);
					}
					if (objValue.Result==MessageBoxResult.OK)
					{
						// The same quote doubling applies to muhurta names.
						string newName=(objValue.Message ?? "").Replace("'","''");
						// LanguageCode 0 writes SubCategory, 10 writes SubCategoryOriya, and any
						// other code writes SubCategoryH.
						if (LanguageCode==0)
						{
							DBModule.GetExecuteNonQuery("update muhurthaaccess set SubCategory='"+newName+"' where categoryindex="+MuhurtaValues.Flag+" and subindex="+MuhurtaValues.Status,"LeoMaster",true);
						}
						else if (LanguageCode==10)
						{
							DBModule.GetExecuteNonQuery("update muhurthaaccess set SubCategoryOriya='"+newName+"' where categoryindex="+MuhurtaValues.Flag+" and subindex="+MuhurtaValues.Status,"LeoMaster",true);
						}
						else
						{
							DBModule.GetExecuteNonQuery("update muhurthaaccess set SubCategoryH='"+newName+"' where categoryindex="+MuhurtaValues.Flag+" and subindex="+MuhurtaValues.Status,"LeoMaster",true);
						}
						MessageBox.Show("SubCategory Updated");boolEdit=true;GlobalFunction.GetConnectionForMuhurta();
					}
				}
				if (boolEdit)
				{
					isRefreshing=true;
					Muhurta_Master_Loaded(null,null);isRefreshing=false;
				}
			}
		}
		/// <summary>
		/// Closes the screen by removing this control from the nearest Panel above it. Any failure
		/// is shown in a message box rather than thrown.
		/// </summary>
		private void btnExit_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
			}
			catch(Exception x)
			{
				MessageBox.Show(x.Message + " " + new StackFrame().GetMethod().Name);
			}
		}
		/// <summary>
		/// Writes every rule column of the selected muhurta back to muhurthaaccess. The row is
		/// found by slots 0 and 2. The names in slots 1 and 3, and slot 31, are not written.
		/// </summary>
		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			string[] strParamss;
			try
			{
				// The settings are read before the confirmation prompt, so this is what is saved
				// if the user answers Yes.
				strParamss=MVtoString(MuhurtaValues);
				if (MessageBox.Show("Are you sure you want to save these changes","Save",MessageBoxButton.YesNo,MessageBoxImage.Question,MessageBoxResult.No) == MessageBoxResult.Yes)
				{
					// Column order matches the insert in AddNewCat. Period (slot 6) is numeric and
					// unquoted, and slot 31 is again skipped.
					string strQuery="update muhurthaaccess set "+
"fromtime='"+strParamss[4]+"',"+
"totime='"+strParamss[5]+"',"+
"period="+strParamss[6]+","+
"nakshatra='"+strParamss[7]+"',"+
"tithi='"+strParamss[8]+"',"+
"karan='"+strParamss[9]+"',"+
"yoga='"+strParamss[10]+"',"+
"vaar='"+strParamss[11]+"',"+
"suninsign='"+strParamss[12]+"',"+
"TaraBala='"+strParamss[13]+"',"+
"ChandraBala='"+strParamss[14]+"',"+
"SuryaBala='"+strParamss[15]+"',"+
"VivahSpecial='"+strParamss[16]+"',"+
"YatraSpecialCheck='"+strParamss[17]+"',"+
"PlanetCombust='"+strParamss[18]+"',"+
"InauspiciousYoga='"+strParamss[19]+"',"+
"InauspiciousTithi='"+strParamss[20]+"',"+
"AuspiciousYoga='"+strParamss[21]+"',"+
"AuspiciousTithi='"+strParamss[22]+"',"+
"mooninhouse='"+strParamss[23]+"',"+
"LagnaNature='"+strParamss[24]+"',"+
"PlanetInHouse='"+strParamss[25]+"',"+
"Chaugharia='"+strParamss[26]+"',"+
"Hora='"+strParamss[27]+"',"+
"Rahukaal='"+strParamss[28]+"',"+
"[Direction_TimeSetting]='"+strParamss[29]+"',"+
"MoonInSign='"+strParamss[30]+"',"+
"SpecialCheck='"+strParamss[32]+"',"+
"Eclipse='"+strParamss[33]+"',"+
"MahPaksh='"+strParamss[34]+"',"+
"SunInSign_Sayan='"+strParamss[35]+"',"+
"VastuSpecial='"+strParamss[36]+"'"+
" where categoryindex="+strParamss[0]+" and subindex="+strParamss[2];
					DBModule.GetExecuteNonQuery(strQuery,"LeoMaster",true);
					MessageBox.Show("Settings Updated!!");
					// Called only after the update, so the next use of the muhurta data goes
					// through a fresh connection after the save.
					GlobalFunction.GetConnectionForMuhurta();
				}
			}
			catch(Exception x)
			{
				MessageBox.Show(x.Message + " " + new StackFrame().GetMethod().Name);
			}
		}
	}
}
