// Stands in for the PDF library's object layer, as far as its callers reach into it:
// pdftron.SDF.Obj, NameTree and DictIterator (the document's name trees, such as
// "EmbeddedFiles"), pdftron.PDF.FileSpec with pdftron.Filters.Filter and FilterReader (embedded
// files), and the outline and layer types FrmPDFView's handlers name (Bookmark, Action,
// Destination, OCG.Context, OCG.Group, OCG.Config).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using pdftron.PDF;

namespace pdftron.SDF
{
	/// <summary>An object: a string (kept as its raw bytes, one char per byte), an array
	/// (List of Obj), an embedded file (FileSpec.Data) or an image.</summary>
	public class Obj
	{
		internal object v;

		internal Obj(object v) { this.v = v; }

		public bool IsString() { return v is string; }
		public bool IsArray() { return v is List<Obj>; }
		public int Size() { List<Obj> a = v as List<Obj>; return a != null ? a.Count : 0; }
		public Obj GetAt(int index) { return ((List<Obj>)v)[index]; }

		/// <summary>The string as text: UTF-16BE after a byte-order mark, else one byte a character.</summary>
		public string GetAsPDFText() { return Text((string)v); }

		internal static string Text(string raw)
		{
			if (raw.Length >= 2 && raw[0] == '\u00FE' && raw[1] == '\u00FF')
			{
				byte[] b = new byte[raw.Length - 2];
				for (int i = 0; i < b.Length; i++) b[i] = (byte)raw[i + 2];
				return Encoding.BigEndianUnicode.GetString(b);
			}
			return raw;
		}

		/// <summary>The raw form of a text: one char a byte, UTF-16BE with a mark when needed.</summary>
		internal static string Raw(string text)
		{
			foreach (char c in text)
				if (c > 0xFF)
				{
					StringBuilder sb = new StringBuilder("\u00FE\u00FF");
					foreach (byte b in Encoding.BigEndianUnicode.GetBytes(text)) sb.Append((char)b);
					return sb.ToString();
				}
			return text;
		}

		internal static string Raw(byte[] bytes)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in bytes) sb.Append((char)b);
			return sb.ToString();
		}
	}

	/// <summary>A name tree of the document catalog, kept sorted by key.</summary>
	public class NameTree
	{
		readonly PDFDoc doc;
		readonly SortedDictionary<string, Obj> map;

		NameTree(PDFDoc doc, SortedDictionary<string, Obj> map)
		{
			this.doc = doc;
			this.map = map;
		}

		/// <summary>The tree if the document has one by that name; else IsValid() is false.</summary>
		public static NameTree Find(SDFDoc doc, string name)
		{
			SortedDictionary<string, Obj> map;
			doc.pdf.nameTrees.TryGetValue(name, out map);
			return new NameTree(doc.pdf, map);
		}

		/// <summary>The tree by that name, made empty if the document has none.</summary>
		public static NameTree Create(SDFDoc doc, string name)
		{
			SortedDictionary<string, Obj> map;
			if (!doc.pdf.nameTrees.TryGetValue(name, out map))
				doc.pdf.nameTrees[name] = map = new SortedDictionary<string, Obj>(StringComparer.Ordinal);
			return new NameTree(doc.pdf, map);
		}

		public bool IsValid() { return map != null; }

		public DictIterator GetIterator() { return new DictIterator(new List<KeyValuePair<string, Obj>>(map)); }

		public void Put(byte[] key, Obj value)
		{
			map[Obj.Raw(key)] = value;
			doc.modified = true;
		}

		public void Erase(byte[] key)
		{
			map.Remove(Obj.Raw(key));
			doc.modified = true;
		}
	}

	/// <summary>Walks a snapshot of a tree's entries in key order.</summary>
	public class DictIterator
	{
		readonly List<KeyValuePair<string, Obj>> items;
		int pos;

		internal DictIterator(List<KeyValuePair<string, Obj>> items) { this.items = items; }

		public bool HasNext() { return pos < items.Count; }
		public Obj Key() { return new Obj(items[pos].Key); }
		public Obj Value() { return items[pos].Value; }
		public void Next() { pos++; }
	}
}

namespace pdftron.PDF
{
	using pdftron.SDF;

