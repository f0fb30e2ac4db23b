/*
 * Lists, adds, saves out and removes the files embedded in the active document. The document comes
 * in through SetCurrentDoc, and the list is rebuilt from the document's EmbeddedFiles name tree
 * after every change. Each row keeps its FileSpec in Tag, so Save exports without another lookup.
 * Add and Remove write tree keys built by KeyBytes, the encoding GetAsPDFText reads back, so a
 * row's text leads back to its key. Buttons get the system flat style once at construction, and
 * child windows are skinned again whenever visibility changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using pdftron.PDF;
using pdftron.SDF;

namespace PDFEditor
{
    /// <summary>
    /// The form FrmMain hosts in docking pane 1. It lists the files embedded in the current
    /// document (its EmbeddedFiles name tree, keyed by file name) and adds, saves out and removes
    /// them.
    /// </summary>
    public class FrmPaneAttachments : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView LstAttachments;
        private System.Windows.Forms.ColumnHeader ColName;
        private System.Windows.Forms.ColumnHeader ColSize;
        private System.Windows.Forms.Button BtnAdd;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.Button BtnRemove;

        private IContainer components = null;

        private PDFDoc Doc = null;

        public FrmPaneAttachments()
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
            this.LstAttachments = new System.Windows.Forms.ListView();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.ColSize = new System.Windows.Forms.ColumnHeader();
            this.BtnAdd = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LstAttachments
            // 
            this.LstAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LstAttachments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColName,
            this.ColSize});
            this.LstAttachments.FullRowSelect = true;
            this.LstAttachments.HideSelection = false;
            this.LstAttachments.Location = new System.Drawing.Point(4, 4);
            this.LstAttachments.MultiSelect = false;
            this.LstAttachments.Name = "LstAttachments";
            this.LstAttachments.Size = new System.Drawing.Size(149, 220);
            this.LstAttachments.TabIndex = 0;
            this.LstAttachments.UseCompatibleStateImageBehavior = false;
            this.LstAttachments.View = System.Windows.Forms.View.Details;
            // 
            // ColName
            // 
            this.ColName.Text = "Name";
            this.ColName.Width = 300;
            // 
            // ColSize
            // 
            this.ColSize.Text = "Size (bytes)";
            this.ColSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColSize.Width = 100;
            // 
            // BtnAdd
            // 
            this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAdd.Location = new System.Drawing.Point(157, 4);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(75, 23);
            this.BtnAdd.TabIndex = 1;
            this.BtnAdd.Text = "Add...";
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.Location = new System.Drawing.Point(157, 33);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 2;
            this.BtnSave.Text = "Save...";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // BtnRemove
            // 
            this.BtnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnRemove.Location = new System.Drawing.Point(157, 62);
            this.BtnRemove.Name = "BtnRemove";
            this.BtnRemove.Size = new System.Drawing.Size(75, 23);
            this.BtnRemove.TabIndex = 3;
            this.BtnRemove.Text = "Remove";
            this.BtnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
            // 
            // FrmPaneAttachments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(236, 228);
            this.Controls.Add(this.BtnRemove);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.LstAttachments);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPaneAttachments";
            this.ShowInTaskbar = false;
            this.Text = "Attachments";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Walks nested containers recursively, so buttons inside group boxes or panels are reached
        /// as well.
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
        /// Passes every descendant control's window handle to the shared skin framework, depth
        /// first.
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
            // Runs on every show and hide of the pane, so controls created since the last pass are
            // skinned as well.
            ApplySkinOnChild(this);
        }

        /// <summary>
        /// Called whenever a document becomes the active one.
        /// </summary>
        public void SetCurrentDoc(PDFDoc doc)
        {
            // A null document leaves the pane with an empty list.
            Doc = doc;
            FillList();
        }

        /// <summary>
        /// One row per entry of the name tree: its key, the size of the embedded data, and the
        /// FileSpec in Tag.
        /// </summary>
        private void FillList()
        {
            LstAttachments.Items.Clear();
            if (Doc == null)
                return;

            // Find does not create a tree, so a document without attachments gets an invalid tree
            // and an empty list.
            NameTree files = NameTree.Find(Doc.GetSDFDoc(), "EmbeddedFiles");
            if (!files.IsValid())
                return;

            for (DictIterator itr = files.GetIterator(); itr.HasNext(); itr.Next())
            {
                FileSpec spec = new FileSpec(itr.Value());
                ListViewItem item = new ListViewItem(itr.Key().GetAsPDFText());
                // The Size column shows the size of the embedded data stream in bytes.
                item.SubItems.Add(spec.GetFileData().Size().ToString());
                // Save exports straight from this stored FileSpec.
                item.Tag = spec;
                LstAttachments.Items.Add(item);
            }
        }

        /// <summary>
        /// Embeds the chosen file under its file name; a file of the same name is replaced.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (Doc == null)
                return;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "All Files (*.*)|*.*";
            if (dlg.ShowDialog(FrmMain.skinFramework) == DialogResult.OK)
            {
                AddFile(dlg.FileName);
            }
        }

        private void AddFile(string path)
        {
            SDFDoc sdfDoc = Doc.GetSDFDoc();
            // Create is used rather than Find, so the first attachment in a document can set up
            // the tree.
            NameTree files = NameTree.Create(sdfDoc, "EmbeddedFiles");
            // Passing true embeds the file's bytes in the document rather than only referring to
            // its path.
            FileSpec spec = FileSpec.Create(sdfDoc, path, true);
            // The key is only the file name. For example, a file at C:\docs\a.txt is stored under
            // a.txt, so adding another a.txt from elsewhere replaces it.
            files.Put(KeyBytes(Path.GetFileName(path)), spec.GetSDFObj());
            FillList();
        }

        /// <summary>
        /// A name as a PDF text string, the form GetAsPDFText reads back: one byte a character,
        /// or UTF-16BE after a byte-order mark when a character needs more.
        /// </summary>
        private static byte[] KeyBytes(string name)
        {
            foreach (char c in name)
            {
                // A single character above 0xFF switches the whole name to UTF-16BE.
                if (c > 0xFF)
                {
                    byte[] text = Encoding.BigEndianUnicode.GetBytes(name);
                    // Two extra bytes hold the FE FF byte-order mark. For example, a 5-character
                    // name gives 10 UTF-16 bytes, making a 12-byte key.
                    byte[] key = new byte[text.Length + 2];
                    key[0] = 0xFE;
                    key[1] = 0xFF;
                    text.CopyTo(key, 2);
                    return key;
                }
            }
            // When every character fits in one byte, each one becomes that single Latin-1 byte.
            return Encoding.GetEncoding("iso-8859-1").GetBytes(name);
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // The list allows one selection only, and with no row selected nothing happens.
            if (LstAttachments.SelectedItems.Count == 0)
                return;

            ListViewItem item = LstAttachments.SelectedItems[0];
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "All Files (*.*)|*.*";
            // The save dialog suggests the entry's own name.
            dlg.FileName = item.Text;
            if (dlg.ShowDialog(FrmMain.skinFramework) == DialogResult.OK)
            {
                ((FileSpec)item.Tag).Export(dlg.FileName);
            }
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            if (LstAttachments.SelectedItems.Count == 0)
                return;

            NameTree files = NameTree.Find(Doc.GetSDFDoc(), "EmbeddedFiles");
            // Re-encoding the row text through KeyBytes rebuilds the key written by AddFile, since
            // the text came from GetAsPDFText of that key.
            files.Erase(KeyBytes(LstAttachments.SelectedItems[0].Text));
            FillList();
        }
    }
}
