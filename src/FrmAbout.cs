using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Shows the product name, the program's version and its copyright line.
	/// </summary>
	public class FrmAbout : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Label LblProduct;
		private System.Windows.Forms.Label LblVersion;
		private System.Windows.Forms.Label LblCopyright;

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
            this.LblProduct = new System.Windows.Forms.Label();
            this.LblVersion = new System.Windows.Forms.Label();
            this.LblCopyright = new System.Windows.Forms.Label();
            this.BtnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblProduct
            // 
            this.LblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.LblProduct.Location = new System.Drawing.Point(23, 20);
            this.LblProduct.Name = "LblProduct";
            this.LblProduct.Size = new System.Drawing.Size(300, 24);
            this.LblProduct.TabIndex = 0;
            this.LblProduct.Text = "Classic PDF Editor";
            // 
            // LblVersion
            // 
            this.LblVersion.Location = new System.Drawing.Point(23, 52);
            this.LblVersion.Name = "LblVersion";
            this.LblVersion.Size = new System.Drawing.Size(300, 13);
            this.LblVersion.TabIndex = 1;
            // 
            // LblCopyright
            // 
            this.LblCopyright.Location = new System.Drawing.Point(23, 72);
            this.LblCopyright.Name = "LblCopyright";
            this.LblCopyright.Size = new System.Drawing.Size(300, 13);
            this.LblCopyright.TabIndex = 2;
            // 
            // BtnOK
            // 
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnOK.Location = new System.Drawing.Point(248, 100);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 3;
            this.BtnOK.Text = "OK";
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.CancelButton = this.BtnOK;
            this.ClientSize = new System.Drawing.Size(348, 141);
            this.Controls.Add(this.LblProduct);
            this.Controls.Add(this.LblVersion);
            this.Controls.Add(this.LblCopyright);
            this.Controls.Add(this.BtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.Load += new System.EventHandler(this.FrmAbout_Load);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Version and copyright come from the program's assembly attributes.
		/// </summary>
		public FrmAbout() {
			InitializeComponent();

			Assembly assembly = typeof(FrmAbout).Assembly;
			LblVersion.Text = "Version " + assembly.GetName().Version;
			LblCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;

			FrmPageOptions.SetFlatStyle(this);
		}

		/// <summary>
		/// Runs on every show and hide, after the base class has raised VisibleChanged.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			FrmPageOptions.ApplySkinOnChild(this);
		}

		private void FrmAbout_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
		}
	}
}