	/// <summary>A file specification with the file's bytes embedded.</summary>
	public class FileSpec
	{
		internal class Data
		{
			internal string path;
			internal byte[] bytes;
		}

		readonly Obj obj;

		public FileSpec(Obj f) { obj = f; }

		/// <summary>Reads the file now when embed is true.</summary>
		public static FileSpec Create(SDFDoc doc, string path, bool embed)
		{
			Data d = new Data();
			d.path = path;
			if (embed) d.bytes = File.ReadAllBytes(path);
			return new FileSpec(new Obj(d));
		}

		Data D { get { return obj.v as Data; } }

		public bool IsValid() { return D != null; }
		public string GetFilePath() { return D.path; }
		public Obj GetSDFObj() { return obj; }

		/// <summary>Writes the embedded bytes to save_as; false when nothing is embedded.</summary>
		public bool Export(string save_as)
		{
			if (D.bytes == null) return false;
			File.WriteAllBytes(save_as, D.bytes);
			return true;
		}

		public pdftron.Filters.Filter GetFileData()
		{
			return D.bytes == null ? null : new pdftron.Filters.Filter(D.bytes);
		}
	}

	/// <summary>An outline item. Documents here carry no outline, so nothing makes one; the
	/// members are the ones FrmPDFView's bookmark handlers call.</summary>
	public class Bookmark
	{
		internal bool valid;
		internal string title = "";
		internal bool open;
		internal Bookmark next, firstChild;
		internal Action action = new Action();

		public bool IsValid() { return valid; }
		public Bookmark GetNext() { return next ?? new Bookmark(); }
		public string GetTitle() { return title; }
		public bool IsOpen() { return open; }
		public bool HasChildren() { return firstChild != null; }
		public Bookmark GetFirstChild() { return firstChild ?? new Bookmark(); }
		public Action GetAction() { return action; }
	}

	public class Action
	{
		public enum Type { e_GoTo, e_GoToR, e_GoToE, e_Launch, e_Thread, e_URI, e_Sound, e_Movie, e_Hide, e_Named, e_SubmitForm, e_ResetForm, e_ImportData, e_JavaScript, e_SetOCGState, e_Rendition, e_Trans, e_GoTo3DView, e_Unknown }

		internal Type type = Type.e_Unknown;
		internal Destination dest = new Destination();

		public bool IsValid() { return type != Type.e_Unknown; }
		public new Type GetType() { return type; }
		public Destination GetDest() { return dest; }
	}

	public class Destination
	{
		internal Page page;

		public bool IsValid() { return page != null; }
		public Page GetPage() { return page; }
	}
}

namespace pdftron.PDF.OCG
{
	using pdftron.SDF;

	/// <summary>A layer's configuration: which groups start visible.</summary>
	public class Config
	{
		internal Dictionary<string, bool> initial = new Dictionary<string, bool>();
	}

	/// <summary>A layer (optional-content group), made from its name object.</summary>
	public class Group
	{
		readonly Obj obj;

		public Group(Obj ocg) { obj = ocg; }

		public bool IsValid() { return obj != null && obj.IsString(); }
		public string GetName() { return obj.GetAsPDFText(); }

		public bool GetInitialState(Config cfg)
		{
			bool on;
			return cfg == null || !cfg.initial.TryGetValue(GetName(), out on) || on;
		}
	}

	/// <summary>The visibility of layers while drawing.</summary>
	public class Context
	{
		internal Dictionary<string, bool> states = new Dictionary<string, bool>();

		public Context(Config cfg)
		{
			if (cfg != null) states = new Dictionary<string, bool>(cfg.initial);
		}

		public void SetState(Group grp, bool state) { states[grp.GetName()] = state; }
	}
}

namespace pdftron.Filters
{
	/// <summary>The bytes of a stream.</summary>
	public class Filter
	{
		internal byte[] data;

		internal Filter(byte[] data) { this.data = data; }

		public long Size() { return data.Length; }
	}

	public class FilterReader
	{
		readonly Filter filter;
		int pos;

		public FilterReader(Filter filter) { this.filter = filter; }

		/// <summary>Copies up to buf.Length further bytes; 0 at the end.</summary>
		public int Read(byte[] buf)
		{
			int n = Math.Min(buf.Length, filter.data.Length - pos);
			Array.Copy(filter.data, pos, buf, 0, n);
			pos += n;
			return n;
		}
	}
}
