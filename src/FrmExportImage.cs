/*
 * Renders the pages of the PDF document passed in to image files. It uses either all pages or a
 * range read through FrmPageDelete.ReadPageRange, at a chosen DPI, in a chosen format, into a
 * folder picked with Browse. BtnOK_Click checks the range, the DPI and the folder in that order
 * and returns at the first failure, leaving the dialog open. It then draws each page to a bitmap
 * with one PDFDraw, saves it, and sets DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that writes all pages or a page range of the document it is given as image
	/// files into a folder, one file per page. DialogResult.OK means the files were written.
	/// </summary>
	public class FrmExportImage : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox TxtPageRange;
		private System.Windows.Forms.RadioButton RBtnPageRange;
		private System.Windows.Forms.RadioButton RBtnAllPages;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox CmbFormat;
		private System.Windows.Forms.Label label2;
		private NumericTextBox TxtDPI;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox TxtFolder;
		private System.Windows.Forms.Button BtnBrowse;

		private System.ComponentModel.IContainer components = null;

		pdftron.PDF.PDFDoc Doc = null;

		/// <summary>
		/// In the order of the CmbFormat items.
		/// </summary>
		static readonly ImageFormat[] Formats = new ImageFormat[] { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Tiff };
		/// <summary>
		/// Runs parallel to Formats. Both are indexed by CmbFormat.SelectedIndex, so all three must
		/// stay in the same order and length.
		/// </summary>
		static readonly string[] Extensions = new string[] { ".png", ".jpg", ".bmp", ".tif" };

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
			this.RBtnAllPages = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.CmbFormat = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TxtDPI = new NumericTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.TxtFolder = new System.Windows.Forms.TextBox();
			this.BtnBrowse = new System.Windows.Forms.Button();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.TxtPageRange);
			this.groupBox3.Controls.Add(this.RBtnPageRange);
			this.groupBox3.Controls.Add(this.RBtnAllPages);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(26, 15);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(297, 110);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Pages";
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
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 138);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Format:";
			// 
			// CmbFormat
			// 
			this.CmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbFormat.FormattingEnabled = true;
			this.CmbFormat.Items.AddRange(new object[] {
			"PNG",
			"JPEG",
			"BMP",
			"TIFF"});
			this.CmbFormat.Location = new System.Drawing.Point(110, 135);
			this.CmbFormat.Name = "CmbFormat";
			this.CmbFormat.Size = new System.Drawing.Size(100, 21);
			this.CmbFormat.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 166);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Resolution:";
			// 
			// TxtDPI
			// 
			this.TxtDPI.Location = new System.Drawing.Point(110, 163);
			this.TxtDPI.Name = "TxtDPI";
			this.TxtDPI.Size = new System.Drawing.Size(48, 20);
			this.TxtDPI.TabIndex = 2;
			this.TxtDPI.Text = "150";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(164, 166);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(25, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "DPI";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(23, 194);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(39, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "Folder:";
			// 
			// TxtFolder
			// 
			this.TxtFolder.Location = new System.Drawing.Point(110, 191);
			this.TxtFolder.Name = "TxtFolder";
			this.TxtFolder.ReadOnly = true;
			this.TxtFolder.Size = new System.Drawing.Size(132, 20);
			this.TxtFolder.TabIndex = 3;
			// 
			// BtnBrowse
			// 
			this.BtnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnBrowse.Location = new System.Drawing.Point(248, 189);
			this.BtnBrowse.Name = "BtnBrowse";
			this.BtnBrowse.Size = new System.Drawing.Size(75, 23);
			this.BtnBrowse.TabIndex = 4;
			this.BtnBrowse.Text = "Browse...";
			this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
			// 
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(167, 230);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 5;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(248, 230);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmExportImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(348, 270);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CmbFormat);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TxtDPI);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.TxtFolder);
			this.Controls.Add(this.BtnBrowse);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmExportImage";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PDF to Image";
			this.Load += new System.EventHandler(this.FrmExportImage_Load);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public FrmExportImage(pdftron.PDF.PDFDoc doc) {
			Doc = doc;
			InitializeComponent();

			FrmPageOptions.SetFlatStyle(this);
		}

		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			FrmPageOptions.ApplySkinOnChild(this);
		}

		#region Events
		private void FrmExportImage_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
			// Preselects the first item, PNG, so BtnOK_Click always has a valid index into Formats
			// and Extensions.
			if(CmbFormat.SelectedIndex == -1)
				CmbFormat.SelectedIndex = 0;
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void BtnBrowse_Click(object sender, System.EventArgs e) {
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			if(dlg.ShowDialog(this) == DialogResult.OK) {
				TxtFolder.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// The files are named after the document as its window shows it (the active MDI child,
		/// the one FrmMain.ExportToImage exports), for example "report_3.png" for page 3.
		/// </summary>
		private void BtnOK_Click(object sender, System.EventArgs e) {
			int PageCount = Doc.GetPageCount();
			int StartPage = 1;
			int EndPage = PageCount;
			if(RBtnPageRange.Checked) {
				// A null result cancels the export and leaves the dialog open. Otherwise the array
				// holds the first and last page numbers to draw.
				int[] range = FrmPageDelete.ReadPageRange(TxtPageRange.Text, PageCount);
				if(range == null)
					return;
				StartPage = range[0];
				EndPage = range[1];
			}
			int dpi = 0;
			// Text that does not parse, and values of zero or below, are refused with a message.
			if(!int.TryParse(TxtDPI.Text, out dpi) || dpi < 1) {
				MessageBox.Show("Please enter the resolution in DPI, for example 150.", System.Windows.Forms.Application.ProductName);
				return;
			}
			// TxtFolder is read-only and starts empty, and Directory.Exists is false for an empty
			// path, so the user must pick a folder with Browse first.
			if(!Directory.Exists(TxtFolder.Text)) {
				MessageBox.Show("Please choose the folder for the image files.", System.Windows.Forms.Application.ProductName);
				return;
			}

			// Takes the MDI child's title without its extension, so "report.pdf" gives "report".
			string name = Path.GetFileNameWithoutExtension(FrmMain.Me.ActiveMdiChild.Text);
			int format = CmbFormat.SelectedIndex;
			pdftron.PDF.PDFDraw draw = new pdftron.PDF.PDFDraw();
			// One PDFDraw at one DPI serves every page and is disposed after the loop.
			draw.SetDPI(dpi);
			for(int i = StartPage; i <= EndPage; i++) {
				Bitmap bmp = draw.GetBitmap(Doc.GetPage(i));
				bmp.Save(Path.Combine(TxtFolder.Text, name + "_" + i + Extensions[format]), Formats[format]);
				// Each page's bitmap is disposed after saving, so only one page image is held at a
				// time.
				bmp.Dispose();
			}
			draw.Dispose();
			DialogResult = DialogResult.OK;
		}

		private void RBtnPageRange_CheckedChanged(object sender, System.EventArgs e) {
			TxtPageRange.Enabled = RBtnPageRange.Checked;
			// Matches the designer's starting look: WhiteSmoke while the box is disabled, White
			// while a range can be typed.
			TxtPageRange.BackColor = RBtnPageRange.Checked ? Color.White : Color.WhiteSmoke;
		}
		#endregion
	}
}
