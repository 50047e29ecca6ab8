/*
 * Shows two scrollable lists of book covers, Hindi in ListBox1 and English in ListBox2, and opens
 * a book page in a browser when a cover is double-clicked. When a network interface is available,
 * covers are built from catalogue rows read from SQL Server, and each row's id and url_name is
 * stored in bookEntries. Otherwise covers are loaded from local PNG files. The double-click
 * handler recovers a book key from the cover's URI, joins it with SharedState values into a query
 * string, then Base64-encodes and escapes it before starting a browser. Up and down buttons move
 * the selection in the list their name points to.
 */
using CityDB;
using System;
using System.Text;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.NetworkInformation;
using System.Threading;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace DrariVo
{
    public sealed partial class FrmBooks : System.Windows.Controls.UserControl
    {
        public FrmBooks()
        {
            this.InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        /// <summary>
        /// Each up or down click moves the selection by twice this value, so by 6 items.
        /// </summary>
        int SelectInterval = 3;
        string BookUrlStart = string.Empty;
        string ImagePath = Path.Combine(SharedState.MainPath, @"Database\Images\Books");
        System.Data.SqlClient.SqlConnection scon;
        /// <summary>
        /// GetImages appends to this list on every call and nothing clears it, so after loading it
        /// holds the Hindi rows followed by the English rows. The double-click handler searches it
        /// in order.
        /// </summary>
        List<BookEntry> bookEntries = new List<BookEntry>();

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            BookUrlStart = Path.Combine(SharedState.MainPath, @"Help\Books");
            // The two GetImages calls each open and close their own database connection.
            ListBox1.ItemsSource = GetImages("Hindi");
            ListBox2.ItemsSource = GetImages("English");

            btnDownListBox2.Visibility = Visibility.Visible;
            btnDownListBox1.Visibility = Visibility.Visible;
            btnUpListBox1.Visibility = btnUpListBox2.Visibility = Visibility.Visible;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Thread.Sleep(2000);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Encodes the string as UTF-8 bytes, then as Base64; for example "ab" becomes "YWI=".
        /// </summary>
        private string EncodeTo64(string toEncode) // for base 64 encoding
        {
            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// NetworkInterface.GetIsNetworkAvailable only reports whether some network interface is
        /// up, so a true result does not prove a server can be reached.
        /// </summary>
        private bool IsConnectedToInternet() //Checking Internet Connection
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clears every child of the parent, which assumes the parent is a Grid and removes this
        /// control along with any siblings.
        /// </summary>
        private void Button_Click_4(object sender, System.Windows.RoutedEventArgs e)
        {
            ((System.Windows.Controls.Grid)this.Parent).Children.Clear();
        }

        /// <summary>
        /// Builds the BookUrl value from the clicked cover. For an online cover the path ends in
        /// "/ixrezo/images/issues/&lt;id&gt;.jpg", and the value becomes
        /// "&lt;url_name&gt;-&lt;id&gt;", so id 57 with url_name "astro" gives "astro-57". If no
        /// catalogue row has that id, it becomes "-57".
        /// </summary>
        private void Grid_MouseDoubleClick_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            string imgname = string.Empty,sitelang=null; // for getting image name from url
            System.Windows.Media.Imaging.BitmapImage selectedImage = ((System.Windows.Controls.ListBox)sender).SelectedItem as System.Windows.Media.Imaging.BitmapImage;
            if (selectedImage == null)
                return;

            // For a local file URI, AbsolutePath holds the file path with forward slashes, so the
            // Split on '/' below works for both branches.
            string pdfName = selectedImage.UriSource.AbsolutePath;
           
            if (pdfName.Contains(@"/ixrezo/images/issues/"))
            {
                String[] comps = pdfName.Split('/');

                try
                {
                    // Split always returns at least one element, so the last element is always the
                    // one taken.
                    if (comps.Length > 0)
                        imgname = comps[comps.Length - 1];
                    else
                        imgname = comps[0];

                    imgname = imgname.Replace(".jpg", "");

                    foreach (BookEntry v in bookEntries)
                    {
                        if (v.GetId() == imgname)
                        {
                            sitelang = v.GetUrl();
                            break;
                        }
                    }
                    imgname = sitelang + "-" + imgname;
                }
                catch (Exception exp)
                {

                }
               
            }
            else
            {
                String[] comps = pdfName.Split('/');
                try
                {
                    if (comps.Length > 0)
                        imgname = comps[comps.Length - 1];
                    else
                        imgname = comps[0];

                    // Local branch: the last four characters (the extension) are dropped, then the
                    // first four; for example "abcdTitle.png" becomes "abcdTitle" and then
                    // "Title". A name of four characters or fewer is left unchanged at either
                    // step.
                    if (imgname.Length > 4)
                        imgname = imgname.Substring(0, imgname.Length - 4);

                    if (imgname.Length > 4)
                        imgname = imgname.Substring(4);
                }
                catch (Exception exp)
                {

                }
            }
            string modeName = "IModeFree";
            if (SharedState.acs == "IModePaid")
                modeName = "IModePaid";

            string bookOnLine = "http://www.ixrezo.example/en/books";

            // The values are joined as name=value pairs without escaping each value. The whole
            // string is then Base64-encoded and passed through Uri.EscapeDataString, because
            // Base64 can contain '+', '/' and '=' characters.
            string toEncode = "UserName=" + SharedState.ace
                                    + "&MobileNo=" + SharedState.acg
                                    + "&EmailId=" + SharedState.acf
                                    + "&SoftwareSerial=" + SharedState.aer
                                    + "&BookUrl=" + imgname + @"&PaymentStatus=" + modeName;

            
            toEncode = EncodeTo64(toEncode);
            bookOnLine = bookOnLine + @"?var=" + Uri.EscapeDataString(toEncode);
            
            if (IsConnectedToInternet())
            {
                RegistryKey regKey = null;
                string[] subKeysName;
                try
                {
                    // The WOW6432Node view is tried first, then the native key. If neither key
                    // opens, regKey stays null, GetSubKeyNames throws, and the catch below opens
                    // the URL with the default handler.
                    regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Clients\StartMenuInternet");
                    
                    if(regKey==null)
                        regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");

                    subKeysName = regKey.GetSubKeyNames();
                    if (subKeysName.Length > 0)
                    {
                        // Known browser entries are checked in a fixed order, and the first match
                        // is started by executable name with the URL as its argument.
                        // Process.Start with only the URL hands it to the shell's default handler.
                        if (subKeysName.Contains("Google Chrome"))
                            Process.Start("chrome", bookOnLine);
                        else if (subKeysName.Contains("FIREFOX.EXE"))
                            Process.Start("FIREFOX.EXE", bookOnLine);
                        else if (subKeysName.Contains("Opera"))
                            Process.Start("Opera", bookOnLine);
                        else
                            Process.Start(bookOnLine);
                    }
                    else
                        Process.Start(bookOnLine);
                }
                catch (System.Exception expCurr)
                {
                    Process.Start(bookOnLine);
                }
            }
            else
            {
                System.Windows.MessageBox.Show("No Internet Connection !");
            }
        }

        /// <summary>
        /// Moves the selection back by 6 and clamps at 0; index 10 becomes 4, and index 4 becomes
        /// 0. With no selection (-1), the index also becomes 0.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.ListBox lb = setbox(sender);

            lb.SelectedIndex = (lb.SelectedIndex - ((SelectInterval * 2)) >= 0) ?
                                lb.SelectedIndex - ((SelectInterval * 2)) : 0;
            lb.ScrollIntoView(lb.SelectedItem);
        }

        /// <summary>
        /// Moves the selection forward by 6 and clamps at the last item; with 20 items, index 16
        /// becomes 19. With an empty list, the index is set to -1.
        /// </summary>
        private void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.ListBox lb = setbox(sender);

            lb.SelectedIndex = (lb.SelectedIndex + ((SelectInterval * 2)) <= lb.Items.Count -1) ?
                                lb.SelectedIndex + ((SelectInterval * 2)) : lb.Items.Count - 1;
            lb.ScrollIntoView(lb.SelectedItem);
        }
        
        /// <summary>
        /// Any button whose Name contains "ListBox1" targets ListBox1, and every other button
        /// targets ListBox2.
        /// </summary>
        System.Windows.Controls.ListBox setbox(Object obj)
        {
            return (System.Windows.Controls.ListBox)(((System.Windows.Controls.Button)obj).Name.Contains("ListBox1") ? ListBox1 : ListBox2);
        }

        /// <summary>
        /// Reassigned for each row read in GetImages; only the entries added to bookEntries are
        /// used afterwards.
        /// </summary>
        BookEntry bookEntry = null;

        /// <summary>
        /// Without a network, the method reads every *.png file in ImagePath\FolderName. With a
        /// network, it maps "hindi" (in any case) to lang "H" and anything else to "E", then builds
        /// one image URI and one BookEntry per row, in the same order. If the connection fails, an
        /// empty list is returned. A query error is shown in a message box, and the images
        /// collected so far are returned.
        /// </summary>
        public List<BitmapImage> GetImages(string FolderName)
        {
            List<BitmapImage> colorImages = new List<BitmapImage>();

            if (!IsConnectedToInternet())
            {
                DirectoryInfo dir = new DirectoryInfo(System.IO.Path.Combine(ImagePath, FolderName));
                
                foreach (FileInfo file in dir.GetFiles("*.png"))
                {
                    Uri uri = new Uri(file.FullName);
                    colorImages.Add(new BitmapImage(uri));
                }
            }
            else
            {
                string qurey = "";
                string lang = "E";
                string imgurlstring = "";

                if (FolderName.ToLower() == "hindi")

                    lang = "H";
                else
                    lang = "E";

                if (!ConnectToSqlPointDB())
                    return colorImages;

                try
                {
                    qurey = "select id,url_name from issues where type='B' and lang='" + lang + "' order by category,id";

                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(qurey, scon);
                    // CloseConnection makes closing the reader also close scon, and the finally
                    // block below closes it as well if it is still open.
                    System.Data.SqlClient.SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                    if (sdr.HasRows)
                    {
                        while (sdr.Read())
                        {

                            // The double-click handler reads the id back from the last segment of
                            // this URL and matches its "/ixrezo/images/issues/" path.
                            imgurlstring = @"https://static1.jalvano.example/ixrezo/images/issues/" + sdr["id"].ToString() + ".jpg";
                            
                            Uri uritemp = new Uri(imgurlstring);
                            
                            colorImages.Add(new BitmapImage(uritemp));

                            bookEntry = new BookEntry();
                            
                            bookEntry.SetId(sdr["id"].ToString());
                            bookEntry.SetUrl(sdr["url_name"].ToString());
                            bookEntries.Add(bookEntry);
                        }
                    }

                }
                catch (System.Data.SqlClient.SqlException exp)
                {
                    System.Windows.MessageBox.Show(exp.Message);
                }
                catch (System.Exception exp)
                {
                    System.Windows.MessageBox.Show(exp.Message);
                }
                finally
                {
                    // Runs even after an error, so the connection opened in ConnectToSqlPointDB is
                    // released before the list is returned.
                    DisconSqlPointDB();
                }
            }

            return colorImages;
        }

        /// <summary>
        /// Creates a new connection in scon on every call, with the server taken from
        /// SharedState.acz and the TCP/IP network library (DBMSSOCN). Only a SqlException makes it
        /// return false; other exceptions reach the caller.
        /// </summary>
        private bool ConnectToSqlPointDB()
        { 
            string temp1 = "<db-user>", temp2 = "<db-password>";
            bool valid=true;

            string constr = "Network Library=DBMSSOCN;Data Source=" + SharedState.acz + ";Initial catalog=ixrezo;User ID=" + temp1 + ";Password=" + temp2;
            try
            {
                scon = new System.Data.SqlClient.SqlConnection(constr);

                if (scon.State == ConnectionState.Closed)
                {
                    scon.Open();
                    valid = true;
                }
            }
            catch (System.Data.SqlClient.SqlException exp)
            {
                valid=false;
            }
            return valid;
        }

        /// <summary>
        /// Must follow a ConnectToSqlPointDB call that has assigned scon. It closes the connection
        /// only if it is open, so calling it twice is harmless.
        /// </summary>
        private void DisconSqlPointDB()
        {
            if (scon.State == ConnectionState.Open)
                scon.Close();
        }
    }
}
