using System;
using DallaRa;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32.SafeHandles;
using System.Management;
using System.Runtime.InteropServices;

/// <summary>
/// Lists the physical drives that hold a volume
/// </summary>
internal sealed class PhysicalDriveLister
{
    public static List<string> ListPhysicalDrives(DriveInfo di)
    {
        char[] tr;
        SafeFileHandle hDevice = null;
        List<string> ret = new List<string>(1);

        string devName = "\\\\.\\" + di.RootDirectory.ToString().TrimEnd(tr = new char[] { '\\' });
        int BytesReturned;

        try
        {
            hDevice = NativeMethods.CreateFile(devName, AccessRights.GenericRead, ShareModes.FileShareRead | ShareModes.FileShareWrite, IntPtr.Zero
                , CreationDisposition.OpenExisting, 0, IntPtr.Zero);

            Boolean Result = NativeMethods.DeviceIoControl(hDevice, IoCtlCode.VolumeGetVolumeDiskExtents,
                                  IntPtr.Zero, 0, out DiskExtentList sdn,
                                  DiskExtentList.GetStructSize(), out BytesReturned,
                                  IntPtr.Zero);

            if (Result)
            {
                ret.Add("\\\\.\\" + "PhysicalDrive" + sdn.Extent.DiskNumber.ToString());

                return ret;
            }
            if (Marshal.GetLastWin32Error() == 1)
            {
                return ret;
            }

            int dataSize = DiskExtentList.GetStructSize() + (sdn.ExtentCount - 1) * DiskExtent.GetStructSize();
            IntPtr ptr1 = Marshal.AllocHGlobal(dataSize);
            Result = NativeMethods.DeviceIoControl(hDevice, IoCtlCode.VolumeGetVolumeDiskExtents,
                                  IntPtr.Zero, 0, ptr1,
                                  dataSize, out BytesReturned,
                                  IntPtr.Zero);
            IntPtr ptr2 = new IntPtr(ptr1.ToInt32() + 4);

            for (int i = 0; i < sdn.ExtentCount; ++i)
            {
                DiskExtent de = (DiskExtent)Marshal.PtrToStructure(ptr2, typeof(DiskExtent));
                ret.Add("\\\\.\\" + "PhysicalDrive" + de.DiskNumber.ToString());
                ptr2 = new IntPtr(ptr2.ToInt32() + Marshal.SizeOf(typeof(DiskExtent)));
            }
            return ret;
        }
        finally
        {
            if (hDevice != null)
            {
                if (!hDevice.IsInvalid) { hDevice.Close(); }
                hDevice.Dispose();
            }
        }

    }
}
public sealed class FileSystemList : System.Collections.ObjectModel.ObservableCollection<FileSystemInfo>
{
    public FileSystemList(string path,string[] extdmedia,string filename)
    {
        if (String.IsNullOrEmpty(path))
        {
            return;
        }
        FileSystemInfo[] MultipleFiles = new System.IO.DirectoryInfo(path).GetFileSystemInfos();
        foreach (var file in MultipleFiles)
        {
            if (file.Attributes != FileAttributes.Hidden)
            {
                if (System.Linq.Enumerable.Contains(extdmedia, file.Extension)) //supported extensions
                {
                    if (file.Name != filename)
                    {
                        this.Add(file);
                    }                        
                }                    
            }
        }
    }
}

internal struct
    DiskExtentList
{
    public Int32 ExtentCount;
    public DiskExtent Extent;

    public static int GetStructSize()
    {
        return Marshal.SizeOf(typeof(DiskExtentList));
    }
}

