/*
 * Lets the user pick one date pattern and one time pattern from fixed lists, shows a live sample,
 * and returns the picks through the public DateFormat and TimeFormat fields. The caller sets those
 * fields before showing the dialog; Load selects them in the lists, and only OK copies the lists
 * back into them. The class carries its own recursive button-styling and skinning helpers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFEditor
{
	/// <summary>
	/// Modal dialog choosing the formats FrmHeaderFooter inserts dates and times with. DateFormat
	/// and TimeFormat start as FrmHeaderFooter's own and change only on OK.
	/// </summary>
	public class FrmDateTimeOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox CmbDateFormat;
		private System.Windows.Forms.ComboBox CmbTimeFormat;
		private System.Windows.Forms.Label LblSample;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Button BtnCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Both defaults must match a list item exactly. Otherwise Load leaves that list
		/// unselected, and OK would store its empty Text.
		/// </summary>
		public string DateFormat = "M/d";
		public string TimeFormat = "HH:mm:ss";

		public FrmDateTimeOptions()
		{
			InitializeComponent();
			SetFlatStyle(this);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CmbDateFormat = new System.Windows.Forms.ComboBox();
			this.CmbTimeFormat = new System.Windows.Forms.ComboBox();
			this.LblSample = new System.Windows.Forms.Label();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Date Format:";
			// 
			// CmbDateFormat
			// 
			this.CmbDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbDateFormat.FormattingEnabled = true;
			this.CmbDateFormat.Items.AddRange(new object[] {
			"M/d",
			"M/d/yy",
			"M/d/yyyy",
			"MM/dd/yyyy",
			"d/M/yyyy",
			"dd/MM/yyyy",
			"yyyy-MM-dd",
			"MMMM d, yyyy",
			"d MMMM yyyy"});
			this.CmbDateFormat.Location = new System.Drawing.Point(110, 24);
			this.CmbDateFormat.Name = "CmbDateFormat";
			this.CmbDateFormat.Size = new System.Drawing.Size(140, 21);
			this.CmbDateFormat.TabIndex = 1;
			this.CmbDateFormat.SelectedIndexChanged += new System.EventHandler(this.Cmb_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Time Format:";
			// 
			// CmbTimeFormat
			// 
			this.CmbTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbTimeFormat.FormattingEnabled = true;
			this.CmbTimeFormat.Items.AddRange(new object[] {
			"HH:mm:ss",
			"HH:mm",
			"h:mm:ss tt",
			"h:mm tt"});
			this.CmbTimeFormat.Location = new System.Drawing.Point(110, 55);
			this.CmbTimeFormat.Name = "CmbTimeFormat";
			this.CmbTimeFormat.Size = new System.Drawing.Size(140, 21);
			this.CmbTimeFormat.TabIndex = 3;
			this.CmbTimeFormat.SelectedIndexChanged += new System.EventHandler(this.Cmb_SelectedIndexChanged);
			// 
			// LblSample
			// 
			this.LblSample.Location = new System.Drawing.Point(23, 89);
			this.LblSample.Name = "LblSample";
			this.LblSample.Size = new System.Drawing.Size(227, 13);
			this.LblSample.TabIndex = 4;
			// 
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(94, 118);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 5;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(175, 118);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmDateTimeOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(274, 158);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CmbDateFormat);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.CmbTimeFormat);
			this.Controls.Add(this.LblSample);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDateTimeOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Date/Time Options";
			this.Load += new System.EventHandler(this.FrmDateTimeOptions_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Walks the control tree depth-first and gives only the Buttons the system flat style.
		/// </summary>
		private void SetFlatStyle(Control parent)
		{
			foreach(Control control in parent.Controls)
			{
				if(control is Button)
				{
					((Button)control).FlatStyle = FlatStyle.System;
				}
				if(control.HasChildren)
				{
					SetFlatStyle(control);
				}
			}
		}

		/// <summary>
		/// Passes each descendant's window handle to the skin framework; the form's own handle is
		/// not passed here. Reading Handle creates the window if it does not exist yet.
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

		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged (e);

			ApplySkinOnChild(this);
		}

		#region Events
		/// <summary>
		/// Selects the current formats in the lists.
		/// </summary>
		private void FrmDateTimeOptions_Load(object sender, System.EventArgs e)
		{
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
			// Setting SelectedItem raises Cmb_SelectedIndexChanged. On this first call the time
			// list still has index -1, so the sample is skipped; the next line fills it in.
			CmbDateFormat.SelectedItem = DateFormat;
			CmbTimeFormat.SelectedItem = TimeFormat;
		}

		/// <summary>
		/// Shows the date and time of now in the chosen formats.
		/// </summary>
		private void Cmb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both lists need a selection, because the sample uses both patterns.
			if(CmbDateFormat.SelectedIndex == -1 || CmbTimeFormat.SelectedIndex == -1)
				return;
			// Each pattern is applied to the current time. For 14:05, "HH:mm" gives "14:05" and
			// "h:mm tt" gives "2:05 PM" in an English culture.
			LblSample.Text = "Sample: " + DateTime.Now.ToString(CmbDateFormat.Text) + "  " + DateTime.Now.ToString(CmbTimeFormat.Text);
		}

		private void BtnOK_Click(object sender, System.EventArgs e)
		{
			DateFormat = CmbDateFormat.Text;
			TimeFormat = CmbTimeFormat.Text;
			DialogResult = DialogResult.OK;
		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		#endregion
	}
}
