/*
 * Dialog that shows this machine's device key read-only and, on OK or the Enter key, stores the
 * typed registration key for the current user without checking it, then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace TowersHanoi
{
	/// <summary>
	/// Registration dialog: shows the device key and saves the typed registration key on OK.
	/// </summary>
	internal class frmRegister : System.Windows.Forms.Form
	{
		#region Components

		private System.Windows.Forms.Label lblDeviceKeyTitle;
		private System.Windows.Forms.TextBox txtDeviceKey;
		private System.Windows.Forms.Label lblRegKeyTitle;
		private System.Windows.Forms.TextBox txtRegKey;
		private System.Windows.Forms.Button btnOK;
		#endregion

		public frmRegister()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set after InitializeComponent has created the text box; the key is the hash of the
			// machine name.
			this.txtDeviceKey.Text=Keycode.GetDeviceKey();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblDeviceKeyTitle = new System.Windows.Forms.Label();
			this.txtDeviceKey = new System.Windows.Forms.TextBox();
			this.lblRegKeyTitle = new System.Windows.Forms.Label();
			this.txtRegKey = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// lblDeviceKeyTitle
			//
			this.lblDeviceKeyTitle.Location = new System.Drawing.Point(8, 8);
			this.lblDeviceKeyTitle.Name = "lblDeviceKeyTitle";
			this.lblDeviceKeyTitle.Size = new System.Drawing.Size(224, 20);
			this.lblDeviceKeyTitle.Text = "Device Key:";
			//
			// txtDeviceKey
			//
			this.txtDeviceKey.Location = new System.Drawing.Point(8, 30);
			this.txtDeviceKey.Name = "txtDeviceKey";
			this.txtDeviceKey.ReadOnly = true;
			this.txtDeviceKey.Size = new System.Drawing.Size(224, 21);
			//
			// lblRegKeyTitle
			//
			this.lblRegKeyTitle.Location = new System.Drawing.Point(8, 62);
			this.lblRegKeyTitle.Name = "lblRegKeyTitle";
			this.lblRegKeyTitle.Size = new System.Drawing.Size(224, 20);
			this.lblRegKeyTitle.Text = "Registration Key:";
			//
			// txtRegKey
			//
			this.txtRegKey.Location = new System.Drawing.Point(8, 84);
			this.txtRegKey.Name = "txtRegKey";
			this.txtRegKey.Size = new System.Drawing.Size(224, 21);
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(160, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// frmRegister
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 156);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtRegKey);
			this.Controls.Add(this.lblRegKeyTitle);
			this.Controls.Add(this.txtDeviceKey);
			this.Controls.Add(this.lblDeviceKeyTitle);
			this.MinimizeBox = false;
			this.Name = "frmRegister";
			this.Text = "Register";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Keycode.SaveRegKey(this.txtRegKey.Text);
			this.Close();
		}
	}
}
