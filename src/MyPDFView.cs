/*
 * Extends the pdftron PDFView control with custom tool modes for sticky notes, inline text
 * insertion and editing, moving or deleting a text line, and moving or resizing an image, plus
 * clipboard support. _tool_mode picks which branch of the mouse and key handlers runs. Text and
 * image edits work through overlay controls: textInsertRTB, textMoveDragablePanel and
 * imageDragablePanel are non-null only while an edit is open, and a second click, a key or a menu
 * command commits or discards it. Committing rewrites the current page through
 * ElementReader/ElementWriter or the PDFTextManager helper, and AllImagesInfo is rebuilt after
 * each image change. Sticky notes (Text and Widget annotations) are drawn as 32-pixel icons after
 * the page renders, tracked through SelectedStickyNote, and edited in one FrmEditSticker window at
 * a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using pdftron.PDF;
using pdftron.SDF;
using pdftron.Common;
using XtremeCommandBars;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

namespace PDFEditor
{
	/// <summary>
	/// PDF view with sticky note, text and image editing tools
	/// </summary>
	public class MyPDFView : PDFView
	{
		/// <summary>
		/// Current attributes for inserted text. The SetText* methods update them, and TextBold is
		/// also set from the style of a line picked for editing.
		/// </summary>
		public Color TextColor;
		public bool TextBold;
		public string TextFontName;
		public int TextFontSize;
		/// <summary>
		/// The single sticker editor window. OpenSelectedStickyNote closes it and creates a new one
		/// when a different note is opened.
		/// </summary>
		private FrmEditSticker frmEditSticker = null;	
		protected PointF _start_pt;
		protected PointF _end_pt;
		/// <summary>
		/// Client-pixel point of the mouse press on a note. OnMouseMove and OnMouseUp measure the
		/// distance from it to tell a drag (2 px or more) from a click, and OnMouseUp uses it again
		/// to find the page the note was taken from.
		/// </summary>
		private Point DraggingStickerStart;

		// The following enumeration specifies the view's tool modes.		
		public enum CustomToolMode
		{
			e_pan = 0, // Pan tool.
			e_text_rect_select, // Rectangle (selection) tool (for text).
			e_text_struct_select, // Structural (selection) tool (for text).
			e_draw, // Annotation editing tool.
			e_link_create, // Tool for creating new links.
			e_zoomin, // Zoom-in tool.
			e_zoomout, // Zoom-out tool.
			/// <summary>
			/// The members from here down are the modes this class's mouse handlers act on.
			/// e_moveSticker is requested from e_pan when a press lands on a note and is reset to
			/// e_pan on mouse-up.
			/// </summary>
			e_addStickerNote,
			e_imageMoveResize,
			e_textMoveDelete,			
			e_textInsert,
			e_textEdit,
			e_moveSticker
		};


		/// <summary>
		/// Owning form; it is asked to change the tool mode when a note drag starts and it owns the
		/// sticker editor window.
		/// </summary>
		private FrmPDFView _parent;

		// Cursors

		[DllImport("user32.dll", EntryPoint="LoadCursorFromFileW", CharSet=CharSet.Unicode)]
		private static extern IntPtr LoadCursorFromFile(string str);
		/// <summary>
		/// Loads a cursor through the Win32 LoadCursorFromFile call and returns null when the call
		/// gives a zero handle or throws, because the catch below swallows every exception,
		/// including the one raised here.
		/// </summary>
		public static Cursor Create(string filename)
		{
			IntPtr cursor;
			Cursor result = null;
			try
			{
				cursor = LoadCursorFromFile(filename);
				if ( !IntPtr.Zero.Equals(cursor) )
				{
					result = new Cursor(cursor);
				}else
				{
					// Caught at once by the empty catch, so a failed load ends as a null result
					// rather than an exception for the caller.
					throw new ApplicationException("Could not create cursor from file "+filename);
				}
			}catch(Exception)
			{
			}
			return result;
		}


		/// <summary>
		/// Loaded from the Graphics folder beside the executable when the view is built; the
		/// Cursor(string) constructor throws on a missing file, while CursorMoveSticker goes
		/// through Create and becomes null instead.
		/// </summary>
		private Cursor CursorHand = new Cursor(Application.StartupPath + @"\Graphics\Hand.cur");
		private Cursor CursorHandClosed = new Cursor(Application.StartupPath + @"\Graphics\HandClosed.cur");
		private Cursor CursorAddStickerNote = new Cursor(Application.StartupPath + @"\Graphics\AddStickerNote.cur");
		private Cursor CursorMoveSticker = Create(Application.StartupPath + @"\Graphics\MoveSticker.cur");

		/// <summary>
		/// Note that is highlighted and targeted by open, delete, drag and next/previous
		/// navigation; null when none is selected. It is matched against page annotations with ==.
		/// </summary>
		private Annot SelectedStickyNote = null;
		/// <summary>
		/// Public so the owning form can switch modes; this class itself resets it to e_pan after
		/// placing a new note or finishing a note drag.
		/// </summary>
		public CustomToolMode _tool_mode = CustomToolMode.e_pan; // The current tool mode.
	
		/// <summary>
		/// Every image found in the document, with page number, page rectangle and element index.
		/// It stays null until BuildAllImagesInfo runs, and it must be rebuilt after any change to
		/// page content because DeleteElement and InsertImage shift element indexes.
		/// </summary>
		private PDFImageInfo[] AllImagesInfo = null;
		/// <summary>
		/// True when at least one page holds a Text annotation; kept by UpdateDocHasAnnot and set
		/// directly when a note is added.
		/// </summary>
		public bool DocHasAnnot = false;


		protected int _cur_page = 0;
		/// <summary>
		/// Overlay for an image picked up in e_imageMoveResize. While it exists the image is out of
		/// the page content, since DeleteElement removed it at pickup, and its Tag holds the
		/// pdftron Image that CommitImageMoveResize writes back.
		/// </summary>
		private DragablePanel imageDragablePanel = null;
		/// <summary>
		/// Overlay drawn over a line chosen in e_textMoveDelete; its Tag holds the PDFLineInfo that
		/// CommitTextMove needs.
		/// </summary>
		private DragablePanel textMoveDragablePanel = null;
	
		/// <summary>
		/// Rich text editor used by both e_textInsert and e_textEdit; while it is non-null the next
		/// click on the view commits it instead of opening a new one.
		/// </summary>
		private MyRichTextBox textInsertRTB = null;
	
		/// <summary>
		/// Set by a press on a note in e_pan and cleared by the following left-button release in
		/// e_moveSticker.
		/// </summary>
		private bool IsDraggingSticker = false;

		/// <summary>
		/// The two context menus fill themselves on their Popup events, so they hold no items until
		/// first shown.
		/// </summary>
		public MyPDFView(FrmPDFView parent)
		{
			_parent = parent;
			PopupNormal.Popup += new EventHandler(this.PopupNormalEventHandler);
			PopupStickyNote.Popup += new EventHandler(this.PopupStickyNoteEventHandler);
			this.Cursor = CursorHand;
		}

		/// <summary>
		/// Copies PDFImageManager's untyped ArrayList into the typed array the image hit test
		/// iterates.
		/// </summary>
		private void BuildAllImagesInfo()
		{
			ArrayList aryImages = PDFImageManager.Me.GetAllImagesInfo(this.GetDoc());
			AllImagesInfo = new PDFImageInfo[aryImages.Count];
			int index = 0;
			foreach ( PDFImageInfo info in aryImages )
				AllImagesInfo[index++] = info;
		}


		/// <summary>
		/// With no selection, the caret moves to the end so the new font applies to what is typed
		/// next; otherwise the selected range changes font and keeps its size and style. The range
		/// is reselected and set again after UpdateHeight, so the final selection and font match
		/// the remembered range.
		/// </summary>
		public void SetTextFont(string fontName)
		{
			TextFontName = fontName;
			if ( textInsertRTB != null )
			{
				int startINdex, selLength;
				if ( textInsertRTB.Rtb.SelectionLength  == 0 )
				{
					startINdex = textInsertRTB.Rtb.TextLength;
					selLength = 0;
					textInsertRTB.Rtb.Select(startINdex, selLength);
				}else
				{
					startINdex = textInsertRTB.Rtb.SelectionStart;
					selLength = textInsertRTB.Rtb.SelectionLength;
				}
				// A selection of several fonts has no SelectionFont; the box's own font stands in.
				Font selFont = textInsertRTB.Rtb.SelectionFont ?? textInsertRTB.Rtb.Font;
				textInsertRTB.Rtb.SelectionFont = new Font(fontName, selFont.Size, selFont.Style);
				textInsertRTB.UpdateHeight();
				textInsertRTB.Rtb.Select(startINdex, selLength);
				textInsertRTB.Rtb.SelectionFont = new Font(fontName, textInsertRTB.Rtb.SelectionFont.Size, textInsertRTB.Rtb.SelectionFont.Style);
			}
		}

		/// <summary>
		/// With no selection, a space is appended and selected so the new size lands on a real
		/// character and UpdateHeight can measure it; afterwards the space is deleted and the empty
		/// caret at the end gets the size. For text "abc": append to "abc ", select (3,1), set
		/// size, resize, delete (3,1), select (3,0).
		/// </summary>
		public void SetTextFontSize(int fontSize)
		{
			TextFontSize = fontSize;
			if ( textInsertRTB != null )
			{
				int startINdex, selLength;
				if ( textInsertRTB.Rtb.SelectionLength  == 0 )
				{
					startINdex = textInsertRTB.Rtb.TextLength;
					selLength = 0;
					textInsertRTB.Rtb.AppendText(" ");
					textInsertRTB.Rtb.Select(startINdex, 1);
				}else
				{
					startINdex = textInsertRTB.Rtb.SelectionStart;
					selLength = textInsertRTB.Rtb.SelectionLength;
				}
				// A selection of several fonts has no SelectionFont; the box's own font stands in.
				Font selFont = textInsertRTB.Rtb.SelectionFont ?? textInsertRTB.Rtb.Font;
				textInsertRTB.Rtb.SelectionFont = new Font(selFont.FontFamily, fontSize, selFont.Style);
				textInsertRTB.UpdateHeight();
				if ( selLength == 0 )
				{
					textInsertRTB.Rtb.Select(startINdex, 1);
					textInsertRTB.Rtb.SelectedText = "";
				}
				textInsertRTB.Rtb.Select(startINdex, selLength);
				textInsertRTB.Rtb.SelectionFont = new Font(textInsertRTB.Rtb.SelectionFont.FontFamily, fontSize, textInsertRTB.Rtb.SelectionFont.Style);
			}
		}

		/// <summary>
		/// Same selection handling as SetTextFont, but only the colour changes, so no font fallback
		/// is needed.
		/// </summary>
		public void SetTextColor(Color color)
		{
			TextColor = color;
			if ( textInsertRTB != null )
			{
				int startINdex, selLength;
				if ( textInsertRTB.Rtb.SelectionLength  == 0 )
				{
					startINdex = textInsertRTB.Rtb.TextLength;
					selLength = 0;
					textInsertRTB.Rtb.Select(startINdex, selLength);
				}else
				{
					startINdex = textInsertRTB.Rtb.SelectionStart;
					selLength = textInsertRTB.Rtb.SelectionLength;
				}
				textInsertRTB.Rtb.SelectionColor = TextColor;
				textInsertRTB.UpdateHeight();
				textInsertRTB.Rtb.Select(startINdex, selLength);
				textInsertRTB.Rtb.SelectionColor = TextColor;
			}
		}

		/// <summary>
		/// Toggles TextBold and applies it; fs is either Bold or Regular, so the whole style of the
		/// range is replaced, not just the bold bit.
		/// </summary>
		public void SetTextBold()
		{
			TextBold = !TextBold;
			if ( textInsertRTB != null )
			{
				int startINdex, selLength;
				if ( textInsertRTB.Rtb.SelectionLength  == 0 )
				{
					startINdex = textInsertRTB.Rtb.TextLength;
					selLength = 0;
					textInsertRTB.Rtb.Select(startINdex, selLength);
				}else
				{
					startINdex = textInsertRTB.Rtb.SelectionStart;
					selLength = textInsertRTB.Rtb.SelectionLength;
				}
				FontStyle fs = FontStyle.Regular;
				if ( TextBold )
					fs = FontStyle.Bold;

				// A selection of several fonts has no SelectionFont; the box's own font stands in.
				Font selFont = textInsertRTB.Rtb.SelectionFont ?? textInsertRTB.Rtb.Font;
				textInsertRTB.Rtb.SelectionFont = new Font(selFont.FontFamily, selFont.Size, fs);
				textInsertRTB.UpdateHeight();
				textInsertRTB.Rtb.Select(startINdex, selLength);
				textInsertRTB.Rtb.SelectionFont = new Font(textInsertRTB.Rtb.SelectionFont.FontFamily, textInsertRTB.Rtb.SelectionFont.Size, fs);
			}
		}


		public Color GetTextColor()
		{
			return TextColor;
		}

		public bool GetTextBold()
		{
			return TextBold;
		}
		
		/// <summary>
		/// Must run before the first click in e_imageMoveResize, since the mouse-down branch
		/// iterates AllImagesInfo.
		/// </summary>
		public void InitImageMoveResizeToolMode()
		{
			BuildAllImagesInfo();
		}


		/// <summary>
		/// Re-applies the skin to the window handle each time the view becomes visible.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if ( this.Visible )
			{
				FrmMain.skinFramework.ApplyWindow((int)this.Handle);
			}
		}

		/// <summary>
		/// Walks Text and Widget annotations across pages in document order, with firstAnnot
		/// holding the previous match. With no selection it opens the first note; otherwise it
		/// opens the note that follows the selected one, and nothing happens after the last. With A
		/// on page 1 and B on page 2 and A selected: at A firstAnnot is null so the walk goes on,
		/// then at B firstAnnot is A, so B opens on page 2.
		/// </summary>
		public void GotoNextStickyNote()
		{
			PDFDoc doc = GetDoc();
			PageIterator itr = doc.GetPageIterator();
			pdftron.PDF.Annot annot = null, firstAnnot = null;
			int pageNumber = 1;
			for ( ; itr.HasNext(); itr.Next(), pageNumber++ )
			{
				int numAnnots = 0;
				pdftron.PDF.Page page = itr.Current();
				numAnnots = page.GetNumAnnots();				
				for ( int i = 0; i < numAnnots; ++i )
				{
					annot = page.GetAnnot(i);
					if ( !annot.IsValid() )
						continue;				
					
					switch(annot.GetType())
					{
						case  Annot.Type.e_Text:
						case Annot.Type.e_Widget:
							if ( SelectedStickyNote == null )
							{
								SelectedStickyNote = annot;
								SetCurrentPage(pageNumber);
								OpenSelectedStickyNote();
								return;
							}else if ( firstAnnot == SelectedStickyNote )
							{
								SelectedStickyNote = annot;
								SetCurrentPage(pageNumber);
								OpenSelectedStickyNote();
								return;
							}
							break;
					}
					// Updated after the switch so that, while the current annotation is tested,
					// firstAnnot still names the match before it.
					if ( annot.GetType() == Annot.Type.e_Widget || annot.GetType() == Annot.Type.e_Text )
					{
						firstAnnot = annot;
					}
				}
			}
		}

		/// <summary>
		/// Remembers the last match and its page while walking; on reaching the selected note it
		/// opens that previous match. When the selected note is the first one, or nothing is
		/// selected, nothing changes.
		/// </summary>
		public void GotoPreviousStickyNote()
		{
			PDFDoc doc = GetDoc();
			PageIterator itr = doc.GetPageIterator();
			pdftron.PDF.Annot annot = null, firstAnnot = null;
			int pageNumber = 1, firstMatchPageNumber = 1;
			for ( ; itr.HasNext(); itr.Next(), pageNumber++ )
			{
				int numAnnots = 0;
				pdftron.PDF.Page page = itr.Current();
				numAnnots = page.GetNumAnnots();
				for ( int i = 0; i < numAnnots; ++i )
				{
					annot = page.GetAnnot(i);
					if ( !annot.IsValid() )
						continue;
				
					
					switch(annot.GetType())
					{
						case  Annot.Type.e_Text:
						case Annot.Type.e_Widget:
							if ( annot == SelectedStickyNote )
							{
								if ( firstAnnot != null )
								{
									SelectedStickyNote = firstAnnot;
									SetCurrentPage(firstMatchPageNumber);
									OpenSelectedStickyNote();
								}
								return;	
							}
							break;
					}
					if ( annot.GetType() == Annot.Type.e_Widget || annot.GetType() == Annot.Type.e_Text )
					{
						firstAnnot = annot;
						firstMatchPageNumber = pageNumber;
					}
				}
			}
		}

		/// <summary>
		/// Only e_Text annotations count here, while the navigation and drawing scans also take
		/// e_Widget. The break leaves just the current page's loop, and the flag stays true for the
		/// rest of the walk.
		/// </summary>
		public void UpdateDocHasAnnot()
		{
			PDFDoc doc = GetDoc();
			pdftron.PDF.Annot annot = null;
			DocHasAnnot = false;
			PageIterator itr = doc.GetPageIterator();
			for ( ; itr.HasNext(); itr.Next() )
			{
				int numAnnots = 0;
				pdftron.PDF.Page page = itr.Current();
				numAnnots = page.GetNumAnnots();				
				for ( int i = 0; i < numAnnots; ++i )
				{
					annot = page.GetAnnot(i);
					if ( annot.GetType() == Annot.Type.e_Text )
					{
						DocHasAnnot = true;
						break;
					}
				}	
			}

		}

		/// <summary>
		/// Draws a 32x32 icon with its top-left at each note's rect x1,y1 converted to screen.
		/// Single-page mode draws only the current page, facing mode draws the current page and its
		/// partner, and other modes draw every page. The icon image is read from disk for each note
		/// on each paint and disposed after drawing.
		/// </summary>
		private void DrawAllStickyNotes(PaintEventArgs e)
		{			
			PDFDoc doc = GetDoc();
			PageIterator itr = doc.GetPageIterator();
			pdftron.PDF.Annot annot = null;
			int pageNumber = 1;
			for ( ; itr.HasNext(); itr.Next(), pageNumber++ )
			{
				if ( GetPagePresentationMode() == PagePresentationMode.e_single_page && GetCurrentPage() != pageNumber )
					continue;
				if ( GetPagePresentationMode() == PagePresentationMode.e_facing )
				{
					int curPage = this.GetCurrentPage(), pageOffset = 1;
					double x, y, x1, y1;
					x = 0; y = 0;
					x1 = 0; y1 = 0;
					// Compares the screen x of the current page's origin with the previous page's.
					// If the current page sits to the right, its partner is current-1, otherwise
					// current+1; for example, page 3 drawn right of page 2 gives offset -1, so
					// pages 3 and 2 are drawn.
					this.ConvPagePtToScreenPt(ref x, ref y, curPage);
					this.ConvPagePtToScreenPt(ref x1, ref y1, curPage - 1);
					if ( x > x1 ) 
						pageOffset = -1;
					if ( (GetCurrentPage() != pageNumber) && (GetCurrentPage() + pageOffset != pageNumber) )
						continue;
				}

				pdftron.PDF.Page page = itr.Current();
				int numAnnots = page.GetNumAnnots();
				for ( int i = 0; i < numAnnots; ++i )
				{
					annot = page.GetAnnot(i);
					if ( !annot.IsValid() )
						continue;
				
					switch(annot.GetType())
					{
						case  Annot.Type.e_Text:
						case Annot.Type.e_Widget:
							pdftron.PDF.Rect rect = annot.GetRect();
							Graphics graphics = e.Graphics;
							double x = rect.x1;
							double y = rect.y1;
							this.ConvPagePtToScreenPt(ref x, ref y, pageNumber);							
							Bitmap bmp = null;
							if ( annot == SelectedStickyNote )
								bmp = new Bitmap(Application.StartupPath + "/Graphics/StickyNoteSelected.png");
							else
								bmp = new Bitmap(Application.StartupPath + "/Graphics/StickyNote.png");
							graphics.DrawImage(bmp, (float)x, (float)y, 32, 32);
							bmp.Dispose();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Turns off the view's own annotation rendering before the base paint, so notes appear
		/// only as the icons drawn afterwards.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			SetDrawAnnotations(false);
			base.OnPaint (e);
			DrawAllStickyNotes(e);			
		}

		/// <summary>
		/// Left empty so nothing is erased before OnPaint draws.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		/// <summary>
		/// C and A act on key release without checking for Ctrl. Left/Right turn pages only in
		/// single-page and facing modes, and they first write back a picked-up image, because the
		/// commit converts its position using the current page. Delete removes the selected note,
		/// drops a picked-up image and deletes a picked-up line.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			switch(e.KeyValue)
			{
				case (int)Keys.C:
					OnPopupNormal_TextCopy(null, null);;
					break;
				case (int)Keys.A:
					OnPopupNormal_SelectAll(null, null);
					break;
				case (int)Keys.Left:
					if ( GetPagePresentationMode() == PagePresentationMode.e_single_page || GetPagePresentationMode() == PagePresentationMode.e_facing )
					{
						if ( _tool_mode == CustomToolMode.e_imageMoveResize && imageDragablePanel != null )
						{
							CommitImageMoveResize();
						}
						GotoPreviousPage();
					}
					break;
				case (int)Keys.Right:
					if ( GetPagePresentationMode() == PagePresentationMode.e_single_page || GetPagePresentationMode() == PagePresentationMode.e_facing )
					{
						if ( _tool_mode == CustomToolMode.e_imageMoveResize && imageDragablePanel != null )
						{
							CommitImageMoveResize();
						}
						GotoNextPage();
					}
					break;
				case (int)Keys.Delete:
					if ( SelectedStickyNote != null )
					{
						OnPopupStickyNote_Delete(null, null);
					}
					if ( _tool_mode == CustomToolMode.e_imageMoveResize && imageDragablePanel != null )
					{
						
						// Dropping the panel without CommitImageMoveResize leaves the image out of
						// the page, which is how an image is deleted; AllImagesInfo was already
						// rebuilt at pickup.
						this.Controls.Remove(imageDragablePanel);
						imageDragablePanel.Dispose();
						imageDragablePanel = null;
					}
					if ( _tool_mode == CustomToolMode.e_textMoveDelete && textMoveDragablePanel != null )
					{
						CommitTextMove(true, true);
					}
					break;
				case (int)Keys.Up:
					break;
				case (int)Keys.Down:
					break;
			}
		}

		

		/// <summary>
		/// Rebuilds the page without one element. The page's elements are read in order and copied
		/// to a new page with the same media box, skipping the one whose 0-based read count equals
		/// elementNumber (2 skips the third). Annotations are then copied and the new page replaces
		/// the old one at the same position.
		/// </summary>
		private void DeleteElement(int pageNumber, int elementNumber)
		{
			PDFDoc doc = GetDoc();
			pdftron.PDF.Page page = doc.GetPage(pageNumber);
			pdftron.PDF.Page pageTmp = doc.PageCreate(page.GetMediaBox());

			ElementWriter writer = new ElementWriter();
			ElementReader reader = new ElementReader();
			reader.Begin(page);
			writer.Begin(pageTmp);

			pdftron.PDF.Element element;
			int cnt = 0;
			while ( (element = reader.Next()) != null )
			{
				if ( cnt++ == elementNumber ) 
					continue;
				writer.WriteElement(element);
			}

			reader.End();
			writer.End();

			// Copy annotations
			int numAnnots = page.GetNumAnnots();
			for ( int i=0; i < numAnnots; ++i )
			{
				Annot annot = page.GetAnnot(i);
				// Inserted at the same index so the annotation order is kept.
				pageTmp.AnnotInsert(i, annot);
			}
			doc.PageRemove(doc.GetPageIterator(pageNumber));
			doc.PageInsert(doc.GetPageIterator(pageNumber), pageTmp);
		}


		/// <summary>
		/// Appends an image element to the page's existing content, with its lower-left corner at
		/// x1,y1 in page units and scaled to size.Width by size.Height page units.
		/// </summary>
		public void InsertImage(int pageNumber, pdftron.PDF.Image img, double x1, double y1, Size size)
		{
			PDFDoc doc = GetDoc();
			pdftron.PDF.Page page = doc.GetPage(pageNumber);
			ElementBuilder builder = new ElementBuilder();
			ElementWriter writer = new ElementWriter();
			writer.Begin(page);
			Element element = builder.CreateImage(img, x1, y1, size.Width, size.Height);
			writer.WritePlacedElement(element);
			writer.End();
		}


		/// <summary>
		/// Rewrites the page with the chosen line shifted so its rect's x1,y1 lands on x,y.
		/// Non-blank text elements listed in lineInfo.ElementNumbers get a translation; the first
		/// element of each run sets it and the first element after the run gets the negated values.
		/// For a line at (100,700) moved to (150,650), dx=50 and dy=-50, and an element translated
		/// by (100,700) gets SetTransform(1,0,0,1,150,650).
		/// </summary>
		private void MoveText(pdftron.PDF.Page currentPage, PDFLineInfo lineInfo, double x, double y, bool delete)
		{
			double dx = x - lineInfo.LineRect.x1;
			double dy = y - lineInfo.LineRect.y1;
			
			ElementWriter writer = new ElementWriter();
			ElementReader reader = new ElementReader();
			pdftron.PDF.Element element;
			
			PDFDoc doc = GetDoc();
			pdftron.PDF.Page pageTmp = doc.PageCreate(currentPage.GetMediaBox());
			
			reader.Begin(currentPage);
			writer.Begin(pageTmp);
			
			int elementEnumber = 0;
			bool needsEndScaling = false;
			double endScalingX = 0, endScalingY = 0;
			while ( (element = reader.Next()) != null )
			{
				bool needTransformation = false;
				for ( int j = 0; j < lineInfo.ElementNumbers.Length; ++j )
				{
					if ( lineInfo.ElementNumbers[j] == elementEnumber && element.GetType() == Element.Type.e_text )
					{
						// Whitespace-only text elements in the line are written unchanged.
						if ( element.GetTextString().Trim().Length != 0 )
							needTransformation = true;
						break;
					}
				}

			
				if ( needTransformation )
				{
					if ( !needsEndScaling ) // Begin Transform
					{
						pdftron.Common.Matrix2D mat = element.GetGState().GetTransform();
						endScalingX = mat.m_h + dx;
						endScalingY = mat.m_v + dy;
						// The new matrix keeps only the translation; scale and skew are set to
						// 1,0,0,1.
						element.GetGState().SetTransform(1, 0, 0, 1, endScalingX, endScalingY);						
						needsEndScaling = true;
					}
				}else
				{
					if ( needsEndScaling )
					{
						element.GetGState().SetTransform(1, 0, 0, 1, -endScalingX, -endScalingY);						
						needsEndScaling = false;
					}
				}
				
				if ( needTransformation && delete )
				{
					// With delete set, the element's text data is cleared before it is written, so
					// the line disappears from the page.
					element.SetTextData(null, 0);
				}
				// An element that fails to write is left out and the rest of the page is still
				// copied.
				try
				{
					writer.WriteElement(element);
				}catch(Exception)
				{
				}
				elementEnumber++;
			}
			reader.End();
			writer.End();


			// Copy annotations
			int numAnnots = currentPage.GetNumAnnots();
			for ( int i=0; i < numAnnots; ++i )
			{
				Annot annot = currentPage.GetAnnot(i);
				pageTmp.AnnotInsert(i, annot);
			}
			// Replaces the page the same way DeleteElement does, using the page's own index.
			int curPageNumber = currentPage.GetIndex();
			doc.PageRemove(doc.GetPageIterator(curPageNumber));
			doc.PageInsert(doc.GetPageIterator(curPageNumber), pageTmp);

		}

		/// <summary>
		/// The panel's bottom-left corner, converted from screen to page coordinates, becomes the
		/// line's new lower-left point. PDF y grows upward, so the screen bottom maps to the rect's
		/// y1.
		/// </summary>
		public void CommitTextMove(bool removePanel, bool delete)
		{
			if ( textMoveDragablePanel != null )
			{
				double x = textMoveDragablePanel.Left, y = textMoveDragablePanel.Bottom;
				this.ConvScreenPtToPagePt(ref x, ref y, this.GetCurrentPage());
				PDFLineInfo lineInfo = (PDFLineInfo)textMoveDragablePanel.Tag;
				MoveText(GetDoc().GetPage(GetCurrentPage()), lineInfo, x, y, delete);				
				if ( removePanel )
				{
					this.Controls.Remove(textMoveDragablePanel);
					textMoveDragablePanel.Dispose();
					textMoveDragablePanel = null;
				}
				this.Update();
			}
		}

		/// <summary>
		/// Releasing the mouse on the dragged panel drops the line where the panel now sits.
		/// </summary>
		protected void textMoveDragablePanel_MouseUp(object sender, MouseEventArgs e)
		{		
			CommitTextMove(true, false);
		}

		

		/// <summary>
		/// The right button is ignored here because its menus open on release. In each custom mode
		/// the first press opens an overlay and a later press commits it. In e_pan, a press on a
		/// note selects it and asks the parent form for e_moveSticker, so a drag can start; any
		/// other press shows the closed-hand panning cursor.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right )
				return;
		
			if ( _tool_mode == CustomToolMode.e_pan )
			{
				if ( SelectedStickyNote != null )
				{
					SelectedStickyNote = null;
					this.Refresh();
				}
				pdftron.PDF.Annot stickyNote = null;
				if ( (stickyNote = DidClickOnStickyNote(e)) != null )
				{
					SelectedStickyNote = stickyNote;
					IsDraggingSticker = true;
					DraggingStickerStart = new Point(e.X, e.Y);
					this._parent.SetToolMode(CustomToolMode.e_moveSticker);
					this.Refresh();
				}else
					this.Cursor = CursorHandClosed;
			}
			
			if ( _tool_mode == CustomToolMode.e_textEdit )
			{
				if ( textInsertRTB == null )
				{
					int curPage = GetCurrentPage();
					double x = e.X, y = e.Y;
					ConvScreenPtToPagePt(ref x, ref y, GetCurrentPage());
					PDFLineInfo lineInfo = PDFLineManager.Me.GetLineInfoForTextEditing(GetDoc().GetPage(GetCurrentPage()), x, y);
					if ( lineInfo != null )
					{
						PDFDoc doc = GetDoc();
						pdftron.PDF.Page page = doc.GetPage(curPage);
						// Mutes the line's elements so the original text stops showing behind the
						// editor.
						PDFTextManager.Me.MuteElements(doc, page, lineInfo.ElementNumbers);
						// Update screen
						this.Update();

						double posX1 = lineInfo.LineRect.x1, posY1 = lineInfo.LineRect.y1;
						double posX2 = lineInfo.LineRect.x2, posY2 = lineInfo.LineRect.y2;
						ConvPagePtToScreenPt(ref posX1, ref posY1, curPage);
						ConvPagePtToScreenPt(ref posX2, ref posY2, curPage);
						textInsertRTB = new MyRichTextBox();
						// Screen y of the rect's top (posY2) is smaller than of its bottom
						// (posY1), since page y grows upward. For a line converted to screen y 300
						// (bottom) and 288 (top), the box is 17 pixels high and placed at y 288.
						textInsertRTB.Width = (int)(posX2 - posX1);
						textInsertRTB.Height = (int)(posY1 - posY2) + 5;
						textInsertRTB.Location = new Point((int)posX1, (int)posY2);
						// The page from before the muting, which a cancelled edit puts back.
						textInsertRTB.Tag = page;
						this.Controls.Add(textInsertRTB);
					
						object[] arg = PDFTextManager.Me.SetRtbTextFromPDF(textInsertRTB.Rtb, lineInfo.AllWords);
						// arg holds the line's font name, size and style as read from the PDF
						// words; the font menu is synced to them, and TextBold follows the bold
						// bit.
						FrmMain.Me.SetFontMenuGroupAttributes((string)arg[0], (double)arg[1], (FontStyle)arg[2]);
						if ( ((FontStyle)arg[2] & FontStyle.Bold) == FontStyle.Bold )
							this.TextBold = true;
						else
							this.TextBold = false;
						
						textInsertRTB.Visible = true;
						textInsertRTB.KeyDown += new KeyEventHandler(this.textInsertRTB_KeyDown);
						textInsertRTB.SetFocusToRtb();

					}
				}else
				{
					CommitTextInsert(false);
				}

			}

			if ( _tool_mode == CustomToolMode.e_textInsert )
			{
				if ( textInsertRTB == null )
				{
					int curPage = GetCurrentPage();
					double x = e.X, y = e.Y;
					ConvScreenPtToPagePt(ref x, ref y, curPage);
					pdftron.PDF.Page page = GetDoc().GetPage(curPage);
					double mediaX2 = page.GetMediaBox().x2;					
					textInsertRTB = new MyRichTextBox();
					
					// The media box width left of the click, in page units, is used as the box
					// width in pixels; with media x2 612 and a click at page x 100 the box is 512
					// wide.
					textInsertRTB.Width = (int)(mediaX2 - x); 					
					textInsertRTB.Location = new Point(e.X, e.Y);
					textInsertRTB.Visible = true;
					this.Controls.Add(textInsertRTB);
					textInsertRTB.KeyDown += new KeyEventHandler(this.textInsertRTB_KeyDown);
					textInsertRTB.SetFocusToRtb();
				}else
				{
					CommitTextInsert(false);
				}
			}

			if ( _tool_mode == CustomToolMode.e_textMoveDelete )
			{
				if ( textMoveDragablePanel == null )
				{
					int curPage = GetCurrentPage();
					double x = e.X, y = e.Y;
					ConvScreenPtToPagePt(ref x, ref y, GetCurrentPage());
					PDFLineInfo lineInfo = PDFLineManager.Me.GetLineInfoForLineMovement(GetDoc().GetPage(GetCurrentPage()), x, y);
					if ( lineInfo != null )
					{
						// Added hidden and shown only once its bounds and Tag are set.
						textMoveDragablePanel = new DragablePanel(null); 
						textMoveDragablePanel.MouseUp += new MouseEventHandler(this.textMoveDragablePanel_MouseUp);
						textMoveDragablePanel.Visible = false;
						this.Controls.Add(textMoveDragablePanel);
						double minX = lineInfo.LineRect.x1, minY = lineInfo.LineRect.y1;
						double maxX = lineInfo.LineRect.x2, maxY = lineInfo.LineRect.y2;
						ConvPagePtToScreenPt(ref minX, ref minY, curPage);
						ConvPagePtToScreenPt(ref maxX, ref maxY, curPage);


						textMoveDragablePanel.Location = new Point((int)minX, (int)maxY);
						textMoveDragablePanel.Size = new Size((int)(maxX - minX), (int)(minY - maxY));
						textMoveDragablePanel.BorderStyle = BorderStyle.FixedSingle;
						textMoveDragablePanel.Tag = lineInfo;
						textMoveDragablePanel.Visible = true;
					}
				}else
				{
					CommitTextMove(true, false);
				}			
			}


			if ( _tool_mode == CustomToolMode.e_imageMoveResize )
			{
				// Only pages without rotation are handled.
				if ( GetDoc().GetPage(GetCurrentPage()).GetRotation() == pdftron.PDF.Page.Rotate.e_0 )
				{
					if ( imageDragablePanel == null )
					{
						int curPage = GetCurrentPage();
						foreach ( PDFImageInfo info in AllImagesInfo )
						{
							if ( info.PageNumber == curPage )
							{
								double x = e.X, y = e.Y;
								ConvScreenPtToPagePt(ref x, ref y, curPage);
								if ( x >= info.ImageRect.x1 && x <= info.ImageRect.x2 && y >= info.ImageRect.y1 && y <= info.ImageRect.y2 )
								{
									// Removes the image from the page content right away; from
									// here on it exists only in the panel until committed.
									DeleteElement(info.PageNumber, info.ImageElementNumber);
									imageDragablePanel = new DragablePanel(info.Image.GetBitmap()); 
									imageDragablePanel.Visible = false;
									this.Controls.Add(imageDragablePanel);

									double minX = info.ImageRect.x1, minY = info.ImageRect.y1;
									double maxX = info.ImageRect.x2, maxY = info.ImageRect.y2;
									ConvPagePtToScreenPt(ref minX, ref minY, curPage);
									ConvPagePtToScreenPt(ref maxX, ref maxY, curPage);
									imageDragablePanel.Location = new Point((int)minX, (int) maxY);
									imageDragablePanel.Size = new Size((int)(maxX - minX), (int)(minY - maxY));
									imageDragablePanel.Tag = info.Image;
									imageDragablePanel.Visible = true;
									// Rebuilt because the removal shifted element indexes; the
									// break below stops after the first hit so only one image is
									// picked up.
									BuildAllImagesInfo();
									this.Update();

									break;
								}
							}
						}
					}else
					{
						CommitImageMoveResize();
					}
				}
			}

		}

		/// <summary>
		/// Enter commits the editor and Escape cancels it.
		/// </summary>
		private void textInsertRTB_KeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyValue == (int)Keys.Enter )
			{
				CommitTextInsert(false);
			}
			if ( e.KeyValue == (int)Keys.Escape )
			{
				CommitTextInsert(true);
			}
		}

		/// <summary>
		/// Commit: the text is placed at the box's left edge and at a baseline estimated as the
		/// box's vertical middle plus a share of its height that grows with the height. For Top
		/// 100, Bottom 125 the height is 25, so y = 112.5 + 2.5 = 115 before conversion. Cancel:
		/// the page kept in Tag (edit mode only) replaces the current page. In every case the box
		/// is removed and disposed.
		/// </summary>
		public void CommitTextInsert(bool cancel)
		{					
			if ( textInsertRTB != null )
			{				
				if ( !cancel )
				{
					PDFDoc doc = GetDoc();
					pdftron.PDF.Page page = doc.GetPage(GetCurrentPage());

					double x = textInsertRTB.Left, y = (textInsertRTB.Bottom + textInsertRTB.Top)/2.0;					
					int height = textInsertRTB.Bottom - textInsertRTB.Top;
					if ( height < 18 )
						y += height * 0.07;
					else if ( height < 30 )
						y += height * 0.10;
					else if ( height < 40 )
						y += height * 0.151;
					else
						y += height * 0.22;
						
					ConvScreenPtToPagePt(ref x,  ref y, GetCurrentPage());	
					PDFTextManager.Me.InsertText(doc, page, x, y, textInsertRTB.Rtb);
				}else if ( textInsertRTB.Tag != null )
				{
					PDFDoc doc = GetDoc();
					int pageNumber = GetCurrentPage();
					doc.PageRemove(doc.GetPageIterator(pageNumber));
					doc.PageInsert(doc.GetPageIterator(pageNumber), (pdftron.PDF.Page)textInsertRTB.Tag);
				}
				this.Controls.Remove(textInsertRTB);
				textInsertRTB.Dispose();
				textInsertRTB = null;
				this.Update();
			}
		}

		/// <summary>
		/// Writes a picked-up image back. The panel's bottom-left becomes the image's lower-left in
		/// page units, and its pixel size is divided by the zoom; a 200x100 panel at zoom 2 gives
		/// 100x50. Ceiling keeps any non-zero size from rounding down to zero.
		/// </summary>
		public void CommitImageMoveResize()
		{
			if ( imageDragablePanel != null )
			{
				double x = imageDragablePanel.Left, y = imageDragablePanel.Bottom;
				this.ConvScreenPtToPagePt(ref x, ref y, GetCurrentPage());
				Size size = imageDragablePanel.Size;
				// Adjust for zoom
				size.Width = (int)Math.Ceiling(size.Width / this.GetZoom());
				size.Height = (int)Math.Ceiling(size.Height /  this.GetZoom());
				
				InsertImage(GetCurrentPage(), (pdftron.PDF.Image)imageDragablePanel.Tag, x, y, size);

				this.Controls.Remove(imageDragablePanel);
				imageDragablePanel.Dispose();
				imageDragablePanel = null;
				BuildAllImagesInfo();
				this.Update();
			}
		}

		/// <summary>
		/// Switches to the move cursor once the pointer is 2 px or more from the press; going from
		/// (10,10) to (11,12) gives about 2.24, which counts as a drag.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if ( IsDraggingSticker )
			{
				double dist = Math.Sqrt(Math.Pow(e.X - DraggingStickerStart.X, 2) + Math.Pow(e.Y - DraggingStickerStart.Y, 2));
				if ( dist >= 2 )
				{
					if ( this.Cursor != CursorMoveSticker )
						this.Cursor = CursorMoveSticker;
				}
			}
		}

		/// <summary>
		/// Closes the sticker editor if it is showing but keeps the reference, so later checks rely
		/// on Visible being false.
		/// </summary>
		public void MdiChildDeactivated()
		{
			if ( frmEditSticker != null && frmEditSticker.Visible )
			{
				frmEditSticker.Close();
				frmEditSticker.Hide();
			}
		}

		public void OnClosingCalled()
		{
			if ( frmEditSticker != null && frmEditSticker.Visible )
			{
				frmEditSticker.Close();
				frmEditSticker.Hide();
			}
		}

		
		/// <summary>
		/// Returns the first Text or Widget annotation, in page order, whose hit box holds the
		/// point, or null when the point is off every page (page number -1) or hits none.
		/// </summary>
		private pdftron.PDF.Annot DidClickOnStickyNote(MouseEventArgs e)
		{
			int pageNumber = GetPageNumberFromScreenPt(e.X, e.Y);
			if ( pageNumber == -1 )
				return null;

			double x = e.X, y = e.Y;
			ConvScreenPtToPagePt(ref x, ref y, pageNumber);
			
			PDFDoc doc = GetDoc();
			pdftron.PDF.Page page = doc.GetPage(pageNumber);
			int numAnnots = page.GetNumAnnots(), imgSize = 32;
			for ( int i = 0; i < numAnnots; ++i )
			{
				Annot annot = page.GetAnnot(i);				
				if ( !annot.IsValid() )
					continue;				

				switch(annot.GetType())
				{
					case  Annot.Type.e_Text:
					case Annot.Type.e_Widget:
						pdftron.PDF.Rect rect = annot.GetRect();
						// The hit box runs 25 page units right and 28 down from the note's x1,y1,
						// the corner where the icon is drawn.
						rect.x2 = rect.x1 + imgSize - 7;
						rect.y2 = rect.y1 - imgSize + 4;
						if ( rect.Contains(x, y) )
						{
							return annot;
						}
						break;
				}
			}
			return null;
		}

		/// <summary>
		/// True when the editor window is visible and bound to SelectedStickyNote.
		/// </summary>
		private bool IsAnnotOpen(Annot annot)
		{
			if ( frmEditSticker != null && frmEditSticker.Visible && frmEditSticker.Annot == SelectedStickyNote )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Closes the editor and drops the reference, so the next open creates a fresh window.
		/// </summary>
		private void CloseStickyNote()
		{
			if ( frmEditSticker != null && frmEditSticker.Visible )
			{
				frmEditSticker.Close();
				frmEditSticker = null;
			}
		}

		/// <summary>
		/// Finds the 1-based page holding the annotation by identity compare; -1 when no page has
		/// it.
		/// </summary>
		private int GetAnnotPageNumber(Annot annot_)
		{
			PDFDoc doc = GetDoc();
			pdftron.PDF.PageIterator itr = doc.GetPageIterator();
			int pageNum = 1;
			for ( ; itr.HasNext(); itr.Next(), pageNum++ )
			{
				pdftron.PDF.Page page = itr.Current();
				int numAnnots = page.GetNumAnnots();
				for ( int i = 0; i < numAnnots; ++i )
				{
					pdftron.PDF.Annot annot = page.GetAnnot(i);
					if ( annot == annot_ )
					{
						return pageNum;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Focuses the editor when it already shows the selected note. Otherwise it closes any
		/// other editor and opens a new one 100 px right of the note's screen position, owned by
		/// the parent form.
		/// </summary>
		private void OpenSelectedStickyNote()
		{
			if ( frmEditSticker != null && frmEditSticker.Visible && frmEditSticker.Annot == SelectedStickyNote )
			{
				frmEditSticker.Focus();
				this.Refresh();
			}else
			{
				if ( frmEditSticker != null && frmEditSticker.Visible )
				{
					frmEditSticker.Close();
					frmEditSticker = null;
				}


				frmEditSticker = new FrmEditSticker(SelectedStickyNote, _parent, this, GetAnnotPageNumber(SelectedStickyNote));
				pdftron.PDF.Rect rect = SelectedStickyNote.GetRect();
				double x = rect.x1, y = rect.y1;
				ConvPagePtToScreenPt(ref x, ref y, GetAnnotPageNumber(SelectedStickyNote));

				Point p = new Point((int)x, (int)y);
				p = PointToScreen(p);
				frmEditSticker.Location = new Point(p.X + 100, p.Y);
				frmEditSticker.Show(_parent);			

				this.Refresh();
			}
		}


		/// <summary>
		/// Cursor setters called when the mode changes; the sticky-note and pan modes use the
		/// custom cursors, and the text and image modes use the arrow.
		/// </summary>
		public void SetStickerCursor()
		{
			this.Cursor = CursorAddStickerNote;
		}
		
		public void SetImageMoveResizeCursor()
		{
			this.Cursor = Cursors.Arrow;
		}


		public void SetTextInsertCursor()
		{
			this.Cursor = Cursors.Arrow;
		}

		public void SetTextEditCursor()
		{
			this.Cursor = Cursors.Arrow;
		}

		public void SetTextMoveDeleteCursor()
		{
			this.Cursor = Cursors.Arrow;
		}
	
		public void SetPanCursor()
		{
			this.Cursor = CursorHand;
		}

		public void SetCursor(Cursor cursor)
		{
			this.Cursor = cursor;
		}


		/// <summary>
		/// Right button: on a note, it selects the note and shows the note menu; elsewhere it
		/// builds a new command-bar popup with Cut/Copy/Paste in image mode or Copy All in other
		/// modes. The command IDs are handled by the main form. Left button: it places a new note
		/// or finishes a note drag.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{			
			if ( _tool_mode == CustomToolMode.e_pan )
			{
				this.Cursor = CursorHand;
			}
			
			if ( e.Button == MouseButtons.Right )
			{
				pdftron.PDF.Annot stickyNote = null;
				if ( (stickyNote = DidClickOnStickyNote(e)) != null )
				{
					SelectedStickyNote = stickyNote;
					this.Refresh();
					PopupStickyNote.Show(this, new Point(e.X, e.Y));
				}else
				{
					CommandBar menuPopup = null;
					menuPopup = FrmMain.Me.GetCommandBars().Add("Popup", XTPBarPosition.xtpBarPopup);
					if ( _tool_mode == CustomToolMode.e_imageMoveResize )
					{
						menuPopup.Controls.Add(XTPControlType.xtpControlButton, (int)FrmBaseMDI.MenuIDs.XTP_ID_EDIT_CUT, "Cut", -1, false);
						menuPopup.Controls.Add(XTPControlType.xtpControlButton, (int)FrmBaseMDI.MenuIDs.XTP_ID_EDIT_COPY, "Copy", -1, false);
						menuPopup.Controls.Add(XTPControlType.xtpControlButton, (int)FrmBaseMDI.MenuIDs.XTP_ID_EDIT_PASTE, "Paste", -1, false);

					}else
					{				
						menuPopup.Controls.Add(XTPControlType.xtpControlButton, (int)FrmBaseMDI.MenuIDs.XTP_ID_EDIT_COPY_ALL, "Copy All", -1, false);
					}
					Point menuLocation = PointToScreen(new Point(e.X, e.Y));
					menuPopup.ShowPopup( null, menuLocation.X, menuLocation.Y );

				}
			}else
			{

				if ( _tool_mode == CustomToolMode.e_addStickerNote )
				{
					int pageNumber = this.GetPageNumberFromScreenPt(e.X, e.Y);
					if ( pageNumber == -1 )
						return;
					double x = e.X, y = e.Y;
					ConvScreenPtToPagePt(ref x, ref y, pageNumber);
					// A new note gets a single space as contents and the current time, opens at
					// once in the editor, and the mode goes back to e_pan.
					Annot annot = AddAnnot(pageNumber, x, y, " ", DateTime.Now);
					DocHasAnnot = true;
					SelectedStickyNote = annot;
					OpenSelectedStickyNote();
					_tool_mode = CustomToolMode.e_pan;
					this.Cursor = CursorHand;
				}else if ( _tool_mode == CustomToolMode.e_moveSticker )
				{
					if ( IsDraggingSticker )
					{
						IsDraggingSticker = false;
						double dist = Math.Sqrt(Math.Pow(e.X - DraggingStickerStart.X, 2) + Math.Pow(e.Y - DraggingStickerStart.Y, 2));
						// A drop off the pages counts as a click, so the note stays where it was.
						if ( dist >= 2 && this.GetPageNumberFromScreenPt(e.X, e.Y) != -1 )
						{
							int oldPageNumber = GetPageNumberFromScreenPt(DraggingStickerStart.X, DraggingStickerStart.Y);
							GetDoc().GetPage(oldPageNumber).AnnotRemove(SelectedStickyNote);
							int pageNumber = this.GetPageNumberFromScreenPt(e.X, e.Y);
							if ( pageNumber == -1 )
								return;
							double x = e.X, y = e.Y;
							ConvScreenPtToPagePt(ref x, ref y, pageNumber);
							Annot annot = AddAnnot(pageNumber, x, y, SelectedStickyNote.GetTextContents(), SelectedStickyNote.GetDate());
							SelectedStickyNote = annot;
							this.Refresh();
						}
						_tool_mode = CustomToolMode.e_pan;
						this.Cursor = CursorHand;
					
					}
				}
			}
		}

		/// <summary>
		/// Converts to pdftron's Date; month, day, hour, minute and second all fit in a byte.
		/// </summary>
		private Annot AddAnnot(int pageNumber, double x, double y, string text, DateTime dt)
		{
			pdftron.PDF.Date date = new pdftron.PDF.Date((short)dt.Year, (byte)dt.Month, (byte)dt.Day, (byte)dt.Hour, (byte)dt.Minute, (byte)dt.Second);
			return AddAnnot(pageNumber, x, y, text, date);
		}

		/// <summary>
		/// Creates a Text annotation with a 1x1 rect at the point and colour components (1, 0.69,
		/// 0) in the 0–1 range, and appends it at the end of the page's annotation list.
		/// </summary>
		private Annot AddAnnot(int pageNumber, double x, double y, string text, pdftron.PDF.Date dt)
		{
			PDFDoc doc = GetDoc();
			pdftron.PDF.Page page = doc.GetPage(pageNumber);
			Annot annot = Annot.Create(doc.GetSDFDoc(), Annot.Type.e_Text, new  pdftron.PDF.Rect(x, y, x + 1, y + 1));
			annot.SetTextContents(text);
			annot.SetDate(dt);
			annot.SetColor(new pdftron.PDF.ColorPt(1, 0.69, 0));
			page.AnnotPushBack(annot);
			return annot;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			// OnMouseDown asks for e_moveSticker on each press on a note, so the second press of a
			// double-click may already have left e_pan; both modes are accepted.
			if ( _tool_mode == CustomToolMode.e_pan || _tool_mode == CustomToolMode.e_moveSticker )
			{
				pdftron.PDF.Annot stickyNote = null;
				if ( (stickyNote = DidClickOnStickyNote(e)) != null )
				{
					if ( !IsAnnotOpen(stickyNote) )
					{
						SelectedStickyNote = stickyNote;
						OpenSelectedStickyNote();
					}else
						CloseStickyNote();
				}
			}
			base.OnMouseDoubleClick (e);
		}

		/// <summary>
		/// Scrolls a fixed 40 units per wheel event, whatever the delta's size.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if(e.Delta > 0)
			{
				this.OnScroll(0,-40);
			}
			else if(e.Delta < 0)
			{
				//scroll down
				this.OnScroll(0,40);
			}
		}

		

		/// <summary>
		/// Popup Menu for normal mode
		/// </summary>
		private ContextMenu PopupNormal = new ContextMenu();
		private ContextMenu PopupStickyNote = new ContextMenu();

		/// <summary>
		/// Rebuilt on every opening, so items and click handlers don't accumulate.
		/// </summary>
		private void PopupStickyNoteEventHandler(object sender, EventArgs e)
		{
			PopupStickyNote.MenuItems.Clear();
			
			MenuItem menuOpen = new MenuItem("Open");
			menuOpen.Click += new EventHandler(this.OnPopupStickyNote_Open);
			PopupStickyNote.MenuItems.Add(menuOpen);

			MenuItem menuDelete = new MenuItem("Delete");
			menuDelete.Click += new EventHandler(this.OnPopupStickyNote_Delete);
			PopupStickyNote.MenuItems.Add(menuDelete);
		}

		public void OnPopupStickyNote_Open(object sender, EventArgs e)
		{
			OpenSelectedStickyNote();
		}
        
		/// <summary>
		/// Scans every page for the selected note and removes it, then closes the editor and
		/// recomputes DocHasAnnot, since the removed note may have been the last Text annotation.
		/// </summary>
		public void OnPopupStickyNote_Delete(object sender, EventArgs e)
		{
			if ( SelectedStickyNote != null )
			{
				PDFDoc doc = GetDoc();
				PageIterator itr = doc.GetPageIterator();
				pdftron.PDF.Annot annot = null;
				int pageNumber = 1;
				for ( ; itr.HasNext(); itr.Next(), pageNumber++ )
				{
					int numAnnots = 0;
					pdftron.PDF.Page page = itr.Current();
					numAnnots = page.GetNumAnnots();				
					for ( int i = 0; i < numAnnots; ++i )
					{
						annot = page.GetAnnot(i);
						if ( annot == SelectedStickyNote )
						{
							page.AnnotRemove(SelectedStickyNote);
							SelectedStickyNote = null;
							this.Refresh();
						}
					}
				}

				if ( frmEditSticker != null && frmEditSticker.Visible )
				{
					frmEditSticker.Close();
					frmEditSticker.Hide();
				}
				UpdateDocHasAnnot();
			}
		}


		/// <summary>
		/// Copy is offered only when there is a selection, and select/deselect only in pan and the
		/// two text-selection modes.
		/// </summary>
		private void PopupNormalEventHandler(object sender, EventArgs e)
		{
			PopupNormal.MenuItems.Clear();
            
			if ( this.HasSelection() )
			{
				MenuItem menuCopy = new MenuItem("Cop&y");
				menuCopy.Click += new EventHandler(this.OnPopupNormal_TextCopy);
				PopupNormal.MenuItems.Add(menuCopy);
			}
			
			if ( _tool_mode == CustomToolMode.e_pan || _tool_mode == CustomToolMode.e_text_rect_select || _tool_mode == CustomToolMode.e_text_struct_select )
			{
				MenuItem menuSelAll = new MenuItem("Se&lect All");
				menuSelAll.Click += new EventHandler(this.OnPopupNormal_SelectAll);
				PopupNormal.MenuItems.Add(menuSelAll);

				MenuItem menuDeselAll = new MenuItem("D&eselect All");
				menuDeselAll.Click += new EventHandler(this.OnPopupNormal_DeselectAll);
				PopupNormal.MenuItems.Add(menuDeselAll);
			}

			MenuItem menuPrint = new MenuItem("Print");
			menuPrint.Click += new EventHandler(this.OnPopupNormal_Print);
			PopupNormal.MenuItems.Add(menuPrint);
		}

		/// <summary>
		/// Puts the selection on the clipboard as HTML and Unicode text; any failure while copying
		/// is ignored.
		/// </summary>
		public void OnPopupNormal_TextCopy(object sender, EventArgs e)
		{
			PDFView.Selection sel = this.GetSelection();
			try
			{
				CopyHtmlToClipBoard(sel.GetAsHtml(), sel.GetAsUnicode());
			}catch(Exception)
			{
			
			}
		}

		private void OnPopupNormal_SelectAll(object sender, EventArgs e)
		{
			SelectAll();
		}

		private void OnPopupNormal_DeselectAll(object sender, EventArgs e)
		{
			ClearSelection();
		}

		private void OnPopupNormal_Print(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Builds the Windows CF_HTML clipboard format: a header of UTF-8 byte offsets, then the
		/// fragment wrapped in a minimal document. The offsets are zero-padded to six digits, so
		/// the header formatted with zeros (89 bytes) has the same length as the final one.
		/// StartHTML is 89, StartFragment 89 plus the prefix length, and EndFragment adds the
		/// HTML's byte length.
		/// </summary>
		public static void CopyHtmlToClipBoard(string html, string txt)
		{
			System.Text.Encoding enc	= System.Text.Encoding.UTF8;

			string prolog	= "Version:0.9\r\nStartHTML:{0:000000}\r\nEndHTML:{1:000000}\r\nStartFragment:{2:000000}\r\nEndFragment:{3:000000}\r\n";

			string prefix	= "<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + enc.WebName + "\">\r\n<title>HTML clipboard</title>\r\n</head>\r\n<body>\r\n<!--StartFragment-->";
			string suffix	= "<!--EndFragment-->\r\n</body>\r\n</html>\r\n";

			string pattern	= prolog;
			string headerBlock	= string.Format(pattern, 0, 0, 0, 0);

			int prologLength	= enc.GetByteCount(headerBlock);
			int prefixLength	= enc.GetByteCount(prefix);
			int htmlLength		= enc.GetByteCount(html);
			int suffixLength	= enc.GetByteCount(suffix);

			string data			= string.Format(pattern, prologLength, prologLength + htmlLength + prefixLength + suffixLength, prologLength + prefixLength, prologLength + prefixLength + htmlLength) + prefix + html + suffix;

			byte[] bData		= enc.GetBytes(data);
			MemoryStream ms		= new MemoryStream(bData);

			DataObject obj		= new DataObject();

			obj.SetData(DataFormats.Html, ms);
			obj.SetData(DataFormats.UnicodeText, txt);
			// Passing true keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(obj, true);
		}

		public void CopyAllTextToClipboard()
		{			
			string str = GetAllText();
			SetClipboard(str);
		}

		/// <summary>
		/// Joins every word of every page with a trailing space after each word and ends each line
		/// with CRLF; each word is also written to the console.
		/// </summary>
		private string GetAllText()
		{

			string extracted_file = "";
			PDFDoc doc = GetDoc();
			TextExtractor txt = new TextExtractor();
			for (PageIterator itr = doc.GetPageIterator(); itr.HasNext(); itr.Next()) 
			{
				txt.Begin(itr.Current());
				for (TextExtractor.Line line = txt.GetFirstLine(); line.IsValid(); line = line.GetNextLine()) 
				{
					for (TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord()) 
					{
						Console.WriteLine(word.GetString());
						extracted_file = extracted_file + word.GetString() + " ";
					}
					extracted_file = extracted_file + "\r\n";
				}
			}
			return extracted_file;
		}

		private bool SetClipboard( string text )
		{
			// A clipboard failure gives false, so that Cut keeps what it could not copy.
			try
			{  
				int i = 0 ; 
				while(i < 100)   
				{  
					System.Windows.Forms.Clipboard.SetText(text);
					break;
				}   
			}   
			catch( Exception )  
			{ 
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false when the clipboard call throws; Cut uses this to keep the image overlay
		/// when copying fails.
		/// </summary>
		private bool SetClipboardImage( Image image )
		{
			try
			{  
				int i = 0 ; 
				while(i < 100)   
				{  
					System.Windows.Forms.Clipboard.SetImage(image);
					break;
				}   
			}   
			catch( Exception )  
			{ 
				return false;
			}
			return true;
		}


		/// <summary>
		/// True only when the current mode has an open line or image overlay to cut.
		/// </summary>
		public bool IsCutEnabled()
		{
			if ( _tool_mode == CustomToolMode.e_textMoveDelete )
			{
				if ( textMoveDragablePanel != null )
				{
					return true;
				}
			}else if ( _tool_mode == CustomToolMode.e_imageMoveResize )
			{
				if ( imageDragablePanel != null )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Copies the line text and then deletes the line, or copies the image scaled to the
		/// panel's pixel size and then drops the overlay; the image left the page at pickup, so
		/// dropping it completes the cut. Clipboard.SetText throws on an empty string, so a blank
		/// line is neither copied nor deleted.
		/// </summary>
		public void Cut()
		{
			if ( _tool_mode == CustomToolMode.e_textMoveDelete )
			{
				if ( textMoveDragablePanel != null )
				{
					PDFLineInfo lineInfo = (PDFLineInfo)textMoveDragablePanel.Tag;
					if ( SetClipboard(lineInfo.LineText) )
						CommitTextMove(true, true);
				}
			}else if ( _tool_mode == CustomToolMode.e_imageMoveResize )
			{
				if ( imageDragablePanel != null )
				{
					Bitmap b = ((pdftron.PDF.Image)imageDragablePanel.Tag).GetBitmap();
					b = ResizeBitmap(b, this.imageDragablePanel.Width, this.imageDragablePanel.Height);
					if ( !SetClipboardImage(b) )
						return;
					this.Controls.Remove(imageDragablePanel);
					imageDragablePanel.Dispose();
					imageDragablePanel = null;
				}
			}
		}


		/// <summary>
		/// Draws the whole source scaled into a new 24-bit RGB bitmap, so transparency is lost; a
		/// zero width or height makes the Bitmap constructor throw.
		/// </summary>
		private Bitmap ResizeBitmap(Bitmap b, int width, int height)
		{
			Bitmap result = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics g = Graphics.FromImage((Image)result);
			g.DrawImage(b,
				new Rectangle(0,0, width, height),
				0,0,b.Width, b.Height, GraphicsUnit.Pixel);

			g.Dispose();
			return result;
		}

		/// <summary>
		/// Text copy is offered only in the structural selection mode; the other modes need an open
		/// overlay.
		/// </summary>
		public bool IsCopyEnabled()
		{
			if ( _tool_mode == CustomToolMode.e_text_struct_select )
			{
				return true;
			}else
			{
				if ( _tool_mode == CustomToolMode.e_textMoveDelete )
				{
					if ( textMoveDragablePanel != null )
					{
						return true;
					}
				}else if ( _tool_mode == CustomToolMode.e_imageMoveResize )
				{
					if ( imageDragablePanel != null )
					{
						return true;
					}
				}
				return false;
			}
		}
	

		public void Copy()
		{
			if ( _tool_mode == CustomToolMode.e_text_struct_select )
			{
				OnPopupNormal_TextCopy(null, null);;
			}else if ( _tool_mode == CustomToolMode.e_textMoveDelete )
			{
				if ( textMoveDragablePanel != null )
				{
					PDFLineInfo lineInfo = (PDFLineInfo)textMoveDragablePanel.Tag;
					SetClipboard(lineInfo.LineText);
				}
			}else if ( _tool_mode == CustomToolMode.e_imageMoveResize )
			{
				if ( imageDragablePanel != null )
				{
					Bitmap b = ((pdftron.PDF.Image)imageDragablePanel.Tag).GetBitmap();
					b = ResizeBitmap(b, this.imageDragablePanel.Width, this.imageDragablePanel.Height);
					SetClipboardImage(b);
				}
			}
		}

		/// <summary>
		/// Inserts the clipboard image at the media box's top-left or at the pointer, with its
		/// pixel size used as page units. The point is taken as the image's top-left, so height is
		/// subtracted for the lower-left corner; with media y2 792 and a 200x100 image, it lands at
		/// (0, 692).
		/// </summary>
		public void Paste(bool placeImageAtLeftTop)
		{
			if ( _tool_mode == CustomToolMode.e_imageMoveResize )
			{
				Bitmap b = (Bitmap)Clipboard.GetImage();
				if ( b != null )
				{
					double x = 0; double y = 0;
					if ( placeImageAtLeftTop )
					{
						x = 0; y = GetDoc().GetPage(GetCurrentPage()).GetMediaBox().y2;
					}else
					{
						Point p = PointToClient(MousePosition);
						x = p.X; y = p.Y;
						ConvScreenPtToPagePt(ref x, ref y, GetCurrentPage());	
					}
					pdftron.PDF.Image img = pdftron.PDF.Image.Create(GetDoc(), b);
					InsertImage(GetCurrentPage(), img, x, y - b.Height, new Size(b.Width, b.Height));
					BuildAllImagesInfo();
					this.Update();
				}
			}
		}

		/// <summary>
		/// True only in image mode when the clipboard holds an image.
		/// </summary>
		public bool IsPasteEnabled()
		{
			if ( _tool_mode == CustomToolMode.e_imageMoveResize )
			{
				if ( Clipboard.GetImage() != null ) 
				{
					return true;
				}
			}
			return false;
		}

	}
}
