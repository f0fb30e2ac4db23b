using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices; // for Marshal
using System.Drawing.Drawing2D;
using System.IO;
using System.Diagnostics;

namespace PDFEditor
{
	public class FrmPDFView : System.Windows.Forms.Form
	{		
		// Component designer variables
		private System.Drawing.Printing.PrintDocument _print_doc;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
		private const int PD_PRINTSETUP = 0x40;



		private pdftron.PDF.PDFDoc _pdfdoc = null;
		private MyPDFView _pdfview = null;
		public string FilePath = "";
		private System.ComponentModel.IContainer components = null;


		String[][] AllImageFormats = null;


		public delegate void OnZoomChangedDelegate(double zoom);
		public FrmPDFView(FrmMain mdiParent)
		{
			MdiParent = mdiParent;
			_pdfview = new MyPDFView(this);
			((Control)_pdfview).Location = new System.Drawing.Point(0,0);
			((Control)_pdfview).Dock = DockStyle.Fill;
			

			// Errors reported by the view are shown in a message box titled "PDFView Error".
			_pdfview.SetErrorReportProc(new pdftron.PDF.PDFViewErrorDelegate(ErrorMsg), null);

			Controls.Add(_pdfview);

			InitializeComponent();
		}

		public void SetCurrentPageProc(pdftron.PDF.PDFViewCurrentPageDelegate curr_page_proc, object data) { ; _pdfview.SetCurrentPageProc(curr_page_proc,data); }
	    
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				_pdfview.Close();
				if (_pdfdoc != null)
					_pdfdoc.Close();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPDFView));
            this._print_doc = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.SuspendLayout();
            // 
            // _print_doc
            // 
            this._print_doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.OnPrintPDFPage);
            this._print_doc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.OnBeginPDFPrint);
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this._print_doc;
            // 
            // FrmPDFView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Silver;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmPDFView";
            this.Text = "FrmPDFView";
            this.Load += new System.EventHandler(this.FrmPDFView_Load);
            this.ResumeLayout(false);
		}
		
		#endregion
		   
		private void FrmPDFView_Load(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Maximized;
		}
		 
		public bool CreateNewPdfFile()
		{
			try
			{
				try
				{
					_pdfdoc = new pdftron.PDF.PDFDoc();
					pdftron.PDF.Page pg = _pdfdoc.PageCreate();   // new letter size page
					_pdfdoc.PageInsert(_pdfdoc.GetPageIterator(1), pg);
				}
				catch(Exception ex)
				{
					// A failure to create the first page is only logged; the view still gets the
					// document, and the method returns true.
					System.Diagnostics.Debug.WriteLine(ex.Message);
				}
				
				_pdfview.SetDoc(_pdfdoc);

				SetToolMode(MyPDFView.CustomToolMode.e_pan);
			}
			catch(pdftron.Common.PDFNetException e)
			{
				System.Diagnostics.Debug.WriteLine(e.Message); // e.Message gives a String describing the exception
				return false;
			}
			catch(Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e.Message);
				return false;
			}
			
			FilePath = "";
			this.Text = "New Document";
			return true;
		}

		public bool OpenPDF(string filename)
		{
			try
			{
				try
				{
					_pdfdoc = new pdftron.PDF.PDFDoc(filename);
				}
				catch(Exception e)
				{
					// try the image format
					_pdfdoc = OpenImage(filename);
					if(_pdfdoc == null)
					{
						// If the file opens neither as a PDF nor as an image, the original PDF
						// exception is passed on, and the outer catch returns false.
						throw e;
					}
				}

				// When authentication fails, FilePath and the title are not updated, although
				// _pdfdoc has already been replaced.
				if(!_pdfdoc.InitSecurityHandler())
				{
					MessageBox.Show("Document authentication error","PDFView Error");
					return false;
				}
				
				// progressive rendering is too slow for big PDF documents
				if(_pdfdoc.GetPageCount()>2000)
				{
					// make sure to set the page by page view mode BEFORE calling SetDoc
					_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);
				}

				_pdfview.SetDoc(_pdfdoc);

				_pdfview.UpdateDocHasAnnot();

				SetToolMode(MyPDFView.CustomToolMode.e_pan);

				// we need to set the vertical scroll pos AFTER it has been loaded with a timer
				System.Timers.Timer timer_vscroll;
				timer_vscroll = new System.Timers.Timer();
				// The timer fires after 100 ms. Its handler stops it, so it fires only once.
				timer_vscroll.Interval = 100;
				// Elapsed is raised on this form's thread, as the view it scrolls needs.
				timer_vscroll.SynchronizingObject = this;
				timer_vscroll.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerVScroll_Elapsed);
				timer_vscroll.Start();
			}
			catch(pdftron.Common.PDFNetException e)
			{
				System.Diagnostics.Debug.WriteLine(e.Message); // e.Message gives a String describing the exception
				return false;
			}
			catch(Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e.Message);
				return false;
			}

			FilePath = filename;
			this.Text = Path.GetFileName(filename);

			return true;
		}
		private void TimerVScroll_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			System.Timers.Timer timer = (System.Timers.Timer)sender;
			// we're done, we don't need the timer to continue raising events
			timer.Stop();
			timer.Dispose();
			
			// This resets to the top and then raises the scroll notification so that dependent UI
			// follows.
			_pdfview.SetVScrollPos(0);
			_pdfview.OnScroll(0, 0);
		}
		
		// transform an image into a flat pdf document
		public pdftron.PDF.PDFDoc OpenImage(string filename)
		{
			try
			{
				pdftron.PDF.PDFDoc pdfdoc = new pdftron.PDF.PDFDoc();
				pdftron.PDF.ElementBuilder b = new pdftron.PDF.ElementBuilder();
				pdftron.PDF.ElementWriter writer = new pdftron.PDF.ElementWriter();

				// start a new page
				pdftron.PDF.Page page = pdfdoc.PageCreate();
				
				writer.Begin(page);
				
				// build the PDF image from a filename
				pdftron.PDF.Image image = pdftron.PDF.Image.Create(pdfdoc, filename);

				pdftron.PDF.Rect BBox=new pdftron.PDF.Rect(0, 0, image.GetImageWidth(), image.GetImageHeight());

				pdftron.PDF.Rect PageDBox=new pdftron.PDF.Rect();

				double div;

				// The longer side of the image is fitted to a letter-size limit of 792 points tall
				// or 612 wide. A 1600x1200 image gives div = 1600/612 ≈ 2.61 and a 612x459 page; a
				// 1000x2000 image gives div ≈ 2.53 and a 396x792 page. A square image takes the
				// width branch, and small images are scaled up as well as large ones scaled down.
				if(BBox.Height()/BBox.Width()>1)
				{
					// default max height
					div = BBox.Height()/792;
				}
				else
				{
					// default max width
					div = BBox.Width()/612;
				}

				PageDBox.x2 = BBox.x2 / div;
				PageDBox.y2 = BBox.y2 / div;

				// adjust the page size to the size of the image
				page.SetCropBox(PageDBox);
				page.SetMediaBox(PageDBox);

				// scale then translate the image to fit the page
				int w = (int)PageDBox.Width();
				int h = (int)PageDBox.Height();
				int x = 0;
				int y = 0;

				// define where the image will sit on the page
				pdftron.PDF.Element element = b.CreateImage(image, new pdftron.Common.Matrix2D(w, 0, 0, h, x, y));

				// writing operation have no effect if done outside the scope of pdfwriter.begin(page) and pdfwriter.end()
				writer.WritePlacedElement(element);

				writer.End();

				// insert the page to the end of the document
				pdfdoc.PagePushBack(page);

				return pdfdoc;
			}
			catch(Exception)
			{
				// if we cannot read the image, return null.
				return null;
			}
				
		}

		/// <summary>
		/// This returns the document the view currently holds, not the _pdfdoc field, and null when
		/// there is no view.
		/// </summary>
		public pdftron.PDF.PDFDoc GetPDFDoc() { if(_pdfview==null) return null; else return _pdfview.GetDoc(); }

		public void CopyAllTextToClipboard() { _pdfview.CopyAllTextToClipboard(); }
		public bool IsCutEnabled() { return _pdfview.IsCutEnabled(); }
		public bool IsCopyEnabled() { return _pdfview.IsCopyEnabled(); }
		public bool IsPasteEnabled() { return _pdfview.IsPasteEnabled(); }
		public void Cut() { _pdfview.Cut(); }
		public void Copy() { _pdfview.Copy(); }
		public void Paste(bool placeImageAtLeftTop) {_pdfview.Paste(placeImageAtLeftTop); }
		
		public void HighlightSearchResult(PDFSearchResult sr)
		{
			// default search behavior is in single page mode
			if(_pdfview.GetPagePresentationMode()!=pdftron.PDF.PDFView.PagePresentationMode.e_single_page)
			{
				_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);	
			}

			pdftron.PDF.Rect r1=sr.SearchResultRect;
			double p1x=r1.x1;
			double p1y=r1.y1;
			double p2x=r1.x2;
			double p2y=r1.y2;
			// The selection uses screen coordinates, while the scroll position below needs canvas
			// coordinates.
			_pdfview.ConvPagePtToScreenPt(ref p1x,ref p1y,sr.PageNumber);
			_pdfview.ConvPagePtToScreenPt(ref p2x,ref p2y,sr.PageNumber);
            _pdfview.SelectByRect(p1x, p1y, p2x, p2y);
			
			pdftron.PDF.Rect r2=sr.LineRect;
			p2x=r2.x2;
			p2y=r2.y2;
			_pdfview.ConvPagePtToCanvasPt(ref p2x,ref p2y,sr.PageNumber);
            // The view scrolls so the bottom of the matched line sits 30 units below the top of
            // the view.
            _pdfview.SetVScrollPos(p2y - 30);

            _pdfview.OnScroll(0, 0);
		}

		String ReplacePageFormatByPageNumber(string originalString, int pageNumber, int totalPages)
		{
			string strPageNumber = pageNumber.ToString();
			
			// The tokens are matched exactly and case-sensitively. None contains another, so the
			// order of replacement does not matter. "{Page 1 of n}" on page 3 of 10 becomes "Page
			// 3 of 10".
			originalString = originalString.Replace("{1}",strPageNumber);
			originalString = originalString.Replace("{1 of n}",strPageNumber + " of " + totalPages);
			originalString = originalString.Replace("{1/n}",strPageNumber + "/" + totalPages);
			originalString = originalString.Replace("{Page 1}","Page " + strPageNumber);
			originalString = originalString.Replace("{Page 1 of n}","Page " + strPageNumber + " of " + totalPages);

			return originalString;
		}
		
		public void InsertHeaderFooter(HeaderFooterInfo HeaderFooterInfo)
		{
			pdftron.PDF.PDFDoc pdfDoc = GetPDFDoc();
			pdftron.PDF.PageIterator itr = pdfDoc.GetPageIterator();
			
			// The total is the page count of the whole document, not of the stamped range, so "{1
			// of n}" on a 10-page file reads "x of 10" even when only pages 2-5 are stamped.
			int totalPages = pdfDoc.GetPageCount();
			// Pages before StartPage or after EndPage do not advance the number. Pages skipped by
			// the odd/even filter do advance it. With StartPage=2, StartPageNumber=1 and EvenOnly,
			// page 2 shows 1 and page 4 shows 3.
			int pageIndex=HeaderFooterInfo.StartPageNumber;
			int currentPage=1;
			
			while (itr.HasNext())
			{
				if (currentPage<HeaderFooterInfo.StartPage ||
					currentPage>HeaderFooterInfo.EndPage)
				{
					// we're not in range so skip
				}
				else if (HeaderFooterInfo.EvenOnly && currentPage%2!=0 ||   // not even
					HeaderFooterInfo.OddOnly && currentPage%2==0)  // not odd
				{
					// we're not in range of odds or evens so skip
					pageIndex = pageIndex + 1;	// but increment the pageNumber since it still is part of the sequence
				}
				else
				{					
					pdftron.PDF.Page page = itr.Current();
					pdftron.PDF.Rect box = page.GetBox(pdftron.PDF.Page.Box.e_bleed);

					// do the replacement of the page number
					String strH1 = ReplacePageFormatByPageNumber(HeaderFooterInfo.H1,pageIndex,totalPages);
					String strH2 = ReplacePageFormatByPageNumber(HeaderFooterInfo.H2,pageIndex,totalPages);
					String strH3 = ReplacePageFormatByPageNumber(HeaderFooterInfo.H3,pageIndex,totalPages);

					String strF1 = ReplacePageFormatByPageNumber(HeaderFooterInfo.F1,pageIndex,totalPages);
					String strF2 = ReplacePageFormatByPageNumber(HeaderFooterInfo.F2,pageIndex,totalPages);
					String strF3 = ReplacePageFormatByPageNumber(HeaderFooterInfo.F3,pageIndex,totalPages);

					pageIndex = pageIndex + 1;
				
					pdftron.PDF.ElementWriter writer = new pdftron.PDF.ElementWriter();
					// begin writing to this page
					writer.Begin(page);

					// Begin text block
					pdftron.PDF.ElementBuilder builder = new pdftron.PDF.ElementBuilder();
					pdftron.PDF.Element element = builder.CreateTextBegin(pdftron.PDF.Font.Create(pdfDoc, pdftron.PDF.Font.StandardType1Font.e_times_roman), 12);
					writer.WriteElement(element);
				
					pdftron.PDF.GState gs = element.GetGState();
					float fntSz = 12;
					element.GetGState().SetLeading(15);
					element.GetGState().SetFillColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());

					// LEFT (H1)
					double x1=box.x1+HeaderFooterInfo.MarginLeft;

					// CENTER (H2)
					double x2=(box.x1+box.x2)/2;

					// RIGHT (H3)
					double x3=box.x2-HeaderFooterInfo.MarginRight;

					// TOP Y
					double y1=box.y2-HeaderFooterInfo.MarginTop;
					
					// BOTTOM Y
					double y2=box.y1+HeaderFooterInfo.MarginBottom;

					// ==========
					// HEADER
					// ==========

					// ----------
					// H1
					
					// first split up the lines of text
					String[] separatingString=new String[]{"\r\n"};
					// Only "\r\n" separates lines; a lone "\n" stays inside the line. Empty lines
					// are dropped, so a blank line in the text takes no space.
					String[] lines = strH1.Split(separatingString,StringSplitOptions.RemoveEmptyEntries);
	
					// loop through each line of text 
					int i=0;
					foreach (string str in lines)
					{
						element = builder.CreateTextRun(lines[i]); 

						// set the color
						Color clr = HeaderFooterInfo.FontH1.Color;
						// System.Drawing colors use 0-255 per channel, while DeviceRGB takes 0-1.
						// R=255 becomes 1.0.
						element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(clr.R/255.0, clr.G/255.0, clr.B/255.0));
						
						fntSz = HeaderFooterInfo.FontH1.Size;
						string fname = HeaderFooterInfo.FontH1.Name;
						gs.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(pdfDoc.GetSDFDoc(), new Font(fname,fntSz), true, true),fntSz);

						element.SetTextMatrix(1,0,0,1,x1,y1-fntSz-(i*fntSz)-2);
						writer.WriteElement(element);
						i++;
					}

					// ----------
					// H2

					lines = strH2.Split(separatingString,StringSplitOptions.RemoveEmptyEntries);
	
					// loop through each line of text 
					i=0;
					foreach (string str in lines)
					{
						element = builder.CreateTextRun(lines[i]); 

						// set the color
						Color clr = HeaderFooterInfo.FontH2.Color;
						element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(clr.R/255.0, clr.G/255.0, clr.B/255.0));
						
						fntSz = HeaderFooterInfo.FontH2.Size;
						string fname = HeaderFooterInfo.FontH2.Name;
						gs.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(pdfDoc.GetSDFDoc(), new Font(fname,fntSz), true, true),fntSz);

						// use the width of the string to adjust the position to be centered
						pdftron.PDF.Rect rectStrWidth = new pdftron.PDF.Rect();
						// The width is measured after the font and size are set on the graphics
						// state, so it matches the text as written.
						element.GetBBox(rectStrWidth);
						
						// Centering subtracts half the run width from the box midpoint. A
						// 100-point run on a 612-wide box starts at 256.
						element.SetTextMatrix(1,0,0,1,x2-(rectStrWidth.x2 - rectStrWidth.x1)/2,y1-fntSz-(i*fntSz)-2);

						writer.WriteElement(element);
						i++;
					}

					// ----------
					// H3
						
					lines = strH3.Split(separatingString,StringSplitOptions.RemoveEmptyEntries);
	
					// loop through each line of text 
					i=0;
					foreach (string str in lines)
					{
						element = builder.CreateTextRun(lines[i]); 

						// set the color
						Color clr = HeaderFooterInfo.FontH3.Color;
						element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(clr.R/255.0, clr.G/255.0, clr.B/255.0));
						
						fntSz = HeaderFooterInfo.FontH3.Size;
						string fname = HeaderFooterInfo.FontH3.Name;
						gs.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(pdfDoc.GetSDFDoc(), new Font(fname,fntSz), true, true),fntSz);
					     

						// use the width of the string to adjust the position to be right aligned
						pdftron.PDF.Rect rectStrWidth = new pdftron.PDF.Rect();
						element.GetBBox(rectStrWidth);
						
						// Right alignment ends the run at the right margin by subtracting its full
						// width.
						element.SetTextMatrix(1,0,0,1,x3-(rectStrWidth.x2 - rectStrWidth.x1),y1-fntSz-(i*fntSz)-2);

						writer.WriteElement(element);
						i++;
					}

					// ==========
					// FOOTER
					// ==========

					// ----------
					// F1
					
					lines = strF1.Split(separatingString,StringSplitOptions.RemoveEmptyEntries);
	
					// loop through each line of text 
					i=0;
					foreach (string str in lines)
					{
						element = builder.CreateTextRun(lines[i]); 

						// set the color
						Color clr = HeaderFooterInfo.FontF1.Color;
						element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(clr.R/255.0, clr.G/255.0, clr.B/255.0));
						
						fntSz = HeaderFooterInfo.FontF1.Size;
						string fname = HeaderFooterInfo.FontF1.Name;
						gs.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(pdfDoc.GetSDFDoc(), new Font(fname,fntSz), true, true),fntSz);

						// Footer lines stack upward so that the last line sits 2 points above the
						// bottom margin. With box.y1 0, MarginBottom 36, three lines and size 10,
						// the lines sit at 58, 48 and 38.
						element.SetTextMatrix(1,0,0,1,x1,y2+(lines.Length-(i+1))*fntSz+2);
						writer.WriteElement(element);
						i++;
					}

					// ----------
					// F2
					
					lines = strF2.Split(separatingString,StringSplitOptions.RemoveEmptyEntries);
	
					// loop through each line of text 
					i=0;
					foreach (string str in lines)
					{
						element = builder.CreateTextRun(lines[i]); 

						// set the color
						Color clr = HeaderFooterInfo.FontF2.Color;
						element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(clr.R/255.0, clr.G/255.0, clr.B/255.0));
						
						fntSz = HeaderFooterInfo.FontF2.Size;
						string fname = HeaderFooterInfo.FontF2.Name;
						gs.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(pdfDoc.GetSDFDoc(), new Font(fname,fntSz), true, true),fntSz);

						// use the width of the string to adjust the position to be centered
						pdftron.PDF.Rect rectStrWidth = new pdftron.PDF.Rect();
						element.GetBBox(rectStrWidth);
						
						element.SetTextMatrix(1,0,0,1,x2-(rectStrWidth.x2 - rectStrWidth.x1)/2,y2+(lines.Length-(i+1))*fntSz+2);
					
						writer.WriteElement(element);
						i++;
					}
					// ----------
					// F3
					
					lines = strF3.Split(separatingString,StringSplitOptions.RemoveEmptyEntries);
	
					// loop through each line of text 
					i=0;
					foreach (string str in lines)
					{
						element = builder.CreateTextRun(lines[i]); 

						// set the color
						Color clr = HeaderFooterInfo.FontF3.Color;
						element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(clr.R/255.0, clr.G/255.0, clr.B/255.0));

						fntSz = HeaderFooterInfo.FontF3.Size;
						string fname = HeaderFooterInfo.FontF3.Name;
						gs.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(pdfDoc.GetSDFDoc(), new Font(fname,fntSz), true, true),fntSz);

						// use the width of the string to adjust the position to be right aligned
						pdftron.PDF.Rect rectStrWidth = new pdftron.PDF.Rect();
						element.GetBBox(rectStrWidth);
						
						element.SetTextMatrix(1,0,0,1,x3-(rectStrWidth.x2 - rectStrWidth.x1),y2+(lines.Length-(i+1))*fntSz+2);
					
						writer.WriteElement(element);
						i++;
					}
					
					// End the text block
					writer.WriteElement(builder.CreateTextEnd());

					// finish writing to this page
					writer.End();
				}

				// The iterator and the page counter must advance on every pass, including skipped
				// pages, or they drift apart.
				itr.Next();
				currentPage++;
			}

			_pdfview.Update();
		}
		
		public void SetCurrentPage(int pageNumber)
		{
			// Page numbers outside 1..page count are ignored silently.
			if(pageNumber>=1 && pageNumber<= _pdfview.GetPageCount())
			{
				_pdfview.SetCurrentPage(pageNumber);
			}
		}
		public void MdiChildDeactivated() { _pdfview.MdiChildDeactivated(); }

		public void GotoNextStickyNote() { _pdfview.GotoNextStickyNote(); }
		public void GotoPreviousStickyNote() { _pdfview.GotoPreviousStickyNote(); }

		public pdftron.PDF.PDFView.PageViewMode GetPageViewMode() { return _pdfview.GetPageViewMode(); }
		public void FitPage() { _pdfview.SetPageViewMode(pdftron.PDF.PDFView.PageViewMode.e_fit_page); OnZoomChanged(_pdfview.GetZoom()); }
		public void FitWidth() { _pdfview.SetPageViewMode(pdftron.PDF.PDFView.PageViewMode.e_fit_width); OnZoomChanged(_pdfview.GetZoom()); }

		// Zoom thumb trackbar change
		public event OnZoomChangedDelegate OnZoomChanged;
		
		public double GetZoom() { return _pdfview.GetZoom(); }
		/// <summary>
		/// Listeners get the zoom read back from the view, not the requested value.
		/// </summary>
		public void ZoomTo(double zoom) { _pdfview.SetZoom(zoom); OnZoomChanged(_pdfview.GetZoom()); }
		/// <summary>
		/// Each step multiplies or divides by 1.5, so 1.0 becomes 1.5 and then 2.25, and ZoomOut
		/// reverses it.
		/// </summary>
		public void ZoomIn() { _pdfview.SetZoom(_pdfview.GetZoom()*1.5);OnZoomChanged(_pdfview.GetZoom());}
		public void ZoomOut() { _pdfview.SetZoom(_pdfview.GetZoom()/1.5);OnZoomChanged(_pdfview.GetZoom());}

		public void FirstPage() { _pdfview.GotoFirstPage(); }
		public void PrevPage() { _pdfview.GotoPreviousPage(); }
		public void NextPage() { _pdfview.GotoNextPage(); }
		public void LastPage() { _pdfview.GotoLastPage(); }

		public pdftron.PDF.PDFView.PagePresentationMode GetPagePresentationMode() { return _pdfview.GetPagePresentationMode(); }
		public void PageSingle() { _pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page); }
		public void PageSingleContinuous() { _pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_continuous); }
		public void PageFacingContinuous() { _pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_facing_continuous); }
		public void PageFacing() { _pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_facing); }

		// rotation
		public void RotateClockwise() { _pdfview.RotateClockwise(); }
		public void RotateCounterClockwise() { _pdfview.RotateCounterClockwise(); }

		public void SetAntiAliasing(bool anti_alias) { _pdfview.SetAntiAliasing(anti_alias);	_pdfview.Update();	}

		public void SetRasterizer(bool built_in) { if(built_in) _pdfview.SetRasterizerType(pdftron.PDF.PDFRasterizer.Type.e_BuiltIn);
		                                           else _pdfview.SetRasterizerType(pdftron.PDF.PDFRasterizer.Type.e_GDIPlus);	
		                                           _pdfview.Update();
		                                         }
		
		public void SetSmoothImages(bool smooth_images)	{ _pdfview.SetImageSmoothing(smooth_images); _pdfview.Update();	}
		
		public void Save()
		{
			// An empty FilePath marks a document never saved, so the user is asked for a name.
			if(FilePath!="")
				Save(FilePath);
			else
				SaveAs();
		}

		public bool Save(string filename)
		{
			if (_pdfdoc == null) return false;

			// The document is unlocked even when saving fails, because the exception is caught and
			// shown. The result tells whether the file was written.
			bool saved = true;
			_pdfdoc.Lock();			
			try
			{
				if (!RegistrationManager.Me.IsRegistered()) ApplyWatermark();

				// e_remove_unused drops objects no longer referenced from the saved file.
				_pdfdoc.Save(filename, pdftron.SDF.SDFDoc.SaveOptions.e_remove_unused);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString(), "Error during the Save");
				saved = false;
			}
			_pdfdoc.Unlock();
			return saved;
		}

		public void ApplyWatermark()
		{
			string watermark = "Made with an unregistered copy of " + Application.ProductName;
			pdftron.PDF.TextExtractor txt = new pdftron.PDF.TextExtractor();
			for (pdftron.PDF.PageIterator itr = _pdfdoc.GetPageIterator(); itr.HasNext(); itr.Next())
			{
				pdftron.PDF.Page page = itr.Current();
				// A page that already carries the line is not stamped again.
				bool stamped = false;
				txt.Begin(page);
				for (pdftron.PDF.TextExtractor.Line line = txt.GetFirstLine(); line.IsValid() && !stamped; line = line.GetNextLine())
				{
					string lineText = "";
					for (pdftron.PDF.TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
						lineText += word.GetString() + " ";
					stamped = lineText.Trim() == watermark;
				}
				if (stamped)
					continue;

				// One grey line at the top left of the page.
				pdftron.PDF.Rect box = page.GetMediaBox();
				pdftron.PDF.ElementWriter writer = new pdftron.PDF.ElementWriter();
				pdftron.PDF.ElementBuilder builder = new pdftron.PDF.ElementBuilder();
				writer.Begin(page);
				pdftron.PDF.Element element = builder.CreateTextBegin(pdftron.PDF.Font.Create(_pdfdoc, pdftron.PDF.Font.StandardType1Font.e_times_roman), 8);
				writer.WriteElement(element);
				element = builder.CreateTextRun(watermark);
				element.GetGState().SetFillColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());
				element.GetGState().SetFillColor(new pdftron.PDF.ColorPt(0.5, 0.5, 0.5));
				element.SetTextMatrix(1, 0, 0, 1, box.x1 + 10, box.y2 - 10);
				writer.WriteElement(element);
				writer.WriteElement(builder.CreateTextEnd());
				writer.End();
			}
			_pdfview.Update();
		}
		
		public void SaveAs()
		{
			if (_pdfdoc != null && _pdfview!=null)
			{
				SaveFileDialog save_dlg = new SaveFileDialog();
				save_dlg.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
				save_dlg.DefaultExt = ".pdf";
				save_dlg.FileName = this.Text;
				DialogResult result = save_dlg.ShowDialog(FrmMain.skinFramework);
				if (result==DialogResult.OK)
				{
					// FilePath is set before saving, so later Save() calls go to the chosen file.
					FilePath = save_dlg.FileName;
					Save(FilePath);
					this.Text = Path.GetFileName(FilePath);
				}
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (_pdfdoc != null && _pdfview != null && _pdfdoc.IsModified())
			{
				DialogResult quit = MessageBox.Show("Would you like to save the changes to the document?","PDFView",MessageBoxButtons.YesNoCancel);
				// Yes always shows a Save dialog. Cancelling that dialog, or a failed save, keeps
				// the form open, and No closes without saving.
				if (quit == DialogResult.Yes)
				{
					SaveFileDialog save_dlg = new SaveFileDialog();
					save_dlg.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
					save_dlg.DefaultExt = ".pdf";
					save_dlg.FileName = this.Text;
					DialogResult result = save_dlg.ShowDialog(FrmMain.skinFramework);
					if (result==DialogResult.OK)
					{
						e.Cancel = !Save(save_dlg.FileName);
					}
					else if (result==DialogResult.Cancel)
					{
						// cancel the closing
						e.Cancel = true;
					}
				}
				else if (quit == DialogResult.Cancel)
				{
					// cancel the closing
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
			if (e.Cancel)
				return;

			// we need to manually remove the search view
			// when we're close the document
			FrmMain.Me.SearchPane.RemoveView(this);

			// tell MyPDFView that we're closing so it can deactivate the MdiChild
			_pdfview.OnClosingCalled();
            
		}

		static public void ErrorMsg(string message, object obj)
		{
			MessageBox.Show(message,"PDFView Error");
		}

		private void BookmarkTreeAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag == null) return;

			_pdfdoc.Lock();
			pdftron.PDF.Bookmark bookmark = (pdftron.PDF.Bookmark)e.Node.Tag;
			pdftron.PDF.Action action = bookmark.GetAction();
			if (action.IsValid())
			{
				// only GoTo actions are followed
				if (action.GetType() == pdftron.PDF.Action.Type.e_GoTo)
				{
					// Only GoTo actions with a valid destination move the view; other bookmark
					// actions are ignored.
					pdftron.PDF.Destination dest = action.GetDest();
					if (dest.IsValid())
					{
						pdftron.PDF.Page page = dest.GetPage();
						_pdfview.SetCurrentPage(page.GetIndex());
					}
				}
			}
			_pdfdoc.Unlock();
		}

		/// <summary>
		/// This walks one sibling chain with GetNext and recurses into children. Each node's Tag
		/// holds its Bookmark for the select handler.
		/// </summary>
		private static void BuildBookmarkTree(pdftron.PDF.Bookmark item, TreeNodeCollection nodes)
		{
			for (int i = 0; item.IsValid(); item = item.GetNext(), i++)
			{
				TreeNode node = new TreeNode(item.GetTitle());
				nodes.Add(node);
				node.Tag = item;
				if (item.IsOpen()) node.Expand();

				if (item.HasChildren())
				{
					BuildBookmarkTree(item.GetFirstChild(), node.Nodes);
				}
			}
		}

		private void LayerTreeAfterCheck(object sender, TreeViewEventArgs e)
		{
			pdftron.PDF.OCG.Context ctx = _pdfview.GetOCGContext();
			if (ctx == null || e.Node.Tag == null) return;

			pdftron.PDF.OCG.Group group = (pdftron.PDF.OCG.Group)e.Node.Tag;
			// Checking a node toggles that group's visibility in the view's context. The redraw
			// after it makes the change visible.
			ctx.SetState(group, e.Node.Checked);
			_pdfview.Update();
		}

		/// <summary>
		/// This walks an optional-content order array. A nested non-empty array becomes an unnamed,
		/// checked node. A string at index 0 names the parent node. Any other valid entry becomes a
		/// group node whose check state is the group's initial state in init_cfg.
		/// </summary>
		private static void BuildLayerTree(pdftron.SDF.Obj layer_arr, pdftron.PDF.OCG.Config init_cfg, TreeNodeCollection nodes, TreeNode parent_node)
		{
			if (layer_arr == null || !layer_arr.IsArray()) return;

			pdftron.SDF.Obj lobj;
			int sz = layer_arr.Size();
			for (int i = 0; i < sz; i++)
			{
				lobj = layer_arr.GetAt(i);
				TreeNode node;
				if (lobj.IsArray() && lobj.Size() > 0)
				{
					// nested layer array
					node = new TreeNode();
					nodes.Add(node);
					node.Checked = true;
					node.Expand();
					BuildLayerTree(lobj, init_cfg, node.Nodes, node);
				}
				else if (i == 0 && lobj.IsString())
				{
					// label of the parent node
					parent_node.Text = lobj.GetAsPDFText();
				}
				else
				{
					pdftron.PDF.OCG.Group grp = new pdftron.PDF.OCG.Group(lobj);
					if (grp.IsValid())
					{
						node = new TreeNode(grp.GetName());
						nodes.Add(node);
						node.Tag = grp;
						node.Checked = grp.GetInitialState(init_cfg);
					}
				}
			}
		}


		public static void UpdateStatusBar(int current_page, int num_pages, object data)
		{
		}

		protected override void OnActivated(EventArgs e)
		{
		}

		public void InsertImage()
		{
			// Initialize our Image File Format array
			this.AllImageFormats = new String[4][];
			for (int i=0; i<AllImageFormats.Length; i++)
				this.AllImageFormats[i] = new String[2];
			AllImageFormats[0][0] = "*.bmp";
			AllImageFormats[0][1] = "Bitmap Image";
			AllImageFormats[1][0] = "*.jpg";
			AllImageFormats[1][1] = "JPEG Image";
			AllImageFormats[2][0] = "*.png";
			AllImageFormats[2][1] = "PNG Image";
			AllImageFormats[3][0] = "*.gif";
			AllImageFormats[3][1] = "GIF Image";

			// image insertion only works in single page mode at the moment
			_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);

			OpenFileDialog opendlg = new OpenFileDialog();

			opendlg.CheckFileExists = true;
			opendlg.CheckPathExists = true;

			String completeFormatString = "";
			String allFormatsString = "";

			foreach(String[] imageFormat in this.AllImageFormats)
			{
				// Each format adds a "description (pattern)|pattern|" pair. The first one is
				// "Bitmap Image (*.bmp)|*.bmp|".
				completeFormatString += imageFormat[1]+" ("+imageFormat[0]+")|"+imageFormat[0]+"|";
				allFormatsString += imageFormat[0]+";";
			}
			// This removes the trailing ';' from "*.bmp;*.jpg;*.png;*.gif;".
			allFormatsString=allFormatsString.Substring(0,allFormatsString.Length-1); // Strip off the final separator

			// Filter indexes start at 1. Four formats plus the combined entry make the combined
			// "All Image Formats" entry the fifth, so Length+1 selects it.
			opendlg.FilterIndex = AllImageFormats.Length+1;
			allFormatsString = "All Image Formats|"+allFormatsString;
			completeFormatString += allFormatsString;

			opendlg.Filter = completeFormatString;

			if (opendlg.ShowDialog(FrmMain.skinFramework) == DialogResult.OK)
			{
				string filename = opendlg.FileName;
				Bitmap bmp=new System.Drawing.Bitmap(filename);

				// watch out, x,y start at the bottom in PDF
				double x=0;
				// PDF y grows upward from the bottom, so the top of the media box is the page's
				// top edge.
				double y=_pdfview.GetDoc().GetPage(_pdfview.GetCurrentPage()).GetMediaBox().y2;

				// create the image to be inserted
				pdftron.PDF.Image image = pdftron.PDF.Image.Create((pdftron.SDF.SDFDoc)GetPDFDoc(), filename);

				// note that the insertion starts from the upper left corner of the image
				_pdfview.InsertImage(_pdfview.GetCurrentPage(),image,x,y-bmp.Height,new Size(bmp.Width,bmp.Height));				
				bmp.Dispose();
				_pdfview.Update();
			}
		}

        public void UpdateView()
        {
            // Setting the same document again makes the view rebuild from its current contents.
            _pdfview.SetDoc(_pdfdoc);
            _pdfview.Update();
        }
        public int GetPageCount()
        {
            return (_pdfview.GetPageCount());
        }
		
		public int GetCurrentPage() { return _pdfview.GetCurrentPage(); }

		public bool DocHasAnnot() { return _pdfview.DocHasAnnot; }

		private void InitPanToolMode()
		{
			_pdfview.SetPanCursor();
		}
		private void InitAddStickerNoteToolMode()
		{
			_pdfview.SetStickerCursor();
		}
		private void InitImageMoveResizeToolMode()
		{
			// Image and text editing switch the view to single-page mode before setting the
			// cursor.
			_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);

			_pdfview.InitImageMoveResizeToolMode();
			_pdfview.SetImageMoveResizeCursor();
		}
		private void InitTextMoveDeleteToolMode()
		{
			_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);
			_pdfview.SetTextMoveDeleteCursor();
		}
		private void InitTextInsertToolMode()
		{
			_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);
			_pdfview.SetTextInsertCursor();
		}
		private void InitTextEditToolMode()
		{
			_pdfview.SetPagePresentationMode(pdftron.PDF.PDFView.PagePresentationMode.e_single_page);
			_pdfview.SetTextEditCursor();
		}

		public Color GetTextColor()
		{
			return _pdfview.GetTextColor();
		}
		public bool GetTextBold()
		{
			return _pdfview.GetTextBold();
		}

		public void SetTextFont(string fontName)
		{
			_pdfview.SetTextFont(fontName);
		}
		public void SetTextFontSize(int fontSize)
		{
			_pdfview.SetTextFontSize(fontSize);
		}
		public void SetTextColor(Color color)
		{
			_pdfview.SetTextColor(color);
		}
		public void SetTextBold()
		{
			_pdfview.SetTextBold();
		}

		public void SetToolMode(MyPDFView.CustomToolMode tool_mode)
		{
			// commit any move/resizes or in progress manipulatiosn
			_pdfview.CommitImageMoveResize();
			_pdfview.CommitTextMove(true,false);
			_pdfview.CommitTextInsert(false);

			// change our own tool mode before changing the tools in PDFView
			_pdfview._tool_mode = tool_mode; 

			// these tool modes require a custom initialization & cursor setting
			if(tool_mode== MyPDFView.CustomToolMode.e_text_struct_select)
			{
				_pdfview.SetCursor(Cursors.IBeam);
			}
			if(tool_mode== MyPDFView.CustomToolMode.e_addStickerNote)
			{
				InitAddStickerNoteToolMode();
			}
			if(tool_mode== MyPDFView.CustomToolMode.e_imageMoveResize)
			{
				InitImageMoveResizeToolMode();
			}
			if(tool_mode== MyPDFView.CustomToolMode.e_textMoveDelete)
			{
				InitTextMoveDeleteToolMode();
			}
			if(tool_mode== MyPDFView.CustomToolMode.e_textInsert)
			{
				InitTextInsertToolMode();
			}
			if(tool_mode== MyPDFView.CustomToolMode.e_textEdit)
			{
				InitTextEditToolMode();
			}

			// tell pdfview to use the correct ToolMode 
			pdftron.PDF.PDFView.ToolMode tm;
						
			if(tool_mode==MyPDFView.CustomToolMode.e_pan)
			{
				tm=pdftron.PDF.PDFView.ToolMode.e_pan;
				InitPanToolMode();
			}
			else if(tool_mode==MyPDFView.CustomToolMode.e_text_struct_select)
				tm=pdftron.PDF.PDFView.ToolMode.e_text_struct_select;
			else if(tool_mode==MyPDFView.CustomToolMode.e_text_rect_select)
				tm=pdftron.PDF.PDFView.ToolMode.e_text_rect_select;
			else
				tm=pdftron.PDF.PDFView.ToolMode.e_custom_plus_pan;
			
			_pdfview.SetToolMode(tm);
		}
		public MyPDFView.CustomToolMode GetToolMode()
		{
			return _pdfview._tool_mode;
		}
		public void Export() { }

		public void CopySelectedText() { _pdfview.OnPopupNormal_TextCopy(null,null);; }
		public void SelectAll()        { _pdfview.SelectAll(); }
		public void DeselectAll()      { _pdfview.ClearSelection(); }
 
		public void PrintSetup() 
		{	
			FrmPDFView.PRINTDLG pd = new FrmPDFView.PRINTDLG();
			pd.Flags = PD_PRINTSETUP;
			// The native dialog checks lStructSize, so it must be the marshalled size of this
			// class.
			pd.lStructSize = Marshal.SizeOf(pd);

			bool d = FrmPDFView.PrintDlg(pd);
			// The dialog returns the chosen printer and paper in global memory: they go to the
			// print document, and the memory is freed.
			if (pd.hDevMode != IntPtr.Zero)
			{
				if (d)
				{
					_print_doc.PrinterSettings.SetHdevmode(pd.hDevMode);
					_print_doc.PrinterSettings.SetHdevnames(pd.hDevNames);
					_print_doc.DefaultPageSettings.SetHdevmode(pd.hDevMode);
				}
				GlobalFree(pd.hDevMode);
				GlobalFree(pd.hDevNames);
			}
		}
		public void Print()
		{
			try
			{
				System.Windows.Forms.PrintDialog print_dialog = new System.Windows.Forms.PrintDialog();
				print_dialog.AllowSomePages = true;
				print_dialog.UseEXDialog = true;
				print_dialog.Document = _print_doc;
				
				if(print_dialog.ShowDialog(FrmMain.skinFramework)==DialogResult.OK)
				{
					// Both the BeginPrint and PrintPage handlers use _pdfdraw. It must exist
					// before Print() is called and is released once Print() returns or throws.
					_pdfdraw = new pdftron.PDF.PDFDraw();
					_pdfdraw.SetPrintMode(true); // set the antialiasing to something more useful for printing
					try
					{
						_print_doc.Print();
					}
					finally
					{
						_pdfdraw.Dispose();
						_pdfdraw = null;
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		pdftron.PDF.PDFDraw _pdfdraw = null;
		pdftron.PDF.PageIterator print_page_itr;

		private void OnBeginPDFPrint(object sender, System.Drawing.Printing.PrintEventArgs ev) 
		{
			pdftron.PDF.PDFDoc pdf_doc = GetPDFDoc();
			if(pdf_doc==null)
			{
				MessageBox.Show("Error: Print document is not selected.");
			}
			else 
			{
				// Create a PageIterator object so that we can iterate over all pages in the document,
				// or from the first page of the range chosen in the print dialog.
				System.Drawing.Printing.PrinterSettings settings = _print_doc.PrinterSettings;
				print_page_itr = pdf_doc.GetPageIterator(settings.PrintRange == System.Drawing.Printing.PrintRange.SomePages ? settings.FromPage : 1);

				_pdfdraw.SetRasterizerType(pdftron.PDF.PDFRasterizer.Type.e_GDIPlus);
			}
		}

		private void OnPrintPDFPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			// It's a good idea to set the GDI+ graphics unit to inch since PDFNet uses inches internally.
			System.Drawing.Graphics graph = ev.Graphics;
			graph.PageUnit = System.Drawing.GraphicsUnit.Inch;

			bool print_with_hard_margins = false;

			double printAreaLeft, printAreaRight, printAreaTop, printAreaBottom;

			// use the hard margin settings in the printer driver if user desires it
			if(print_with_hard_margins)
			{
				// Note the PageBounds are is also affected by the size of the hard margins. Therefore, start with
				// PageBounds and adjust by the document hard offset page margins.
				double hardOffsetMarginLeft = ev.PageSettings.HardMarginX;
				double hardOffsetMarginTop = ev.PageSettings.HardMarginY;

				printAreaLeft = (ev.PageBounds.Left - hardOffsetMarginLeft)/100.0;
				printAreaRight = (ev.PageBounds.Right - hardOffsetMarginLeft)/100.0;

				printAreaTop = (ev.PageBounds.Top - hardOffsetMarginTop)/100.0;
				printAreaBottom = (ev.PageBounds.Bottom - hardOffsetMarginTop)/100.0;
			}
			else
			{
				// trust the default  GDI+ PageBounds property as-is.
				printAreaLeft = ev.PageBounds.Left/100.0;
				printAreaRight = ev.PageBounds.Right/100.0;
				
				printAreaTop = ev.PageBounds.Top/100.0;
				printAreaBottom = ev.PageBounds.Bottom/100.0;
			}

			// PDFDraw in DrawInRect only accepts 'points' coordinates, so we must scale up by 72
			pdftron.PDF.Rect boundary_rect = new pdftron.PDF.Rect(printAreaLeft*72.0, printAreaBottom*72.0, printAreaRight*72.0, printAreaTop*72.0);
			pdftron.PDF.PDFDoc pdf_doc = GetPDFDoc();
			// The document stays locked while a page is drawn, and it is unlocked even when
			// drawing throws, because the exception is caught above.
			pdf_doc.Lock();   // lock the document while drawing
			 
			// PDFDraw requires a non-null Graphics interface, must be the same
			// as the one provided by PrintPageEventArgs.
			try 
			{
				if (print_page_itr.HasNext())
				{
					_pdfdraw.DrawInRect(print_page_itr.Current(), graph, boundary_rect);

					// tell the PrintDocument whether or not to print another page
					// and thus repeat the PrintPage event.
					print_page_itr.Next();
					// HasMorePages is read after Next(), so the last page, or the last page of the
					// chosen range, ends the job. A document with no pages prints nothing.
					System.Drawing.Printing.PrinterSettings settings = _print_doc.PrinterSettings;
					ev.HasMorePages = print_page_itr.HasNext() && (settings.PrintRange != System.Drawing.Printing.PrintRange.SomePages || print_page_itr.Current().GetIndex() <= settings.ToPage);
				}
				else ev.HasMorePages = false;
			}
			catch(System.Exception pdf_ex)
			{
				System.Windows.Forms.MessageBox.Show("Printing Error: " + pdf_ex.ToString());
			}
								
			pdf_doc.Unlock(); 			
		}
		#region Native Code Pinvoke
		/// <summary>
		/// The field order and types must match the native PRINTDLG layout. Reordering or retyping
		/// them changes what comdlg32 reads. The fields keep their natural alignment, as comdlg32
		/// lays the structure out in a 64-bit process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto), ComVisible(false)]
		public class PRINTDLG 
		{
			/// DWORD->unsigned int
			public int lStructSize;

			/// HWND->HWND__*
			public IntPtr hwndOwner;
			/// HANDLE->void*
			public IntPtr hDevMode;

			/// HANDLE->void*
			public IntPtr hDevNames;

			/// HDC->HDC__*
			public IntPtr hDC;

			/// DWORD->unsigned int
			public int Flags;

			/// WORD->unsigned short
			public short nFromPage;

			/// WORD->unsigned short
			public short nToPage;

			/// WORD->unsigned short
			public short nMinPage;

			/// WORD->unsigned short
			public short nMaxPage;

			/// WORD->unsigned short
			public short nCopies;

			/// HINSTANCE->HINSTANCE__*
			public IntPtr hInstance;

			/// LPARAM->LONG_PTR
			public IntPtr lCustData;

			/// LPPRINTHOOKPROC->UINT (CALLBACK*)(HWND, UINT, WPARAM, LPARAM)
			public IntPtr lpfnPrintHook;

			/// LPSETUPHOOKPROC->UINT (CALLBACK*)(HWND, UINT, WPARAM, LPARAM)
			public IntPtr lpfnSetupHook;

			/// LPCTSTR->TCHAR*
			public IntPtr lpPrintTemplateName;

			/// LPCTSTR->TCHAR*
			public IntPtr lpSetupTemplateName;

			/// HGLOBAL->HGLOBAL__*
			public IntPtr hPrintTemplate;

			/// HGLOBAL->HGLOBAL__*
			public IntPtr hSetupTemplate;
		}
		#endregion
		[DllImport("comdlg32.dll", EntryPoint = "PrintDlg", CharSet = CharSet.Auto)]

		static extern bool PrintDlg([In(), Out()]FrmPDFView.PRINTDLG lppd);

		[DllImport("kernel32.dll")]
		static extern IntPtr GlobalFree(IntPtr hMem);


	}
}
