using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor
{
	/// <summary>
	/// The box MyPDFView types text into: a bordered control holding the RichTextBox Rtb, as tall
	/// as its text. The keys pressed in Rtb are raised as this control's KeyDown, so the view can
	/// commit on Enter and cancel on Escape.
	/// </summary>
	public class MyRichTextBox : UserControl
	{
		public RichTextBox Rtb;

		public MyRichTextBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Rtb = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// Rtb
			// 
			this.Rtb.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Rtb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Rtb.Name = "Rtb";
			this.Rtb.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.Rtb.WordWrap = false;
			this.Rtb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Rtb_KeyDown);
			this.Rtb.TextChanged += new System.EventHandler(this.Rtb_TextChanged);
			// 
			// MyRichTextBox
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.Rtb);
			this.Name = "MyRichTextBox";
			this.Size = new System.Drawing.Size(200, 22);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the height to that of the text: each line as tall as the tallest font on it, an
		/// empty line as the font at the caret. The selection is moved while measuring and put
		/// back.
		/// </summary>
		public void UpdateHeight()
		{
			int start = Rtb.SelectionStart, length = Rtb.SelectionLength;
			Rtb.Select(start, 0);
			int emptyLineHeight = Rtb.SelectionFont.Height;
			int textHeight = 0, lineHeight = 0;
			string text = Rtb.Text;
			for ( int i = 0; i <= text.Length; i++ )
			{
				if ( i == text.Length || text[i] == '\n' )
				{
					textHeight += lineHeight == 0 ? emptyLineHeight : lineHeight;
					lineHeight = 0;
					continue;
				}
				Rtb.Select(i, 1);
				lineHeight = Math.Max(lineHeight, Rtb.SelectionFont.Height);
			}
			Rtb.Select(start, length);
			Height = textHeight + (Height - ClientSize.Height) + 4;
		}

		public void SetFocusToRtb()
		{
			Rtb.Focus();
		}

		private void Rtb_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		/// <summary>
		/// Text typed in a larger font grows the box with it.
		/// </summary>
		private void Rtb_TextChanged(object sender, EventArgs e)
		{
			UpdateHeight();
		}
	}
}
