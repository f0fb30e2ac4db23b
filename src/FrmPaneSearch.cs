/*
 * Runs a case-insensitive text search on the active view's document and lists the matches; picking
 * a row asks the searched view to highlight that match. A new search clears the old rows and
 * SearchView first, and sets SearchView only once matches exist. So SearchView is set only while
 * the list holds that view's rows. RemoveView keeps this true when a view closes. Skinning is
 * reapplied to the child controls whenever the pane is shown or hidden.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pdftron.PDF;

namespace PDFEditor
{
    /// <summary>
    /// The form FrmMain hosts in docking pane 2. It holds the results of one search, made in the
    /// document that was active then (SearchView); choosing a result highlights it in that view.
    /// </summary>
    public class FrmPaneSearch : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox TxtQuery;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.ListView LstResults;
        private System.Windows.Forms.ColumnHeader ColPage;
        private System.Windows.Forms.ColumnHeader ColText;

        private IContainer components = null;

        /// <summary>
        /// The view whose document produced the listed rows, or null when the list is empty; the
        /// selection handler reads it.
        /// </summary>
        private FrmPDFView SearchView = null;

        public FrmPaneSearch()
        {
            InitializeComponent();

            SetFlatStyle(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.TxtQuery = new System.Windows.Forms.TextBox();
            this.BtnSearch = new System.Windows.Forms.Button();
            this.LstResults = new System.Windows.Forms.ListView();
            this.ColPage = new System.Windows.Forms.ColumnHeader();
            this.ColText = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // TxtQuery
            // 
            this.TxtQuery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtQuery.Location = new System.Drawing.Point(4, 5);
            this.TxtQuery.Name = "TxtQuery";
            this.TxtQuery.Size = new System.Drawing.Size(149, 20);
            this.TxtQuery.TabIndex = 0;
            // 
            // BtnSearch
            // 
            this.BtnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSearch.Location = new System.Drawing.Point(157, 4);
            this.BtnSearch.Name = "BtnSearch";
            this.BtnSearch.Size = new System.Drawing.Size(75, 23);
            this.BtnSearch.TabIndex = 1;
            this.BtnSearch.Text = "Search";
            this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // LstResults
            // 
            this.LstResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LstResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColPage,
            this.ColText});
            this.LstResults.FullRowSelect = true;
            this.LstResults.HideSelection = false;
            this.LstResults.Location = new System.Drawing.Point(4, 32);
            this.LstResults.MultiSelect = false;
            this.LstResults.Name = "LstResults";
            this.LstResults.Size = new System.Drawing.Size(228, 192);
            this.LstResults.TabIndex = 2;
            this.LstResults.UseCompatibleStateImageBehavior = false;
            this.LstResults.View = System.Windows.Forms.View.Details;
            this.LstResults.SelectedIndexChanged += new System.EventHandler(this.LstResults_SelectedIndexChanged);
            // 
            // ColPage
            // 
            this.ColPage.Text = "Page";
            this.ColPage.Width = 40;
            // 
            // ColText
            // 
            this.ColText.Text = "Text";
            this.ColText.Width = 400;
            // 
            // FrmPaneSearch
            // 
            this.AcceptButton = this.BtnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(236, 228);
            this.Controls.Add(this.LstResults);
            this.Controls.Add(this.BtnSearch);
            this.Controls.Add(this.TxtQuery);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPaneSearch";
            this.ShowInTaskbar = false;
            this.Text = "Search";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Walks the control tree depth first and gives every Button FlatStyle.System, so it is
        /// drawn by the operating system.
        /// </summary>
        private void SetFlatStyle(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button)
                {
                    ((Button)c).FlatStyle = FlatStyle.System;
                }
                if (c.HasChildren)
                {
                    SetFlatStyle(c);
                }
            }
        }

        /// <summary>
        /// Passes each descendant control's window handle, depth first, to the skin framework;
        /// reading Handle creates the handle if it does not exist yet.
        /// </summary>
        private void ApplySkinOnChild(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                FrmMain.skinFramework.ApplyWindow(c.Handle.ToInt32());
                if (c.HasChildren)
                {
                    ApplySkinOnChild(c);
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The form itself is not passed here, only its children.
            ApplySkinOnChild(this);
        }

        /// <summary>
        /// Called by a view that is closing: its results go, since they cannot be shown any more.
        /// </summary>
        public void RemoveView(FrmPDFView view)
        {
            // Closing any other view leaves the listed results in place.
            if (view == SearchView)
            {
                LstResults.Items.Clear();
                SearchView = null;
            }
        }

        /// <summary>
        /// Searches the active document and lists one row per match: page number and the text of
        /// the line it is on. Queries are checked as the status-bar find box checks them.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            FrmPDFView view = FrmMain.Me.GetCurrentView();
            if (view == null)
                return;

            // Only a blank query is rejected. The untrimmed text is what gets searched, so "cat "
            // finds "cat" only when another word follows it on the line.
            if (TxtQuery.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter a search query", Application.ProductName);
                return;
            }

            PDFDoc doc = view.GetPDFDoc();
            if (doc == null)
                return;

            // Cleared before searching, so a search with no matches leaves an empty list and no
            // SearchView.
            LstResults.Items.Clear();
            SearchView = null;

            ArrayList results = PDFSearchManager.Me.Search(doc, TxtQuery.Text);
            if (results.Count == 0)
            {
                MessageBox.Show("No matches could be found", Application.ProductName);
                return;
            }

            // Set only once there are rows to show for this view.
            SearchView = view;
            foreach (PDFSearchResult result in results)
            {
                ListViewItem item = new ListViewItem(result.PageNumber.ToString());
                item.SubItems.Add(result.LineText);
                // The row keeps its result so a selection can pass it straight back to the view.
                item.Tag = result;
                LstResults.Items.Add(item);
            }
        }

        private void LstResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, for example by
            // Items.Clear, and then there is nothing to highlight.
            if (LstResults.SelectedItems.Count == 0 || SearchView == null)
                return;

            SearchView.HighlightSearchResult((PDFSearchResult)LstResults.SelectedItems[0].Tag);
        }
    }
}
