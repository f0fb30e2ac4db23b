// Stand-in for the PDF viewer control (the base of MyPDFView): lays out a document's pages in
// four presentation modes with zoom, fit modes and quarter-turn view rotation, scrolls, converts
// between screen (client), canvas (the laid-out document, in pixels) and page points, pans and
// selects words. Pages are painted by Renderer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace pdftron.PDF
{
	public delegate void PDFViewCurrentPageDelegate(int current_page, int num_pages, object data);
	public delegate void PDFViewErrorDelegate(string message, object data);

	public class PDFView : Control
	{
		public enum PagePresentationMode { e_single_page, e_single_continuous, e_facing, e_facing_continuous }
		public enum PageViewMode { e_zoom, e_fit_page, e_fit_width }
		public enum ToolMode { e_pan, e_text_rect_select, e_text_struct_select, e_custom_plus_pan }

		public class Selection
		{
			string text, html;

			internal Selection(string text, string html)
			{
				this.text = text;
				this.html = html;
			}

			public string GetAsUnicode() { return text; }
			public string GetAsHtml() { return html; }
		}

		class Word
		{
			public int Page, Line, Index;
			public string Text;
			public double x1, y1, x2, y2;
		}

		const int Gap = 10; // pixels around and between pages

		PDFDoc doc;
		PagePresentationMode mode = PagePresentationMode.e_single_continuous;
		PageViewMode viewMode = PageViewMode.e_zoom;
		ToolMode tool = ToolMode.e_pan;
		double zoom = 1;   // the zoom asked for
		double scale = 1;  // the zoom in effect
		int turns;         // view rotation, quarter turns clockwise
		int cur;           // current page, 0 without pages
		int reportedCur = -1, reportedCount = -1;
		bool antiAlias = true, smoothImages = true, errorReported;

		PDFViewCurrentPageDelegate pageProc;
		object pageData;
		PDFViewErrorDelegate errorProc;
		object errorData;

		// per page (index page - 1): the page and its canvas rectangle in pixels
		Page[] pages = new Page[0];
		double[] px, py, pw, ph;
		double[] rowTop, rowBottom;
		double canvasW, canvasH;
		double hpos, vpos;   // canvas point at the view's top-left
		double viewW, viewH; // client size less the scroll bars
		Bar vbar = new Bar(true), hbar = new Bar(false);

		List<Word>[] words = new List<Word>[0];
		List<Word> selection = new List<Word>();

		enum Drag { None, Pan, Select }
		Drag drag = Drag.None;
		Point dragStart;
		double dragH, dragV;
		Rectangle selectRect = Rectangle.Empty;
		Thread uiThread = Thread.CurrentThread;

		public PDFView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			vbar.Scrolled += delegate(double pos) { vpos = pos; Scrolled(); };
			hbar.Scrolled += delegate(double pos) { hpos = pos; Scrolled(); };
			Controls.Add(vbar);
			Controls.Add(hbar);
		}

		// ---------------------------------------------------------------- document

		public void SetDoc(PDFDoc doc)
		{
			this.doc = doc;
			hpos = vpos = 0;
			cur = 1;
			Update();
		}

		public PDFDoc GetDoc() { return doc; }

		// A view being closed reports no page change: the page box shows the view that stays.
		public void Close()
		{
			doc = null;
			pageProc = null;
			Update();
		}

		// Re-reads the document's pages after callers changed them, and repaints.
		public new void Update()
		{
			int n = doc == null ? 0 : doc.GetPageCount();
			pages = new Page[n];
			for (int i = 0; i < n; i++)
				pages[i] = doc.GetPage(i + 1);
			words = new List<Word>[n];
			selection.Clear();
			errorReported = false;
			cur = Math.Max(Math.Min(cur, n), n > 0 ? 1 : 0);
			Relayout();
			PageChanged();
		}

		public void SetCurrentPageProc(PDFViewCurrentPageDelegate curr_page_proc, object data)
		{
			pageProc = curr_page_proc;
			pageData = data;
		}

		public void SetErrorReportProc(PDFViewErrorDelegate error_proc, object data)
		{
			errorProc = error_proc;
			errorData = data;
		}

		void PageChanged()
		{
			if (cur == reportedCur && pages.Length == reportedCount)
				return;
			reportedCur = cur;
			reportedCount = pages.Length;
			if (pageProc != null)
				pageProc(cur, pages.Length, pageData);
		}

		// ---------------------------------------------------------------- pages

		public int GetPageCount() { return pages.Length; }
		public int GetCurrentPage() { return cur; }

		public void SetCurrentPage(int page_num)
		{
			if (page_num < 1 || page_num > pages.Length)
				return;
			cur = page_num;
			Relayout();
			ScrollToRowTop();
		}

		public void GotoFirstPage() { SetCurrentPage(1); }
		public void GotoLastPage() { SetCurrentPage(pages.Length); }
		public void GotoNextPage() { SetCurrentPage(Facing ? RowFirst(Row(cur) + 1) : cur + 1); }
		public void GotoPreviousPage() { SetCurrentPage(Facing ? RowFirst(Row(cur) - 1) : cur - 1); }

		bool Facing { get { return mode == PagePresentationMode.e_facing || mode == PagePresentationMode.e_facing_continuous; } }
		bool Continuous { get { return mode == PagePresentationMode.e_single_continuous || mode == PagePresentationMode.e_facing_continuous; } }
		int Row(int page) { return Facing ? (page - 1) / 2 : page - 1; }
		int RowFirst(int row) { return Facing ? row * 2 + 1 : row + 1; }
		int RowCount { get { return Facing ? (pages.Length + 1) / 2 : pages.Length; } }

		void ScrollToRowTop()
		{
			if (cur > 0)
				vpos = rowTop[Row(cur)] - Gap;
			Relayout();
			PageChanged();
		}

		// ---------------------------------------------------------------- modes, zoom, rotation

		public PagePresentationMode GetPagePresentationMode() { return mode; }

		public void SetPagePresentationMode(PagePresentationMode mode)
		{
			if (this.mode == mode)
				return;
			this.mode = mode;
			Relayout();
			ScrollToRowTop();
		}

		public PageViewMode GetPageViewMode() { return viewMode; }

		public void SetPageViewMode(PageViewMode mode)
		{
			if (mode == PageViewMode.e_zoom)
				zoom = scale;
			viewMode = mode;
			Relayout();
			ScrollToRowTop();
		}

		public double GetZoom() { return scale; }

		public void SetZoom(double zoom)
		{
			// the page point at the middle of the view stays there
			double x = viewW / 2, y = viewH / 2;
			int page = cur;
			if (page > 0)
				ConvScreenPtToPagePt(ref x, ref y, page);
			viewMode = PageViewMode.e_zoom;
			this.zoom = zoom;
			Relayout();
			if (page > 0)
			{
				ConvPagePtToCanvasPt(ref x, ref y, page);
				hpos = x - viewW / 2;
				vpos = y - viewH / 2;
				Relayout();
			}
		}

		public void RotateClockwise()
		{
			turns = (turns + 1) % 4;
			Relayout();
			ScrollToRowTop();
		}

		public void RotateCounterClockwise()
		{
			turns = (turns + 3) % 4;
			Relayout();
			ScrollToRowTop();
		}

		public void SetDrawAnnotations(bool render_annots) { }
		public void SetAntiAliasing(bool anti_alias) { antiAlias = anti_alias; Invalidate(); }
		public void SetImageSmoothing(bool smoothing_enabled) { smoothImages = smoothing_enabled; Invalidate(); }
		public void SetRasterizerType(PDFRasterizer.Type type) { }
		public OCG.Context GetOCGContext() { return null; }

		public void SetToolMode(ToolMode mode)
		{
			tool = mode;
			drag = Drag.None;
		}

		// ---------------------------------------------------------------- layout

		double ScaleFor(double w, double h)
		{
			if (viewMode == PageViewMode.e_zoom || cur < 1)
				return zoom;
			// the current page (or pair) fills the width, or the whole view
			int first = RowFirst(Row(cur)), last = Facing ? Math.Min(first + 1, pages.Length) : first;
			double sumW = 0, maxH = 0, pageW, pageH;
			for (int p = first; p <= last; p++)
			{
				Renderer.TurnedSize(pages[p - 1], turns, out pageW, out pageH);
				sumW += pageW;
				maxH = Math.Max(maxH, pageH);
			}
			double s = (w - Gap * (last - first + 2)) / sumW;
			if (viewMode == PageViewMode.e_fit_page)
				s = Math.Min(s, (h - 2 * Gap) / maxH);
			return Math.Max(s, 0.01);
		}

		void LayoutPages()
		{
			int n = pages.Length, rows = RowCount;
			px = new double[n]; py = new double[n]; pw = new double[n]; ph = new double[n];
			rowTop = new double[rows]; rowBottom = new double[rows];
			double[] rowW = new double[rows];
			for (int i = 0; i < n; i++)
			{
				Renderer.TurnedSize(pages[i], turns, out pw[i], out ph[i]);
				pw[i] *= scale;
				ph[i] *= scale;
			}
			canvasW = 0;
			for (int r = 0; r < rows; r++)
			{
				for (int p = RowFirst(r); p <= pages.Length && Row(p) == r; p++)
					rowW[r] += pw[p - 1] + (p > RowFirst(r) ? Gap : 0);
				canvasW = Math.Max(canvasW, rowW[r] + 2 * Gap);
			}
			double y = Gap;
			for (int r = 0; r < rows; r++)
			{
				double x = (canvasW - rowW[r]) / 2, h = 0;
				for (int p = RowFirst(r); p <= pages.Length && Row(p) == r; p++)
					h = Math.Max(h, ph[p - 1]);
				for (int p = RowFirst(r); p <= pages.Length && Row(p) == r; p++)
				{
					px[p - 1] = x;
					py[p - 1] = y + (h - ph[p - 1]) / 2;
					x += pw[p - 1] + Gap;
				}
				rowTop[r] = y;
				rowBottom[r] = y + h;
				y += h + Gap;
			}
			canvasH = y;
		}

		// The canvas rows the view may scroll over: all of them, or the current page's.
		void VRange(out double top, out double bottom)
		{
			if (Continuous || cur < 1)
			{
				top = 0;
				bottom = canvasH;
			}
			else
			{
				top = rowTop[Row(cur)] - Gap;
				bottom = rowBottom[Row(cur)] + Gap;
			}
		}

		void Relayout()
		{
			Size client = ClientSize;
			bool needV = false, needH = false;
			double top = 0, bottom = 0;
			for (int pass = 0; pass < 3; pass++)
			{
				viewW = Math.Max(1, client.Width - (needV ? vbar.Width : 0));
				viewH = Math.Max(1, client.Height - (needH ? hbar.Height : 0));
				scale = ScaleFor(viewW, viewH);
				LayoutPages();
				VRange(out top, out bottom);
				bool v = bottom - top > viewH + 0.5, h = canvasW > viewW + 0.5;
				if (v == needV && h == needH)
					break;
				needV = v;
				needH = h;
			}

			hpos = Clamp(hpos, 0, canvasW, viewW);
			vpos = Clamp(vpos, top, bottom, viewH);

			vbar.Visible = needV;
			hbar.Visible = needH;
			if (needV)
			{
				vbar.SetBounds(client.Width - vbar.Width, 0, vbar.Width, (int)viewH);
				vbar.Set(top, bottom, viewH, vpos);
			}
			if (needH)
			{
				hbar.SetBounds(0, client.Height - hbar.Height, (int)viewW, hbar.Height);
				hbar.Set(0, canvasW, viewW, hpos);
			}
			Invalidate();
		}

		// A range shorter than the view is centred in it.
		static double Clamp(double pos, double start, double end, double view)
		{
			if (end - start <= view)
				return start - (view - (end - start)) / 2;
			return Math.Max(start, Math.Min(pos, end - view));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Relayout();
		}

		// ---------------------------------------------------------------- scrolling

		// In the continuous modes the current page is the one a quarter down the view.
		void Scrolled()
		{
			Relayout();
			if (Continuous && pages.Length > 0)
			{
				double y = vpos + viewH / 4;
				int r = 0;
				while (r < RowCount - 1 && rowBottom[r] + Gap < y)
					r++;
				if (Row(cur) != r)
					cur = RowFirst(r);
				PageChanged();
			}
		}

		// Scrolls by the given pixels; in the one-page modes scrolling past a page's end turns it.
		public void OnScroll(int pix_dx, int pix_dy)
		{
			// from another thread: run on the UI thread, or not at all without a window
			if (Thread.CurrentThread != uiThread)
			{
				if (IsHandleCreated)
					Invoke(new Action<int, int>(OnScroll), pix_dx, pix_dy);
				return;
			}
			if (!Continuous && cur > 0 && pix_dy != 0)
			{
				double top, bottom;
				VRange(out top, out bottom);
				if (pix_dy > 0 && vpos >= bottom - viewH - 0.5 && Row(cur) < RowCount - 1)
				{
					SetCurrentPage(RowFirst(Row(cur) + 1));
					return;
				}
				if (pix_dy < 0 && vpos <= top + 0.5 && Row(cur) > 0)
				{
					cur = RowFirst(Row(cur) - 1);
					vpos = rowBottom[Row(cur)];
					Relayout();
					PageChanged();
					return;
				}
			}
			hpos += pix_dx;
			vpos += pix_dy;
			Scrolled();
		}

		// Puts canvas y at the top of the view; in the one-page modes the page there becomes current.
		public void SetVScrollPos(double vpos)
		{
			if (Thread.CurrentThread != uiThread)
			{
				if (IsHandleCreated)
					Invoke(new Action<double>(SetVScrollPos), vpos);
				return;
			}
			if (!Continuous && pages.Length > 0)
			{
				int r = 0;
				while (r < RowCount - 1 && rowBottom[r] < vpos)
					r++;
				if (Row(cur) != r)
				{
					cur = RowFirst(r);
					Relayout();
				}
			}
			this.vpos = vpos;
			Scrolled();
			PageChanged();
		}

		// ---------------------------------------------------------------- coordinates

		// Page to screen for a page; numbers off the document take the place of page 1 (or the
		// last page), in the column of their parity when pages face.
		Xform PageToScreen(int page)
		{
			int p = page;
			if (p < 1)
				p = Facing && p % 2 == 0 ? Math.Min(2, pages.Length) : 1;
			if (p > pages.Length)
				p = pages.Length;
			return Renderer.PageToDevice(pages[p - 1], turns, scale, px[p - 1] - hpos, py[p - 1] - vpos);
		}

		public void ConvScreenPtToPagePt(ref double x, ref double y, int page_num)
		{
			if (pages.Length == 0)
				return;
			PageToScreen(page_num).Inverse().Apply(ref x, ref y);
		}

		public void ConvPagePtToScreenPt(ref double x, ref double y, int page_num)
		{
			if (pages.Length == 0)
				return;
			PageToScreen(page_num).Apply(ref x, ref y);
		}

		public void ConvPagePtToCanvasPt(ref double x, ref double y, int page_num)
		{
			ConvPagePtToScreenPt(ref x, ref y, page_num);
			x += hpos;
			y += vpos;
		}

		// Screen rectangle of a page
		RectangleF PageRect(int page)
		{
			return new RectangleF((float)(px[page - 1] - hpos), (float)(py[page - 1] - vpos), (float)pw[page - 1], (float)ph[page - 1]);
		}

		// The pages on show: all in the continuous modes, else the current page's row.
		IEnumerable<int> ShownPages()
		{
			for (int p = 1; p <= pages.Length; p++)
				if (Continuous || Row(p) == Row(cur))
					yield return p;
		}

		public int GetPageNumberFromScreenPt(double x, double y)
		{
			foreach (int p in ShownPages())
				if (PageRect(p).Contains((float)x, (float)y))
					return p;
			return -1;
		}

		// ---------------------------------------------------------------- painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (SolidBrush back = new SolidBrush(BackColor))
				g.FillRectangle(back, ClientRectangle);
			foreach (int p in ShownPages())
			{
				RectangleF r = PageRect(p);
				if (!r.IntersectsWith(e.ClipRectangle))
					continue;
				try
				{
					Renderer.DrawPage(g, pages[p - 1], PageToScreen(p), antiAlias, smoothImages);
				}
				catch (Exception ex)
				{
					g.FillRectangle(Brushes.White, r);
					ReportError(ex.Message);
				}
			}
			using (SolidBrush mark = new SolidBrush(Color.FromArgb(90, 0, 90, 255)))
			{
				foreach (Word w in selection)
				{
					if (!Continuous && Row(w.Page) != Row(cur))
						continue;
					g.FillPolygon(mark, Corners(w.Page, w.x1, w.y1, w.x2, w.y2));
				}
			}
			if (drag == Drag.Select && tool == ToolMode.e_text_rect_select)
				g.DrawRectangle(Pens.Blue, selectRect);
			base.OnPaint(e);
		}

		PointF[] Corners(int page, double x1, double y1, double x2, double y2)
		{
			Xform m = PageToScreen(page);
			double[] xs = { x1, x2, x2, x1 }, ys = { y1, y1, y2, y2 };
			PointF[] pts = new PointF[4];
			for (int i = 0; i < 4; i++)
			{
				m.Apply(ref xs[i], ref ys[i]);
				pts[i] = new PointF((float)xs[i], (float)ys[i]);
			}
			return pts;
		}

		void ReportError(string message)
		{
			if (errorReported || errorProc == null)
				return;
			errorReported = true;
			BeginInvoke(errorProc, message, errorData);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		// ---------------------------------------------------------------- mouse (pan, select)

		const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202;

		// The tools work on the messages, so a derived view's mouse overrides need not call base.
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_LBUTTONDOWN:
					Focus();
					base.WndProc(ref m);
					MouseDownAt(MsgPoint(m));
					return;
				case WM_MOUSEMOVE:
					MouseMoveAt(MsgPoint(m));
					break;
				case WM_LBUTTONUP:
					MouseMoveAt(MsgPoint(m));
					drag = Drag.None;
					Invalidate();
					break;
			}
			base.WndProc(ref m);
		}

		static Point MsgPoint(Message m)
		{
			long l = m.LParam.ToInt64();
			return new Point((short)(l & 0xffff), (short)((l >> 16) & 0xffff));
		}

		void MouseDownAt(Point pt)
		{
			dragStart = pt;
			if (tool == ToolMode.e_pan)
			{
				drag = Drag.Pan;
				dragH = hpos;
				dragV = vpos;
			}
			else if (tool == ToolMode.e_text_struct_select || tool == ToolMode.e_text_rect_select)
			{
				drag = Drag.Select;
				ClearSelection();
			}
		}

		void MouseMoveAt(Point pt)
		{
			if (drag == Drag.Pan && tool == ToolMode.e_pan)
			{
				hpos = dragH - (pt.X - dragStart.X);
				vpos = dragV - (pt.Y - dragStart.Y);
				Scrolled();
			}
			else if (drag == Drag.Select && tool == ToolMode.e_text_struct_select)
			{
				SelectWords(dragStart, pt);
			}
			else if (drag == Drag.Select && tool == ToolMode.e_text_rect_select)
			{
				selectRect = Rectangle.FromLTRB(Math.Min(dragStart.X, pt.X), Math.Min(dragStart.Y, pt.Y),
					Math.Max(dragStart.X, pt.X), Math.Max(dragStart.Y, pt.Y));
				SelectByRect(selectRect.Left, selectRect.Top, selectRect.Right, selectRect.Bottom);
			}
		}

		// ---------------------------------------------------------------- selection

		List<Word> Words(int page)
		{
			if (words[page - 1] == null)
			{
				List<Word> list = new List<Word>();
				TextExtractor te = new TextExtractor();
				te.Begin(pages[page - 1]);
				int line = 0;
				for (TextExtractor.Line l = te.GetFirstLine(); l.IsValid(); l = l.GetNextLine(), line++)
				{
					for (TextExtractor.Word w = l.GetFirstWord(); w.IsValid(); w = w.GetNextWord())
					{
						Rect r = w.GetBBox();
						Word word = new Word();
						word.Page = page;
						word.Line = line;
						word.Index = list.Count;
						word.Text = w.GetString();
						word.x1 = Math.Min(r.x1, r.x2); word.x2 = Math.Max(r.x1, r.x2);
						word.y1 = Math.Min(r.y1, r.y2); word.y2 = Math.Max(r.y1, r.y2);
						list.Add(word);
					}
				}
				words[page - 1] = list;
			}
			return words[page - 1];
		}

		// The word nearest a screen point, on the page under it or the nearest page on show.
		Word NearestWord(Point pt)
		{
			int page = GetPageNumberFromScreenPt(pt.X, pt.Y);
			if (page == -1)
			{
				double best = double.MaxValue;
				foreach (int p in ShownPages())
				{
					double d = Distance(PageRect(p), pt.X, pt.Y);
					if (d < best) { best = d; page = p; }
				}
			}
			if (page == -1)
				return null;
			double x = pt.X, y = pt.Y;
			ConvScreenPtToPagePt(ref x, ref y, page);
			Word nearest = null;
			double min = double.MaxValue;
			foreach (Word w in Words(page))
			{
				double d = Distance(RectangleF.FromLTRB((float)w.x1, (float)w.y1, (float)w.x2, (float)w.y2), x, y);
				if (d < min) { min = d; nearest = w; }
			}
			return nearest;
		}

		static double Distance(RectangleF r, double x, double y)
		{
			double dx = Math.Max(0, Math.Max(r.Left - x, x - r.Right));
			double dy = Math.Max(0, Math.Max(r.Top - y, y - r.Bottom));
			return Math.Sqrt(dx * dx + dy * dy);
		}

		// Every word in reading order from the word at one point to the word at the other.
		void SelectWords(Point a, Point b)
		{
			Word wa = NearestWord(a), wb = NearestWord(b);
			selection.Clear();
			if (wa != null && wb != null)
			{
				if (wb.Page < wa.Page || (wb.Page == wa.Page && wb.Index < wa.Index))
				{
					Word t = wa; wa = wb; wb = t;
				}
				for (int p = wa.Page; p <= wb.Page; p++)
					foreach (Word w in Words(p))
						if ((p > wa.Page || w.Index >= wa.Index) && (p < wb.Page || w.Index <= wb.Index))
							selection.Add(w);
			}
			Invalidate();
		}

		// Selects the words that the screen rectangle crosses at their middle height.
		public bool SelectByRect(double x1, double y1, double x2, double y2)
		{
			selection.Clear();
			RectangleF sel = RectangleF.FromLTRB((float)Math.Min(x1, x2), (float)Math.Min(y1, y2), (float)Math.Max(x1, x2), (float)Math.Max(y1, y2));
			for (int p = 1; p <= pages.Length; p++)
			{
				if (!PageRect(p).IntersectsWith(sel) && !sel.IntersectsWith(PageRect(p)))
					continue;
				double[] xs = { sel.Left, sel.Right, sel.Right, sel.Left }, ys = { sel.Top, sel.Top, sel.Bottom, sel.Bottom };
				double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
				for (int i = 0; i < 4; i++)
				{
					ConvScreenPtToPagePt(ref xs[i], ref ys[i], p);
					minX = Math.Min(minX, xs[i]); maxX = Math.Max(maxX, xs[i]);
					minY = Math.Min(minY, ys[i]); maxY = Math.Max(maxY, ys[i]);
				}
				foreach (Word w in Words(p))
				{
					double midY = (w.y1 + w.y2) / 2;
					if (w.x2 > minX && w.x1 < maxX && midY >= minY && midY <= maxY)
						selection.Add(w);
				}
			}
			Invalidate();
			return selection.Count > 0;
		}

		public void SelectAll()
		{
			selection.Clear();
			for (int p = 1; p <= pages.Length; p++)
				selection.AddRange(Words(p));
			Invalidate();
		}

		public void ClearSelection()
		{
			selection.Clear();
			Invalidate();
		}

		public bool HasSelection() { return selection.Count > 0; }

		// Words on a line are joined by spaces, lines by line breaks.
		public Selection GetSelection()
		{
			StringBuilder text = new StringBuilder(), html = new StringBuilder(), line = new StringBuilder();
			Word prev = null;
			foreach (Word w in selection)
			{
				if (prev != null && (prev.Page != w.Page || prev.Line != w.Line))
				{
					EndLine(text, html, line);
					text.Append("\r\n");
				}
				else if (prev != null)
					line.Append(' ');
				line.Append(w.Text);
				prev = w;
			}
			if (prev != null)
				EndLine(text, html, line);
			return new Selection(text.ToString(), html.ToString());
		}

		static void EndLine(StringBuilder text, StringBuilder html, StringBuilder line)
		{
			text.Append(line);
			html.Append("<p>").Append(System.Net.WebUtility.HtmlEncode(line.ToString())).Append("</p>\r\n");
			line.Length = 0;
		}
	}

	// A plain scroll bar over a range of canvas pixels: a track with a thumb to drag; a click
	// beside the thumb moves a page. It repaints by invalidating only: Mono's ScrollBar moves its
	// thumb with ScrollWindow, which waits on the X connection for an event that another UI
	// thread may take.
	class Bar : Control
	{
		readonly bool vertical;
		double start, end, view, pos;
		double grab = -1; // where on the thumb a drag holds it
		public event Action<double> Scrolled;

		public Bar(bool vertical)
		{
			this.vertical = vertical;
			Visible = false;
			if (vertical)
				Width = SystemInformation.VerticalScrollBarWidth;
			else
				Height = SystemInformation.HorizontalScrollBarHeight;
		}

		public void Set(double start, double end, double view, double pos)
		{
			this.start = start;
			this.end = end;
			this.view = view;
			this.pos = pos;
			Invalidate();
		}

		int Length { get { return vertical ? Height : Width; } }

		void Thumb(out double at, out double size)
		{
			size = Math.Max(16, Length * view / (end - start));
			at = (Length - size) * (pos - start) / Math.Max(1, end - start - view);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			double at, size;
			Thumb(out at, out size);
			e.Graphics.FillRectangle(SystemBrushes.ControlDark, ClientRectangle);
			ControlPaint.DrawButton(e.Graphics, vertical ? new Rectangle(0, (int)at, Width, (int)size) : new Rectangle((int)at, 0, (int)size, Height), ButtonState.Normal);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			double p = vertical ? e.Y : e.X, at, size;
			Thumb(out at, out size);
			if (p >= at && p < at + size)
				grab = p - at;
			else if (Scrolled != null)
				Scrolled(pos + (p < at ? -view : view));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (grab < 0 || Scrolled == null)
				return;
			double at, size;
			Thumb(out at, out size);
			Scrolled(start + ((vertical ? e.Y : e.X) - grab) * (end - start - view) / Math.Max(1, Length - size));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			grab = -1;
		}
	}
}
