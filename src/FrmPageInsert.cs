/*
 * Inserts either a number of blank pages or every page of a chosen PDF file into the given
 * document, before or after the current page or a typed page number. BtnOK_Click turns the
 * location into InsertAt, the page number the first new page will have. Each further page goes at
 * the next number, so the inserted pages keep their order. A typed page number is checked with
 * FrmPageDelete.ReadPageRange, and a bad count, page number or file shows a message and leaves the
 * dialog open. The four spin buttons edit the two number boxes through Step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that inserts blank pages or all pages of another PDF file into the document it
	/// is given, before or after a page. DialogResult.OK means pages were inserted.
	/// </summary>
	public class FrmPageInsert : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton RBtnBlankPages;
		private NumericTextBox TxtPageCount;
		private VistaButton NUDCountUp;
		private VistaButton NUDCountDown;
		private System.Windows.Forms.RadioButton RBtnFromFile;
		private System.Windows.Forms.TextBox TxtFileName;
		private System.Windows.Forms.Button BtnBrowse;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox CmbWhere;
		private System.Windows.Forms.RadioButton RBtnCurrentPage;
		private System.Windows.Forms.RadioButton RBtnPageNumber;
		private NumericTextBox TxtPageNumber;
		private VistaButton NUDUp;
		private VistaButton NUDDown;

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
			this.RBtnBlankPages = new System.Windows.Forms.RadioButton();
			this.TxtPageCount = new NumericTextBox();
			this.NUDCountUp = new VistaButton();
			this.NUDCountDown = new VistaButton();
			this.RBtnFromFile = new System.Windows.Forms.RadioButton();
			this.TxtFileName = new System.Windows.Forms.TextBox();
			this.BtnBrowse = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.CmbWhere = new System.Windows.Forms.ComboBox();
			this.RBtnCurrentPage = new System.Windows.Forms.RadioButton();
			this.RBtnPageNumber = new System.Windows.Forms.RadioButton();
			this.TxtPageNumber = new NumericTextBox();
			this.NUDUp = new VistaButton();
			this.NUDDown = new VistaButton();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.RBtnBlankPages);
			this.groupBox3.Controls.Add(this.TxtPageCount);
			this.groupBox3.Controls.Add(this.NUDCountUp);
			this.groupBox3.Controls.Add(this.NUDCountDown);
			this.groupBox3.Controls.Add(this.RBtnFromFile);
			this.groupBox3.Controls.Add(this.TxtFileName);
			this.groupBox3.Controls.Add(this.BtnBrowse);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(26, 15);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(297, 105);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Insert";
			// 
			// RBtnBlankPages
			// 
			this.RBtnBlankPages.AutoSize = true;
			this.RBtnBlankPages.Checked = true;
			this.RBtnBlankPages.Location = new System.Drawing.Point(10, 19);
			this.RBtnBlankPages.Name = "RBtnBlankPages";
			this.RBtnBlankPages.Size = new System.Drawing.Size(85, 17);
			this.RBtnBlankPages.TabIndex = 0;
			this.RBtnBlankPages.TabStop = true;
			this.RBtnBlankPages.Text = "Blank pages";
			this.RBtnBlankPages.UseVisualStyleBackColor = true;
			// 
			// TxtPageCount
			// 
			this.TxtPageCount.Location = new System.Drawing.Point(139, 18);
			this.TxtPageCount.Name = "TxtPageCount";
			this.TxtPageCount.Size = new System.Drawing.Size(48, 20);
			this.TxtPageCount.TabIndex = 1;
			this.TxtPageCount.Text = "1";
			// 
			// NUDCountUp
			// 
			this.NUDCountUp.BackColor = System.Drawing.Color.Transparent;
			this.NUDCountUp.BaseColor = System.Drawing.Color.Black;
			this.NUDCountUp.ButtonColor = System.Drawing.Color.Black;
			this.NUDCountUp.ButtonText = null;
			this.NUDCountUp.CornerRadius = 1;
			this.NUDCountUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.NUDCountUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.NUDCountUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
			this.NUDCountUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.NUDCountUp.ImageSize = new System.Drawing.Size(7, 4);
			this.NUDCountUp.Location = new System.Drawing.Point(190, 18);
			this.NUDCountUp.Name = "NUDCountUp";
			this.NUDCountUp.Size = new System.Drawing.Size(24, 10);
			this.NUDCountUp.TabIndex = 2;
			this.NUDCountUp.Click += new System.EventHandler(this.NUDCountUp_Click);
			// 
			// NUDCountDown
			// 
			this.NUDCountDown.BackColor = System.Drawing.Color.Transparent;
			this.NUDCountDown.BaseColor = System.Drawing.Color.Black;
			this.NUDCountDown.ButtonColor = System.Drawing.Color.Black;
			this.NUDCountDown.ButtonText = null;
			this.NUDCountDown.CornerRadius = 1;
			this.NUDCountDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.NUDCountDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.NUDCountDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
			this.NUDCountDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.NUDCountDown.ImageSize = new System.Drawing.Size(7, 4);
			this.NUDCountDown.Location = new System.Drawing.Point(190, 29);
			this.NUDCountDown.Name = "NUDCountDown";
			this.NUDCountDown.Size = new System.Drawing.Size(24, 10);
			this.NUDCountDown.TabIndex = 3;
			this.NUDCountDown.Click += new System.EventHandler(this.NUDCountDown_Click);
			// 
			// RBtnFromFile
			// 
			this.RBtnFromFile.AutoSize = true;
			this.RBtnFromFile.Location = new System.Drawing.Point(10, 46);
			this.RBtnFromFile.Name = "RBtnFromFile";
			this.RBtnFromFile.Size = new System.Drawing.Size(120, 17);
			this.RBtnFromFile.TabIndex = 4;
			this.RBtnFromFile.Text = "All pages of a file";
			this.RBtnFromFile.UseVisualStyleBackColor = true;
			// 
			// TxtFileName
			// 
			this.TxtFileName.Location = new System.Drawing.Point(28, 71);
			this.TxtFileName.Name = "TxtFileName";
			this.TxtFileName.ReadOnly = true;
			this.TxtFileName.Size = new System.Drawing.Size(180, 20);
			this.TxtFileName.TabIndex = 5;
			// 
			// BtnBrowse
			// 
			this.BtnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnBrowse.Location = new System.Drawing.Point(214, 69);
			this.BtnBrowse.Name = "BtnBrowse";
			this.BtnBrowse.Size = new System.Drawing.Size(75, 23);
			this.BtnBrowse.TabIndex = 6;
			this.BtnBrowse.Text = "Browse...";
			this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.CmbWhere);
			this.groupBox1.Controls.Add(this.RBtnCurrentPage);
			this.groupBox1.Controls.Add(this.RBtnPageNumber);
			this.groupBox1.Controls.Add(this.TxtPageNumber);
			this.groupBox1.Controls.Add(this.NUDUp);
			this.groupBox1.Controls.Add(this.NUDDown);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(26, 130);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(297, 100);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Location";
			// 
			// CmbWhere
			// 
			this.CmbWhere.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbWhere.FormattingEnabled = true;
			this.CmbWhere.Items.AddRange(new object[] {
			"After",
			"Before"});
			this.CmbWhere.Location = new System.Drawing.Point(10, 19);
			this.CmbWhere.Name = "CmbWhere";
			this.CmbWhere.Size = new System.Drawing.Size(80, 21);
			this.CmbWhere.TabIndex = 0;
			// 
			// RBtnCurrentPage
			// 
			this.RBtnCurrentPage.AutoSize = true;
			this.RBtnCurrentPage.Checked = true;
			this.RBtnCurrentPage.Location = new System.Drawing.Point(10, 48);
			this.RBtnCurrentPage.Name = "RBtnCurrentPage";
			this.RBtnCurrentPage.Size = new System.Drawing.Size(87, 17);
			this.RBtnCurrentPage.TabIndex = 1;
			this.RBtnCurrentPage.TabStop = true;
			this.RBtnCurrentPage.Text = "Current Page";
			this.RBtnCurrentPage.UseVisualStyleBackColor = true;
			// 
			// RBtnPageNumber
			// 
			this.RBtnPageNumber.AutoSize = true;
			this.RBtnPageNumber.Location = new System.Drawing.Point(10, 73);
			this.RBtnPageNumber.Name = "RBtnPageNumber";
			this.RBtnPageNumber.Size = new System.Drawing.Size(50, 17);
			this.RBtnPageNumber.TabIndex = 2;
			this.RBtnPageNumber.Text = "Page";
			this.RBtnPageNumber.UseVisualStyleBackColor = true;
			this.RBtnPageNumber.CheckedChanged += new System.EventHandler(this.RBtnPageNumber_CheckedChanged);
			// 
			// TxtPageNumber
			// 
			this.TxtPageNumber.BackColor = System.Drawing.Color.WhiteSmoke;
			this.TxtPageNumber.Enabled = false;
			this.TxtPageNumber.Location = new System.Drawing.Point(139, 72);
			this.TxtPageNumber.Name = "TxtPageNumber";
			this.TxtPageNumber.Size = new System.Drawing.Size(48, 20);
			this.TxtPageNumber.TabIndex = 3;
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
			this.NUDUp.Location = new System.Drawing.Point(190, 72);
			this.NUDUp.Name = "NUDUp";
			this.NUDUp.Size = new System.Drawing.Size(24, 10);
			this.NUDUp.TabIndex = 4;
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
			this.NUDDown.Location = new System.Drawing.Point(190, 83);
			this.NUDDown.Name = "NUDDown";
			this.NUDDown.Size = new System.Drawing.Size(24, 10);
			this.NUDDown.TabIndex = 5;
			this.NUDDown.Click += new System.EventHandler(this.NUDDown_Click);
			// 
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(167, 245);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 2;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(248, 245);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 3;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmPageInsert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(348, 285);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPageInsert";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Pages";
			this.Load += new System.EventHandler(this.FrmPageInsert_Load);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// currentPage is the 1-based page shown in the view; blank pages take its size.
		/// </summary>
		public FrmPageInsert(pdftron.PDF.PDFDoc doc, int currentPage) {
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
		private void FrmPageInsert_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
			// BtnOK_Click treats any index other than 0 as Before, so without this default an
			// unselected list would insert before the page.
			if(CmbWhere.SelectedIndex == -1)
				CmbWhere.SelectedIndex = 0;
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void BtnBrowse_Click(object sender, System.EventArgs e) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
			if(dlg.ShowDialog(this) == DialogResult.OK) {
				TxtFileName.Text = dlg.FileName;
				// Choosing a file also selects the file option, so OK then inserts from it without
				// a second click.
				RBtnFromFile.Checked = true;
			}
		}

		private void BtnOK_Click(object sender, System.EventArgs e) {
			int PageNumber = CurrentPage;
			if(RBtnPageNumber.Checked) {
				// The page box goes through the range reader, so its number must lie in 1..page
				// count; only the first element of the result is used.
				int[] target = FrmPageDelete.ReadPageRange(TxtPageNumber.Text, Doc.GetPageCount());
				if(target == null)
					return;
				PageNumber = target[0];
			}
			// The page number the new pages go before.
			int InsertAt = CmbWhere.SelectedIndex == 0 ? PageNumber + 1 : PageNumber;

			if(RBtnBlankPages.Checked) {
				int count = 0;
				// Text that is not a number, zero and negative counts are all refused before
				// anything is inserted.
				if(!int.TryParse(TxtPageCount.Text, out count) || count < 1) {
					MessageBox.Show("Please enter the number of blank pages to insert.", System.Windows.Forms.Application.ProductName);
					return;
				}
				pdftron.PDF.Rect box = Doc.GetPage(CurrentPage).GetMediaBox();
				for(int i = 0; i < count; i++) {
					// InsertAt + i puts each blank page right after the previous one, so a count
					// of 3 at 4 fills pages 4, 5 and 6.
					Doc.PageInsert(Doc.GetPageIterator(InsertAt + i), Doc.PageCreate(box));
				}
			} else {
				pdftron.PDF.PDFDoc srcDoc = null;
				try {
					// Any exception while opening the named file is reported the same way, and
					// nothing is inserted.
					srcDoc = new pdftron.PDF.PDFDoc(TxtFileName.Text);
				} catch(Exception) {
					MessageBox.Show("Please choose a PDF file to insert.", System.Windows.Forms.Application.ProductName);
					return;
				}
				for(pdftron.PDF.PageIterator itr = srcDoc.GetPageIterator(); itr.HasNext(); itr.Next()) {
					// The post-increment moves the target on after each page, so source pages land
					// in their original order.
					Doc.PageInsert(Doc.GetPageIterator(InsertAt++), itr.Current());
				}
				srcDoc.Close();
			}
			DialogResult = DialogResult.OK;
		}

		private void RBtnPageNumber_CheckedChanged(object sender, System.EventArgs e) {
			TxtPageNumber.Enabled = RBtnPageNumber.Checked;
			TxtPageNumber.BackColor = RBtnPageNumber.Checked ? Color.White : Color.WhiteSmoke;
		}

		private void NUDCountUp_Click(object sender, System.EventArgs e) {
			Step(TxtPageCount, 1);
		}

		private void NUDCountDown_Click(object sender, System.EventArgs e) {
			Step(TxtPageCount, -1);
		}

		private void NUDUp_Click(object sender, System.EventArgs e) {
			Step(TxtPageNumber, 1);
		}

		private void NUDDown_Click(object sender, System.EventArgs e) {
			Step(TxtPageNumber, -1);
		}

		/// <summary>
		/// Stops at 1, as FrmPageOptions' spin buttons do.
		/// </summary>
		private void Step(TextBox box, int step) {
			int number = 0;
			// Text that cannot be parsed counts as 0, so Up turns it into 1 and Down leaves it
			// unchanged. From 1, Down would give 0, which is ignored.
			int.TryParse(box.Text, out number);
			if(number + step < 1)
				return;
			box.Text = (number + step) + "";
		}
		#endregion
	}
}