#region LoginWindowPage
public sealed class LoginForm : System.Windows.Forms.Form
{
    System.ComponentModel.IContainer components;
    System.Windows.Forms.RadioButton rdoSSNo;
    System.Windows.Forms.RadioButton rdoUserNamePwd;
    System.Windows.Forms.Label lblUser;
    System.Windows.Forms.Label lblPwd;
    System.Windows.Forms.TextBox txtUser;
    System.Windows.Forms.TextBox txtPwd;
    System.Windows.Forms.Button btnLogin;
    System.Windows.Forms.Button btnCancel;
    System.Windows.Forms.Label lblResult;
    public bool LoginSucceeded;
    public bool LoginCancelled;
    public LoginForm()
    {
        InitializeComponent();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        rdoSSNo = new System.Windows.Forms.RadioButton();
        rdoUserNamePwd = new System.Windows.Forms.RadioButton();
        lblUser = new System.Windows.Forms.Label();
        lblPwd = new System.Windows.Forms.Label();
        txtUser = new System.Windows.Forms.TextBox();
        txtPwd = new System.Windows.Forms.TextBox();
        btnCancel = new System.Windows.Forms.Button();
        btnLogin = new System.Windows.Forms.Button();
        lblResult = new System.Windows.Forms.Label();
        this.SuspendLayout();

        this.rdoSSNo.AutoSize = true;
        this.rdoSSNo.Location = new System.Drawing.Point(7, 9);
        this.rdoSSNo.Name = "rdoSSNo";
        this.rdoSSNo.Size = new System.Drawing.Size(128, 17);
        this.rdoSSNo.TabIndex = 0;
        this.rdoSSNo.TabStop = true;
        this.rdoSSNo.Text = "By Software Serial No";
        this.rdoSSNo.UseVisualStyleBackColor = true;
        this.rdoSSNo.CheckedChanged += new System.EventHandler(this.rdoSSNo_CheckedChanged);

        this.rdoUserNamePwd.AutoSize = true;
        this.rdoUserNamePwd.Location = new System.Drawing.Point(7, 36);
        this.rdoUserNamePwd.Name = "rdoUserNamePwd";
        this.rdoUserNamePwd.Size = new System.Drawing.Size(163, 17);
        this.rdoUserNamePwd.TabIndex = 1;
        this.rdoUserNamePwd.TabStop = true;
        this.rdoUserNamePwd.Text = "By User Name and Password";
        this.rdoUserNamePwd.UseVisualStyleBackColor = true;
        this.rdoUserNamePwd.CheckedChanged += new System.EventHandler(this.rdoUserNamePwd_CheckedChanged);

        this.lblUser.AutoSize = true;
        this.lblUser.Location = new System.Drawing.Point(23, 64);
        this.lblUser.Name = "lblUser";
        this.lblUser.Size = new System.Drawing.Size(60, 13);
        this.lblUser.TabIndex = 2;
        this.lblUser.Text = "User Name";

        this.lblPwd.AutoSize = true;
        this.lblPwd.Location = new System.Drawing.Point(23, 98);
        this.lblPwd.Name = "lblPwd";
        this.lblPwd.Size = new System.Drawing.Size(53, 13);
        this.lblPwd.TabIndex = 3;
        this.lblPwd.Text = "Password";

        this.txtUser.Location = new System.Drawing.Point(89, 62);
        this.txtUser.Name = "txtUser";
        this.txtUser.Size = new System.Drawing.Size(206, 20);
        this.txtUser.TabIndex = 4;

        this.txtPwd.Location = new System.Drawing.Point(89, 95);
        this.txtPwd.Name = "txtPwd";
        this.txtPwd.Size = new System.Drawing.Size(206, 20);
        this.txtPwd.TabIndex = 5;

        this.btnLogin.Location = new System.Drawing.Point(115, 127);
        this.btnLogin.Name = "btnLogin";
        this.btnLogin.Size = new System.Drawing.Size(75, 23);
        this.btnLogin.TabIndex = 6;
        this.btnLogin.Text = "Login";
        this.btnLogin.UseVisualStyleBackColor = true;
        this.btnLogin.Click += new EventHandler(
            delegate(Object obj, System.EventArgs e)
            {
                bool isLogin = false;
                if (rdoSSNo.Checked)
                {
                    isLogin = ChkSysSerialNo(Horoscope.Data_Master.mach_id);
                    if (!isLogin) 
                    {
                        lblResult.Visible = true;
                        lblResult.Text = "Login Failed";
                        return;
                    }
                }
                else if (rdoUserNamePwd.Checked)
                {
                    isLogin = ChkUserNamePwd(txtUser.Text, txtPwd.Text);
                    if (!isLogin)
                    {
                        lblResult.Visible = true;
                        lblResult.Text = "Login Failed";
                        return;
                    }
                }
                LoginSucceeded = true;
                LoginCancelled = false;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;

            });

        this.btnCancel.Location = new System.Drawing.Point(220, 127);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 7;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(
            delegate(Object obj, System.EventArgs e)
            {
                lblResult.Text = "";
                LoginCancelled = true;
                LoginSucceeded = false;
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            });

        this.lblResult.AutoSize = true;
        this.lblResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblResult.ForeColor = System.Drawing.Color.Maroon;
        this.lblResult.Location = new System.Drawing.Point(12, 155);
        this.lblResult.Name = "lblResult";
        this.lblResult.Size = new System.Drawing.Size(43, 13);
        this.lblResult.TabIndex = 8;
        this.lblResult.Text = "Result";


        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(306, 177);
        this.ControlBox = false;
        this.Controls.Add(this.lblResult);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnLogin);
        this.Controls.Add(this.rdoSSNo);
        this.Controls.Add(this.rdoUserNamePwd);
        this.Controls.Add(this.lblPwd);
        this.Controls.Add(this.txtPwd);
        this.Controls.Add(this.lblUser);
        this.Controls.Add(this.txtUser);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LoginForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Login";
        this.Load += new EventHandler(
            delegate(Object obj, System.EventArgs e)
            {
                this.rdoSSNo.Checked = true;
                EnableDisableControls();
                this.lblResult.Visible = false;
                this.lblResult.Text = "";
            });
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    private void rdoSSNo_CheckedChanged(object sender, EventArgs e)
    {
        EnableDisableControls();
    }
    private void rdoUserNamePwd_CheckedChanged(object sender, EventArgs e)
    {
        EnableDisableControls();
    }
    private void EnableDisableControls()
    {
        if (rdoSSNo.Checked)
        {
            EnabledisableUserNamePwd(false);
        }
        else//rdoUserNamePwd.Checked
        {
            EnabledisableUserNamePwd(true);
        }
    }

