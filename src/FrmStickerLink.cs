/*
 * A single borderless 1 x 1 form with no taskbar entry, created eagerly as the static Me. The
 * constructor is protected, so other code reaches it through Me.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor
{
	/// <summary>
	/// The one borderless window FrmMain shows, owned by it, when it loads (1 x 1 at the screen
	/// origin).
	/// </summary>
	public class FrmStickerLink : System.Windows.Forms.Form
	{
		public static FrmStickerLink Me = new FrmStickerLink();

		private System.ComponentModel.IContainer components = null;

		protected FrmStickerLink()
		{
			InitializeComponent();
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
			this.SuspendLayout();
			// 
			// FrmStickerLink
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(1, 1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmStickerLink";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
