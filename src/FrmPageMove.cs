/*
 * Moves the current page or a typed range of the given document so it sits before or after a
 * destination page. BtnOK_Click checks both the source range and the destination with
 * FrmPageDelete.ReadPageRange. It then converts the destination into a page number that holds once
 * the range is taken out. Finally it gathers the Page objects, removes them from the last one down
 * and reinserts them in order at that number. Any invalid input shows a message and leaves the
 * dialog open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that moves the current page or a page range of the document it is given to
	/// before or after another page. DialogResult.OK means the pages were moved.
	/// </summary>
	public class FrmPageMove : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox TxtPageRange;
		private System.Windows.Forms.RadioButton RBtnPageRange;
		private System.Windows.Forms.RadioButton RBtnCurrentPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox CmbWhere;
		private System.Windows.Forms.Label label1;
		private VistaButton NUDDown;
		private VistaButton NUDUp;
		private NumericTextBox TxtPageNumber;

		private System.ComponentModel.IContainer components = null;

		pdftron.PDF.PDFDoc Doc = null;
		int CurrentPage = 0;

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
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TxtPageRange = new System.Windows.Forms.TextBox();
			this.RBtnPageRange = new System.Windows.Forms.RadioButton();
			this.RBtnCurrentPage = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.CmbWhere = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.NUDDown = new VistaButton();
			this.NUDUp = new VistaButton();
			this.TxtPageNumber = new NumericTextBox();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.TxtPageRange);
			this.groupBox3.Controls.Add(this.RBtnPageRange);
			this.groupBox3.Controls.Add(this.RBtnCurrentPage);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(26, 15);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(297, 110);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Pages to move";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(84, 67);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(207, 31);
			this.label9.TabIndex = 9;
			this.label9.Text = "Either enter a single page number or a single page range. For example, 4-17";
			// 
			// TxtPageRange
			// 
			this.TxtPageRange.BackColor = System.Drawing.Color.WhiteSmoke;
			this.TxtPageRange.Enabled = false;
			this.TxtPageRange.Location = new System.Drawing.Point(87, 45);
			this.TxtPageRange.Name = "TxtPageRange";
			this.TxtPageRange.Size = new System.Drawing.Size(100, 20);
			this.TxtPageRange.TabIndex = 2;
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
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.CmbWhere);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.TxtPageNumber);
			this.groupBox1.Controls.Add(this.NUDUp);
			this.groupBox1.Controls.Add(this.NUDDown);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(26, 135);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(297, 55);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Destination";
			// 
			// CmbWhere
			// 
			this.CmbWhere.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbWhere.FormattingEnabled = true;
			this.CmbWhere.Items.AddRange(new object[] {
			"After",
			"Before"});
			this.CmbWhere.Location = new System.Drawing.Point(10, 21);
			this.CmbWhere.Name = "CmbWhere";
			this.CmbWhere.Size = new System.Drawing.Size(80, 21);
			this.CmbWhere.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(100, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Page";
			// 
			// TxtPageNumber
			// 
			this.TxtPageNumber.Location = new System.Drawing.Point(139, 21);
			this.TxtPageNumber.Name = "TxtPageNumber";
			this.TxtPageNumber.Size = new System.Drawing.Size(48, 20);
			this.TxtPageNumber.TabIndex = 2;
			this.TxtPageNumber.Text = "1";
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
			this.NUDUp.Location = new System.Drawing.Point(190, 21);
			this.NUDUp.Name = "NUDUp";
			this.NUDUp.Size = new System.Drawing.Size(24, 10);
			this.NUDUp.TabIndex = 3;
			this.NUDUp.Click += new System.EventHandler(this.NUDUp_Click);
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
			this.NUDDown.Location = new System.Drawing.Point(190, 32);
			this.NUDDown.Name = "NUDDown";
			this.NUDDown.Size = new System.Drawing.Size(24, 10);
			this.NUDDown.TabIndex = 4;
			this.NUDDown.Click += new System.EventHandler(this.NUDDown_Click);
			// 
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(167, 205);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 2;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(248, 205);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 3;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmPageMove
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(348, 245);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPageMove";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Move Pages";
			this.Load += new System.EventHandler(this.FrmPageMove_Load);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// currentPage is the 1-based page shown in the view.
		/// </summary>
		public FrmPageMove(pdftron.PDF.PDFDoc doc, int currentPage) {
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
		/// <summary>
		/// CmbWhere index 0 is After.
		/// </summary>
		private void FrmPageMove_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
			if(CmbWhere.SelectedIndex == -1)
				CmbWhere.SelectedIndex = 0;
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void BtnOK_Click(object sender, System.EventArgs e) {
			int PageCount = Doc.GetPageCount();
			int StartPage = CurrentPage;
			int EndPage = CurrentPage;
			if(RBtnPageRange.Checked) {
				int[] range = FrmPageDelete.ReadPageRange(TxtPageRange.Text, PageCount);
				if(range == null)
					return;
				StartPage = range[0];
				EndPage = range[1];
			}
			// The destination must itself be a page of the document as it is now, in 1..page
			// count.
			int[] target = FrmPageDelete.ReadPageRange(TxtPageNumber.Text, PageCount);
			if(target == null)
				return;

			// The page number the moved pages go before, first as the document is now and then
			// as it will be once they are taken out. A destination inside the range leaves the
			// pages where they are.
			int InsertAt = CmbWhere.SelectedIndex == 0 ? target[0] + 1 : target[0];
			// Example with 10 pages, moving 2-4 after 7: InsertAt is 8, above EndPage, so it drops
			// by 3 to 5, where page 8 sits once pages 2-4 are gone. Moving 2-4 before 3 gives 3,
			// which is inside the range, so it becomes 2 and the pages go back where they were.
			if(InsertAt > EndPage)
				InsertAt -= EndPage - StartPage + 1;
			else if(InsertAt > StartPage)
				InsertAt = StartPage;

			// The Page objects are collected while numbers StartPage..EndPage still point at them,
			// since each removal shifts the pages after it.
			ArrayList pages = new ArrayList();
			for(int i = StartPage; i <= EndPage; i++) {
				pages.Add(Doc.GetPage(i));
			}
			for(int i = EndPage; i >= StartPage; i--) {
				Doc.PageRemove(Doc.GetPageIterator(i));
			}
			// InsertAt + i keeps the moved pages in their original order.
			for(int i = 0; i < pages.Count; i++) {
				Doc.PageInsert(Doc.GetPageIterator(InsertAt + i), (pdftron.PDF.Page)pages[i]);
			}
			DialogResult = DialogResult.OK;
		}

		private void RBtnPageRange_CheckedChanged(object sender, System.EventArgs e) {
			TxtPageRange.Enabled = RBtnPageRange.Checked;
			TxtPageRange.BackColor = RBtnPageRange.Checked ? Color.White : Color.WhiteSmoke;
		}

		/// <summary>
		/// There is no upper limit here, because a number past the page count is caught by
		/// ReadPageRange on OK. Text that cannot be parsed counts as 0 and becomes 1.
		/// </summary>
		private void NUDUp_Click(object sender, System.EventArgs e) {
			int number = 0;
			int.TryParse(TxtPageNumber.Text, out number);
			TxtPageNumber.Text = (number + 1) + "";
		}

		/// <summary>
		/// Stops at 1, as in FrmPageOptions.
		/// </summary>
		private void NUDDown_Click(object sender, System.EventArgs e) {
			int number = 0;
			int.TryParse(TxtPageNumber.Text, out number);
			// Text that cannot be parsed counts as 0, so it is also left unchanged.
			if(number <= 1)
				return;
			TxtPageNumber.Text = (number - 1) + "";
		}
		#endregion
	}
}
