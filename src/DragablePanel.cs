using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFEditor
{
	/// <summary>
	/// A bordered panel the user drags to a new place with the left mouse button. Given a bitmap,
	/// it shows the bitmap stretched over itself and can also be resized by dragging its right or
	/// bottom edge; without one it is transparent, a frame over what lies beneath. MouseUp is
	/// raised as usual at the end of a drag, and Tag is left to the caller.
	/// </summary>
	public class DragablePanel : Panel
	{
		private const int EdgeWidth = 5;

		private bool resizable;
		private Point dragStart;
		private bool dragging = false;
		private bool resizingWidth = false;
		private bool resizingHeight = false;

		public DragablePanel(Bitmap image)
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			BorderStyle = BorderStyle.FixedSingle;
			if ( image != null )
			{
				BackgroundImage = image;
				BackgroundImageLayout = ImageLayout.Stretch;
				resizable = true;
			}else
			{
				BackColor = Color.Transparent;
			}
			Cursor = Cursors.SizeAll;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Left )
			{
				dragStart = e.Location;
				dragging = true;
				resizingWidth = resizable && e.X >= Width - EdgeWidth;
				resizingHeight = resizable && e.Y >= Height - EdgeWidth;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if ( dragging )
			{
				if ( resizingWidth || resizingHeight )
				{
					// The point grabbed stays under the mouse, so the size follows it.
					int width = Width, height = Height;
					if ( resizingWidth )
						width = Math.Max(EdgeWidth * 2, Width + e.X - dragStart.X);
					if ( resizingHeight )
						height = Math.Max(EdgeWidth * 2, Height + e.Y - dragStart.Y);
					dragStart = new Point(dragStart.X + width - Width, dragStart.Y + height - Height);
					Size = new Size(width, height);
				}else
				{
					Location = new Point(Left + e.X - dragStart.X, Top + e.Y - dragStart.Y);
				}
				if ( Parent != null )
					Parent.Update();
			}else if ( resizable )
			{
				bool right = e.X >= Width - EdgeWidth, bottom = e.Y >= Height - EdgeWidth;
				if ( right && bottom )
					Cursor = Cursors.SizeNWSE;
				else if ( right )
					Cursor = Cursors.SizeWE;
				else if ( bottom )
					Cursor = Cursors.SizeNS;
				else
					Cursor = Cursors.SizeAll;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			dragging = false;
			resizingWidth = false;
			resizingHeight = false;
			base.OnMouseUp(e);
		}
	}
}
