namespace PDFEditor
{
	/// <summary>
	/// Holds the ids of the view's right-click menu. They are the ids of FrmMain's Clipboard
	/// group, so the menu reaches the same Execute cases.
	/// </summary>
	public class FrmBaseMDI
	{
		public enum MenuIDs
		{
			XTP_ID_EDIT_CUT = 3028,
			XTP_ID_EDIT_COPY = 3029,
			XTP_ID_EDIT_COPY_ALL = 3030,
			XTP_ID_EDIT_PASTE = 3031
		}
	}
}
