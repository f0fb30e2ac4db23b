/*
 * Collects header and footer settings for a PDF document in a modal dialog: six texts (three
 * across the top, three across the bottom), a font and color for each, four margins and a page
 * selection. When OK passes its checks, all of these are copied into the public HeaderFooterInfo.
 * One page of the document is rendered and shared by two preview panels, one cropping the top
 * strip and one the bottom strip. Six labels over those panels mirror the text boxes and are
 * placed from the margin values. The font, size, color and insert buttons act on whichever text
 * box was entered last. The caller reads DialogResult and HeaderFooterInfo; the code here only
 * reads the document, for its page count and for rendering.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

#endregion

namespace PDFEditor
{
    /// <summary>
    /// Add Header/Footer Dialog
    /// </summary>
    public class FrmHeaderFooter : Form
    {
        /// <summary>
        /// Source of the page count and of the rendered preview page.
        /// </summary>
        pdftron.PDF.PDFDoc Doc;
        /// <summary>
        /// The five page fields below start with the defaults set at load. The Page Options dialog
        /// can replace them, a typed range can replace StartPage and EndPage, and OK copies them
        /// into HeaderFooterInfo.
        /// </summary>
        int StartPageNumber;
        int StartPage;
        int EndPage;
        /// <summary>
        /// The text box that the font, size, color and insert controls act on. It stays null until
        /// one of the six boxes is entered, and until then those controls do nothing.
        /// </summary>
        TextBox CurrentlyFocusedTxt = null;
        public HeaderFooterInfo HeaderFooterInfo = new HeaderFooterInfo();

        /// <summary>
        /// Formats used when the date or time is inserted. The Date and Time Options dialog can
        /// replace them. A change affects only later insertions, because inserted text is plain
        /// text.
        /// </summary>
        string DateFormat = "M/d";
        string TimeFormat = "HH:mm:ss";
        /// <summary>
        /// The token placed between braces when a page number is inserted; with this default the
        /// inserted text is "{1}".
        /// </summary>
        string PageNumberFormat = "1";
        bool EvenOnly = false;
        bool OddOnly = false;

        /// <summary>
        /// Read once, so item i of CmbFonts and allFonts[i] name the same family. GetFontFromIndex
        /// relies on that, so the list must not be re-sorted or filtered on its own.
        /// </summary>
        FontFamily[] allFonts = (new InstalledFontCollection()).Families;

        public FrmHeaderFooter(pdftron.PDF.PDFDoc doc)
        {
            Doc = doc;
            InitializeComponent();
            //This is to work around a VS2005 Bug
            foreach (Control ctrl in Controls)
                if (ctrl is Button)
                    ((Button)ctrl).FlatStyle = FlatStyle.System;
        }

        /// <summary>
        /// Applies the main window's skin to each top-level control each time the form becomes
        /// visible. panel1 is skinned on every visibility change.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                foreach (Control ctrl in Controls)
                    FrmMain.skinFramework.ApplyWindow((int)ctrl.Handle);
            }
            FrmMain.skinFramework.ApplyWindow((int)panel1.Handle);
        }

        private void FrmHeaderFooter_Load(object sender, EventArgs e)
        {
            // Size choices 8 through 72 give 65 items, and index 0 is "8". Selecting index 0 in
            // both combos fires their handlers, but they return at once because no text box has
            // been entered yet.
            FrmMain.Me.GetCommandBars().EnableOffice2007FrameHandle((int)this.Handle);

            int page_count = Doc.GetPageCount();
            LblTotalPages.Text = "of " + page_count;

            // Default settings:  
            StartPageNumber = 1; // number of the first page. 
            StartPage = 1; // number of the first page. 
            EndPage = page_count; // number of the last page. 
            EvenOnly = false;
            OddOnly = false;

            foreach (FontFamily ff in allFonts)
                CmbFonts.Items.Add(ff.Name);
            CmbFonts.SelectedIndex = 0;
            for (int i = 8; i <= 72; i++)
                CmbFontSize.Items.Add(i.ToString());
            CmbFontSize.SelectedIndex = 0;
            // Clears the designer placeholder texts before the first layout, so the preview starts
            // empty.
            InitLabels();
            // Draws page 1, the preview box's initial text.
            UpdateImages();
            BtnNUDPPUp.Tag = BtnNUDPPDown.Tag = TxtPagePreview; // Hack TxtPagePreview into tags

        }

        /// <summary>
        /// Positions are computed after the texts are emptied, so each label's size is that of an
        /// empty label.
        /// </summary>
        private void InitLabels()
        {
            LblH1.Text = LblH2.Text = LblH3.Text = LblF1.Text = LblF2.Text = LblF3.Text = "";
            UpdateLabelPosition(LblH1);
            UpdateLabelPosition(LblH2);
            UpdateLabelPosition(LblH3);
            UpdateLabelPosition(LblF1);
            UpdateLabelPosition(LblF2);
            UpdateLabelPosition(LblF3);
        }


        /// <summary>
        /// Renders the page named in the preview box at 72 DPI, so one pixel equals one PDF point.
        /// A 612-point-wide page then spans the 612-pixel panels exactly.
        /// </summary>
        private void UpdateImages()
        {
            pdftron.PDF.PDFDraw drw = new pdftron.PDF.PDFDraw();
            // The page number from the box is passed straight to the iterator, so the callers keep
            // it between 1 and the page count.
            pdftron.PDF.PageIterator itr = Doc.GetPageIterator((int)int.Parse(TxtPagePreview.Text));
            drw.SetDPI(72);
            Bitmap bmp = drw.GetBitmap(itr.Current());
            drw.Dispose();

            // Both panels share one bitmap. Each Paint handler crops its own strip from it. The
            // previous page's bitmap is released once neither panel shows it.
            Image old = PnlHeaderImg.BackgroundImage;
            PnlHeaderImg.BackgroundImage = null;
            PnlFooterImg.BackgroundImage = null;
            PnlHeaderImg.BackgroundImage = bmp;
            PnlFooterImg.BackgroundImage = bmp;
            if (old != null)
                old.Dispose();
            // The Paint handlers ignore their arguments and draw through CreateGraphics, so they
            // can be called here to show the new page at once.
            PnlHeaderImg_Paint(null, null);
            PnlFooterImg_Paint(null, null);
        }//end of UpdateImages()

        /// <summary>
        /// This function parses a range string and returns an array of int
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private int[] ParseRange(string range)
        {
            int j;
            string[] pagesstr;
            // A single number such as "7" returns {7, 7}, a one-page range.
            if (int.TryParse((range.Trim()), out j))            // If it's a single page
            {
                int[] pages1 = { int.Parse((range.Trim())), int.Parse((range.Trim())) };
                return pages1;
            }//end if

            // Empty pieces are dropped, so "4--17" still yields two pieces and returns {4, 17},
            // while "4-" yields one piece and returns null.
            pagesstr = range.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (pagesstr.Length != 2 || !int.TryParse((pagesstr[0].Trim()), out j) || !int.TryParse((pagesstr[1].Trim()), out j))
                return null;	// if input is not valid

            // The two numbers are returned in the order they were typed.
            int[] pages = { int.Parse((pagesstr[0].Trim())), int.Parse((pagesstr[1].Trim())) };
            return pages;
        }//end of ParseRange(string)

        #region Events
        /// <summary>
        /// User pressed OK button ... only a typed page range is checked here.  The
        /// rest is left to the backend functions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // The page selection comes from the typed range when Pages from is chosen, else from
            // the defaults set at load or from the Page Options dialog.
            if (RBtnPageRange.Checked)
            {
                int[] range = ParseRange(TxtPageRange.Text);
                // A null range shows the message and returns before any field is changed, so the
                // dialog stays open.
                if (range == null)
                {
                    MessageBox.Show("Please enter the correct page range. Either enter a single page number or a single page range. For example, 4-17", Application.ProductName);
                    return;
                }
                StartPage = range[0];
                EndPage = range[1];
            }
            HeaderFooterInfo.StartPage = StartPage;
            HeaderFooterInfo.EndPage = EndPage;
            HeaderFooterInfo.StartPageNumber = StartPageNumber;
            HeaderFooterInfo.EvenOnly = EvenOnly;
            HeaderFooterInfo.OddOnly = OddOnly;

            // Texts are passed as typed. Page-number tokens such as "{1}" stay in the text, while
            // inserted dates and times are already literal.
            HeaderFooterInfo.H1 = TxtH1.Text;
            HeaderFooterInfo.H2 = TxtH2.Text;
            HeaderFooterInfo.H3 = TxtH3.Text;
            HeaderFooterInfo.F1 = TxtF1.Text;
            HeaderFooterInfo.F2 = TxtF2.Text;
            HeaderFooterInfo.F3 = TxtF3.Text;

            // Font and color come from the text box itself, which the Font group keeps in step
            // with its label.
            HeaderFooterInfo.FontH1.Name = TxtH1.Font.FontFamily.Name;
            HeaderFooterInfo.FontH1.Size = TxtH1.Font.Size;
            HeaderFooterInfo.FontH1.Color = TxtH1.ForeColor;

            HeaderFooterInfo.FontH2.Name = TxtH2.Font.FontFamily.Name;
            HeaderFooterInfo.FontH2.Size = TxtH2.Font.Size;
            HeaderFooterInfo.FontH2.Color = TxtH2.ForeColor;

            HeaderFooterInfo.FontH3.Name = TxtH3.Font.FontFamily.Name;
            HeaderFooterInfo.FontH3.Size = TxtH3.Font.Size;
            HeaderFooterInfo.FontH3.Color = TxtH3.ForeColor;

            HeaderFooterInfo.FontF1.Name = TxtF1.Font.FontFamily.Name;
            HeaderFooterInfo.FontF1.Size = TxtF1.Font.Size;
            HeaderFooterInfo.FontF1.Color = TxtF1.ForeColor;

            HeaderFooterInfo.FontF2.Name = TxtF2.Font.FontFamily.Name;
            HeaderFooterInfo.FontF2.Size = TxtF2.Font.Size;
            HeaderFooterInfo.FontF2.Color = TxtF2.ForeColor;

            HeaderFooterInfo.FontF3.Name = TxtF3.Font.FontFamily.Name;
            HeaderFooterInfo.FontF3.Size = TxtF3.Font.Size;
            HeaderFooterInfo.FontF3.Color = TxtF3.ForeColor;

            // An emptied margin box keeps the dialog open with a message.
            if (!int.TryParse(NUDLeft.Text, out HeaderFooterInfo.MarginLeft) || !int.TryParse(NUDRight.Text, out HeaderFooterInfo.MarginRight) ||
                !int.TryParse(NUDTop.Text, out HeaderFooterInfo.MarginTop) || !int.TryParse(NUDBottom.Text, out HeaderFooterInfo.MarginBottom))
            {
                MessageBox.Show("Please enter each margin as a number.", Application.ProductName);
                return;
            }

            // Setting DialogResult on a modal form closes it, and the caller then reads
            // HeaderFooterInfo.
            DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the box last entered, even after focus has moved to a button or combo box.
        /// </summary>
        private TextBox GetCurrentlyFocusedTxt()
        {
            return CurrentlyFocusedTxt;
        }

        private Label GetCurrentlyFocusedLbl()
        {
            return GetLblFromTxt(CurrentlyFocusedTxt);
        }

        /// <summary>
        /// Maps each of the six text boxes to its preview label; any other box gives null.
        /// </summary>
        private Label GetLblFromTxt(TextBox txt)
        {
            if (TxtH1 == txt) return LblH1;
            else if (TxtH2 == txt) return LblH2;
            else if (TxtH3 == txt) return LblH3;
            else if (TxtF1 == txt) return LblF1;
            else if (TxtF2 == txt) return LblF2;
            else if (TxtF3 == txt) return LblF3;
            else return null;
        }

        /// <summary>
        /// Opens the color dialog seeded with the swatch's color. Whatever color the dialog holds
        /// afterwards goes to the swatch and, if a box has been entered, to that box and its label,
        /// keeping the two in step.
        /// </summary>
        private void BtnColor_Click(object sender, EventArgs e)
        {
            ColorDlg.Color = ((Button)sender).BackColor;
            ColorDlg.ShowDialog(FrmMain.skinFramework);
            ((Button)sender).BackColor = ColorDlg.Color;
            if (GetCurrentlyFocusedTxt() == null) return;
            GetCurrentlyFocusedTxt().ForeColor = ColorDlg.Color;
            GetCurrentlyFocusedLbl().ForeColor = ColorDlg.Color;
        }

        /// <summary>
        /// Finds a family by name with a linear scan. It returns -1 when the name is absent, and
        /// setting SelectedIndex to -1 clears the combo, which CmbFonts_SelectedIndexChanged
        /// ignores.
        /// </summary>
        private int GetIndexFromFont(FontFamily ff)
        {
            int i = 0;
            foreach (FontFamily ff2 in allFonts)
            {
                if (ff2.Name == ff.Name)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Index must be within allFonts; the only caller has already excluded -1.
        /// </summary>
        private FontFamily GetFontFromIndex(int index)
        {
            return allFonts[index];
        }

        /// <summary>
        /// Shared Enter handler for all six text boxes. It records the box first, so the combo
        /// changes it causes rebuild that same box's font from its own family and size, and it
        /// loads the swatch and combos from that box.
        /// </summary>
        private void TxtH1_Enter(object sender, EventArgs e)
        {
            CurrentlyFocusedTxt = (TextBox)sender;
            TextBox txt = (TextBox)sender;
            BtnColor.BackColor = txt.ForeColor;
            CmbFonts.SelectedIndex = GetIndexFromFont(txt.Font.FontFamily); // Failure case is index of -1 ... ignore it
            // The size is cut to a whole number, so a font of 8.25 selects "8". A size outside 8
            // through 72 matches no item.
            CmbFontSize.Text = ((int)txt.Font.Size).ToString();
        }

        private void CmbFonts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GetCurrentlyFocusedTxt() == null || CmbFonts.SelectedIndex == -1) return;
            // Keeps the box's current size and changes only the family. The label gets the same
            // Font object, so the preview matches the box.
            GetCurrentlyFocusedTxt().Font = new Font(GetFontFromIndex(CmbFonts.SelectedIndex), GetCurrentlyFocusedTxt().Font.Size);
            GetCurrentlyFocusedLbl().Font = GetCurrentlyFocusedTxt().Font;
        }

        private void CmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GetCurrentlyFocusedTxt() == null || CmbFontSize.SelectedIndex == -1) return;
            // Keeps the family and changes only the size; the selected item text, such as "12",
            // becomes a size of 12.
            GetCurrentlyFocusedTxt().Font = new Font(GetCurrentlyFocusedTxt().Font.FontFamily, (float)int.Parse(CmbFontSize.Text));
            GetCurrentlyFocusedLbl().Font = GetCurrentlyFocusedTxt().Font;
        }

        /// <summary>
        /// Shared Leave handler. It records the box again on leaving, so clicking a toolbar button,
        /// combo box or swatch still targets the box the user just left.
        /// </summary>
        private void TxtH1_Leave(object sender, EventArgs e)
        {
            CurrentlyFocusedTxt = (TextBox)sender;
        }

        private void BtnInsertPage_Click(object sender, EventArgs e)
        {
            if (GetCurrentlyFocusedTxt() == null) return;
            TextBox txt = GetCurrentlyFocusedTxt();
            // Appends a token rather than a number, e.g. "Page " becomes "Page {1}" with the
            // default format.
            txt.Text += "{" + PageNumberFormat + "}";
            GetCurrentlyFocusedTxt().Refresh();
        }

        private void BtnInsertDate_Click(object sender, EventArgs e)
        {
            if (GetCurrentlyFocusedTxt() == null) return;
            // Inserts the date at the moment of the click as fixed text; with the default format,
            // March 5 gives "3/5".
            GetCurrentlyFocusedTxt().Text += DateTime.Now.ToString(DateFormat);
            GetCurrentlyFocusedTxt().Refresh();
        }

        private void BtnInsertTime_Click(object sender, EventArgs e)
        {
            if (GetCurrentlyFocusedTxt() == null) return;
            GetCurrentlyFocusedTxt().Text += DateTime.Now.ToString(TimeFormat);
            GetCurrentlyFocusedTxt().Refresh();
        }

        /// <summary>
        /// Draws the top strip of the page, from pixel (0,0), at the panel's size. Source and
        /// destination rectangles are equal, so no scaling occurs.
        /// </summary>
        private void PnlHeaderImg_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bmp = (Bitmap)PnlHeaderImg.BackgroundImage;
            if (bmp == null) return;
            Rectangle rDest = new Rectangle(0, 0, PnlHeaderImg.Width, PnlHeaderImg.Height);
            Rectangle rSrc = new Rectangle(0, 0, PnlHeaderImg.Width, PnlHeaderImg.Height);
            using (Graphics g = PnlHeaderImg.CreateGraphics())
                g.DrawImage(bmp, rSrc, rDest, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws the bottom strip of the page. For a 792-pixel-high page in the 115-pixel panel,
        /// the source starts at y = 792 - 115 = 677.
        /// </summary>
        private void PnlFooterImg_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bmp = (Bitmap)PnlFooterImg.BackgroundImage;
            if (bmp == null) return;
            Rectangle rSrc = new Rectangle(0, bmp.Height - PnlFooterImg.Height, PnlFooterImg.Width, PnlFooterImg.Height);
            Rectangle rDest = new Rectangle(0, 0, PnlFooterImg.Width, PnlFooterImg.Height);
            using (Graphics g = PnlFooterImg.CreateGraphics())
                g.DrawImage(bmp, rDest, rSrc, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Shared TextChanged handler for the six boxes. It copies the text to the matching label
        /// and places it again, since AutoSize labels change width with their text.
        /// </summary>
        private void Txt_TextChanged(object sender, EventArgs e)
        {
            Label lbl = GetLblFromTxt((TextBox)sender);
            lbl.Text = ((TextBox)sender).Text;
            UpdateLabelPosition(lbl);
        }

        /// <summary>
        /// Places a label inside its panel, using margin values as pixels, which equal points at
        /// the 72 DPI preview. Left labels sit at the left margin, centre labels at (panel width -
        /// label width) / 2 (e.g. (612 - 40) / 2 = 286), and right labels end at the right margin
        /// (612 - 40 - 5 = 567). Header labels sit at the top margin. Footer labels end at the
        /// bottom margin, e.g. 115 - 5 - 13 = 97 for a 13-pixel-high label.
        /// </summary>
        private void UpdateLabelPosition(Label lbl)
        {
            try
            {
                if (LblH1 == lbl)
                {
                    lbl.Left = int.Parse(NUDLeft.Text);
                    lbl.Top = int.Parse(NUDTop.Text);
                }
                if (LblH2 == lbl)
                {
                    lbl.Left = (PnlHeaderImg.Width - lbl.Width) / 2;
                    lbl.Top = int.Parse(NUDTop.Text);
                }
                if (LblH3 == lbl)
                {
                    lbl.Left = PnlHeaderImg.Width - lbl.Width - int.Parse(NUDRight.Text);
                    lbl.Top = int.Parse(NUDTop.Text);
                }
                if (LblF1 == lbl)
                {
                    lbl.Left = int.Parse(NUDLeft.Text);
                    lbl.Top = PnlFooterImg.Height - int.Parse(NUDBottom.Text) - lbl.Height;
                }
                if (LblF2 == lbl)
                {
                    lbl.Left = (PnlFooterImg.Width - lbl.Width) / 2;
                    lbl.Top = PnlFooterImg.Height - int.Parse(NUDBottom.Text) - lbl.Height;
                }
                if (LblF3 == lbl)
                {
                    lbl.Left = PnlFooterImg.Width - lbl.Width - int.Parse(NUDRight.Text);
                    lbl.Top = PnlFooterImg.Height - int.Parse(NUDBottom.Text) - lbl.Height;
                }
            }
            catch (Exception)
            {
                // Do Nothing :
                // The margin text boxes may hold text that is not a valid integer
                // (e.g. when empty), so parse failures are ignored here.
            }

        }

        /// <summary>
        /// These four handlers also run on each TextChanged of their margin box, so labels move as
        /// digits are typed. Each updates only the labels that its margin affects.
        /// </summary>
        private void NUDLeft_Leave(object sender, EventArgs e)
        {
            UpdateLabelPosition(LblH1);
            UpdateLabelPosition(LblF1);
        }

        private void NUDRight_Leave(object sender, EventArgs e)
        {
            UpdateLabelPosition(LblH3);
            UpdateLabelPosition(LblF3);
        }

        private void NUDTop_Leave(object sender, EventArgs e)
        {
            UpdateLabelPosition(LblH1);
            UpdateLabelPosition(LblH2);
            UpdateLabelPosition(LblH3);
        }

        private void NUDBottom_Leave(object sender, EventArgs e)
        {
            UpdateLabelPosition(LblF1);
            UpdateLabelPosition(LblF2);
            UpdateLabelPosition(LblF3);
        }

        #region Preview
        private void TxtPagePreview_TextChanged(object sender, EventArgs e)
        {
            // Keeps the preview page within 1..page count. Values at either end are rewritten, not
            // drawn; the step buttons or the Leave handler draw them. An emptied box waits for the
            // number being typed.
            if (TxtPagePreview.Text == "")
                return;
            if (int.Parse(TxtPagePreview.Text) >= Doc.GetPageCount())
            {
                TxtPagePreview.Text = Doc.GetPageCount() + "";
            }
            else if (int.Parse(TxtPagePreview.Text) <= 1)
            {
                TxtPagePreview.Text = 1 + "";
            }
            else
                UpdateImages();
        }//end of TxtPagePreview_TextChanged

        private void TxtPagePreview_Leave(object sender, EventArgs e)
        {
            if (TxtPagePreview.Text == "")
                TxtPagePreview.Text = 1 + "";
            UpdateImages();
        }

        /// <summary>
        /// At a middle page the new text fires TextChanged, which already draws it. At the last
        /// page that handler only rewrites the text, so the explicit UpdateImages call here is what
        /// draws the final page. For 10 pages, 9 → 10 is drawn only by this call.
        /// </summary>
        private void BtnNUDPPUp_Click(object sender, EventArgs e)
        {
            // At the last page the value is only re-clamped. Otherwise it steps and redraws. An
            // emptied box counts as 0.
            int page;
            int.TryParse(TxtPagePreview.Text, out page);
            if (page >= Doc.GetPageCount())
            {
                TxtPagePreview.Text = Doc.GetPageCount() + "";
            }
            else
            {
                TxtPagePreview.Text = (page + 1) + "";
                UpdateImages();
            }
        }//end of BtnNUDPPUp_Click

        /// <summary>
        /// Stepping from 2 to 1 is likewise drawn only by the call below, since TextChanged
        /// rewrites rather than draws at 1.
        /// </summary>
        private void BtnNUDPPDown_Click(object sender, EventArgs e)
        {
            // At page 1 the value is only re-clamped. Otherwise it steps and redraws. An emptied
            // box counts as 0.
            int page;
            int.TryParse(TxtPagePreview.Text, out page);
            if (page <= 1)
            {
                TxtPagePreview.Text = 1 + "";
            }
            else
            {
                TxtPagePreview.Text = (page - 1) + "";
                UpdateImages();
            }
        }//end of BtnNUDPPDown_Click()
        #endregion
        /// <summary>
        /// Both radio buttons change together, so this one handler sees every switch. It enables
        /// the range box only while Pages from is checked, and the grey back color marks it as
        /// unused.
        /// </summary>
        private void RBtnPageRange_CheckedChanged(object sender, EventArgs e)
        {
            if (RBtnPageRange.Checked == true)
            {
                TxtPageRange.Enabled = true;
                TxtPageRange.BackColor = System.Drawing.Color.White;
            }
            else
            {
                TxtPageRange.Enabled = false;
                TxtPageRange.BackColor = System.Drawing.Color.WhiteSmoke;
            }
        }//end of RBtnPageRange_CheckedChanged()

        #region NumericUpDowns
        /// <summary>
        /// Up has no upper bound. Down stops at 0, so the buttons never make a margin negative. An
        /// emptied box counts as 0.
        /// </summary>
        private void NUDLeftUp_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDLeft.Text, out margin);
            // The new text fires the box's TextChanged, which moves the affected labels at once.
            NUDLeft.Text = (margin + 1) + "";
        }

        private void NUDLeftDown_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDLeft.Text, out margin);
            // An emptied box parses as 0, so Down leaves it empty rather than writing a number.
            if (margin <= 0)
                return;
            NUDLeft.Text = (margin - 1) + "";
        }

        private void NUDRightUp_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDRight.Text, out margin);
            NUDRight.Text = (margin + 1) + "";
        }

        private void NUDRightDown_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDRight.Text, out margin);
            if (margin <= 0)
                return;
            NUDRight.Text = (margin - 1) + "";
        }

        private void NUDTopUp_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDTop.Text, out margin);
            NUDTop.Text = (margin + 1) + "";
        }

        private void NUDTopDown_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDTop.Text, out margin);
            if (margin <= 0)
                return;
            NUDTop.Text = (margin - 1) + "";
        }

        private void NUDBottomUp_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDBottom.Text, out margin);
            NUDBottom.Text = (margin + 1) + "";
        }

        private void NUDBottomDown_Click(object sender, EventArgs e)
        {
            int margin;
            int.TryParse(NUDBottom.Text, out margin);
            if (margin <= 0)
                return;
            NUDBottom.Text = (margin - 1) + "";
        }
        #endregion

        /// <summary>
        /// Cancelling keeps the current formats. The dialog is made new and disposed on each click.
        /// </summary>
        private void LnkDateTimeOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (FrmDateTimeOptions frm = new FrmDateTimeOptions())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    DateFormat = frm.DateFormat;
                    TimeFormat = frm.TimeFormat;
                }
            }
        }

        /// <summary>
        /// Kept across clicks, so the Page Options dialog reopens with the values chosen before.
        /// </summary>
        FrmPageOptions frm = null;
        private void LnkPageOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (frm == null) frm = new FrmPageOptions(Doc);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Accepted values overwrite any page range that an earlier OK attempt parsed from
                // the range box. A later OK with Pages from checked still replaces StartPage and
                // EndPage.
                PageNumberFormat = frm.PageNumberFormat;
                StartPageNumber = frm.StartPageNumber;
                StartPage = frm.StartPage;
                EndPage = frm.EndPage;
                EvenOnly = frm.EvenOnly;
                OddOnly = frm.OddOnly;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox TxtH1;
        private System.Windows.Forms.TextBox TxtH2;
        private System.Windows.Forms.TextBox TxtH3;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.TextBox TxtF3;
        private System.Windows.Forms.TextBox TxtF2;
        private System.Windows.Forms.TextBox TxtF1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CmbFonts;
        private System.Windows.Forms.ComboBox CmbFontSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button BtnColor;
        private System.Windows.Forms.ColorDialog ColorDlg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Margin boxes whose text is parsed as integer pixels. A text that does not parse is
        /// skipped by UpdateLabelPosition and rejected by OK.
        /// </summary>
        private NumericTextBox NUDLeft;
        private NumericTextBox NUDBottom;
        private NumericTextBox NUDRight;
        private NumericTextBox NUDTop;
        private System.Windows.Forms.Button BtnInsertPage;
        private System.Windows.Forms.Button BtnInsertDate;
        private System.Windows.Forms.Button BtnInsertTime;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton RBtnPageRange;
        private System.Windows.Forms.RadioButton RBtnAllPages;
        private System.Windows.Forms.Panel PnlFooterImg;
        private System.Windows.Forms.Panel PnlHeaderImg;
        private System.Windows.Forms.Label LblH1;
        private System.Windows.Forms.Label LblH2;
        private System.Windows.Forms.Label LblH3;
        private System.Windows.Forms.Label LblF3;
        private System.Windows.Forms.Label LblF2;
        private System.Windows.Forms.Label LblF1;
        /// <summary>
        /// Holds the preview page number that UpdateImages parses; it starts at "1".
        /// </summary>
        private NumericTextBox TxtPagePreview;
        /// <summary>
        /// Small step buttons beside the numeric boxes. Their Click handlers change the box text
        /// and rely on its TextChanged handlers for updates.
        /// </summary>
        private VistaButton NUDBottomDown;
        private VistaButton NUDBottomUp;
        private VistaButton NUDRightDown;
        private VistaButton NUDRightUp;
        private VistaButton NUDTopDown;
        private VistaButton NUDTopUp;
        private VistaButton NUDLeftDown;
        private VistaButton NUDLeftUp;
        private VistaButton BtnNUDPPUp;
        private VistaButton BtnNUDPPDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox TxtPageRange;
        private System.Windows.Forms.GroupBox GrpPagePreview;
        private System.Windows.Forms.Label LblTotalPages;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.LinkLabel LnkDateTimeOptions;
        private System.Windows.Forms.LinkLabel LnkPageOptions;

        /// <summary>
        /// Disposes the designer container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The six text boxes share the Enter, Leave and TextChanged handlers.
        /// Each margin box routes both TextChanged and Leave to one handler. The preview panels are
        /// 612 by 115 pixels, and the range box starts disabled with All Pages checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmHeaderFooter));
            this.TxtH1 = new System.Windows.Forms.TextBox();
            this.TxtH2 = new System.Windows.Forms.TextBox();
            this.TxtH3 = new System.Windows.Forms.TextBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.TxtF3 = new System.Windows.Forms.TextBox();
            this.TxtF2 = new System.Windows.Forms.TextBox();
            this.TxtF1 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BtnColor = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.CmbFontSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CmbFonts = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ColorDlg = new System.Windows.Forms.ColorDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.NUDBottomDown = new VistaButton();
            this.NUDBottomUp = new VistaButton();
            this.NUDRightDown = new VistaButton();
            this.NUDRightUp = new VistaButton();
            this.NUDTopDown = new VistaButton();
            this.NUDTopUp = new VistaButton();
            this.NUDLeftDown = new VistaButton();
            this.NUDBottom = new NumericTextBox();
            this.NUDLeftUp = new VistaButton();
            this.NUDRight = new NumericTextBox();
            this.NUDTop = new NumericTextBox();
            this.NUDLeft = new NumericTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.BtnInsertPage = new System.Windows.Forms.Button();
            this.BtnInsertDate = new System.Windows.Forms.Button();
            this.BtnInsertTime = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.TxtPageRange = new System.Windows.Forms.TextBox();
            this.RBtnPageRange = new System.Windows.Forms.RadioButton();
            this.RBtnAllPages = new System.Windows.Forms.RadioButton();
            this.PnlFooterImg = new System.Windows.Forms.Panel();
            this.LblF3 = new System.Windows.Forms.Label();
            this.LblF2 = new System.Windows.Forms.Label();
            this.LblF1 = new System.Windows.Forms.Label();
            this.PnlHeaderImg = new System.Windows.Forms.Panel();
            this.LblH3 = new System.Windows.Forms.Label();
            this.LblH2 = new System.Windows.Forms.Label();
            this.LblH1 = new System.Windows.Forms.Label();
            this.GrpPagePreview = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.LblTotalPages = new System.Windows.Forms.Label();
            this.TxtPagePreview = new NumericTextBox();
            this.BtnNUDPPDown = new VistaButton();
            this.BtnNUDPPUp = new VistaButton();
            this.LnkDateTimeOptions = new System.Windows.Forms.LinkLabel();
            this.LnkPageOptions = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.PnlFooterImg.SuspendLayout();
            this.PnlHeaderImg.SuspendLayout();
            this.GrpPagePreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtH1
            // 
            this.TxtH1.Location = new System.Drawing.Point(66, 180);
            this.TxtH1.Multiline = true;
            this.TxtH1.Name = "TxtH1";
            this.TxtH1.Size = new System.Drawing.Size(196, 70);
            this.TxtH1.TabIndex = 0;
            this.TxtH1.Enter += new System.EventHandler(this.TxtH1_Enter);
            this.TxtH1.Leave += new System.EventHandler(this.TxtH1_Leave);
            this.TxtH1.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            // 
            // TxtH2
            // 
            this.TxtH2.Location = new System.Drawing.Point(278, 180);
            this.TxtH2.Multiline = true;
            this.TxtH2.Name = "TxtH2";
            this.TxtH2.Size = new System.Drawing.Size(196, 70);
            this.TxtH2.TabIndex = 1;
            this.TxtH2.Enter += new System.EventHandler(this.TxtH1_Enter);
            this.TxtH2.Leave += new System.EventHandler(this.TxtH1_Leave);
            this.TxtH2.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            // 
            // TxtH3
            // 
            this.TxtH3.Location = new System.Drawing.Point(490, 180);
            this.TxtH3.Multiline = true;
            this.TxtH3.Name = "TxtH3";
            this.TxtH3.Size = new System.Drawing.Size(196, 70);
            this.TxtH3.TabIndex = 2;
            this.TxtH3.Enter += new System.EventHandler(this.TxtH1_Enter);
            this.TxtH3.Leave += new System.EventHandler(this.TxtH1_Leave);
            this.TxtH3.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(550, 656);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 3;
            this.BtnOK.Text = "OK";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(631, 656);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // TxtF3
            // 
            this.TxtF3.Location = new System.Drawing.Point(490, 272);
            this.TxtF3.Multiline = true;
            this.TxtF3.Name = "TxtF3";
            this.TxtF3.Size = new System.Drawing.Size(196, 70);
            this.TxtF3.TabIndex = 7;
            this.TxtF3.Enter += new System.EventHandler(this.TxtH1_Enter);
            this.TxtF3.Leave += new System.EventHandler(this.TxtH1_Leave);
            this.TxtF3.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            // 
            // TxtF2
            // 
            this.TxtF2.Location = new System.Drawing.Point(278, 272);
            this.TxtF2.Multiline = true;
            this.TxtF2.Name = "TxtF2";
            this.TxtF2.Size = new System.Drawing.Size(196, 70);
            this.TxtF2.TabIndex = 6;
            this.TxtF2.Enter += new System.EventHandler(this.TxtH1_Enter);
            this.TxtF2.Leave += new System.EventHandler(this.TxtH1_Leave);
            this.TxtF2.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            // 
            // TxtF1
            // 
            this.TxtF1.Location = new System.Drawing.Point(66, 272);
            this.TxtF1.Multiline = true;
            this.TxtF1.Name = "TxtF1";
            this.TxtF1.Size = new System.Drawing.Size(196, 70);
            this.TxtF1.TabIndex = 5;
            this.TxtF1.Enter += new System.EventHandler(this.TxtH1_Enter);
            this.TxtF1.Leave += new System.EventHandler(this.TxtH1_Leave);
            this.TxtF1.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.CmbFontSize);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.CmbFonts);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(12, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(236, 119);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Font";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.BtnColor);
            this.panel1.Location = new System.Drawing.Point(172, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(32, 25);
            this.panel1.TabIndex = 6;
            // 
            // BtnColor
            // 
            this.BtnColor.BackColor = System.Drawing.Color.Black;
            this.BtnColor.FlatAppearance.BorderSize = 0;
            this.BtnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnColor.Location = new System.Drawing.Point(1, 1);
            this.BtnColor.Name = "BtnColor";
            this.BtnColor.Size = new System.Drawing.Size(28, 21);
            this.BtnColor.TabIndex = 5;
            this.BtnColor.UseVisualStyleBackColor = false;
            this.BtnColor.Click += new System.EventHandler(this.BtnColor_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(135, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Color";
            // 
            // CmbFontSize
            // 
            this.CmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbFontSize.FormattingEnabled = true;
            this.CmbFontSize.Location = new System.Drawing.Point(55, 68);
            this.CmbFontSize.Name = "CmbFontSize";
            this.CmbFontSize.Size = new System.Drawing.Size(64, 21);
            this.CmbFontSize.TabIndex = 3;
            this.CmbFontSize.SelectedIndexChanged += new System.EventHandler(this.CmbFontSize_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Size";
            // 
            // CmbFonts
            // 
            this.CmbFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbFonts.FormattingEnabled = true;
            this.CmbFonts.Location = new System.Drawing.Point(55, 26);
            this.CmbFonts.Name = "CmbFonts";
            this.CmbFonts.Size = new System.Drawing.Size(167, 21);
            this.CmbFonts.TabIndex = 1;
            this.CmbFonts.SelectedIndexChanged += new System.EventHandler(this.CmbFonts_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Family";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.NUDBottomDown);
            this.groupBox2.Controls.Add(this.NUDBottomUp);
            this.groupBox2.Controls.Add(this.NUDRightDown);
            this.groupBox2.Controls.Add(this.NUDRightUp);
            this.groupBox2.Controls.Add(this.NUDTopDown);
            this.groupBox2.Controls.Add(this.NUDTopUp);
            this.groupBox2.Controls.Add(this.NUDLeftDown);
            this.groupBox2.Controls.Add(this.NUDBottom);
            this.groupBox2.Controls.Add(this.NUDLeftUp);
            this.groupBox2.Controls.Add(this.NUDRight);
            this.groupBox2.Controls.Add(this.NUDTop);
            this.groupBox2.Controls.Add(this.NUDLeft);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(255, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(245, 119);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Margins";
            // 
            // NUDBottomDown
            // 
            this.NUDBottomDown.BackColor = System.Drawing.Color.Transparent;
            this.NUDBottomDown.BaseColor = System.Drawing.Color.Black;
            this.NUDBottomDown.ButtonColor = System.Drawing.Color.Black;
            this.NUDBottomDown.ButtonText = null;
            this.NUDBottomDown.CornerRadius = 1;
            this.NUDBottomDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDBottomDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDBottomDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
            this.NUDBottomDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDBottomDown.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDBottomDown.Location = new System.Drawing.Point(211, 81);
            this.NUDBottomDown.Name = "NUDBottomDown";
            this.NUDBottomDown.Size = new System.Drawing.Size(24, 10);
            this.NUDBottomDown.TabIndex = 28;
            this.NUDBottomDown.Click += new System.EventHandler(this.NUDBottomDown_Click);
            // 
            // NUDBottomUp
            // 
            this.NUDBottomUp.BackColor = System.Drawing.Color.Transparent;
            this.NUDBottomUp.BaseColor = System.Drawing.Color.Black;
            this.NUDBottomUp.ButtonColor = System.Drawing.Color.Black;
            this.NUDBottomUp.ButtonText = null;
            this.NUDBottomUp.CornerRadius = 1;
            this.NUDBottomUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDBottomUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDBottomUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
            this.NUDBottomUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDBottomUp.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDBottomUp.Location = new System.Drawing.Point(211, 70);
            this.NUDBottomUp.Name = "NUDBottomUp";
            this.NUDBottomUp.Size = new System.Drawing.Size(24, 10);
            this.NUDBottomUp.TabIndex = 27;
            this.NUDBottomUp.Click += new System.EventHandler(this.NUDBottomUp_Click);
            // 
            // NUDRightDown
            // 
            this.NUDRightDown.BackColor = System.Drawing.Color.Transparent;
            this.NUDRightDown.BaseColor = System.Drawing.Color.Black;
            this.NUDRightDown.ButtonColor = System.Drawing.Color.Black;
            this.NUDRightDown.ButtonText = null;
            this.NUDRightDown.CornerRadius = 1;
            this.NUDRightDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDRightDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDRightDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
            this.NUDRightDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDRightDown.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDRightDown.Location = new System.Drawing.Point(211, 39);
            this.NUDRightDown.Name = "NUDRightDown";
            this.NUDRightDown.Size = new System.Drawing.Size(24, 10);
            this.NUDRightDown.TabIndex = 26;
            this.NUDRightDown.Click += new System.EventHandler(this.NUDRightDown_Click);
            // 
            // NUDRightUp
            // 
            this.NUDRightUp.BackColor = System.Drawing.Color.Transparent;
            this.NUDRightUp.BaseColor = System.Drawing.Color.Black;
            this.NUDRightUp.ButtonColor = System.Drawing.Color.Black;
            this.NUDRightUp.ButtonText = null;
            this.NUDRightUp.CornerRadius = 1;
            this.NUDRightUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDRightUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDRightUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
            this.NUDRightUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDRightUp.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDRightUp.Location = new System.Drawing.Point(211, 28);
            this.NUDRightUp.Name = "NUDRightUp";
            this.NUDRightUp.Size = new System.Drawing.Size(24, 10);
            this.NUDRightUp.TabIndex = 25;
            this.NUDRightUp.Click += new System.EventHandler(this.NUDRightUp_Click);
            // 
            // NUDTopDown
            // 
            this.NUDTopDown.BackColor = System.Drawing.Color.Transparent;
            this.NUDTopDown.BaseColor = System.Drawing.Color.Black;
            this.NUDTopDown.ButtonColor = System.Drawing.Color.Black;
            this.NUDTopDown.ButtonText = null;
            this.NUDTopDown.CornerRadius = 1;
            this.NUDTopDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDTopDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDTopDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
            this.NUDTopDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDTopDown.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDTopDown.Location = new System.Drawing.Point(87, 82);
            this.NUDTopDown.Name = "NUDTopDown";
            this.NUDTopDown.Size = new System.Drawing.Size(24, 10);
            this.NUDTopDown.TabIndex = 24;
            this.NUDTopDown.Click += new System.EventHandler(this.NUDTopDown_Click);
            // 
            // NUDTopUp
            // 
            this.NUDTopUp.BackColor = System.Drawing.Color.Transparent;
            this.NUDTopUp.BaseColor = System.Drawing.Color.Black;
            this.NUDTopUp.ButtonColor = System.Drawing.Color.Black;
            this.NUDTopUp.ButtonText = null;
            this.NUDTopUp.CornerRadius = 1;
            this.NUDTopUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDTopUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDTopUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
            this.NUDTopUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDTopUp.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDTopUp.Location = new System.Drawing.Point(87, 71);
            this.NUDTopUp.Name = "NUDTopUp";
            this.NUDTopUp.Size = new System.Drawing.Size(24, 10);
            this.NUDTopUp.TabIndex = 23;
            this.NUDTopUp.Click += new System.EventHandler(this.NUDTopUp_Click);
            // 
            // NUDLeftDown
            // 
            this.NUDLeftDown.BackColor = System.Drawing.Color.Transparent;
            this.NUDLeftDown.BaseColor = System.Drawing.Color.Black;
            this.NUDLeftDown.ButtonColor = System.Drawing.Color.Black;
            this.NUDLeftDown.ButtonText = null;
            this.NUDLeftDown.CornerRadius = 1;
            this.NUDLeftDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDLeftDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDLeftDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
            this.NUDLeftDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDLeftDown.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDLeftDown.Location = new System.Drawing.Point(87, 39);
            this.NUDLeftDown.Name = "NUDLeftDown";
            this.NUDLeftDown.Size = new System.Drawing.Size(24, 10);
            this.NUDLeftDown.TabIndex = 22;
            this.NUDLeftDown.Click += new System.EventHandler(this.NUDLeftDown_Click);
            // 
            // NUDBottom
            // 
            this.NUDBottom.Location = new System.Drawing.Point(160, 71);
            this.NUDBottom.Name = "NUDBottom";
            this.NUDBottom.Size = new System.Drawing.Size(48, 20);
            this.NUDBottom.TabIndex = 8;
            this.NUDBottom.Text = "5";
            this.NUDBottom.Leave += new System.EventHandler(this.NUDBottom_Leave);
            this.NUDBottom.TextChanged += new System.EventHandler(this.NUDBottom_Leave);
            // 
            // NUDLeftUp
            // 
            this.NUDLeftUp.BackColor = System.Drawing.Color.Transparent;
            this.NUDLeftUp.BaseColor = System.Drawing.Color.Black;
            this.NUDLeftUp.ButtonColor = System.Drawing.Color.Black;
            this.NUDLeftUp.ButtonText = null;
            this.NUDLeftUp.CornerRadius = 1;
            this.NUDLeftUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NUDLeftUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NUDLeftUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
            this.NUDLeftUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.NUDLeftUp.ImageSize = new System.Drawing.Size(7, 4);
            this.NUDLeftUp.Location = new System.Drawing.Point(87, 28);
            this.NUDLeftUp.Name = "NUDLeftUp";
            this.NUDLeftUp.Size = new System.Drawing.Size(24, 10);
            this.NUDLeftUp.TabIndex = 21;
            this.NUDLeftUp.Click += new System.EventHandler(this.NUDLeftUp_Click);
            // 
            // NUDRight
            // 
            this.NUDRight.Location = new System.Drawing.Point(160, 28);
            this.NUDRight.Name = "NUDRight";
            this.NUDRight.Size = new System.Drawing.Size(48, 20);
            this.NUDRight.TabIndex = 7;
            this.NUDRight.Text = "5";
            this.NUDRight.Leave += new System.EventHandler(this.NUDRight_Leave);
            this.NUDRight.TextChanged += new System.EventHandler(this.NUDRight_Leave);
            // 
            // NUDTop
            // 
            this.NUDTop.Location = new System.Drawing.Point(36, 71);
            this.NUDTop.Name = "NUDTop";
            this.NUDTop.Size = new System.Drawing.Size(48, 20);
            this.NUDTop.TabIndex = 6;
            this.NUDTop.Text = "5";
            this.NUDTop.Leave += new System.EventHandler(this.NUDTop_Leave);
            this.NUDTop.TextChanged += new System.EventHandler(this.NUDTop_Leave);
            // 
            // NUDLeft
            // 
            this.NUDLeft.Location = new System.Drawing.Point(36, 28);
            this.NUDLeft.Name = "NUDLeft";
            this.NUDLeft.Size = new System.Drawing.Size(48, 20);
            this.NUDLeft.TabIndex = 5;
            this.NUDLeft.Text = "5";
            this.NUDLeft.Leave += new System.EventHandler(this.NUDLeft_Leave);
            this.NUDLeft.TextChanged += new System.EventHandler(this.NUDLeft_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(120, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Bottom";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(120, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Right";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Top";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Left";
            // 
            // BtnInsertPage
            // 
            this.BtnInsertPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnInsertPage.Location = new System.Drawing.Point(12, 133);
            this.BtnInsertPage.Name = "BtnInsertPage";
            this.BtnInsertPage.Size = new System.Drawing.Size(242, 23);
            this.BtnInsertPage.TabIndex = 10;
            this.BtnInsertPage.Text = "Insert Page Number";
            this.BtnInsertPage.Click += new System.EventHandler(this.BtnInsertPage_Click);
            // 
            // BtnInsertDate
            // 
            this.BtnInsertDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnInsertDate.Location = new System.Drawing.Point(276, 133);
            this.BtnInsertDate.Name = "BtnInsertDate";
            this.BtnInsertDate.Size = new System.Drawing.Size(242, 23);
            this.BtnInsertDate.TabIndex = 11;
            this.BtnInsertDate.Text = "Insert Date";
            this.BtnInsertDate.Click += new System.EventHandler(this.BtnInsertDate_Click);
            // 
            // BtnInsertTime
            // 
            this.BtnInsertTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnInsertTime.Location = new System.Drawing.Point(542, 133);
            this.BtnInsertTime.Name = "BtnInsertTime";
            this.BtnInsertTime.Size = new System.Drawing.Size(242, 23);
            this.BtnInsertTime.TabIndex = 12;
            this.BtnInsertTime.Text = "Insert Time";
            this.BtnInsertTime.Click += new System.EventHandler(this.BtnInsertTime_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.TxtPageRange);
            this.groupBox3.Controls.Add(this.RBtnPageRange);
            this.groupBox3.Controls.Add(this.RBtnAllPages);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(506, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 119);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Pages";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(79, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(198, 31);
            this.label9.TabIndex = 9;
            this.label9.Text = "Either enter a single page number or a single page range. For example, 4-17";
            // 
            // TxtPageRange
            // 
            this.TxtPageRange.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TxtPageRange.Enabled = false;
            this.TxtPageRange.Location = new System.Drawing.Point(85, 56);
            this.TxtPageRange.Name = "TxtPageRange";
            this.TxtPageRange.Size = new System.Drawing.Size(100, 20);
            this.TxtPageRange.TabIndex = 8;
            // 
            // RBtnPageRange
            // 
            this.RBtnPageRange.AutoSize = true;
            this.RBtnPageRange.Location = new System.Drawing.Point(10, 59);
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
            this.RBtnAllPages.Location = new System.Drawing.Point(10, 32);
            this.RBtnAllPages.Name = "RBtnAllPages";
            this.RBtnAllPages.Size = new System.Drawing.Size(69, 17);
            this.RBtnAllPages.TabIndex = 0;
            this.RBtnAllPages.TabStop = true;
            this.RBtnAllPages.Text = "All Pages";
            this.RBtnAllPages.UseVisualStyleBackColor = true;
            // 
            // PnlFooterImg
            // 
            this.PnlFooterImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlFooterImg.Controls.Add(this.LblF3);
            this.PnlFooterImg.Controls.Add(this.LblF2);
            this.PnlFooterImg.Controls.Add(this.LblF1);
            this.PnlFooterImg.Location = new System.Drawing.Point(17, 166);
            this.PnlFooterImg.Name = "PnlFooterImg";
            this.PnlFooterImg.Size = new System.Drawing.Size(612, 115);
            this.PnlFooterImg.TabIndex = 17;
            this.PnlFooterImg.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlFooterImg_Paint);
            // 
            // LblF3
            // 
            this.LblF3.AutoSize = true;
            this.LblF3.BackColor = System.Drawing.Color.Transparent;
            this.LblF3.Location = new System.Drawing.Point(558, 85);
            this.LblF3.Name = "LblF3";
            this.LblF3.Size = new System.Drawing.Size(41, 13);
            this.LblF3.TabIndex = 5;
            this.LblF3.Text = "label10";
            this.LblF3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblF2
            // 
            this.LblF2.AutoSize = true;
            this.LblF2.BackColor = System.Drawing.Color.Transparent;
            this.LblF2.Location = new System.Drawing.Point(268, 85);
            this.LblF2.Name = "LblF2";
            this.LblF2.Size = new System.Drawing.Size(35, 13);
            this.LblF2.TabIndex = 4;
            this.LblF2.Text = "label9";
            this.LblF2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LblF1
            // 
            this.LblF1.AutoSize = true;
            this.LblF1.BackColor = System.Drawing.Color.Transparent;
            this.LblF1.Location = new System.Drawing.Point(20, 85);
            this.LblF1.Name = "LblF1";
            this.LblF1.Size = new System.Drawing.Size(35, 13);
            this.LblF1.TabIndex = 3;
            this.LblF1.Text = "label9";
            // 
            // PnlHeaderImg
            // 
            this.PnlHeaderImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlHeaderImg.Controls.Add(this.LblH3);
            this.PnlHeaderImg.Controls.Add(this.LblH2);
            this.PnlHeaderImg.Controls.Add(this.LblH1);
            this.PnlHeaderImg.Location = new System.Drawing.Point(18, 45);
            this.PnlHeaderImg.Name = "PnlHeaderImg";
            this.PnlHeaderImg.Size = new System.Drawing.Size(612, 115);
            this.PnlHeaderImg.TabIndex = 18;
            this.PnlHeaderImg.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlHeaderImg_Paint);
            // 
            // LblH3
            // 
            this.LblH3.AutoSize = true;
            this.LblH3.BackColor = System.Drawing.Color.Transparent;
            this.LblH3.Location = new System.Drawing.Point(557, 8);
            this.LblH3.Name = "LblH3";
            this.LblH3.Size = new System.Drawing.Size(41, 13);
            this.LblH3.TabIndex = 2;
            this.LblH3.Text = "label10";
            this.LblH3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblH2
            // 
            this.LblH2.AutoSize = true;
            this.LblH2.BackColor = System.Drawing.Color.Transparent;
            this.LblH2.Location = new System.Drawing.Point(267, 8);
            this.LblH2.Name = "LblH2";
            this.LblH2.Size = new System.Drawing.Size(35, 13);
            this.LblH2.TabIndex = 1;
            this.LblH2.Text = "label9";
            this.LblH2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LblH1
            // 
            this.LblH1.AutoSize = true;
            this.LblH1.BackColor = System.Drawing.Color.Transparent;
            this.LblH1.Location = new System.Drawing.Point(19, 8);
            this.LblH1.Name = "LblH1";
            this.LblH1.Size = new System.Drawing.Size(35, 13);
            this.LblH1.TabIndex = 0;
            this.LblH1.Text = "label9";
            // 
            // GrpPagePreview
            // 
            this.GrpPagePreview.Controls.Add(this.label8);
            this.GrpPagePreview.Controls.Add(this.LblTotalPages);
            this.GrpPagePreview.Controls.Add(this.TxtPagePreview);
            this.GrpPagePreview.Controls.Add(this.BtnNUDPPDown);
            this.GrpPagePreview.Controls.Add(this.PnlFooterImg);
            this.GrpPagePreview.Controls.Add(this.BtnNUDPPUp);
            this.GrpPagePreview.Controls.Add(this.PnlHeaderImg);
            this.GrpPagePreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.GrpPagePreview.Location = new System.Drawing.Point(52, 350);
            this.GrpPagePreview.Name = "GrpPagePreview";
            this.GrpPagePreview.Size = new System.Drawing.Size(649, 297);
            this.GrpPagePreview.TabIndex = 21;
            this.GrpPagePreview.TabStop = false;
            this.GrpPagePreview.Text = "Preview";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Preview Page";
            // 
            // LblTotalPages
            // 
            this.LblTotalPages.AutoSize = true;
            this.LblTotalPages.Location = new System.Drawing.Point(197, 22);
            this.LblTotalPages.Name = "LblTotalPages";
            this.LblTotalPages.Size = new System.Drawing.Size(35, 13);
            this.LblTotalPages.TabIndex = 21;
            this.LblTotalPages.Text = "label8";
            // 
            // TxtPagePreview
            // 
            this.TxtPagePreview.Location = new System.Drawing.Point(116, 19);
            this.TxtPagePreview.Name = "TxtPagePreview";
            this.TxtPagePreview.Size = new System.Drawing.Size(48, 20);
            this.TxtPagePreview.TabIndex = 9;
            this.TxtPagePreview.Text = "1";
            this.TxtPagePreview.Leave += new System.EventHandler(this.TxtPagePreview_Leave);
            this.TxtPagePreview.TextChanged += new System.EventHandler(this.TxtPagePreview_TextChanged);
            // 
            // BtnNUDPPDown
            // 
            this.BtnNUDPPDown.BackColor = System.Drawing.Color.Transparent;
            this.BtnNUDPPDown.BaseColor = System.Drawing.Color.Black;
            this.BtnNUDPPDown.ButtonColor = System.Drawing.Color.Black;
            this.BtnNUDPPDown.ButtonText = null;
            this.BtnNUDPPDown.CornerRadius = 1;
            this.BtnNUDPPDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnNUDPPDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnNUDPPDown.Image = global::PDFEditor.Properties.Resources.NUDDown;
            this.BtnNUDPPDown.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BtnNUDPPDown.ImageSize = new System.Drawing.Size(7, 4);
            this.BtnNUDPPDown.Location = new System.Drawing.Point(167, 30);
            this.BtnNUDPPDown.Name = "BtnNUDPPDown";
            this.BtnNUDPPDown.Size = new System.Drawing.Size(24, 10);
            this.BtnNUDPPDown.TabIndex = 20;
            this.BtnNUDPPDown.Click += new System.EventHandler(this.BtnNUDPPDown_Click);
            // 
            // BtnNUDPPUp
            // 
            this.BtnNUDPPUp.BackColor = System.Drawing.Color.Transparent;
            this.BtnNUDPPUp.BaseColor = System.Drawing.Color.Black;
            this.BtnNUDPPUp.ButtonColor = System.Drawing.Color.Black;
            this.BtnNUDPPUp.ButtonText = null;
            this.BtnNUDPPUp.CornerRadius = 1;
            this.BtnNUDPPUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnNUDPPUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BtnNUDPPUp.Image = global::PDFEditor.Properties.Resources.NUDUp;
            this.BtnNUDPPUp.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BtnNUDPPUp.ImageSize = new System.Drawing.Size(7, 4);
            this.BtnNUDPPUp.Location = new System.Drawing.Point(167, 19);
            this.BtnNUDPPUp.Name = "BtnNUDPPUp";
            this.BtnNUDPPUp.Size = new System.Drawing.Size(24, 10);
            this.BtnNUDPPUp.TabIndex = 19;
            this.BtnNUDPPUp.Click += new System.EventHandler(this.BtnNUDPPUp_Click);
            // 
            // LnkDateTimeOptions
            // 
            this.LnkDateTimeOptions.AutoSize = true;
            this.LnkDateTimeOptions.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.LnkDateTimeOptions.Location = new System.Drawing.Point(472, 161);
            this.LnkDateTimeOptions.Name = "LnkDateTimeOptions";
            this.LnkDateTimeOptions.Size = new System.Drawing.Size(116, 13);
            this.LnkDateTimeOptions.TabIndex = 22;
            this.LnkDateTimeOptions.TabStop = true;
            this.LnkDateTimeOptions.Text = "Date and Time Options";
            this.LnkDateTimeOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkDateTimeOptions_LinkClicked);
            // 
            // LnkPageOptions
            // 
            this.LnkPageOptions.AutoSize = true;
            this.LnkPageOptions.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.LnkPageOptions.Location = new System.Drawing.Point(231, 161);
            this.LnkPageOptions.Name = "LnkPageOptions";
            this.LnkPageOptions.Size = new System.Drawing.Size(71, 13);
            this.LnkPageOptions.TabIndex = 23;
            this.LnkPageOptions.TabStop = true;
            this.LnkPageOptions.Text = "Page Options";
            this.LnkPageOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkPageOptions_LinkClicked);
            // 
            // FrmHeaderFooter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(797, 693);
            this.Controls.Add(this.LnkPageOptions);
            this.Controls.Add(this.LnkDateTimeOptions);
            this.Controls.Add(this.GrpPagePreview);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.BtnInsertTime);
            this.Controls.Add(this.BtnInsertDate);
            this.Controls.Add(this.BtnInsertPage);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.TxtF3);
            this.Controls.Add(this.TxtF2);
            this.Controls.Add(this.TxtF1);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.TxtH3);
            this.Controls.Add(this.TxtH2);
            this.Controls.Add(this.TxtH1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmHeaderFooter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Header & Footer";
            this.Load += new System.EventHandler(this.FrmHeaderFooter_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.PnlFooterImg.ResumeLayout(false);
            this.PnlFooterImg.PerformLayout();
            this.PnlHeaderImg.ResumeLayout(false);
            this.PnlHeaderImg.PerformLayout();
            this.GrpPagePreview.ResumeLayout(false);
            this.GrpPagePreview.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
