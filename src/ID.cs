/*
 * Defines the integer command identifiers as compile-time constants, grouped by ribbon tab. Each
 * tab gets a block starting at a multiple of 1000, from 1000 for View to 6000 for Help. Its groups
 * and commands are numbered upward from that value, so blocks cannot collide while each stays
 * under 1000 entries. Because these are const fields, their values are copied into every assembly
 * that uses them, so changing a value requires rebuilding those callers.
 */
namespace PDFEditor {
	public class ID {
		/// <summary>
		/// This value falls inside the View block's 1000–1999 span; that block ends at 1035 today,
		/// but growing it to 1200 would cause a collision.
		/// </summary>
		public const int ID_SYSTEM_ICON   = 1200;

		/// <summary>
		/// These five values lie far above every thousand-block, so adding to a block does not
		/// reach them.
		/// </summary>
		public const int ID_INDICATOR_CAPS = 59137;
		public const int ID_INDICATOR_NUM  = 59138;
		public const int ID_INDICATOR_SCRL = 59139;
		public const int ID_FILE_MRU_FILE1 = 57616;
		public const int ID_APP_EXIT       = 57665;

		/// <summary>
		/// The zoom percentages 1029–1035 are numbered after the rotate group rather than next to
		/// the zoom group, so numeric order does not follow the grouping.
		/// </summary>
		public const int ID_TAB_VIEW		= 1000;
		public const int ID_VIEW_GROUP_FILE		 = 1001;
		public const int ID_VIEW_NEW		 = 1002;
		public const int ID_VIEW_OPEN		 = 1003;
		public const int ID_VIEW_CLOSE		 = 1004;
		public const int ID_VIEW_EMAIL		 = 1005;
		public const int ID_VIEW_GROUP_SAVE		 = 1006;
		public const int ID_VIEW_SAVE		 = 1007;
		public const int ID_VIEW_SAVE_AS		 = 1008;
		public const int ID_VIEW_GROUP_PRINT		 = 1009;
		public const int ID_VIEW_PRINT		 = 1010;
		public const int ID_VIEW_PRINT_SETUP		 = 1011;
		public const int ID_VIEW_GROUP_SEARCH		 = 1012;
		public const int ID_VIEW_FIND		 = 1013;
		public const int ID_VIEW_GROUP_ZOOM		 = 1014;
		public const int ID_VIEW_ZOOM_IN		 = 1015;
		public const int ID_VIEW_ZOOM_OUT		 = 1016;
		public const int ID_VIEW_GROUP_DOCUMENT_VIEW		 = 1017;
		public const int ID_VIEW_SINGLE		 = 1018;
		public const int ID_VIEW_CONTINUOUS		 = 1019;
		public const int ID_VIEW_FACING		 = 1020;
		public const int ID_VIEW_FACING_CONTINUOUS		 = 1021;
		public const int ID_VIEW_GROUP_PAGE_VIEW		 = 1022;
		public const int ID_VIEW_ACTUAL_SIZE		 = 1023;
		public const int ID_VIEW_FIT_PAGE		 = 1024;
		public const int ID_VIEW_FIT_WIDTH		 = 1025;
		public const int ID_VIEW_GROUP_ROTATE		 = 1026;
		public const int ID_VIEW_ROTATE_LEFT		 = 1027;
		public const int ID_VIEW_ROTATE_RIGHT		 = 1028;
		public const int ID_VIEW_ZOOM_400		 = 1029;
		public const int ID_VIEW_ZOOM_200		 = 1030;
		public const int ID_VIEW_ZOOM_150		 = 1031;
		public const int ID_VIEW_ZOOM_100		 = 1032;
		public const int ID_VIEW_ZOOM_75		 = 1033;
		public const int ID_VIEW_ZOOM_50		 = 1034;
		public const int ID_VIEW_ZOOM_25		 = 1035;

		/// <summary>
		/// Values run from 2000 to 2009; the next free value is 2010.
		/// </summary>
		public const int ID_TAB_CONVERT		= 2000;
		public const int ID_CONVERT_GROUP_IMPORT		 = 2001;
		public const int ID_CONVERT_DOC_2_PDF		 = 2002;
		public const int ID_CONVERT_XLS_2_PDF		 = 2003;
		public const int ID_CONVERT_PPT_2_PDF		 = 2004;
		public const int ID_CONVERT_COMBINE		 = 2005;
		public const int ID_CONVERT_GROUP_EXPORT		 = 2006;
		public const int ID_CONVERT_PDF_2_DOC		 = 2007;
		public const int ID_CONVERT_PDF_2_IMAGE		 = 2008;
		public const int ID_CONVERT_OTHERS_2_PDF		 = 2009;

