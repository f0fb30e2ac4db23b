/*
 * Edits a single PDF annotation's text in a small tool window. The constructor shows the page
 * number and the annotation's date, then loads its text. Every later edit in the text box is
 * written straight back to the annotation through TextChanged, so there is no OK or Cancel step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFEditor
{
	/// <summary>
	/// The small window MyPDFView opens beside a sticky note: the note's page and date above its
	/// text. What the user types becomes the note's contents at once, so it is saved with the
	/// document.
	/// </summary>
	public class FrmEditSticker : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LblDate;
		private System.Windows.Forms.TextBox TxtContents;
		private System.ComponentModel.IContainer components = null;

		private pdftron.PDF.Annot annot;

		public pdftron.PDF.Annot Annot
		{
			get { return annot; }
		}

		public FrmEditSticker(pdftron.PDF.Annot annot, FrmPDFView frmPDFView, MyPDFView pdfView, int pageNumber)
		{
			// The field must be set before the text box is filled: setting Text raises
			// TextChanged, whose handler writes to annot.
			this.annot = annot;
			InitializeComponent();

			pdftron.PDF.Date date = annot.GetDate();
			// Hour and minute are padded to two digits, so hour 9 and minute 5 show as 09:05;
			// month and day are not padded.
			LblDate.Text = string.Format("Page {0}    {1}/{2}/{3} {4:00}:{5:00}", pageNumber, date.month, date.day, date.year, date.hour, date.minute);
			// This raises TextChanged once, which writes the same text back to the annotation.
			TxtContents.Text = annot.GetTextContents();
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
			this.LblDate = new System.Windows.Forms.Label();
			this.TxtContents = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// LblDate
			// 
			this.LblDate.Dock = System.Windows.Forms.DockStyle.Top;
			this.LblDate.Location = new System.Drawing.Point(0, 0);
			this.LblDate.Name = "LblDate";
			this.LblDate.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.LblDate.Size = new System.Drawing.Size(220, 20);
			this.LblDate.TabIndex = 1;
			this.LblDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TxtContents
			// 
			this.TxtContents.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
			this.TxtContents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtContents.Location = new System.Drawing.Point(0, 20);
			this.TxtContents.Multiline = true;
			this.TxtContents.Name = "TxtContents";
			this.TxtContents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TxtContents.Size = new System.Drawing.Size(220, 130);
			this.TxtContents.TabIndex = 0;
			this.TxtContents.TextChanged += new System.EventHandler(this.TxtContents_TextChanged);
			// 
			// FrmEditSticker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(220, 150);
			this.Controls.Add(this.TxtContents);
			this.Controls.Add(this.LblDate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmEditSticker";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Sticky Note";
			this.Load += new System.EventHandler(this.FrmEditSticker_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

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
		private void FrmEditSticker_Load(object sender, System.EventArgs e)
		{
			FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle(this.Handle.ToInt32());
			// Selects the whole loaded text, so the first keystroke replaces it.
			TxtContents.SelectAll();
		}

		private void TxtContents_TextChanged(object sender, System.EventArgs e)
		{
			// Runs on each keystroke, so the annotation always holds what the box shows.
			annot.SetTextContents(TxtContents.Text);
		}
		#endregion
	}
}