    private void EnabledisableUserNamePwd(bool enabstatus)
    {
        lblUser.Enabled = enabstatus;
        txtUser.Enabled = enabstatus;
        lblPwd.Enabled = enabstatus;
        txtPwd.Enabled = enabstatus;
    }
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    private bool ChkSysSerialNo(string SysSerialNo)
    {
        bool valid = false;
        string SQLString = "SELECT SSNo FROM UserMaster WHERE  SSNo='" + EscapeSql(SysSerialNo) + "'";
        System.Data.DataTable dt = DallaRa.OnlineDBService.GetDataTable(SQLString, DallaRa.OnlineDBService.DBServerName);
        if (dt.Rows.Count > 0)
        {
            string Strsmart = dt.Rows[0]["SSNo"].ToString().Trim();
            if (Strsmart == "")
            {
                valid = false;
            }
            else
            {
                if (SysSerialNo == Strsmart)
                {
                    valid = true;
                }
                else
                {
                    valid = false;
                }
            }
        }
        else
        {
            valid = false;
        }
        return valid;
    }
    private bool ChkUserNamePwd(string username, string pwd)
    {
        bool valid = false;
        string SQLString = "SELECT SSNo, UserName, Password FROM UserMaster WHERE  (UserName='" + EscapeSql(username) + "') AND ( Password='" + EscapeSql(pwd) + "')";
        System.Data.DataTable dt = DallaRa.OnlineDBService.GetDataTable(SQLString, DallaRa.OnlineDBService.DBServerName);
        if (dt.Rows.Count > 0)
        {
            string dbusername = dt.Rows[0]["UserName"].ToString();
            string dbpwd = dt.Rows[0]["Password"].ToString();

            if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(pwd))
            {
                valid = false;
            }
            else if (dbusername == username && dbpwd == pwd)
            {
                valid = true;
                Horoscope.Data_Master.mach_id = dt.Rows[0]["SSNo"].ToString();
            }
            else
            {
                valid = false;
            }
        }
        else
        {
            valid = false;
        }
        return valid;
    }
}
#endregion
public sealed class VolumeLocator
{
    static string lpdrive;
    //To get serial number
    public static UInt32 FindVolumeSerial()
    {
        UInt32 SerialNumber = 0;
        try
        {
            List<RemovableDrive> lstdisk = RemovableDrive.GetRemovableDrives();
            foreach (RemovableDrive hdd in lstdisk)
            {
                hdd.DeriveKeys();
                SerialNumber = Convert.ToUInt32(Convert.ToString((long)hdd.GetPrimaryKey().GetValue(), 16).PadLeft(8, '0'), 16);
                if (SerialNumber > 0)
                {
                    lpdrive = hdd.GetDrive().RootDirectory.ToString(); 
                    break;
                }
            }
        }
        catch (Exception)
        {
        }
        return SerialNumber;
    }
    /// <summary>
    /// To get the root of the drive found by FindVolumeSerial
    /// </summary>
    public static string GetVolumeRoot()
    {
        string returnvalue = string.Empty;
        returnvalue = lpdrive;
        return returnvalue;
    }
}
