// Stands in for the PDF library's document classes: pdftron.PDF.PDFDoc, pdftron.PDF.PageIterator
// and pdftron.SDF.SDFDoc. A document is an in-memory list of pages, read in full when it opens
// (PdfReader.cs) and written out whole by Save (PdfWriter.cs).
using System;
using System.Collections.Generic;
using System.Threading;
using pdftron.Common;
using pdftron.SDF;

namespace pdftron.PDF
{
	public class PDFDoc : IDisposable
	{
		internal List<Page> pages = new List<Page>();
		internal SDFDoc sdf;
		internal bool modified;
		/// <summary>Name trees of the catalog's /Names by name ("EmbeddedFiles"): key -> value.</summary>
		internal Dictionary<string, SortedDictionary<string, Obj>> nameTrees = new Dictionary<string, SortedDictionary<string, Obj>>();
		readonly object lockObj = new object();

		/// <summary>A new document without pages.</summary>
		public PDFDoc()
		{
			sdf = new SDFDoc(this);
		}

		/// <summary>Reads the whole file; a file that is not a readable PDF throws PDFNetException.</summary>
		public PDFDoc(string filepath) : this()
		{
			PdfReader.Load(this, filepath);
		}

		public SDFDoc GetSDFDoc() { return sdf; }

		public static explicit operator SDFDoc(PDFDoc doc) { return doc == null ? null : doc.sdf; }

		/// <summary>No password handlers here: a document that opened is readable.</summary>
		public bool InitSecurityHandler() { return true; }

		public int GetPageCount() { return pages.Count; }

		public Page GetPage(int page_num) { return pages[page_num - 1]; }

		public PageIterator GetPageIterator() { return new PageIterator(this, 1); }
		public PageIterator GetPageIterator(int page_number) { return new PageIterator(this, page_number); }

		/// <summary>A new empty letter-size page of this document, not yet in its page list.</summary>
		public Page PageCreate() { return PageCreate(new Rect(0, 0, 612, 792)); }
		public Page PageCreate(Rect media_box) { return new Page(this, media_box); }

		/// <summary>Inserts before the iterator's page (at the end for the end iterator). A page of
		/// another document, or one already in this list, goes in as a copy.</summary>
		public void PageInsert(PageIterator where, Page page)
		{
			int at = Math.Max(0, Math.Min(where.pos - 1, pages.Count));
			pages.Insert(at, Own(page));
			modified = true;
		}

		public void PagePushBack(Page page)
		{
			pages.Add(Own(page));
			modified = true;
		}

		public void PageRemove(PageIterator page_itr)
		{
			pages.RemoveAt(page_itr.pos - 1);
			modified = true;
		}

		Page Own(Page page)
		{
			if (page.doc == this && !pages.Contains(page)) return page;
			return page.CopyTo(this);
		}

		public bool IsModified() { return modified; }

		public void Save(string path, SDFDoc.SaveOptions flags)
		{
			PdfWriter.Write(this, path);
			modified = false;
		}

		/// <summary>Excludes other threads until Unlock; the same thread may lock again.</summary>
		public void Lock() { Monitor.Enter(lockObj); }
		public void Unlock() { Monitor.Exit(lockObj); }

		/// <summary>Nothing stays open: the file was read in full when the document opened.</summary>
		public void Close() { }
		public void Dispose() { }
	}

	/// <summary>A position in a document's page list: 1 is the first page, count + 1 the end.</summary>
	public class PageIterator
	{
		internal PDFDoc doc;
		internal int pos;

		internal PageIterator(PDFDoc doc, int pos)
		{
			this.doc = doc;
			this.pos = pos;
		}

		public bool HasNext() { return pos >= 1 && pos <= doc.pages.Count; }
		public void Next() { pos++; }
		public Page Current() { return doc.pages[pos - 1]; }
	}
}

namespace pdftron.SDF
{
	/// <summary>The low-level side of a PDFDoc; here only a handle back to it.</summary>
	public class SDFDoc
	{
		public enum SaveOptions { e_incremental = 1, e_remove_unused = 2, e_hex_strings = 4, e_omit_xref = 8, e_linearized = 16, e_compatibility = 32 }

		internal pdftron.PDF.PDFDoc pdf;

		internal SDFDoc(pdftron.PDF.PDFDoc pdf) { this.pdf = pdf; }
	}
}
