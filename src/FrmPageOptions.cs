/*
 * Collects page-numbering settings for a PDF document: a number format, a start number, and the
 * pages to cover, either all pages or one range, optionally limited to even or odd pages.
 * BtnOK_Click checks the input against the document's page count and writes the public result
 * fields. It sets DialogResult to OK only when every check passes, so callers should read
 * StartPageNumber, StartPage, EndPage, PageNumberFormat, EvenOnly and OddOnly only after an OK
 * result. The arrow buttons step the start number, and the range box is editable only while its
 * radio button is checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFEditor {
	public class FrmPageOptions : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.ComboBox CmbPageNumberFormat;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private VistaButton NUDDown;
		private VistaButton NUDUp;
		private NumericTextBox TxtStartPageNumber;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox TxtPageRange;
		private System.Windows.Forms.RadioButton RBtnPageRange;
		private System.Windows.Forms.RadioButton RBtnAllPages;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox CmbSubset;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Used only to read the page count when OK is pressed.
		/// </summary>
		pdftron.PDF.PDFDoc Doc = null;

		/// <summary>
		/// Results written by BtnOK_Click. StartPage and EndPage are 1-based and inclusive; they
		/// default to 1 and the page count.
		/// </summary>
		public int StartPageNumber = 0;
		public int StartPage = 0;
		public int EndPage = 0;
		public string PageNumberFormat = "";
		public bool EvenOnly = false;
		public bool OddOnly = false;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPageOptions));
            this.CmbPageNumberFormat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.CmbSubset = new System.Windows.Forms.ComboBox();
            this.TxtPageRange = new System.Windows.Forms.TextBox();
            this.RBtnPageRange = new System.Windows.Forms.RadioButton();
            this.RBtnAllPages = new System.Windows.Forms.RadioButton();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.NUDDown = new VistaButton();
            this.NUDUp = new VistaButton();
            this.TxtStartPageNumber = new NumericTextBox();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // CmbPageNumberFormat
            // 
            this.CmbPageNumberFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbPageNumberFormat.FormattingEnabled = true;
            this.CmbPageNumberFormat.Items.AddRange(new object[] {
            "1",
            "1 of n",
            "1/n",
            "Page 1",
            "Page 1 of n"});
            this.CmbPageNumberFormat.Location = new System.Drawing.Point(139, 28);
            this.CmbPageNumberFormat.Name = "CmbPageNumberFormat";
            this.CmbPageNumberFormat.Size = new System.Drawing.Size(121, 21);
            this.CmbPageNumberFormat.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Page Number Format:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Start Page Number";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.CmbSubset);
            this.groupBox3.Controls.Add(this.TxtPageRange);
            this.groupBox3.Controls.Add(this.RBtnPageRange);
            this.groupBox3.Controls.Add(this.RBtnAllPages);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(26, 85);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(297, 138);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Pages";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Subset:";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(84, 67);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(207, 31);
            this.label9.TabIndex = 9;
            this.label9.Text = "Either enter a single page number or a single page range. For example, 4-17";
            // 
            // CmbSubset
            // 
            this.CmbSubset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbSubset.FormattingEnabled = true;
            this.CmbSubset.Items.AddRange(new object[] {
            "All Pages in Range",
            "Even Pages only",
            "Odd Pages only"});
            this.CmbSubset.Location = new System.Drawing.Point(87, 101);
            this.CmbSubset.Name = "CmbSubset";
            this.CmbSubset.Size = new System.Drawing.Size(121, 21);
            this.CmbSubset.TabIndex = 27;
            // 
            // TxtPageRange
            // 
            this.TxtPageRange.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TxtPageRange.Enabled = false;
            this.TxtPageRange.Location = new System.Drawing.Point(87, 45);
            this.TxtPageRange.Name = "TxtPageRange";
            this.TxtPageRange.Size = new System.Drawing.Size(100, 20);
            this.TxtPageRange.TabIndex = 8;
            // 
            // RBtnPageRange
            // 
            this.RBtnPageRange.AutoSize = true;
            this.RBtnPageRange.Location = new System.Drawing.Point(10, 46);
            this.RBtnPageRange.Name = "RBtnPageRange";
            this.RBtnPageRange.Size = new System.Drawing.Size(78, 17);
            this.RBtnPageRange.TabIndex = 1;
            this.RBtnPageRange.Text = "Pages from";
            this.RBtnPageRange.UseVisualStyleBackColor = true;
            this.RBtnPageRange.CheckedChanged += new System.EventHandler(this.RBtnPageRange_CheckedChanged);
            // 
            // RBtnAllPages
            // 
            this.RBtnAllPages.AutoSize = true;
            this.RBtnAllPages.Checked = true;
            this.RBtnAllPages.Location = new System.Drawing.Point(10, 19);
            this.RBtnAllPages.Name = "RBtnAllPages";
            this.RBtnAllPages.Size = new System.Drawing.Size(69, 17);
            this.RBtnAllPages.TabIndex = 0;
            this.RBtnAllPages.TabStop = true;
            this.RBtnAllPages.Text = "All Pages";
            this.RBtnAllPages.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnOK.Location = new System.Drawing.Point(167, 238);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 9;
            this.BtnOK.Text = "OK";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnCancel.Location = new System.Drawing.Point(248, 238);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 8;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // NUDDown
            // 
            this.NUDDown.BackColor = System.Drawing.Color.Transparent;
            this.NUDDown.BaseColor = System.Drawing.Color.Black;
            this.NUDDown.ButtonColor = System.Drawing.Color.Black;
            this.NUDDown.ButtonText = null;
            this.NUDDown.CornerRadius = 1;
            this.NUDDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
            this.NUDDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDDown.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDDown.Location = new System.Drawing.Point(190, 67);
            this.NUDDown.Name = "NUDDown";
            this.NUDDown.Size = new System.Drawing.Size(24, 10);
            this.NUDDown.TabIndex = 25;
            this.NUDDown.Click += new System.EventHandler(this.NUDDown_Click);
            // 
            // NUDUp
            // 
            this.NUDUp.BackColor = System.Drawing.Color.Transparent;
            this.NUDUp.BaseColor = System.Drawing.Color.Black;
            this.NUDUp.ButtonColor = System.Drawing.Color.Black;
            this.NUDUp.ButtonText = null;
            this.NUDUp.CornerRadius = 1;
            this.NUDUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
            this.NUDUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDUp.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDUp.Location = new System.Drawing.Point(190, 56);
            this.NUDUp.Name = "NUDUp";
            this.NUDUp.Size = new System.Drawing.Size(24, 10);
            this.NUDUp.TabIndex = 24;
            this.NUDUp.Click += new System.EventHandler(this.NUDUp_Click);
            // 
            // TxtStartPageNumber
            // 
            this.TxtStartPageNumber.Location = new System.Drawing.Point(139, 56);
            this.TxtStartPageNumber.Name = "TxtStartPageNumber";
            this.TxtStartPageNumber.Size = new System.Drawing.Size(48, 20);
            this.TxtStartPageNumber.TabIndex = 23;
            this.TxtStartPageNumber.Text = "1";
            // 
            // FrmPageOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(348, 283);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.NUDDown);
            this.Controls.Add(this.NUDUp);
            this.Controls.Add(this.TxtStartPageNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CmbPageNumberFormat);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPageOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Options";
            this.Load += new System.EventHandler(this.FrmPageDelete_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public FrmPageOptions(pdftron.PDF.PDFDoc doc) {
            Doc = doc;
			InitializeComponent();

			SetFlatStyle(this);
		}

		/// <summary>
		/// Static, so it can be applied to any control tree without an instance of this form.
		/// </summary>
		internal static void SetFlatStyle(Control parent) {
			foreach(Control control in parent.Controls) {
				if(control is Button) {
					((Button)control).FlatStyle = FlatStyle.System;
				}
				if(control is RadioButton) {
					((RadioButton)control).FlatStyle = FlatStyle.System;
				}

				if(control.HasChildren) {
					SetFlatStyle(control);
				}
			}
		}
		internal static void ApplySkinOnChild(Control parent) {
			foreach(Control control in parent.Controls) {
				FrmMain.skinFramework.ApplyWindow(control.Handle.ToInt32());
				if(control.HasChildren) {
					ApplySkinOnChild(control);
				}
			}
		}

		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			ApplySkinOnChild(this);
		}
		#region Events
		/// <summary>
		/// Selects the first entry of each combo if none is chosen, so OK always reads a format and
		/// a subset.
		/// </summary>
		private void FrmPageDelete_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
			if(CmbPageNumberFormat.SelectedIndex == -1)
				CmbPageNumberFormat.SelectedIndex = 0;

			if(CmbSubset.SelectedIndex == -1)
				CmbSubset.SelectedIndex = 0;
        
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			// On a modal form, setting DialogResult closes the dialog.
			DialogResult = DialogResult.Cancel;
		}

		private void BtnOK_Click(object sender, System.EventArgs e) {
			// An emptied start number keeps the dialog open with a message.
			if(!int.TryParse(TxtStartPageNumber.Text, out StartPageNumber)) {
				MessageBox.Show("Please enter the number of the first page.", System.Windows.Forms.Application.ProductName);
				return;
			}
			// Both flags are reset first, so a second OK does not keep a choice from an earlier
			// one.
			EvenOnly = false;
			OddOnly = false;
			// Indexes 1 and 2 follow the order of the CmbSubset items ("Even Pages only", "Odd
			// Pages only"); reordering those items changes their meaning.
			if(CmbSubset.SelectedIndex == 1)
				EvenOnly = true;
			else if(CmbSubset.SelectedIndex == 2)
				OddOnly = true;

			PageNumberFormat = CmbPageNumberFormat.Text;

			int PageCount = Doc.GetPageCount();
			StartPage = 1;
			EndPage = PageCount;
			if(RBtnPageRange.Checked) {
				int[] range = ParseRange(TxtPageRange.Text);
				if(range == null) {
					MessageBox.Show("Please enter the correct page range. Either enter a single page number or a single page range. For example, 4-17", System.Windows.Forms.Application.ProductName);
					return;
				}
				StartPage = range[0];
				EndPage = range[1];

				// With a 10-page document, "5-3" fails the order test, "4-17" fails because 17 >
				// 10, and "-5" parses as {-5,-5} and fails the lower bound.
				if(EndPage < StartPage || StartPage < 1 || EndPage > PageCount) {
					MessageBox.Show("Please select a correct page range between 1 and " + PageCount, System.Windows.Forms.Application.ProductName);
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Returns {n, n} for a single number, {a, b} for "a-b", or null. For example, " 7 " gives
		/// {7,7}, "4 - 17" gives {4,17}, and "4--17" also gives {4,17} because empty pieces are
		/// dropped. "4-", "1-2-3" and "" all give null. Only the bounds are read here; range checks
		/// are left to the caller.
		/// </summary>
		internal static int[] ParseRange(string range) {
			int dummy = 0;
			if(int.TryParse(range.Trim(), out dummy)) {
				return new int[]{int.Parse(range.Trim()), int.Parse(range.Trim())};
			} else {
				string[] spliter = range.Split(new char[]{'-'}, StringSplitOptions.RemoveEmptyEntries);
				if(spliter.Length != 2 || !int.TryParse(spliter[0].Trim(), out dummy) || !int.TryParse(spliter[1].Trim(), out dummy))
					return null;
				else
					return new int[]{int.Parse(spliter[0].Trim()), int.Parse(spliter[1].Trim())};
			}
		}
		private void NUDUp_Click(object sender, System.EventArgs e) {
			int number;
			// A failed parse leaves number at 0, so an empty or non-numeric box steps up to 1.
			int.TryParse(TxtStartPageNumber.Text, out number);
			TxtStartPageNumber.Text = (number + 1) + "";
		}

		/// <summary>
		/// Stops at 1, so the start number never drops below 1. NUDUp_Click has no upper limit. An
		/// emptied box counts as 0 in both.
		/// </summary>
		private void NUDDown_Click(object sender, System.EventArgs e) {
			int number;
			int.TryParse(TxtStartPageNumber.Text, out number);
			if(number <=1 ) {
				return;
			}
			TxtStartPageNumber.Text = (number - 1) + "";
		}

		/// <summary>
		/// Only this radio button has a handler; it fires on both check and uncheck, so selecting
		/// All Pages disables and greys the box again.
		/// </summary>
		private void RBtnPageRange_CheckedChanged(object sender, System.EventArgs e) {
			if(RBtnPageRange.Checked) {
				TxtPageRange.Enabled = true;
				TxtPageRange.BackColor = Color.White;
			} else {
				TxtPageRange.Enabled = false;
				TxtPageRange.BackColor = Color.WhiteSmoke;
			}
		}
		#endregion
	}
}
