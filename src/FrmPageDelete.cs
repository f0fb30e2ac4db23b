/*
 * Lets the user pick the current page or a typed range and removes those pages from the PDFDoc
 * passed to the constructor. BtnOK_Click reads the choice, checks a typed range with ReadPageRange
 * and refuses to leave the document empty. It then removes the pages from the last one down and
 * closes with OK. Any refusal shows a message and leaves the dialog open. The insert and move
 * dialogs also call ReadPageRange, so all three share its checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that deletes the current page or a page range of the document it is given.
	/// DialogResult.OK means pages were deleted.
	/// </summary>
	public class FrmPageDelete : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox TxtPageRange;
		private System.Windows.Forms.RadioButton RBtnPageRange;
		private System.Windows.Forms.RadioButton RBtnCurrentPage;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// BtnOK_Click changes this document directly, and the caller holds the same object.
		/// </summary>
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TxtPageRange = new System.Windows.Forms.TextBox();
			this.RBtnPageRange = new System.Windows.Forms.RadioButton();
			this.RBtnCurrentPage = new System.Windows.Forms.RadioButton();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.TxtPageRange);
			this.groupBox1.Controls.Add(this.RBtnPageRange);
			this.groupBox1.Controls.Add(this.RBtnCurrentPage);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(26, 15);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(297, 110);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Pages to delete";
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
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(167, 140);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 1;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(248, 140);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 2;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmPageDelete
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(348, 180);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPageDelete";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Delete Pages";
			this.Load += new System.EventHandler(this.FrmPageDelete_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// currentPage is the 1-based page shown in the view.
		/// </summary>
		public FrmPageDelete(pdftron.PDF.PDFDoc doc, int currentPage) {
			Doc = doc;
			CurrentPage = currentPage;
			InitializeComponent();

			FrmPageOptions.SetFlatStyle(this);
		}

		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			FrmPageOptions.ApplySkinOnChild(this);
		}

		/// <summary>
		/// The range typed in a page dialog, parsed and checked against the page count as
		/// FrmPageOptions does. Returns {start, end}, or null after telling the user what is wrong.
		/// </summary>
		internal static int[] ReadPageRange(string text, int pageCount) {
			// A null result means the text could not be parsed; otherwise element 0 is taken as
			// the first page and element 1 as the last.
			int[] range = FrmPageOptions.ParseRange(text);
			if(range == null) {
				MessageBox.Show("Please enter the correct page range. Either enter a single page number or a single page range. For example, 4-17", System.Windows.Forms.Application.ProductName);
				return null;
			}
			// Rejects a reversed range or one outside 1..pageCount. With 10 pages, 4-17 fails on
			// 17 > 10 and 5-3 fails as reversed.
			if(range[1] < range[0] || range[0] < 1 || range[1] > pageCount) {
				MessageBox.Show("Please select a correct page range between 1 and " + pageCount, System.Windows.Forms.Application.ProductName);
				return null;
			}
			return range;
		}

		#region Events
		private void FrmPageDelete_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void BtnOK_Click(object sender, System.EventArgs e) {
			int PageCount = Doc.GetPageCount();
			int StartPage = CurrentPage;
			int EndPage = CurrentPage;
			if(RBtnPageRange.Checked) {
				int[] range = ReadPageRange(TxtPageRange.Text, PageCount);
				if(range == null)
					return;
				StartPage = range[0];
				EndPage = range[1];
			}

			// The number of pages to delete must stay below the page count so that at least one
			// page remains. In a 1-page document even the current page is refused, since 1 - 1 + 1
			// = 1 >= 1.
			if(EndPage - StartPage + 1 >= PageCount) {
				MessageBox.Show("A document must keep at least one page. Please select fewer pages to delete.", System.Windows.Forms.Application.ProductName);
				return;
			}

			// From the last page down, so the pages still to remove keep their numbers.
			for(int i = EndPage; i >= StartPage; i--) {
				Doc.PageRemove(Doc.GetPageIterator(i));
			}
			// Setting DialogResult on a modal form closes it and hands OK back to the caller.
			DialogResult = DialogResult.OK;
		}

		private void RBtnPageRange_CheckedChanged(object sender, System.EventArgs e) {
			TxtPageRange.Enabled = RBtnPageRange.Checked;
			TxtPageRange.BackColor = RBtnPageRange.Checked ? Color.White : Color.WhiteSmoke;
		}
		#endregion
	}
}
