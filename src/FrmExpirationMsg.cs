/*
 * Shows a fixed-size dialog that offers Register, Buy Now and Close. On construction it gives
 * buttons the system flat style. Each time its visibility changes it passes every nested control
 * to the main form's skin framework. On load it hands its own window handle to the main form's
 * command bars.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFEditor {
	public class FrmExpirationMsg : System.Windows.Forms.Form {
		private System.Windows.Forms.Button BtnRegister;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button BtnBuyNow;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExpirationMsg));
            this.BtnRegister = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.BtnBuyNow = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnRegister
            // 
            this.BtnRegister.Location = new System.Drawing.Point(221, 120);
            this.BtnRegister.Name = "BtnRegister";
            this.BtnRegister.Size = new System.Drawing.Size(90, 23);
            this.BtnRegister.TabIndex = 2;
            this.BtnRegister.Text = "Register";
            this.BtnRegister.UseVisualStyleBackColor = true;
            this.BtnRegister.Click += new System.EventHandler(this.BtnRegister_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(317, 120);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(90, 23);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "Close";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(395, 42);
            this.label5.TabIndex = 7;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // BtnBuyNow
            // 
            this.BtnBuyNow.Location = new System.Drawing.Point(12, 120);
            this.BtnBuyNow.Name = "BtnBuyNow";
            this.BtnBuyNow.Size = new System.Drawing.Size(90, 23);
            this.BtnBuyNow.TabIndex = 9;
            this.BtnBuyNow.Text = "Buy Now";
            this.BtnBuyNow.UseVisualStyleBackColor = true;
            this.BtnBuyNow.Click += new System.EventHandler(this.BtnBuyNow_Click);
            // 
            // FrmExpirationMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(429, 165);
            this.Controls.Add(this.BtnBuyNow);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.BtnRegister);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExpirationMsg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trial Version Expired";
            this.Load += new System.EventHandler(this.FrmExpirationMsg_Load);
            this.ResumeLayout(false);

        }
		#endregion

		public FrmExpirationMsg() {
			InitializeComponent();
			SetFlatStyle (this);
		}
		
		/// <summary>
		/// Recursion reaches buttons and radio buttons inside containers too, not just direct
		/// children of the form.
		/// </summary>
		private void SetFlatStyle (Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button)
				{
					((Button)control).FlatStyle = FlatStyle.System;
				}
				if (control is RadioButton)
				{
					((RadioButton)control).FlatStyle = FlatStyle.System;
				}

				if (control.HasChildren)
				{
					this.SetFlatStyle(control);
				}
			}
		}
		/// <summary>
		/// Walks every descendant depth-first and passes each control's window handle, converted to
		/// an int, to the skin framework.
		/// </summary>
		private void ApplySkinOnChild(Control parent)
		{
			foreach(Control control in parent.Controls)
			{
				FrmMain.skinFramework.ApplyWindow(control.Handle.ToInt32());
				if(control.HasChildren)
				{
					ApplySkinOnChild(control);
				}
			}
		}

		/// <summary>
		/// Runs on both show and hide, so the skin is reapplied every time the dialog becomes
		/// visible.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{			
			base.OnVisibleChanged (e);
			
			ApplySkinOnChild(this);
		}

		#region Events

		private void FrmExpirationMsg_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
		}

		private void BtnRegister_Click(object sender, System.EventArgs e) {
			new FrmRegister().ShowDialog();
			// Checked only after the modal FrmRegister has closed; if registration did not take
			// effect, the expiration dialog stays open.
			if(RegistrationManager.Me.IsRegistered()) {
				Close();
			}
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			Close();
		}

		private void BtnBuyNow_Click(object sender, System.EventArgs e) {
			System.Diagnostics.Process.Start("http://www.vendor-shop.example/BuyNow.aspx");
		}
		#endregion
	}
}