		public const int ID_TAB_EDIT		= 3000;
		public const int ID_EDIT_GROUP_TEXT		 = 3001;
		public const int ID_EDIT_TEXT_COPY		 = 3002;
		public const int ID_EDIT_TEXT_MOVE_DELETE		 = 3003;
		public const int ID_EDIT_TEXT_INSERT		 = 3004;
		public const int ID_EDIT_TEXT_EDIT		 = 3005;
		public const int ID_EDIT_GROUP_IMAGE		 = 3006;
		public const int ID_EDIT_IMAGE_MOVE_AND_RESIZE		 = 3007;
		public const int ID_EDIT_IMAGE_INSERT		 = 3008;
		public const int ID_EDIT_GROUP_PAGE		 = 3009;
		public const int ID_EDIT_PAGE_INSERT		 = 3010;
		public const int ID_EDIT_PAGE_MOVE		 = 3011;
		public const int ID_EDIT_PAGE_DELETE		 = 3012;
		public const int ID_EDIT_PAGE_ROTATE		 = 3013;
		public const int ID_EDIT_GROUP_NAVIGATION		 = 3014;
		public const int ID_EDIT_NAVIGATION_HAND		 = 3015;
		public const int ID_EDIT_NAVIGATION_PREVIOUS		 = 3016;
		public const int ID_EDIT_NAVIGATION_NEXT		 = 3017;
		public const int ID_EDIT_NAVIGATION_GOTO_PAGE		 = 3018;
		/// <summary>
		/// The text box and its dummy entry use separate consecutive values, 3019 and 3020.
		/// </summary>
		public const int ID_EDIT_NAVIGATION_GOTO_PAGE_TXTBOX		 = 3019;
		public const int ID_EDIT_NAVIGATION_GOTO_PAGE_TXTBOX_DUMMY		 = 3020;
		public const int ID_EDIT_GROUP_FONT		 = 3021;
		public const int ID_EDIT_FONT_FAMILY		 = 3022;
		public const int ID_EDIT_FONT_SIZE		 = 3023;
		public const int ID_EDIT_FONT_BOLD		 = 3024;
		public const int ID_EDIT_FONT_COLOR		 = 3025;
		public const int ID_EDIT_FONT_COLORSELECTOR		 = 3026;
		public const int ID_EDIT_GROUP_CLIPBOARD		 = 3027;
		public const int ID_EDIT_CLIPBOARD_CUT		 = 3028;
		public const int ID_EDIT_CLIPBOARD_COPY		 = 3029;
		public const int ID_EDIT_CLIPBOARD_COPY_ALL		 = 3030;
		public const int ID_EDIT_CLIPBOARD_PASTE		 = 3031;

		public const int ID_TAB_REVIEW		= 4000;
		public const int ID_REVIEW_GROUP_COMMENT		 = 4001;
		public const int ID_REVIEW_PREVIOUS		 = 4002;
		public const int ID_REVIEW_NEXT		 = 4003;
		public const int ID_REVIEW_ADD_STICKER_NOTE		 = 4004;
		/// <summary>
		/// Declared before 4005 but numbered 4008, so declaration order does not match value order
		/// here; the next free Review value is 4009.
		/// </summary>
		public const int ID_REVIEW_GROUP_TITLES		 = 4008;
		public const int ID_REVIEW_HEADERS_AND_FOOTERS		 = 4005;
		public const int ID_REVIEW_GROUP_ATTACH		 = 4006;
		public const int ID_REVIEW_ATTACHMENTS		 = 4007;

		/// <summary>
		/// Options ends at 5006, and Help ends at 6007.
		/// </summary>
		public const int ID_TAB_OPTIONS		= 5000;
		public const int ID_OPTIONS_GROUP_LANGUAGE		 = 5001;
		public const int ID_OPTIONS_CURRENT_LANGUAGE		 = 5002;
		public const int ID_OPTIONS_ENGLISH		 = 5003;
		public const int ID_OPTIONS_FRENCH		 = 5004;
		public const int ID_OPTIONS_GROUP_DEFAULT		 = 5005;
		public const int ID_OPTIONS_MAKE_DEFAULT = 5006;

		public const int ID_TAB_HELP		= 6000;
		public const int ID_HELP_GROUP_HELP		 = 6001;
		public const int ID_HELP_GROUP_PRODUCT		 = 6002;
		public const int ID_HELP_USER_GUIDE		 = 6003;
		public const int ID_HELP_CHECK_FOR_UPDATES		 = 6004;
		public const int ID_HELP_ABOUT		 = 6005;
		public const int ID_HELP_GROUP_REGISTRATION		 = 6006;
		public const int ID_HELP_REGISTER		 = 6007;

		/// <summary>
		/// Sits alone at 9000, clear of every tab block from 1000 through 6999.
		/// </summary>
		public const int ID_DUMMY		= 9000;
	}
}
