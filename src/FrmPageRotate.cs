/*
 * Turns pages of the document passed in, starting from the 1-based current page it is given. On
 * OK, the chosen scope gives a first and last page and the chosen direction gives a count of
 * quarter turns. Each page in that span then moves that many steps around the Rotations table.
 * Range text is parsed by FrmPageDelete.ReadPageRange, and a null result leaves the dialog open so
 * the text can be corrected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that turns the current page, a page range or all pages of the document it is
	/// given. DialogResult.OK means pages were turned.
	/// </summary>
	public class FrmPageRotate : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton RBtnClockwise;
		private System.Windows.Forms.RadioButton RBtnCounterClockwise;
		private System.Windows.Forms.RadioButton RBtnHalfTurn;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox TxtPageRange;
		private System.Windows.Forms.RadioButton RBtnPageRange;
		private System.Windows.Forms.RadioButton RBtnCurrentPage;
		private System.Windows.Forms.RadioButton RBtnAllPages;

		private System.ComponentModel.IContainer components = null;

		pdftron.PDF.PDFDoc Doc = null;
		int CurrentPage = 0;

		/// <summary>
		/// The rotations in clockwise order, a quarter turn apart.
		/// </summary>
		static readonly pdftron.PDF.Page.Rotate[] Rotations = new pdftron.PDF.Page.Rotate[] {
			pdftron.PDF.Page.Rotate.e_0, pdftron.PDF.Page.Rotate.e_90,
			pdftron.PDF.Page.Rotate.e_180, pdftron.PDF.Page.Rotate.e_270 };

		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.RBtnClockwise = new System.Windows.Forms.RadioButton();
			this.RBtnCounterClockwise = new System.Windows.Forms.RadioButton();
			this.RBtnHalfTurn = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TxtPageRange = new System.Windows.Forms.TextBox();
			this.RBtnPageRange = new System.Windows.Forms.RadioButton();
			this.RBtnCurrentPage = new System.Windows.Forms.RadioButton();
			this.RBtnAllPages = new System.Windows.Forms.RadioButton();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.RBtnClockwise);
			this.groupBox1.Controls.Add(this.RBtnCounterClockwise);
			this.groupBox1.Controls.Add(this.RBtnHalfTurn);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(26, 15);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(297, 98);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Direction";
			// 
			// RBtnClockwise
			// 
			this.RBtnClockwise.AutoSize = true;
			this.RBtnClockwise.Checked = true;
			this.RBtnClockwise.Location = new System.Drawing.Point(10, 19);
			this.RBtnClockwise.Name = "RBtnClockwise";
			this.RBtnClockwise.Size = new System.Drawing.Size(160, 17);
			this.RBtnClockwise.TabIndex = 0;
			this.RBtnClockwise.TabStop = true;
			this.RBtnClockwise.Text = "Clockwise 90 degrees";
			this.RBtnClockwise.UseVisualStyleBackColor = true;
			// 
			// RBtnCounterClockwise
			// 
			this.RBtnCounterClockwise.AutoSize = true;
			this.RBtnCounterClockwise.Location = new System.Drawing.Point(10, 44);
			this.RBtnCounterClockwise.Name = "RBtnCounterClockwise";
			this.RBtnCounterClockwise.Size = new System.Drawing.Size(160, 17);
			this.RBtnCounterClockwise.TabIndex = 1;
			this.RBtnCounterClockwise.Text = "Counterclockwise 90 degrees";
			this.RBtnCounterClockwise.UseVisualStyleBackColor = true;
			// 
			// RBtnHalfTurn
			// 
			this.RBtnHalfTurn.AutoSize = true;
			this.RBtnHalfTurn.Location = new System.Drawing.Point(10, 69);
			this.RBtnHalfTurn.Name = "RBtnHalfTurn";
			this.RBtnHalfTurn.Size = new System.Drawing.Size(160, 17);
			this.RBtnHalfTurn.TabIndex = 2;
			this.RBtnHalfTurn.Text = "180 degrees";
			this.RBtnHalfTurn.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.TxtPageRange);
			this.groupBox3.Controls.Add(this.RBtnPageRange);
			this.groupBox3.Controls.Add(this.RBtnCurrentPage);
			this.groupBox3.Controls.Add(this.RBtnAllPages);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(26, 123);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(297, 138);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Pages";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(84, 94);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(207, 31);
			this.label9.TabIndex = 9;
			this.label9.Text = "Either enter a single page number or a single page range. For example, 4-17";
			// 
			// TxtPageRange
			// 
			this.TxtPageRange.BackColor = System.Drawing.Color.WhiteSmoke;
			this.TxtPageRange.Enabled = false;
			this.TxtPageRange.Location = new System.Drawing.Point(87, 72);
			this.TxtPageRange.Name = "TxtPageRange";
			this.TxtPageRange.Size = new System.Drawing.Size(100, 20);
			this.TxtPageRange.TabIndex = 3;
			// 
			// RBtnPageRange
			// 
			this.RBtnPageRange.AutoSize = true;
			this.RBtnPageRange.Location = new System.Drawing.Point(10, 73);
			this.RBtnPageRange.Name = "RBtnPageRange";
			this.RBtnPageRange.Size = new System.Drawing.Size(78, 17);
			this.RBtnPageRange.TabIndex = 2;
			this.RBtnPageRange.Text = "Pages from";
			this.RBtnPageRange.UseVisualStyleBackColor = true;
			this.RBtnPageRange.CheckedChanged += new System.EventHandler(this.RBtnPageRange_CheckedChanged);
			// 
			// RBtnCurrentPage
			// 
			this.RBtnCurrentPage.AutoSize = true;
			this.RBtnCurrentPage.Checked = true;
			this.RBtnCurrentPage.Location = new System.Drawing.Point(10, 19);
			this.RBtnCurrentPage.Name = "RBtnCurrentPage";
			this.RBtnCurrentPage.Size = new System.Drawing.Size(87, 17);
			this.RBtnCurrentPage.TabIndex = 0;
			this.RBtnCurrentPage.TabStop = true;
			this.RBtnCurrentPage.Text = "Current Page";
			this.RBtnCurrentPage.UseVisualStyleBackColor = true;
			// 
			// RBtnAllPages
			// 
			this.RBtnAllPages.AutoSize = true;
			this.RBtnAllPages.Location = new System.Drawing.Point(10, 46);
			this.RBtnAllPages.Name = "RBtnAllPages";
			this.RBtnAllPages.Size = new System.Drawing.Size(69, 17);
			this.RBtnAllPages.TabIndex = 1;
			this.RBtnAllPages.Text = "All Pages";
			this.RBtnAllPages.UseVisualStyleBackColor = true;
			// 
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(167, 276);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 2;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(248, 276);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 3;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmPageRotate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(348, 318);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPageRotate";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rotate Pages";
			this.Load += new System.EventHandler(this.FrmPageRotate_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// currentPage is the 1-based page shown in the view.
		/// </summary>
		public FrmPageRotate(pdftron.PDF.PDFDoc doc, int currentPage) {
			Doc = doc;
			CurrentPage = currentPage;
			InitializeComponent();

			FrmPageOptions.SetFlatStyle(this);
		}

		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			FrmPageOptions.ApplySkinOnChild(this);
		}

		#region Events
		private void FrmPageRotate_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void BtnOK_Click(object sender, System.EventArgs e) {
			int PageCount = Doc.GetPageCount();
			// With neither All Pages nor a range checked, start and end stay on CurrentPage, so
			// only that page turns.
			int StartPage = CurrentPage;
			int EndPage = CurrentPage;
			if(RBtnAllPages.Checked) {
				StartPage = 1;
				EndPage = PageCount;
			} else if(RBtnPageRange.Checked) {
				int[] range = FrmPageDelete.ReadPageRange(TxtPageRange.Text, PageCount);
				// Returning without setting DialogResult keeps the modal dialog open.
				if(range == null)
					return;
				StartPage = range[0];
				EndPage = range[1];
			}

			// Quarter turns clockwise: three of them make a quarter turn counterclockwise.
			int turns = 1;
			if(RBtnCounterClockwise.Checked)
				turns = 3;
			else if(RBtnHalfTurn.Checked)
				turns = 2;

			for(int i = StartPage; i <= EndPage; i++) {
				pdftron.PDF.Page page = Doc.GetPage(i);
				// The index into the clockwise table is the page's current position, from 0 to 3.
				int now = Array.IndexOf(Rotations, page.GetRotation());
				// Stepping modulo 4 wraps around the table. For example, a page at e_270 (index 3)
				// turned clockwise gives (3 + 1) % 4 = 0, so e_0. A page at e_0 turned
				// counterclockwise gives (0 + 3) % 4 = 3, so e_270.
				page.SetRotation(Rotations[(now + turns) % 4]);
			}
			// Setting DialogResult closes the modal form and hands OK back to the ShowDialog
			// caller.
			DialogResult = DialogResult.OK;
		}

		private void RBtnPageRange_CheckedChanged(object sender, System.EventArgs e) {
			// The range box only takes input while its option is checked. Its colour follows the
			// same state, starting WhiteSmoke as the designer sets it.
			TxtPageRange.Enabled = RBtnPageRange.Checked;
			TxtPageRange.BackColor = RBtnPageRange.Checked ? Color.White : Color.WhiteSmoke;
		}
		#endregion
	}
}
