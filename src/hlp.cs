/*
 * Builds a fixed-size About dialog with a coloured title label, a read-only, vertically scrolling
 * help text describing each main button, and an OK button. The constructor lays everything out
 * through InitializeComponent, which assigns the controls through the wrapper properties, and
 * clicking OK closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace NetSwitch2._0 {
	/// <summary>
	/// The Help/About dialog opened by Form1's Help/About button.
	/// </summary>
	public class hlp : System.Windows.Forms.Form {
	private System.Windows.Forms.Label _Label1;
	
	private System.Windows.Forms.TextBox _TextBox1;
	
	private System.Windows.Forms.Button _Button1;
	
		public hlp() {
			InitializeComponent();
		}

		#region Windows Form Designer generated code
	internal virtual System.Windows.Forms.Label Label1 {
		get {
			return this._Label1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._Label1 = value;
		}
	}
	
	internal virtual System.Windows.Forms.TextBox TextBox1 {
		get {
			return this._TextBox1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set {
			this._TextBox1 = value;
		}
	}
	
	internal virtual System.Windows.Forms.Button Button1 {
		get {
			return this._Button1;
		}
		// Unhooking Click from the old button before storing the new one means reassigning Button1
		// never leaves a handler on a discarded button or subscribes Button1_Click twice;
		// Synchronized locks the instance during the swap.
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
	
	[DebuggerStepThrough]
	private void InitializeComponent() {
			this.Label1 = new System.Windows.Forms.Label();
			this.TextBox1 = new System.Windows.Forms.TextBox();
			this.Button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.Color.SteelBlue;
			this.Label1.ForeColor = System.Drawing.Color.White;
			this.Label1.Location = new System.Drawing.Point(2, 1);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(436, 29);
			this.Label1.TabIndex = 0;
			this.Label1.Text = "NetSwitch v. 2.1 (c) 2003-2004 Selvetec di R.M.";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TextBox1
			// 
			this.TextBox1.BackColor = System.Drawing.Color.Silver;
			this.TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBox1.Location = new System.Drawing.Point(8, 40);
			this.TextBox1.Multiline = true;
			this.TextBox1.Name = "TextBox1";
			this.TextBox1.ReadOnly = true;
			this.TextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TextBox1.Size = new System.Drawing.Size(424, 170);
			this.TextBox1.TabIndex = 2;
			this.TextBox1.Text = "Save your network TCP/IP and Proxy settings and restore them every time you need WITHOUT RESTART YOUR PC.\r\n\r\n" +
				"Save current configuration: saves the current network TCP/IP settings (netsh interface ip dump) and Proxy settings under the name you type. " +
				"Each saved configuration is a folder of the program folder.\r\n\r\n" +
				"Load a saved configuration: applies the configuration selected in the Saved Configurations list (current settings will not be saved).\r\n\r\n" +
				"Delete selected config: deletes the selected configuration and its folder.\r\n\r\n" +
				"Create a Desktop Shortcut for selected configuration: the shortcut starts NetSwitch with the configuration name, and it is applied at start.\r\n\r\n" +
				"Close: ends NetSwitch.";
			// 
			// Button1
			// 
			this.Button1.BackColor = System.Drawing.Color.Silver;
			this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button1.Location = new System.Drawing.Point(168, 218);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(103, 30);
			this.Button1.TabIndex = 1;
			this.Button1.Text = "OK";
			// 
			// hlp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.ClientSize = new System.Drawing.Size(440, 256);
			this.Controls.Add(this.Button1);
			this.Controls.Add(this.TextBox1);
			this.Controls.Add(this.Label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "hlp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About NetSwitch";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The only event handler here, attached by the Button1 setter.
		/// </summary>
		private void Button1_Click(System.Object sender, System.EventArgs e) {
			this.Close();
		}
	}
}
