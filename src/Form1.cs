/*
 * Saves and restores network settings as named folders beside the executable. Saving runs "netsh
 * interface ip dump", writes its output to netshdump.txt, and writes three proxy values from the
 * current user's Internet Settings registry key to proxyset.txt. Applying runs "netsh -f" on that
 * dump and writes the three proxy lines back in the same order. The list box mirrors the startup
 * folder's subfolders through loadconf. A desktop shortcut passes a folder name as the first
 * command-line argument, which Form1_Load applies at once before ending the app.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using IWshRuntimeLibrary;

namespace NetSwitch2._0 {
	public class Form1 : System.Windows.Forms.Form {
	/// <summary>
	/// Backing fields for the controls; the properties below wrap them, and assigning a button or
	/// the picture box through its property is what attaches its click handler.
	/// </summary>
	private System.Windows.Forms.Button _Button3;
	
	private System.Windows.Forms.TextBox _TextBox2;
	
	private System.Windows.Forms.Button _Button1;
	
	private System.Windows.Forms.PictureBox _PictureBox1;
	
	private System.Windows.Forms.Button _Button6;
	
	private System.Windows.Forms.Button _Button2;
	
	private System.Windows.Forms.Label _Label2;
	
	private System.Windows.Forms.Label _Label1;
	
	private System.Windows.Forms.ListBox _ListBox1;
	
	private System.Windows.Forms.Button _Button5;
	
	private System.Windows.Forms.Label _Label3;
	
	private System.Windows.Forms.Button _Button4;
	
	private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The Load handler is attached before InitializeComponent, and runs when the form is first
		/// shown, after all controls exist.
		/// </summary>
		public Form1() {
			Load += new System.EventHandler(Form1_Load);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Application.Run shows the form and returns only when it closes or the process is ended
		/// by ProjectData.EndApp.
		/// </summary>
		[STAThread]
		public static void Main() {
			Application.Run(new Form1());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only the designer container is disposed here; the base call handles the form and its
			// child controls.
			if ( disposing ) {
				if ( !(components == null ) ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
	/// <summary>
	/// Each button-like setter detaches the handler from the old control before attaching it to the
	/// new one, so reassigning the property never leaves a stale or doubled Click subscription.
	/// </summary>
	internal virtual System.Windows.Forms.PictureBox PictureBox1 {
		get {
			return this._PictureBox1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._PictureBox1 != null) {
				this._PictureBox1.Click -= new EventHandler(this.PictureBox1_Click);
			}
			this._PictureBox1 = value;
			if (this._PictureBox1 != null) {
				this._PictureBox1.Click += new EventHandler(this.PictureBox1_Click);
			}
		}
	}
	
	internal virtual System.Windows.Forms.Button Button1 {
		get {
			return this._Button1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._Button1 != null) {
				this._Button1.Click -= new EventHandler(this.Button1_Click);
			}
			this._Button1 = value;
			if (this._Button1 != null) {
				this._Button1.Click += new EventHandler(this.Button1_Click);
			}
		}
	}
	
	/// <summary>
	/// Controls without a click handler get a plain setter.
	/// </summary>
	internal virtual System.Windows.Forms.TextBox TextBox2 {
		get {
			return this._TextBox2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._TextBox2 = value;
		}
	}
	
	internal virtual System.Windows.Forms.Label Label1 {
		get {
			return this._Label1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._Label1 = value;
		}
	}
	
	internal virtual System.Windows.Forms.Button Button2 {
		get {
			return this._Button2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._Button2 != null) {
				this._Button2.Click -= new EventHandler(this.Button2_Click);
			}
			this._Button2 = value;
			if (this._Button2 != null) {
				this._Button2.Click += new EventHandler(this.Button2_Click);
			}
		}
	}
	
	internal virtual System.Windows.Forms.ListBox ListBox1 {
		get {
			return this._ListBox1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._ListBox1 = value;
		}
	}
	
	internal virtual System.Windows.Forms.Label Label2 {
		get {
			return this._Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._Label2 = value;
		}
	}
	
	internal virtual System.Windows.Forms.Button Button3 {
		get {
			return this._Button3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._Button3 != null) {
				this._Button3.Click -= new EventHandler(this.Button3_Click);
			}
			this._Button3 = value;
			if (this._Button3 != null) {
				this._Button3.Click += new EventHandler(this.Button3_Click);
			}
		}
	}
	
	internal virtual System.Windows.Forms.Button Button4 {
		get {
			return this._Button4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._Button4 != null) {
				this._Button4.Click -= new EventHandler(this.Button4_Click);
			}
			this._Button4 = value;
			if (this._Button4 != null) {
				this._Button4.Click += new EventHandler(this.Button4_Click);
			}
		}
	}
	
	internal virtual System.Windows.Forms.Label Label3 {
		get {
			return this._Label3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._Label3 = value;
		}
	}
	
	internal virtual System.Windows.Forms.Button Button5 {
		get {
			return this._Button5;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._Button5 != null) {
				this._Button5.Click -= new EventHandler(this.Button5_Click);
			}
			this._Button5 = value;
			if (this._Button5 != null) {
				this._Button5.Click += new EventHandler(this.Button5_Click);
			}
		}
	}
	
	internal virtual System.Windows.Forms.Button Button6 {
		get {
			return this._Button6;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			if (this._Button6 != null) {
				this._Button6.Click -= new EventHandler(this.Button6_Click);
			}
			this._Button6 = value;
			if (this._Button6 != null) {
				this._Button6.Click += new EventHandler(this.Button6_Click);
			}
		}
	}
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	[DebuggerStepThrough]
	private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.Button1 = new System.Windows.Forms.Button();
			this.TextBox2 = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Button2 = new System.Windows.Forms.Button();
			this.ListBox1 = new System.Windows.Forms.ListBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.Button3 = new System.Windows.Forms.Button();
			this.Button4 = new System.Windows.Forms.Button();
			this.Label3 = new System.Windows.Forms.Label();
			this.Button5 = new System.Windows.Forms.Button();
			this.Button6 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PictureBox1
			// 
			this.PictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
			this.PictureBox1.Location = new System.Drawing.Point(8, 40);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(147, 85);
			this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PictureBox1.TabIndex = 0;
			this.PictureBox1.TabStop = false;
			// 
			// Button1
			// 
			this.Button1.BackColor = System.Drawing.Color.Silver;
			this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button1.Location = new System.Drawing.Point(416, 39);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(156, 39);
			this.Button1.TabIndex = 1;
			this.Button1.Text = "Save current configuration";
			// 
			// TextBox2
			// 
			this.TextBox2.BackColor = System.Drawing.Color.Silver;
			this.TextBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBox2.Location = new System.Drawing.Point(8, 148);
			this.TextBox2.Multiline = true;
			this.TextBox2.Name = "TextBox2";
			this.TextBox2.ReadOnly = true;
			this.TextBox2.Size = new System.Drawing.Size(146, 62);
			this.TextBox2.TabIndex = 3;
			this.TextBox2.Text = "";
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(13, 131);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(132, 15);
			this.Label1.TabIndex = 4;
			this.Label1.Text = "Operation log";
			// 
			// Button2
			// 
			this.Button2.BackColor = System.Drawing.Color.Silver;
			this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button2.Location = new System.Drawing.Point(416, 83);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(156, 39);
			this.Button2.TabIndex = 5;
			this.Button2.Text = "Load a saved  configuration";
			// 
			// ListBox1
			// 
			this.ListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ListBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ListBox1.ItemHeight = 14;
			this.ListBox1.Location = new System.Drawing.Point(211, 52);
			this.ListBox1.Name = "ListBox1";
			this.ListBox1.Size = new System.Drawing.Size(155, 100);
			this.ListBox1.TabIndex = 6;
			// 
			// Label2
			// 
			this.Label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)), true);
			this.Label2.Location = new System.Drawing.Point(211, 36);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(157, 15);
			this.Label2.TabIndex = 7;
			this.Label2.Text = "Saved Configurations";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Button3
			// 
			this.Button3.BackColor = System.Drawing.Color.Silver;
			this.Button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button3.Location = new System.Drawing.Point(167, 201);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(103, 45);
			this.Button3.TabIndex = 8;
			this.Button3.Text = "Help/About";
			// 
			// Button4
			// 
			this.Button4.BackColor = System.Drawing.Color.Silver;
			this.Button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button4.Location = new System.Drawing.Point(303, 201);
			this.Button4.Name = "Button4";
			this.Button4.Size = new System.Drawing.Size(103, 45);
			this.Button4.TabIndex = 9;
			this.Button4.Text = "Close";
			// 
			// Label3
			// 
			this.Label3.BackColor = System.Drawing.Color.SteelBlue;
			this.Label3.ForeColor = System.Drawing.Color.White;
			this.Label3.Location = new System.Drawing.Point(2, 1);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(592, 29);
			this.Label3.TabIndex = 10;
			this.Label3.Text = "Save your network TCP/IP and Proxy settings and restore them every time you need" +
				" WITHOUT RESTART YOUR PC";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Button5
			// 
			this.Button5.BackColor = System.Drawing.Color.Silver;
			this.Button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button5.Location = new System.Drawing.Point(211, 159);
			this.Button5.Name = "Button5";
			this.Button5.Size = new System.Drawing.Size(155, 22);
			this.Button5.TabIndex = 11;
			this.Button5.Text = "Delete selected config";
			// 
			// Button6
			// 
			this.Button6.BackColor = System.Drawing.Color.Silver;
			this.Button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button6.Location = new System.Drawing.Point(416, 127);
			this.Button6.Name = "Button6";
			this.Button6.Size = new System.Drawing.Size(156, 39);
			this.Button6.TabIndex = 12;
			this.Button6.Text = "Create a Desktop Shortcut for selected configuration";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.ClientSize = new System.Drawing.Size(595, 260);
			this.Controls.Add(this.Button6);
			this.Controls.Add(this.Button5);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.ListBox1);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.TextBox2);
			this.Controls.Add(this.Button1);
			this.Controls.Add(this.PictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "NetSwitch v. 2.1 (c) 2003-2004 Selvetec di R.M.";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Asks for a name, creates a folder of that name under the startup folder, and stores the
		/// netsh dump and the proxy settings in it, then refreshes the list.
		/// </summary>
		private void Button1_Click(System.Object sender, System.EventArgs e) {
			string name = Interaction.InputBox("Please input a name for the current network config", "New Network Config", "", -1, -1);
			// A cancelled InputBox also returns an empty string, so both an empty name and a cancel
			// take the else branch.
			if (name != "") {
				string strResults;
				Process netsh;
				ProcessStartInfo info = new ProcessStartInfo();
				DirectoryInfo di;
				this.Cursor = Cursors.WaitCursor;
				// An existing folder blocks the save, so a stored configuration is never
				// overwritten.
				di = new DirectoryInfo(Application.StartupPath + "\\" + name);				
				if (di.Exists) {
					Interaction.MsgBox("Configuration already exists ! please change the name for the current configuration to be saved.", MsgBoxStyle.OkOnly, null);
					this.Cursor = Cursors.Default;
					return;
				}

				di = Directory.CreateDirectory(Application.StartupPath + "\\" + name);
				info.FileName = "netsh";
				info.WindowStyle = ProcessWindowStyle.Hidden;
				info.CreateNoWindow = true;
				info.UseShellExecute = false;
				// Redirecting output requires UseShellExecute to be false, as set just above.
				info.RedirectStandardOutput = true;
				info.Arguments = "interface ip dump";
				TextBox2.Text = "process started\r\n";
				netsh = Process.Start(info);
				// ReadToEnd blocks until netsh closes its output, so the full dump is in hand
				// before anything is written.
				strResults = netsh.StandardOutput.ReadToEnd();
				System.IO.FileStream fs = null;
				// The true flag only affects GetPreamble, so the bytes written here carry no byte
				// order mark.
				Byte[] data= new System.Text.UTF8Encoding(true).GetBytes(strResults);				        
				// The file is created empty and closed, then reopened for writing; because the
				// folder is new, the data always lands in a fresh file.
				fs=System.IO.File.Create(Application.StartupPath + "\\" + name + "\\netshdump.txt");
				fs.Close();
				fs=System.IO.File.OpenWrite(Application.StartupPath + "\\" + name + "\\netshdump.txt");				
				fs.Write(data,0,data.Length);
				fs.Close();

				// ExitCode can only be read once the process has exited; DoEvents keeps the window
				// repainting during the wait.
				while (!netsh.HasExited) {
					Application.DoEvents();
				}
				TextBox2.Text = TextBox2.Text + "process ended whit code " + Conversions.ToString(netsh.ExitCode) + "\r\n";
				netsh.Dispose();

				// salvo i setting del proxy
				FileStream Fs = System.IO.File.Create(Application.StartupPath + "\\" + name + "\\proxyset.txt");
				Fs.Close();
				Fs=null;
				// proxyset.txt holds exactly three lines in fixed order: ProxyEnable, ProxyServer,
				// ProxyOverride. A missing registry value is written as an empty line. For
				// example, an enabled proxy gives "1", then "proxy:8080", then the override list.
				// Button2_Click and AppliConf read the lines back in this order.
				StreamWriter w = new StreamWriter(Application.StartupPath + "\\" + name  + "\\proxyset.txt");				
				RegistryKey sKey=Microsoft.Win32.Registry.CurrentUser;
				sKey=sKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
				w.WriteLine(sKey.GetValue("ProxyEnable"));
				w.WriteLine(sKey.GetValue("ProxyServer"));
				w.WriteLine(sKey.GetValue("ProxyOverride"));
				sKey.Close();
				sKey=null;				
				w.Close();
				w=null;
				TextBox2.Text = TextBox2.Text + "Proxy saved\r\n";		
				
				// loadconf clears the list itself, then re-reads the folders so the new
				// configuration appears.
				ListBox1.Items.Clear();
				loadconf();
				this.Cursor = Cursors.Default;
				Interaction.MsgBox("Configuration Saved !", MsgBoxStyle.OkOnly, null);
			}
			else {
				Interaction.MsgBox("No Configuration specified !", MsgBoxStyle.OkOnly, null);
			}
		}

		/// <summary>
		/// Applies the selected configuration after a Yes/No confirmation; the current settings are
		/// replaced without being saved.
		/// </summary>
		private void Button2_Click(System.Object sender, System.EventArgs e) {
			if (ListBox1.SelectedIndex >= 0) {
				// return if user cancels the operation
				MsgBoxResult result = Interaction.MsgBox("Apply selected configuration ? (current settings will not be saved)", MsgBoxStyle.YesNo, "Warning");
				if (result != MsgBoxResult.Yes) {
					return;
				}

				string selectedconf;

				selectedconf = Application.StartupPath + "\\" + ListBox1.SelectedItem + "\\";

				this.Cursor = Cursors.WaitCursor;
				Process netz = new Process();
				netz.StartInfo.FileName = "netsh";
				// "-f" makes netsh run the saved dump as a script; the path is quoted so folder
				// names containing spaces stay one argument.
				netz.StartInfo.Arguments = "-f \"" + selectedconf + "\\netshdump.txt\"";
				netz.StartInfo.UseShellExecute = false;
				netz.StartInfo.CreateNoWindow = true;
				netz.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				TextBox2.Text = "process started - Please Wait\r\n";
				netz.Start();
				// No output is redirected here, so waiting for exit is enough; DoEvents keeps the
				// form responsive meanwhile.
				while (netz.HasExited == false) {
					Application.DoEvents();
				}

				TextBox2.Text = TextBox2.Text + "process ended whit code " + Conversions.ToString(netz.ExitCode) + "\r\n";
				netz.Dispose();
				
				RegistryKey sKey=Microsoft.Win32.Registry.CurrentUser;
				// The three ReadLine calls below must stay in the order proxyset.txt was written.
				StreamReader sr= new StreamReader(selectedconf + "\\" + "proxyset.txt");
				sKey=sKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
				// An empty first line, from a missing ProxyEnable at save time, is taken as 0
				// (proxy off).
				sKey.SetValue("ProxyEnable",Conversions.ToInteger(Conversion.Val(sr.ReadLine())));
				// ProxyServer and ProxyOverride are written back as strings, so an empty saved
				// line sets an empty string rather than removing the value.
				sKey.SetValue("ProxyServer",sr.ReadLine().ToString());
				sKey.SetValue("ProxyOverride",sr.ReadLine().ToString());
				sKey.Close();
				sKey=null;								
				sr.Close();
				sr=null;
				TextBox2.Text = TextBox2.Text + "Proxy settings restored \r\n";

				this.Cursor = Cursors.Default;
				Interaction.MsgBox("Configuration Applied !", MsgBoxStyle.OkOnly, null);
			}
			else {
				Interaction.MsgBox("No Configuration selected !", MsgBoxStyle.OkOnly, null);
			}
		}

		/// <summary>
		/// Argument 0 from GetCommandLineArgs is the program path, so Ar[1] is the first real
		/// argument: the configuration name a desktop shortcut passes.
		/// </summary>
		private void Form1_Load(Object sender, System.EventArgs e) {
			String[] Ar;
			Ar = System.Environment.GetCommandLineArgs();
			loadconf();
			if (Ar.Length>1) {
				// The form is shown before applying so the log box is visible while netsh runs.
				this.Show();
				AppliConf(Ar[1]);
			}
		}

		/// <summary>
		/// Every subfolder of the startup folder is listed as a configuration, with no check for
		/// the two files inside. Clearing first keeps repeated calls from duplicating entries.
		/// </summary>
		private void loadconf() {
			DirectoryInfo di;
			DirectoryInfo[] sdi;
			di = new DirectoryInfo(Application.StartupPath);
			sdi = di.GetDirectories();
			ListBox1.Items.Clear();
			foreach (DirectoryInfo l in sdi) {
				ListBox1.Items.Add(l.Name);
			}

		}

		private void PictureBox1_Click(System.Object sender, System.EventArgs e) {
			// The address is handed to the shell, which opens it with the default handler.
			Process.Start("http://www.selvetec.example");
		}

		private void Button4_Click(System.Object sender, System.EventArgs e) {
			// EndApp ends the whole process rather than just closing this form.
			ProjectData.EndApp();
		}

		private void Button3_Click(System.Object sender, System.EventArgs e) {
			// Shown modally, so this form is blocked until the dialog closes.
			hlp h = new hlp();
			h.ShowDialog();
		}

		/// <summary>
		/// Deletes the selected configuration folder after confirmation.
		/// </summary>
		private void Button5_Click(System.Object sender, System.EventArgs e) {
			if (ListBox1.SelectedIndex < 0) {
				Interaction.MsgBox("No Configuration selected !", MsgBoxStyle.OkOnly, null);
				return;
			}
			string todel = Application.StartupPath + "\\" + ListBox1.SelectedItem + "\\";			
			MsgBoxResult result = Interaction.MsgBox("Delete selected configuration called '" + ListBox1.SelectedItem + "' ?", MsgBoxStyle.YesNo, null);
			if (result == MsgBoxResult.Yes) {
				// The recursive flag removes both stored files and anything else in the folder.
				System.IO.Directory.Delete(todel, true);
			}
			// The list is refreshed whether or not the deletion was confirmed.
			loadconf();
			
		}

		/// <summary>
		/// Writes a desktop shortcut that starts this program with the selected configuration's
		/// name as its argument, so Form1_Load applies it directly.
		/// </summary>
		private void Button6_Click(System.Object sender, System.EventArgs e) {
			if (ListBox1.SelectedIndex >= 0) {
				string desktopPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
				IWshRuntimeLibrary.IWshShell_Class oShell = new IWshRuntimeLibrary.IWshShell_ClassClass();
				IWshRuntimeLibrary.IWshShortcut_Class oShortcut;
				// An existing shortcut of the same name is deleted first, so the new one replaces
				// it.
				if (System.IO.File.Exists(desktopPath + "\\NetSwitch to " + ListBox1.SelectedItem + ".lnk")) {
					Microsoft.VisualBasic.FileSystem.Kill(desktopPath + "\\NetSwitch to " + ListBox1.SelectedItem + ".lnk");
				}
				oShortcut = (IWshRuntimeLibrary.IWshShortcut_Class) oShell.CreateShortcut(desktopPath + "\\NetSwitch to " + ListBox1.SelectedItem + ".lnk");		
				// The shortcut assumes the executable in the startup folder is named
				// netswitch2.0.exe.
				oShortcut.TargetPath = Application.StartupPath + "\\netswitch2.0.exe";
				// Quoting keeps a name with spaces as a single argument, so it arrives whole in
				// Ar[1].
				oShortcut.Arguments = "\"" + ListBox1.SelectedItem + "\"";
				oShortcut.WorkingDirectory = Application.StartupPath;
				oShortcut.Description = "Netswitch direct command";			
				oShortcut.IconLocation = Application.StartupPath + "\\netw.ico";
				oShortcut.Save();

				Interaction.MsgBox("Shortcut created for " + ListBox1.SelectedItem, MsgBoxStyle.OkOnly, null);
			}
			else {
				Interaction.MsgBox("Please select a network configuration !", MsgBoxStyle.OkOnly, null);
			}
		}

		/// <summary>
		/// Command-line counterpart of Button2_Click. It also checks that the folder exists, and it
		/// ends the process when the user declines, when the folder is missing, and after a
		/// successful apply.
		/// </summary>
		private void AppliConf(string conftoload) {
			// exit if user cancels the operation
			MsgBoxResult result = Interaction.MsgBox("Apply '" + conftoload + "' configuration ? (current settings will not be saved)", MsgBoxStyle.YesNo, "Warning");
			
			if (result != MsgBoxResult.Yes) {
				// EndApp ends the process, so nothing below runs after a No.
				ProjectData.EndApp();
			}
			string selectedconf;
			selectedconf = Application.StartupPath + "\\" +  conftoload + "\\";
			
			// Without the folder, there would be no dump or proxy file to read further down.
			if (!Directory.Exists(selectedconf)) {
				Interaction.MsgBox("The '" + conftoload + "' configuration does not exists !", MsgBoxStyle.OkOnly);
				ProjectData.EndApp();
			}
			this.Cursor = Cursors.WaitCursor;
			Process netz = new Process();
			netz.StartInfo.FileName = "netsh";
			netz.StartInfo.Arguments = "-f \"" + selectedconf + "\\netshdump.txt\"";
			netz.StartInfo.UseShellExecute = false;
			netz.StartInfo.CreateNoWindow = true;
			netz.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			
			TextBox2.Text = "process started - Please Wait\r\n";
			netz.Start();
			while (netz.HasExited == false) {
				Application.DoEvents();
			}

			TextBox2.Text = TextBox2.Text + "process ended whit code " + Conversions.ToString(netz.ExitCode) + "\r\n";
			netz.Dispose();

			RegistryKey sKey=Microsoft.Win32.Registry.CurrentUser;			
			StreamReader sr= new StreamReader(selectedconf + "\\" + "proxyset.txt");
			sKey=sKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);			
			// Val turns an empty or non-numeric first line into 0 before the integer conversion.
			sKey.SetValue("ProxyEnable",Conversions.ToInteger(Conversion.Val(sr.ReadLine())));			
			sKey.SetValue("ProxyServer",sr.ReadLine().ToString());			
			sKey.SetValue("ProxyOverride",sr.ReadLine().ToString());			
			sKey.Close();
			sKey=null;
			
			sr.Close();
			sr=null;
			TextBox2.Text = TextBox2.Text + "Proxy settings restored \r\n";

			this.Cursor = Cursors.Default;

			Interaction.MsgBox("Configuration '" + conftoload + "' Applied !", MsgBoxStyle.OkOnly, null);
			// The app exists only to apply this one configuration in this path, so it ends once
			// the result is confirmed.
			ProjectData.EndApp();
		}
	

	}
}
