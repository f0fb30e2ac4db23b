/*
 * Checks the name, then the key, then asks RegistrationManager.Me.Register with both values
 * trimmed. Any failure shows a message and keeps the dialog open. Enter acts as Register and
 * Escape as Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that registers the copy with the user's name and registration key. It closes
	/// with DialogResult.OK only once RegistrationManager has stored a key that verifies.
	/// </summary>
	public class FrmRegister : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnRegister;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TxtName;
		private System.Windows.Forms.TextBox TxtKey;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtName = new System.Windows.Forms.TextBox();
            this.TxtKey = new System.Windows.Forms.TextBox();
            this.BtnRegister = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Registration Key:";
            // 
            // TxtName
            // 
            this.TxtName.Location = new System.Drawing.Point(122, 28);
            this.TxtName.Name = "TxtName";
            this.TxtName.Size = new System.Drawing.Size(201, 20);
            this.TxtName.TabIndex = 0;
            // 
            // TxtKey
            // 
            this.TxtKey.Location = new System.Drawing.Point(122, 56);
            this.TxtKey.Name = "TxtKey";
            this.TxtKey.Size = new System.Drawing.Size(201, 20);
            this.TxtKey.TabIndex = 1;
            // 
            // BtnRegister
            // 
            this.BtnRegister.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnRegister.Location = new System.Drawing.Point(167, 96);
            this.BtnRegister.Name = "BtnRegister";
            this.BtnRegister.Size = new System.Drawing.Size(75, 23);
            this.BtnRegister.TabIndex = 2;
            this.BtnRegister.Text = "Register";
            this.BtnRegister.Click += new System.EventHandler(this.BtnRegister_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnCancel.Location = new System.Drawing.Point(248, 96);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmRegister
            // 
            this.AcceptButton = this.BtnRegister;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(348, 141);
            this.Controls.Add(this.TxtKey);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnRegister);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRegister";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register";
            this.Load += new System.EventHandler(this.FrmRegister_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public FrmRegister() {
			InitializeComponent();

			// Button styling comes from FrmPageOptions's static helper rather than a copy in this
			// form.
			FrmPageOptions.SetFlatStyle(this);
		}

		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			// This runs on hiding as well as showing, so the skin is reapplied each time.
			FrmPageOptions.ApplySkinOnChild(this);
		}
		#region Events
		private void FrmRegister_Load(object sender, System.EventArgs e) {
			// The window handle exists by Load, and the command bars use it to draw this dialog's
			// frame.
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			// Setting DialogResult on a modal form closes it.
			DialogResult = DialogResult.Cancel;
		}

		private void BtnRegister_Click(object sender, System.EventArgs e) {
			// Whitespace counts as empty.
			if(TxtName.Text.Trim() == "") {
				MessageBox.Show("Please enter your name.", System.Windows.Forms.Application.ProductName);
				return;
			}
			if(TxtKey.Text.Trim() == "") {
				MessageBox.Show("Please enter your registration key.", System.Windows.Forms.Application.ProductName);
				return;
			}
			// Trimmed values are stored, so " Ann " registers as "Ann".
			if(!RegistrationManager.Me.Register(TxtName.Text.Trim(), TxtKey.Text.Trim())) {
				MessageBox.Show("The registration key is not valid for this name.", System.Windows.Forms.Application.ProductName);
				return;
			}
			DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
