/*
 * Lets the user build an ordered list of file paths to combine, and hands it back through
 * AllFilePaths. The constructor fills the list with the non-empty paths FrmMain reports for its
 * open documents. Add appends picked files, Remove drops the selected one, and Move Up and Move
 * Down reorder through MoveSelected. OK and Cancel only set DialogResult, which closes the modal
 * dialog, so the caller reads AllFilePaths afterwards.
 */
using System;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Modal dialog that collects the files to combine, in order. It starts with the open documents
	/// that have been saved. Read AllFilePaths after DialogResult.OK.
	/// </summary>
	public class FrmCombineFiles : System.Windows.Forms.Form {

		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox LstFiles;
		private System.Windows.Forms.Button BtnAdd;
		private System.Windows.Forms.Button BtnRemove;
		private System.Windows.Forms.Button BtnMoveUp;
		private System.Windows.Forms.Button BtnMoveDown;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The paths in the order of the list.
		/// </summary>
		public string[] AllFilePaths {
			get {
				// Copies the list as it stands, so reading AllFilePaths after the dialog closes
				// gives the final order; an empty list gives an empty array.
				string[] paths = new string[LstFiles.Items.Count];
				for(int i = 0; i < paths.Length; i++) {
					// The cast holds because every item comes from the string paths the
					// constructor or BtnAdd_Click adds.
					paths[i] = (string)LstFiles.Items[i];
				}
				return paths;
			}
		}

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
			this.label1 = new System.Windows.Forms.Label();
			this.LstFiles = new System.Windows.Forms.ListBox();
			this.BtnAdd = new System.Windows.Forms.Button();
			this.BtnRemove = new System.Windows.Forms.Button();
			this.BtnMoveUp = new System.Windows.Forms.Button();
			this.BtnMoveDown = new System.Windows.Forms.Button();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Files to combine, in this order:";
			// 
			// LstFiles
			// 
			this.LstFiles.FormattingEnabled = true;
			this.LstFiles.HorizontalScrollbar = true;
			this.LstFiles.Location = new System.Drawing.Point(26, 33);
			this.LstFiles.Name = "LstFiles";
			this.LstFiles.Size = new System.Drawing.Size(300, 173);
			this.LstFiles.TabIndex = 0;
			// 
			// BtnAdd
			// 
			this.BtnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnAdd.Location = new System.Drawing.Point(340, 33);
			this.BtnAdd.Name = "BtnAdd";
			this.BtnAdd.Size = new System.Drawing.Size(75, 23);
			this.BtnAdd.TabIndex = 1;
			this.BtnAdd.Text = "Add...";
			this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
			// 
			// BtnRemove
			// 
			this.BtnRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnRemove.Location = new System.Drawing.Point(340, 62);
			this.BtnRemove.Name = "BtnRemove";
			this.BtnRemove.Size = new System.Drawing.Size(75, 23);
			this.BtnRemove.TabIndex = 2;
			this.BtnRemove.Text = "Remove";
			this.BtnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
			// 
			// BtnMoveUp
			// 
			this.BtnMoveUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnMoveUp.Location = new System.Drawing.Point(340, 91);
			this.BtnMoveUp.Name = "BtnMoveUp";
			this.BtnMoveUp.Size = new System.Drawing.Size(75, 23);
			this.BtnMoveUp.TabIndex = 3;
			this.BtnMoveUp.Text = "Move Up";
			this.BtnMoveUp.Click += new System.EventHandler(this.BtnMoveUp_Click);
			// 
			// BtnMoveDown
			// 
			this.BtnMoveDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnMoveDown.Location = new System.Drawing.Point(340, 120);
			this.BtnMoveDown.Name = "BtnMoveDown";
			this.BtnMoveDown.Size = new System.Drawing.Size(75, 23);
			this.BtnMoveDown.TabIndex = 4;
			this.BtnMoveDown.Text = "Move Down";
			this.BtnMoveDown.Click += new System.EventHandler(this.BtnMoveDown_Click);
			// 
			// BtnOK
			// 
			this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnOK.Location = new System.Drawing.Point(259, 222);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 5;
			this.BtnOK.Text = "OK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.BtnCancel.Location = new System.Drawing.Point(340, 222);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// FrmCombineFiles
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(440, 262);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LstFiles);
			this.Controls.Add(this.BtnAdd);
			this.Controls.Add(this.BtnRemove);
			this.Controls.Add(this.BtnMoveUp);
			this.Controls.Add(this.BtnMoveDown);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmCombineFiles";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Combine Files";
			this.Load += new System.EventHandler(this.FrmCombineFiles_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// A document never saved has an empty path and is left out.
		/// </summary>
		public FrmCombineFiles() {
			InitializeComponent();

			FrmPageOptions.SetFlatStyle(this);

			// Paths are added as reported, with no check for duplicates.
			foreach(string path in FrmMain.Me.GetAllOpenPDFPaths()) {
				if(path != "")
					LstFiles.Items.Add(path);
			}
		}

		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged (e);

			FrmPageOptions.ApplySkinOnChild(this);
		}

		#region Events
		private void FrmCombineFiles_Load(object sender, System.EventArgs e) {
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
		}

		private void BtnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void BtnOK_Click(object sender, System.EventArgs e) {
			// OK closes even when the list is empty; the caller then gets a zero-length array.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// FrmMain.CombineFiles passes every file through PrintingManager.ConvToPDF, so Office
		/// documents can be listed beside PDF files.
		/// </summary>
		private void BtnAdd_Click(object sender, System.EventArgs e) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Multiselect = true;
			dlg.Filter = "PDF and Office files (*.pdf;*.doc;*.xls;*.ppt)|*.pdf;*.doc;*.xls;*.ppt|All files (*.*)|*.*";
			if(dlg.ShowDialog(this) == DialogResult.OK) {
				// New files go after the existing ones, and a file already listed is added again.
				LstFiles.Items.AddRange(dlg.FileNames);
			}
		}

		private void BtnRemove_Click(object sender, System.EventArgs e) {
			// With nothing selected the click does nothing.
			if(LstFiles.SelectedIndex != -1)
				LstFiles.Items.RemoveAt(LstFiles.SelectedIndex);
		}

		private void BtnMoveUp_Click(object sender, System.EventArgs e) {
			MoveSelected(-1);
		}

		private void BtnMoveDown_Click(object sender, System.EventArgs e) {
			MoveSelected(1);
		}

		/// <summary>
		/// Swaps the selected file with its neighbour and keeps it selected.
		/// </summary>
		private void MoveSelected(int step) {
			int index = LstFiles.SelectedIndex;
			// Stops at either end. For example, with three items and index 2 selected, moving down
			// asks for index 3, which is not less than Count, so nothing moves.
			if(index == -1 || index + step < 0 || index + step >= LstFiles.Items.Count)
				return;
			object item = LstFiles.Items[index];
			LstFiles.Items.RemoveAt(index);
			// After RemoveAt, the item reinserted at index + step is its old neighbour's place.
			// With index 1 and step -1 it goes to 0, and the former first item shifts to 1.
			LstFiles.Items.Insert(index + step, item);
			// Removing the item cleared the selection, so it is set again to keep repeated moves
			// working.
			LstFiles.SelectedIndex = index + step;
		}
		#endregion
	}
}
