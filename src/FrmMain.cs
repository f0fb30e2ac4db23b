/*
 * Runs the main MDI window of a PDF editor: it builds a ribbon, a status strip and two docking
 * panes, and forwards most commands to the active FrmPDFView child. Each ribbon, popup, shortcut
 * and quick-access control carries a numeric Id. CommandBars_Execute switches on that Id to act,
 * and CommandBars_UpdateEvent uses the same Id to enable, disable or check the control from the
 * active child's state. Setup runs in a fixed order: the constructor loads the skin and creates
 * controls, Load builds icons, ribbon, status bar, panes and workspace and opens any command-line
 * file, and Shown may raise the expiry dialog. Child views push page and zoom changes back through
 * FrmPDFView_CurrentPage and OnZoomChanged, which keep the page boxes, zoom label and slider in
 * step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AxXtremeCommandBars;
using AxXtremeDockingPane;
using AxXtremeSkinFramework;
using XtremeCommandBars;
using XtremeSkinFramework;
using pdftron;
using pdftron.PDF;
using pdftron.Filters;
using pdftron.SDF;
using XComponent.SliderBar;
using Point = System.Drawing.Point;

namespace PDFEditor
{
    /// <summary>
    /// MDI container window, made so by IsMdiContainer in InitializeComponent. Its MdiClient is
    /// located in Load by scanning Controls and handed to the command bars and docking panes. Child
    /// windows are FrmPDFView instances created by CreateNewPdfFile and OpenPdfFile.
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// Command IDs for the View tab and the system menu. Each constant is given to a ribbon
        /// control as its Id, and the same number is matched in CommandBars_Execute and
        /// CommandBars_UpdateEvent. The ranges follow the tabs: 1000s View, 2000s Convert, 3000s
        /// Edit, 4000s Review, 5000s Options, 6000s Help. The numbering carries a rule: when no
        /// document is open, UpdateEvent keeps any ribbon control with an Id above 5000 enabled.
        /// Moving a command across that boundary therefore changes whether it works with no
        /// document open.
        /// </summary>
        private const int ID_FILE_NEW = 1002;
        private const int ID_FILE_OPEN = 1003;
        private const int ID_FILE_CLOSE = 1004;
        private const int ID_FILE_SENDBYMAIL = 1005;
        private const int ID_VIEW_ZOOM = 1006;
        private const int ID_FILE_SAVE = 1007;
        private const int ID_FILE_SAVE_As = 1008;
        private const int ID_VIEW_PDFOUTLINESIG = 1009;
        private const int ID_FILE_PRINT = 1010;
        private const int ID_FILE_PRINT_SETUP = 1011;
        private const int ID_VIEW_THUMBS_PANE = 1012;
        private const int ID_FILE_FIND = 1013;
        private const int ID_FILE_ZOOM_IN = 1015;
        private const int ID_FILE_ZOOM_OUT = 1016;
        private const int ID_VIEW_ZOOM_IN_WIN = 1017;
        private const int ID_FILE_SINGLE = 1018;
        private const int ID_FILE_CONTINUOS = 1019;
        private const int ID_FILE_FACING = 1020;
        private const int ID_FILE_FACING_CONTINUOS = 1021;
        private const int ID_VIEW_ACTUAL_SIZE = 1023;
        private const int ID_VIEW_FIT_PAGE = 1024;
        private const int ID_VIEW_FIT_WIDTH = 1025;
        private const int ID_VIEW_ROTATE_LEFT = 1027;
        private const int ID_VIEW_ROTATE_RIGHT = 1028;
        private const int ID_VIEW_ZOOM400 = 1029;
        private const int ID_VIEW_ZOOM200 = 1030;
        private const int ID_VIEW_ZOOM150 = 1031;
        private const int ID_VIEW_ZOOM100 = 1032;
        private const int ID_VIEW_ZOOM75 = 1033;
        private const int ID_VIEW_ZOOM50 = 1034;
        private const int ID_VIEW_ZOOM25 = 1035;

        /// <summary>
        /// Convert tab IDs. ID_OFFICE_TO_PDF_WORD, EXCEL, POWERPOINT, COMBINE and OTHERS are named
        /// one by one in UpdateEvent, so they stay enabled with no document open. The two export
        /// IDs do not and are disabled then.
        /// </summary>
        private const int ID_OFFICE_TO_PDF_WORD = 2002;
        private const int ID_OFFICE_TO_PDF_EXCEL = 2003;
        private const int ID_OFFICE_TO_PDF_POWERPOINT = 2004;
        private const int ID_OFFICE_TO_PDF_COMBINE = 2005;
        private const int ID_OFFICE_TO_WORD = 2007;
        private const int ID_OFFICE_TO_IMAGE = 2008;
        private const int ID_OFFICE_TO_PDF_OTHERS = 2009;

        /// <summary>
        /// Edit tab IDs. Several of these values also appear as bare literals elsewhere in the
        /// class: 3007, 3008 and 3010 to 3013 in Execute, 3028, 3029 and 3031 in UpdateEvent, and
        /// 3022 and 3023 in SetFontMenuGroupAttributes. Changing a constant here does not move
        /// those cases. IDs 3018 (Go To Page button), 3019 (page edit box) and 3020 (its hidden
        /// label) have no constant at all.
        /// </summary>
        private const int ID_TEXT_SELECT = 3002;
        private const int ID_TEXT_DRAG_DROP = 3003;
        private const int ID_TEXT_INSERT = 3004;
        private const int ID_TEXT_EDIT = 3005;
        private const int ID_TEXT_IMAGE_MOVE_RESIZE = 3007;
        private const int ID_TEXT_IMAGE_INSERT = 3008;
        private const int ID_TEXT_PAGE_INSERT = 3010;
        private const int ID_TEXT_PAGE_MOVE = 3011;
        private const int ID_TEXT_PAGE_DELETE = 3012;
        private const int ID_TEXT_PAGE_ROTATE = 3013;
        /// <summary>
        /// Used only as the group Id of the Navigation group on the Edit tab, not as a command.
        /// </summary>
        private const int ID_TOOLS_BASE = 3014;
        private const int ID_TEXT_NAV = 3015;
        private const int ID_TEXT_PREV_PAGE = 3016;
        private const int ID_TEXT_NEXT_PAGE = 3017;
        /// <summary>
        /// ID_GROUP_FONT and ID_GROUP_CLIPBOARD are group Ids. The two groups they create are kept
        /// in the GroupFont and GroupClipboard fields so that tool commands can show or hide them.
        /// </summary>
        private const int ID_GROUP_FONT = 3021;
        private const int ID_FONTNAME = 3022;
        private const int ID_FONTSIZE = 3023;
        private const int ID_FORMAT_BOLD = 3024;
        private const int ID_HIGHLIGHT_COLOR = 3025;
        private const int ID_TEXTCOLOR = 3026;
        private const int ID_GROUP_CLIPBOARD = 3027;
        private const int ID_CUT = 3028;
        private const int ID_COPY = 3029;
        private const int ID_COPY_ALL = 3030;
        private const int ID_PASTE = 3031;

        /// <summary>
        /// Review tab IDs. ID_FORMAT_THUMBNAILS drives the button labelled Attachments, which
        /// toggles docking pane 1.
        /// </summary>
        private const int ID_VIEW_PREVSTICKYNOTE = 4002;
        private const int ID_VIEW_NEXTSTICKYNOTE = 4003;
        private const int ID_VIEW_ADDSTICKYNOTE = 4004;
        private const int ID_FORMAT_HEADER_FOOTER = 4005;
        private const int ID_FORMAT_THUMBNAILS = 4007;

        /// <summary>
        /// Options tab IDs. Execute matches ID_HELP_DEFAULT by its literal value 5006. All of these
        /// exceed 5000, so they stay enabled when no document is open.
        /// </summary>
        private const int ID_LANGS_MENU = 5002;
        private const int ID_LANGS_ENGLISH = 5003;
        private const int ID_LANGS_FRENCH = 5004;
        private const int ID_HELP_DEFAULT = 5006;

        /// <summary>
        /// Help tab IDs. ID_HELP_USERGUIDE, ID_HELP_ABOUT and ID_HELP_REGISTER are three of the
        /// four IDs that still run after the trial has expired.
        /// </summary>
        private const int ID_HELP_USERGUIDE = 6003;
        private const int ID_HELP_UPDATE = 6004;
        private const int ID_HELP_ABOUT = 6005;
        private const int ID_HELP_REGISTER = 6007;

        /// <summary>
        /// ID_VIEW_HELP is the fourth ID let through the expiry gate; Execute uses it only to hide
        /// the Font and Clipboard groups. ID_APP_EXIT is the system-menu Exit item, which closes
        /// this form.
        /// </summary>
        private const int ID_VIEW_HELP = 9604;
        private const int ID_APP_EXIT = 57665;

        /// <summary>
        /// Static pointer to the FrmMain most recently constructed, assigned first thing in the
        /// constructor. Other classes can reach the main window through it without holding a
        /// reference.
        /// </summary>
        public static FrmMain Me = null;

        /// <summary>
        /// ActiveX host for the ribbon, status bar, key bindings, icon list and tab workspace. It
        /// is created in InitializeComponent, where its Execute, UpdateEvent, ResizeEvent and
        /// ResizeClient events are wired. Everything built in Load hangs off it.
        /// </summary>
        private AxCommandBars CommandBars;
        /// <summary>
        /// These two settings objects are created in the constructor only to point their
        /// Office2007Images at Blue.dll in skinFolder. The skin framework field below is static, so
        /// other forms can reach the loaded skin.
        /// </summary>
        public CommandBarsGlobalSettings CommandBarsGlobalSettings;
        public SkinFrameworkGlobalSettings SkinFrameworkGlobalSettings;
        public XtremeDockingPane.DockingPaneGlobalSettings DockingPaneGlobalSettings;
        /// <summary>
        /// Created in the constructor before InitializeComponent and added to Controls. The open
        /// dialogs in Execute pass it as their owner window.
        /// </summary>
        public static AxSkinFramework skinFramework = null;


        private IContainer components = null;

        /// <summary>
        /// Docking-pane host with two panes: Id 1 titled Attachments and Id 2 titled Search, both
        /// made in LoadMDIDockingPanes. The ID_FILE_FIND, ID_FORMAT_THUMBNAILS and PBoxFind
        /// handlers address them by those numeric Ids.
        /// </summary>
        private AxDockingPane MDIDockingPaneManager;
        /// <summary>
        /// Both pane forms are created together with FrmMain and live as long as it does.
        /// MDIDockingPaneManager_AttachPaneEvent embeds them by window handle when their pane is
        /// attached.
        /// </summary>
        private FrmPaneAttachments frmPaneAttachments = new FrmPaneAttachments();
        private FrmPaneSearch frmPaneSearch = new FrmPaneSearch();
        /// <summary>
        /// Tab strip over the MDI area, returned by ShowTabWorkspace in Load. It is null until Load
        /// runs.
        /// </summary>
        public TabWorkspace Workspace;

        /// <summary>
        /// Path given to the constructor. Load passes it to OpenPdfFile when its Length is above
        /// zero and the trial has not expired.
        /// </summary>
        string CmdLineArgs = null;

        /// <summary>
        /// m_isSoftwareExpired is read once, in Load. m_isSoftwareRegistered is read in the
        /// constructor and in Load, and again after each expiry dialog closes, so a registration
        /// made from that dialog unlocks commands at once. IsTrialVersionExpired combines the two.
        /// </summary>
        private bool m_isSoftwareExpired = false;
        private bool m_isSoftwareRegistered = false;
        /// <summary>
        /// Set in CreateRibbonBar. Text Insert and Text Edit show GroupFont and hide
        /// GroupClipboard. Select, Move/Delete and Image Move/Resize do the opposite. ID_VIEW_HELP
        /// hides both.
        /// </summary>
        private RibbonGroup GroupFont = null;
        private RibbonGroup GroupClipboard = null;
        /// <summary>
        /// Both are false at rest. ZoomChangedThruTBar is true from a slider move until the zoom
        /// callback it causes. MuteTBar is true while the callback writes the slider's Value.
        /// </summary>
        private bool ZoomChangedThruTBar = false;
        private bool MuteTBar = false;
        /// <summary>
        /// Executable folder plus a trailing Resources folder with its own backslash, so file names
        /// can be appended directly, as in skinFolder + "Blue.dll".
        /// </summary>
        public static string skinFolder;


        /// <summary>
        /// The steps run in this order: skin host created and loaded, controls built by
        /// InitializeComponent, flat style applied to the buttons just built, command-bar and
        /// docking image paths set, registration read. SetFlatStyle walks the Controls tree, so it
        /// finds nothing if moved before InitializeComponent.
        /// </summary>
        public FrmMain(string args)
        {
            CmdLineArgs = args;
            Me = this;

            // GetDirectoryName returns the folder without a trailing backslash, which is why the
            // literal supplies both separators.
            skinFolder = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\Resources\";
            skinFramework = new AxXtremeSkinFramework.AxSkinFramework();
            // BeginInit and EndInit bracket the ActiveX host's addition to Controls, following the
            // ISupportInitialize contract, so the control is initialised once it belongs to the
            // form.
            skinFramework.BeginInit();
            Controls.Add(skinFramework);
            skinFramework.EndInit();

            // Loads Gray.nb from the Resources folder with NormalBlue.ini as the entry inside it.
            // The handle-based ApplyWindow calls in ApplySkinOnChild rely on this skin being
            // loaded.
            skinFramework.LoadSkin(skinFolder + @"Gray.nb", "NormalBlue.ini");

            InitializeComponent();

            SetFlatStyle(this);
            CommandBarsGlobalSettings = new CommandBarsGlobalSettingsClass();
            CommandBarsGlobalSettings.Office2007Images = skinFolder + @"Blue.dll";
            DockingPaneGlobalSettings = new XtremeDockingPane.DockingPaneGlobalSettingsClass();
            DockingPaneGlobalSettings.Office2007Images = skinFolder + @"Blue.dll";

            // First registration read. Load reads it again together with the expiry state before
            // the title and ribbon are built.
            m_isSoftwareRegistered = RegistrationManager.Me.IsRegistered();




            // InitializeComponent already sets Maximized; Load and Shown set it again.
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Depth-first walk: every Button found at any depth gets FlatStyle.System, and any control
        /// with children is descended into whether or not it is a Button. With no child controls
        /// the loop body never runs.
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
        /// Same recursive walk as SetFlatStyle, but it hands each control's window handle, as a
        /// 32-bit int, to the skin framework. Reading Handle creates the native window if it does
        /// not exist yet, so this also forces window creation down the tree.
        /// </summary>
        private void ApplySkinOnChild(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                skinFramework.ApplyWindow(c.Handle.ToInt32());
                if (c.HasChildren)
                {
                    ApplySkinOnChild(c);
                }
            }
        }

        /// <summary>
        /// Runs on both show and hide. Each run reskins the whole tree, including controls added
        /// since the last run, such as MDI children living under the MdiClient.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            ApplySkinOnChild(this);
        }

        /// <summary>
        /// Gives other classes the search form that pane 2 hosts.
        /// </summary>
        public FrmPaneSearch SearchPane
        {
            get
            {
                return frmPaneSearch;
            }
        }


        /// <summary>
        /// Returns the active menu bar as a RibbonBar, or null if it is not one. The ribbon only
        /// exists after CreateRibbonBar runs in Load, and callers use the result directly for
        /// FindControl lookups.
        /// </summary>
        private RibbonBar RibbonBar()
        {
            return CommandBars.ActiveMenuBar as RibbonBar;
        }

        public AxCommandBars GetCommandBars()
        {
            return CommandBars;
        }

        /// <summary>
        /// Builds a child view and returns whether it was shown. The page callback is registered
        /// before the document is created, so page changes during creation already reach the status
        /// box. On success the child is shown maximized, handed to the command bars' frame
        /// handling, hooked to OnZoomChanged and then set to zoom 1. The subscription comes before
        /// ZoomTo(1) so that first zoom updates the label to 100% and the slider to 20. On failure
        /// the unshown form is left and false returned; Execute ignores the result.
        /// </summary>
        bool CreateNewPdfFile()
        {
            FrmPDFView frm_pdfview = new FrmPDFView(this);
            frm_pdfview.SetCurrentPageProc(FrmPDFView_CurrentPage, null);
            if (frm_pdfview.CreateNewPdfFile())
            {
                frm_pdfview.Show();
                frm_pdfview.WindowState = FormWindowState.Maximized;
                CommandBars.EnableOffice2007FrameHandle(frm_pdfview.Handle.ToInt32());
                frm_pdfview.OnZoomChanged += FrmPDFView_OnZoomChanged;
                frm_pdfview.ZoomTo(1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sequence as CreateNewPdfFile but loads filePath through OpenPDF. Open, the three
        /// office conversions, Combine and the command-line path in Load all go through here.
        /// </summary>
        bool OpenPdfFile(string filePath)
        {
            FrmPDFView frm_pdfview = new FrmPDFView(this);
            frm_pdfview.SetCurrentPageProc(FrmPDFView_CurrentPage, null);
            if (frm_pdfview.OpenPDF(filePath))
            {
                frm_pdfview.Show();
                frm_pdfview.WindowState = FormWindowState.Maximized;
                CommandBars.EnableOffice2007FrameHandle(frm_pdfview.Handle.ToInt32());
                frm_pdfview.OnZoomChanged += FrmPDFView_OnZoomChanged;
                frm_pdfview.ZoomTo(1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for the unregistered-and-expired pair. Registered and expired gives false,
        /// unregistered and not expired gives false.
        /// </summary>
        private bool IsTrialVersionExpired()
        {
            return ((!m_isSoftwareRegistered) && m_isSoftwareExpired);
        }

        /// <summary>
        /// Central handler for every control Id. After the expiry gate, one switch picks the
        /// action. Most cases take ActiveMdiChild as FrmPDFView and do nothing when that is null,
        /// either because no document is open or because the active child is some other form.
        /// </summary>
        private void CommandBars_Execute(object sender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent e)
        {
            // Once the trial has expired, only four IDs get past this check: ID_VIEW_HELP,
            // register, about and user guide. Any other command shows the expiry dialog and then
            // re-reads registration. m_isSoftwareExpired is not changed, so the gate keeps firing
            // until registration succeeds.
            if (IsTrialVersionExpired() && e.control.Id != ID_VIEW_HELP
                && e.control.Id != ID_HELP_REGISTER && e.control.Id != ID_HELP_ABOUT
                && e.control.Id != ID_HELP_USERGUIDE)
            {
                FrmExpirationMsg frm = new FrmExpirationMsg();
                frm.ShowDialog();
                m_isSoftwareRegistered = RegistrationManager.Me.IsRegistered();
                return;
            }

            switch (e.control.Id)
            {
                // Hides both context groups; their Visible is reached through the IRibbonGroup
                // interface.
                case ID_VIEW_HELP:
                    ((IRibbonGroup)GroupFont).Visible = false;
                    ((IRibbonGroup)GroupClipboard).Visible = false;
                    return;
                case ID_APP_EXIT:
                    this.Close();
                    return;
                case ID_FILE_NEW:
                    CreateNewPdfFile();
                    return;
                case ID_FILE_OPEN:
                    {
                        // The filter offers image types as well as PDF, but every chosen path goes
                        // to OpenPdfFile. Whether a non-PDF opens is decided by
                        // FrmPDFView.OpenPDF. CheckFileExists and CheckPathExists make the dialog
                        // reject names that are not on disk.
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.CheckFileExists = true;
                        dlg.CheckPathExists = true;
                        dlg.Filter = "PDF (*.pdf)|*.pdf|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png|TIF (*.tif)|*.tif|All files (*.*)|*.*";
                        dlg.DefaultExt = ".pdf";
                        // The skin host is passed as the dialog's owner window.
                        if (dlg.ShowDialog(skinFramework) == DialogResult.OK)
                        {
                            OpenPdfFile(dlg.FileName);
                        }
                    }
                    return;
                case ID_FILE_CLOSE:
                    {
                        // Closing is handed to the child's own Close; anything it does on closing,
                        // such as prompting to save, lives in FrmPDFView.
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.Close();
                        }
                    }
                    return;
                // Attaches the child's FilePath as it stands and opens the mail popup with empty
                // subject and body strings.
                case ID_FILE_SENDBYMAIL:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            MAPI mapi = new MAPI();
                            mapi.AddAttachment(child.FilePath);
                            mapi.SendMailPopup("", "");
                        }
                    }
                    return;
                case ID_FILE_SAVE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.Save();
                        }
                    }
                    return;
                case ID_FILE_SAVE_As:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SaveAs();
                        }
                    }
                    return;
                // For an unregistered copy, ApplyWatermark runs on the child before Print.
                // Registration is queried live here rather than through m_isSoftwareRegistered, so
                // registering mid-session affects the next print.
                case ID_FILE_PRINT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            if (!RegistrationManager.Me.IsRegistered())
                            {
                                child.ApplyWatermark();
                            }
                            child.Print();
                        }
                    }
                    return;
                case ID_FILE_PRINT_SETUP:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.PrintSetup();
                        }
                    }
                    return;
                // Toggles pane 2 (Search): shows it if closed, closes it if open. Ctrl+F and
                // PBoxFind_Click lead to the same toggle.
                case ID_FILE_FIND:
                    {
                        if (MDIDockingPaneManager.get_Panes(2).Closed)
                            MDIDockingPaneManager.ShowPane(2);
                        else
                            MDIDockingPaneManager.get_Panes(2).Close();
                    }
                    return;

                // Ribbon zoom in and out are left to the child's own ZoomIn and ZoomOut. The
                // status-bar buttons instead double or halve and clamp to 0.25 to 4.
                case ID_FILE_ZOOM_IN:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomIn();
                        }
                    }
                    return;
                case ID_FILE_ZOOM_OUT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomOut();
                        }
                    }
                    return;
                // Fixed presets where 1 means 100%: 4, 2, 1.5, 1, 0.75, 0.5 and 0.25.
                // LblZoom_Click ticks the popup item whose factor equals the current zoom exactly.
                case ID_VIEW_ZOOM400:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(4);
                        }
                    }
                    return;
                case ID_VIEW_ZOOM200:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(2);
                        }
                    }
                    return;
                case ID_VIEW_ZOOM150:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(1.5);
                        }
                    }
                    return;
                case ID_VIEW_ZOOM100:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(1);
                        }
                    }
                    return;
                case ID_VIEW_ZOOM75:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(.75);
                        }
                    }
                    return;
                case ID_VIEW_ZOOM50:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(.50);
                        }
                    }
                    return;
                case ID_VIEW_ZOOM25:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(.25);
                        }
                    }
                    return;


                // Presentation modes. UpdateEvent ticks whichever of these four buttons matches
                // GetPagePresentationMode.
                case ID_FILE_SINGLE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.PageSingle();
                        }
                    }
                    return;
                case ID_FILE_CONTINUOS:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.PageSingleContinuous();
                        }
                    }
                    return;
                case ID_FILE_FACING:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.PageFacing();
                        }
                    }
                    return;
                case ID_FILE_FACING_CONTINUOS:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.PageFacingContinuous();
                        }
                    }
                    return;
                // Same call as the 100% preset. UpdateEvent ticks Actual Size whenever the page
                // view mode is e_zoom, so any explicit zoom shows it as ticked.
                case ID_VIEW_ACTUAL_SIZE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.ZoomTo(1);
                        }
                    }
                    return;
                case ID_VIEW_FIT_PAGE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.FitPage();
                        }
                    }
                    return;
                case ID_VIEW_FIT_WIDTH:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.FitWidth();
                        }
                    }
                    return;


                // Rotation is delegated to the child view in either direction.
                case ID_VIEW_ROTATE_LEFT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.RotateCounterClockwise();
                        }
                    }
                    return;
                case ID_VIEW_ROTATE_RIGHT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.RotateClockwise();
                        }
                    }
                    return;


                // Toggles pane 1, the Attachments pane, in the same show-if-closed-else-close way
                // as Find.
                case ID_FORMAT_THUMBNAILS:
                    if (MDIDockingPaneManager.get_Panes(1).Closed)
                        MDIDockingPaneManager.ShowPane(1);
                    else
                        MDIDockingPaneManager.get_Panes(1).Close();
                    return;

                // Add Sticky Note switches the child into the sticker-note tool. UpdateEvent ticks
                // the button while that tool mode is active. Next and Previous are enabled only
                // when DocHasAnnot is true.
                case ID_VIEW_ADDSTICKYNOTE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_addStickerNote);
                        }
                    }
                    return;
                case ID_VIEW_NEXTSTICKYNOTE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.GotoNextStickyNote();
                        }
                    }
                    return;
                case ID_VIEW_PREVSTICKYNOTE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.GotoPreviousStickyNote();
                        }
                    }
                    return;
                // The dialog works on the child's PDFDoc. Only an OK result passes its
                // HeaderFooterInfo to InsertHeaderFooter, so Cancel leaves the document unchanged.
                case ID_FORMAT_HEADER_FOOTER:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            FrmHeaderFooter frmHeaderFooter = new FrmHeaderFooter(child.GetPDFDoc());
                            if (frmHeaderFooter.ShowDialog() == DialogResult.OK)
                            {
                                HeaderFooterInfo headerFooterInfo = frmHeaderFooter.HeaderFooterInfo;
                                child.InsertHeaderFooter(headerFooterInfo);
                            }
                        }
                    }
                    return;


                // Office imports share one pattern: pick a file, pass it to
                // PrintingManager.ConvToPDF, open the path it returns. Only the dialog filter
                // (.doc, .xls, .ppt) differs. The call completes before OpenPdfFile runs, so the
                // conversion blocks this handler.
                case ID_OFFICE_TO_PDF_WORD:
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.CheckFileExists = true;
                        dlg.CheckPathExists = true;
                        dlg.Filter = "MS Word Documents (*.doc)|*.doc|All files (*.*)|*.*";
                        if (dlg.ShowDialog(skinFramework) == DialogResult.OK)
                        {
                            string outputDoc = PrintingManager.Me.ConvToPDF(dlg.FileName);
                            OpenPdfFile(outputDoc);
                        }
                    }
                    return;
                case ID_OFFICE_TO_PDF_EXCEL:
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.CheckFileExists = true;
                        dlg.CheckPathExists = true;
                        dlg.Filter = "MS Excel Workbooks (*.xls)|*.xls|All files (*.*)|*.*";
                        if (dlg.ShowDialog(skinFramework) == DialogResult.OK)
                        {
                            string outputDoc = PrintingManager.Me.ConvToPDF(dlg.FileName);
                            OpenPdfFile(outputDoc);
                        }
                    }
                    return;
                case ID_OFFICE_TO_PDF_POWERPOINT:
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.CheckFileExists = true;
                        dlg.CheckPathExists = true;
                        dlg.Filter = "MS Powerpoint presentations (*.ppt)|*.ppt|All files (*.*)|*.*";
                        if (dlg.ShowDialog(skinFramework) == DialogResult.OK)
                        {
                            string outputDoc = PrintingManager.Me.ConvToPDF(dlg.FileName);
                            OpenPdfFile(outputDoc);
                        }
                    }
                    return;

                // Does no conversion; it only shows guidance on printing to PDF from other
                // programs.
                case ID_OFFICE_TO_PDF_OTHERS:
                    {
                        string message = "Classic PDF can instantly convert 500+ file formats to PDF " +
                            "with Classic PDF Printer!\r\nTo access Classic PDF Printer, open your file in its " +
                            "associated program (example: open an email using Microsoft Outlook, open a web " +
                            "page using Internet Explorer or Mozilla Firefox, etc.), Click on File in the menu " +
                            "bar, then click on Print and then select \"Classic PDF Printer\" as printer name. Now click " +
                            "on the OK button. Your document will be converted to PDF instantly.";

                        MessageBox.Show(message, Application.ProductName);
                    }
                    return;

                // Combine and Export to Image are the two Convert commands handled by methods
                // further down.
                case ID_OFFICE_TO_PDF_COMBINE:
                    this.CombineFiles();
                    return;

                // For an unregistered copy the document is saved first. Only FilePath, not the
                // open PDFDoc, is passed to the converter.
                case ID_OFFICE_TO_WORD:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            if (!RegistrationManager.Me.IsRegistered())
                            {
                                child.Save();
                            }
                            PDF2WordManager.Me.ConvertPDF2Word(child.FilePath);
                        }
                    }
                    return;

                case ID_OFFICE_TO_IMAGE:
                    this.ExportToImage();
                    return;


                // Hand tool: pan mode plus single continuous layout. UpdateEvent ticks it while
                // the tool mode is e_pan.
                case ID_TEXT_NAV:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_pan);
                            child.PageSingleContinuous();
                        }
                    }
                    return;
                case ID_TEXT_NEXT_PAGE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.NextPage();
                        }
                    }
                    return;
                case ID_TEXT_PREV_PAGE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.PrevPage();
                        }
                    }
                    return;
                // Go To Page button: flips the page edit 3019 and then sets label 3020 to the
                // edit's new visibility, so both show or hide together. FindControl searches the
                // whole ribbon by Id; these controls exist only on the Edit tab.
                case 3018:
                    {
                        CommandBarEdit commandBarEdit = (CommandBarEdit)RibbonBar().FindControl(null, 3019, null, null);
                        commandBarEdit.Visible = !commandBarEdit.Visible;
                        CommandBarControl commandBarLabel = (CommandBarControl)RibbonBar().FindControl(null, 3020, null, null);
                        commandBarLabel.Visible = commandBarEdit.Visible;
                        return;
                    }
                // Raised when the page edit commits its text. When no PDF view is active the box
                // is cleared; the break leaves the switch, and the method then ends as a return
                // would.
                case 3019:
                    {
                        FrmPDFView frm = ActiveMdiChild as FrmPDFView;

                        CommandBarEdit commandBarEdit = (CommandBarEdit)RibbonBar().FindControl(null, 3019, null, null);

                        if (frm == null)
                        {
                            commandBarEdit.Text = "";
                            break;
                        }
                        else
                        {
                            // Trailing characters are cut one at a time until int.TryParse
                            // succeeds. For example "12 of 40" shrinks to "12 ", which parses as
                            // 12 because trailing spaces are allowed, so page 12 is requested.
                            // Text with no leading number, such as "abc", shrinks to empty and
                            // just restores the "current of count" display. The box is rewritten
                            // from the view afterwards, so it shows the page the view actually
                            // accepted.
                            string strInput = commandBarEdit.Text;
                            while (true)
                            {
                                if (strInput.Length == 0)
                                {
                                    commandBarEdit.Text = frm.GetCurrentPage() + " of " + frm.GetPageCount();
                                    break;
                                }

                                int page = -1;
                                if (int.TryParse(strInput, out page))
                                {
                                    frm.SetCurrentPage(page);
                                    commandBarEdit.Text = frm.GetCurrentPage() + " of " + frm.GetPageCount();
                                    break;
                                }
                                else
                                {
                                    strInput = strInput.Substring(0, strInput.Length - 1);
                                }
                            }
                        }
                        return;
                    }
                // 3007 is ID_TEXT_IMAGE_MOVE_RESIZE: image move tool with the Clipboard group
                // shown. 3008 is ID_TEXT_IMAGE_INSERT.
                case 3007:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_imageMoveResize);
                            ((IRibbonGroup)GroupClipboard).Visible = true;
                            ((IRibbonGroup)GroupFont).Visible = false;
                        }
                    }
                    return;
                case 3008:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.InsertImage();
                        }
                    }
                    return;

                // Page operations 3012 (delete), 3013 (rotate), 3011 (move) and 3010 (insert)
                // share one pattern. A dialog gets the PDFDoc and the current page, and on OK the
                // view is refreshed and switched to single then single continuous. Whatever mode
                // was active before, the view ends in single continuous after any confirmed page
                // change.
                case 3012:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            FrmPageDelete frm = new FrmPageDelete(child.GetPDFDoc(), child.GetCurrentPage());
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                child.UpdateView();
                                child.PageSingle();
                                child.PageSingleContinuous();
                            }
                        }
                    }
                    return;
                case 3013:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            FrmPageRotate frm = new FrmPageRotate(child.GetPDFDoc(), child.GetCurrentPage());
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                child.UpdateView();
                                child.PageSingle();
                                child.PageSingleContinuous();
                            }
                        }
                    }
                    return;
                case 3011:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            FrmPageMove frm = new FrmPageMove(child.GetPDFDoc(), child.GetCurrentPage());
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                child.UpdateView();
                                child.PageSingle();
                                child.PageSingleContinuous();
                            }
                        }
                    }
                    return;
                case 3010:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            FrmPageInsert frm = new FrmPageInsert(child.GetPDFDoc(), child.GetCurrentPage());
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                child.UpdateView();
                                child.PageSingle();
                                child.PageSingleContinuous();
                            }
                        }
                    }
                    return;

                // Text tools set the child's tool mode and swap the context groups. Selecting and
                // moving show Clipboard, inserting and editing show Font.
                case ID_TEXT_SELECT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_text_struct_select);
                            ((IRibbonGroup)GroupClipboard).Visible = true;
                            ((IRibbonGroup)GroupFont).Visible = false;
                        }
                    }
                    return;
                case ID_TEXT_DRAG_DROP:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_textMoveDelete);
                            ((IRibbonGroup)GroupClipboard).Visible = true;
                            ((IRibbonGroup)GroupFont).Visible = false;
                        }
                    }
                    return;
                case ID_TEXT_INSERT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_textInsert);
                            ((IRibbonGroup)GroupFont).Visible = true;
                            ((IRibbonGroup)GroupClipboard).Visible = false;
                        }
                    }
                    return;
                case ID_TEXT_EDIT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetToolMode(MyPDFView.CustomToolMode.e_textEdit);
                            ((IRibbonGroup)GroupFont).Visible = true;
                            ((IRibbonGroup)GroupClipboard).Visible = false;
                        }
                    }
                    return;


                // The selector reports an OLE color, laid out as 0x00BBGGRR, and FromOle turns it
                // into a Color. For example 0x0000FF becomes pure red.
                case ID_TEXTCOLOR:
                    {
                        CommandBarControlColorSelector control = e.control as CommandBarControlColorSelector;
                        Color clr = ColorTranslator.FromOle((int)control.Color);
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetTextColor(clr);
                        }
                    }
                    return;
                // The highlight popup's color is read the same way and passed to SetTextColor, the
                // same call the text color selector uses.
                case ID_HIGHLIGHT_COLOR:
                    {
                        CommandBarPopupColor control = e.control as CommandBarPopupColor;
                        Color clr = ColorTranslator.FromOle((int)control.Color);
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetTextColor(clr);
                        }
                    }
                    return;

                // Bold is toggled inside the child; UpdateEvent ticks the button from GetTextBold.
                case ID_FORMAT_BOLD:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetTextBold();
                        }
                    }
                    return;
                // The combo's text is taken as the font name without checking that it is
                // installed.
                case ID_FONTNAME:
                    {
                        CommandBarComboBox control = e.control as CommandBarComboBox;
                        string fontName = control.Text;
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetTextFont(fontName);
                        }
                    }
                    return;
                // Text that is not a whole number ends the handler before any view is touched. For
                // example "10.5" fails int.TryParse and changes nothing, while "12" applies size
                // 12.
                case ID_FONTSIZE:
                    {
                        CommandBarComboBox control = e.control as CommandBarComboBox;
                        int fontSize;
                        if (!int.TryParse(control.Text, out fontSize))
                            return;
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.SetTextFontSize(fontSize);
                        }
                    }
                    return;


                // Cut, Copy, Copy All and Paste go to the child. UpdateEvent enables Cut, Copy and
                // Paste from IsCutEnabled, IsCopyEnabled and IsPasteEnabled.
                case ID_CUT:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.Cut();
                        }
                    }
                    return;
                case ID_COPY:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.Copy();
                        }
                    }
                    return;
                case ID_COPY_ALL:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            child.CopyAllTextToClipboard();
                        }
                    }
                    return;
                // bForceText is true when the clicked control's parent bar title, lower-cased, is
                // "the ribbon", the title passed to AddRibbonBar. Paste from the ribbon forces
                // text; from any other bar it does not. Renaming the ribbon changes this outcome.
                case ID_PASTE:
                    {
                        FrmPDFView child = ActiveMdiChild as FrmPDFView;
                        if (child != null)
                        {
                            bool bForceText = false;
                            if (e.control.Parent.Title.ToLower() == "the ribbon")
                            {
                                bForceText = true;
                            }
                            else
                                bForceText = false;

                            child.Paste(bForceText);
                        }
                    }
                    return;

                // English is already the only language, so selecting it does nothing; French only
                // shows a notice.
                case ID_LANGS_ENGLISH: return;
                case ID_LANGS_FRENCH:
                    {
                        MessageBox.Show("The French Version is Coming Soon", Application.ProductName);
                    }
                    return;

                // 5006 is ID_HELP_DEFAULT. After a Yes, this same executable is started as a new
                // process with the /FileAssoc argument, and the current window carries on.
                case 5006:
                    {
                        DialogResult dr = MessageBox.Show("Would you like to make Classic PDF Editor the default application for opening pdf files?",
                            "File Association", MessageBoxButtons.YesNo);

                        if (dr == DialogResult.Yes)
                        {
                            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(Application.ExecutablePath, "/FileAssoc");
                            System.Diagnostics.Process.Start(psi);
                        }
                    }
                    return;

                // Opens the help file in the startup folder through its shell association.
                case ID_HELP_USERGUIDE:
                    System.Diagnostics.Process.Start(Application.StartupPath + @"\Classic PDF Editor.chm");
                    return;
                // Blocks the UI thread for 2000 ms, then shows a fixed message; nothing else is
                // checked in this handler.
                case ID_HELP_UPDATE:
                    {
                        System.Threading.Thread.Sleep(2000);
                        MessageBox.Show("You have the latest version", Application.ProductName);
                    }
                    return;
                case ID_HELP_ABOUT:
                    {
                        FrmAbout frm = new FrmAbout();
                        frm.ShowDialog();
                    }
                    return;
                // Shows the registration form only if unregistered, then checks again and drops
                // the unregistered suffix from the title on success. The Registration groups added
                // when the ribbon was built are not removed here.
                case ID_HELP_REGISTER:
                    {
                        if (!RegistrationManager.Me.IsRegistered())
                        {
                            FrmRegister regForm = new FrmRegister();
                            regForm.ShowDialog();
                            if (RegistrationManager.Me.IsRegistered())
                            {
                                this.Text = "Classic PDF Editor";
                            }
                        }
                        else
                        {
                            MessageBox.Show("Your copy of Classic PDF is already registered", Application.ProductName);
                        }
                    }
                    return;
            }
        }

        /// <summary>
        /// Centres PnlLoading on the form's outer size, which includes borders. For example a
        /// 1024×768 form and the 295×162 panel give (364, 303). BringToFront puts it above the MDI
        /// area and the command bars.
        /// </summary>
        public void ShowPBoxLoading(bool show)
        {
            if (show)
            {
                PnlLoading.Location = new Point((this.Width - PnlLoading.Width) / 2, (this.Height - PnlLoading.Height) / 2);
                PnlLoading.Visible = true;
                PnlLoading.BringToFront();
            }
            else
            {
                PnlLoading.Visible = false;
            }
        }

        /// <summary>
        /// The array is sized to the MDI child count and filled in MdiChildren order; each child is
        /// taken as an FrmPDFView. With no children it returns an empty array.
        /// </summary>
        public String[] GetAllOpenPDFPaths()
        {
            string[] allFilePaths = new string[this.MdiChildren.Length];
            int iIndex = 0;
            foreach (FrmPDFView frm in this.MdiChildren)
            {
                allFilePaths[iIndex++] = frm.FilePath;
            }
            return allFilePaths;
        }

        /// <summary>
        /// For an unregistered copy the watermark is applied before the export dialog receives the
        /// document. An OK result needs no further work here.
        /// </summary>
        void ExportToImage()
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                if (!RegistrationManager.Me.IsRegistered())
                {
                    child.ApplyWatermark();
                }

                FrmExportImage frmExportImage = new FrmExportImage(child.GetPDFDoc());
                if (frmExportImage.ShowDialog() == DialogResult.OK)
                {

                }
            }
        }

        /// <summary>
        /// Every selected path, PDFs included, goes through ConvToPDF. The converted paths are
        /// merged in selection order and the merged file is opened as a new child. Cancel or an
        /// empty selection does nothing.
        /// </summary>
        private void CombineFiles()
        {
            FrmCombineFiles frm = new FrmCombineFiles();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string[] allFilePaths = frm.AllFilePaths;

                if (allFilePaths.Length > 0)
                {
                    // convFilePaths[i] matches allFilePaths[i], so the dialog's order becomes the
                    // page order of the result.
                    string[] convFilePaths = new string[allFilePaths.Length];

                    for (int i = 0; i < allFilePaths.Length; i++)
                    {
                        convFilePaths[i] = PrintingManager.Me.ConvToPDF(allFilePaths[i]);
                    }

                    string combinedPath = CombinePDFFiles(convFilePaths);

                    OpenPdfFile(combinedPath);
                }
            }
        }

        /// <summary>
        /// Appends every page of each source, in array order, to a new document. Each source is
        /// closed once its pages are pushed, and the new document once saved. The result is saved
        /// under a random 10-character name in the local folder, and that path is returned.
        /// </summary>
        public string CombinePDFFiles(string[] allFilePaths)
        {
            // Starts from an empty document. If allFilePaths is empty, an empty document is still
            // saved and its path returned.
            PDFDoc combinePDFDoc = new PDFDoc();

            foreach (string srcPath in allFilePaths)
            {
                // pageNumber counts pages in step with the iterator but is only incremented.
                pdftron.PDF.PDFDoc srcDoc = new pdftron.PDF.PDFDoc(srcPath);
                PageIterator itr = srcDoc.GetPageIterator();

                int pageNumber = 1;
                for (; itr.HasNext(); itr.Next(), pageNumber++)
                {
                    Page page = itr.Current();
                    combinePDFDoc.PagePushBack(page);
                }

                srcDoc.Close();
            }

            // Builds the output as GetLocalPath() plus a 10-character random name and ".pdf".
            // e_remove_unused leaves unreferenced objects out of the saved file.
            string tempPath = FrmMain.GetLocalPath() + PrintingManager.GetRandomString(10) + ".pdf";
            combinePDFDoc.Save(tempPath, SDFDoc.SaveOptions.e_remove_unused);
            combinePDFDoc.Close();
            return tempPath;
        }

        /// <summary>
        /// Appends the backslash so callers can concatenate a file name directly, as
        /// CombinePDFFiles does.
        /// </summary>
        public static string GetLocalPath()
        {
            return GetLocalPathWithoutSlash() + @"\";
        }

        /// <summary>
        /// Builds USERPROFILE plus a fixed subfolder name and creates the folder if it is missing.
        /// Each call checks again, so a folder deleted while the program runs is recreated on next
        /// use.
        /// </summary>
        public static string GetLocalPathWithoutSlash()
        {
            string tempPath = Environment.GetEnvironmentVariable("USERPROFILE") +
                    "\\Classic PDF Editor Files";

            if (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);

            return tempPath;
        }

        /// <summary>
        /// Redraws the form whenever the command bars resize the client area left for the MDI
        /// workspace.
        /// </summary>
        private void CommandBars_ResizeClient(object sender, AxXtremeCommandBars._DCommandBarsEvents_ResizeClientEvent e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Wired in InitializeComponent, but does nothing.
        /// </summary>
        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Startup sequence. Order matters: icons are loaded by Id before CreateRibbonBar adds
        /// controls with those Ids, and the ribbon must exist before EnableFrameTheme is called on
        /// it. The panes are created before they get the command-bar dispatch, and the MDI client
        /// is handed to the command bars before ShowTabWorkspace is called.
        /// </summary>
        private void FrmMain_Load(object sender, System.EventArgs e)
        {
            // Both flags are read before the title and ribbon are built; AddRegistrationMenuItem
            // re-queries registration per tab.
            m_isSoftwareExpired = RegistrationManager.Me.IsSoftwareExpired();
            m_isSoftwareRegistered = RegistrationManager.Me.IsRegistered();

            if (!m_isSoftwareRegistered)
            {
                this.Text = "Classic PDF Editor (Unregistered Version)";
            }
            else
            {
                this.Text = "Classic PDF Editor";
            }

            // LoadIcons must come first: the ribbon controls pick up images registered under their
            // Ids.
            LoadIcons();
            CreateRibbonBar();

            // The status bar is made visible with a minimum height of 24 px to hold the embedded
            // strip.
            XtremeCommandBars.StatusBar _StatusBar = CommandBars.StatusBar;
            _StatusBar.Visible = true;
            _StatusBar.MinHeight = 24;

            // Replaces the background loaded from resources with a bitmap from the Graphics folder
            // next to the executable.
            PnlFind.BackgroundImage = new Bitmap(Application.StartupPath + "/Graphics/BGStatusBar.bmp");


            // Pane 101 takes PnlFind's window handle, so the find, page and zoom strip appears
            // inside the status bar. The stretch style lets it span the bar's width, which raises
            // PnlFind_SizeChanged.
            StatusBarPane _StatusBarPaneFind = _StatusBar.AddPane(101);
            PnlFind.BackColor = Color.FromArgb(229, 233, 240);
            _StatusBarPaneFind.Handle = PnlFind.Handle.ToInt32();
            _StatusBarPaneFind.Style = XTPStatusPaneStyle.SBPS_NOBORDERS | XTPStatusPaneStyle.SBPS_STRETCH;

            // Frame theme, metric refresh and layout recalculation run after all bars exist, so
            // they measure the finished ribbon and status bar.
            RibbonBar().EnableFrameTheme();
            CommandBars.PaintManager.RefreshMetrics();
            CommandBars.RecalcLayout();

            // Panes are created first and then bound to the command bars through their dispatch
            // interface.
            LoadMDIDockingPanes();
            MDIDockingPaneManager.SetCommandBars(CommandBars.GetDispatch());

            // IsMdiContainer makes WinForms add an MdiClient to Controls; that is the control
            // located here.
            foreach (Control c in this.Controls)
            {
                if (c is MdiClient)
                {
                    CommandBars.SetMDIClient(c.Handle.ToInt32());
                }
            }

            // Adds a tab per MDI child, with a close button on the selected tab only.
            Workspace = CommandBars.ShowTabWorkspace(true);
            Workspace.Flags = XTPWorkspaceButtons.xtpWorkspaceShowCloseSelectedTab;

            // A command-line file opens only while the trial has not expired.
            if (!IsTrialVersionExpired() && CmdLineArgs.Length > 0)
            {
                OpenPdfFile(CmdLineArgs);
            }

            WindowState = FormWindowState.Maximized;

            // FrmStickerLink.Me is shown as a 1×1 window at (0, 0) owned by this form.
            FrmStickerLink.Me.Location = new System.Drawing.Point(0, 0);
            FrmStickerLink.Me.Size = new Size(1, 1);
            FrmStickerLink.Me.Show(this);
        }

        /// <summary>
        /// Both panes are created and then closed at once, so the program starts with them hidden
        /// until Find or Attachments reopens them. The numeric Ids 1 and 2 are the ones
        /// AttachPaneEvent and the toggle handlers look for, so they must stay in step.
        /// </summary>
        private void LoadMDIDockingPanes()
        {
            MDIDockingPaneManager.Options.ThemedFloatingFrames = true;

            foreach (Control c in this.Controls)
            {
                if (c is MdiClient)
                {
                    MDIDockingPaneManager.SetMDIClient(c.Handle.ToInt32());
                }
            }

            // Creates pane 1 at 236×228 docked at the bottom; pane 2 is created at the same size
            // docked on the right.
            XtremeDockingPane.Pane p = MDIDockingPaneManager.CreatePane(1, 236, 228, XtremeDockingPane.DockingDirection.xtpPaneDockBottom, null);
            p.Title = "Attachments";
            p.Close();
            XtremeDockingPane.Pane p2 = MDIDockingPaneManager.CreatePane(2, 236, 228, XtremeDockingPane.DockingDirection.xtpPaneDockRight, null);
            p2.Title = "Search";
            p2.Close();

            MDIDockingPaneManager.Options.LunaColors = true;
            MDIDockingPaneManager.VisualTheme = XtremeDockingPane.VisualTheme.ThemeOffice2007;
            MDIDockingPaneManager.TabPaintManager.OneNoteColors = false;
            MDIDockingPaneManager.PanelPaintManager.OneNoteColors = false;
            MDIDockingPaneManager.TabPaintManager.ClientFrame = XtremeDockingPane.XTPTabClientFrame.xtpTabFrameNone;

            MDIDockingPaneManager.Options.ShowDockingContextStickers = true;
            MDIDockingPaneManager.Options.AlphaDockingContext = true;
            MDIDockingPaneManager.Options.ShowCaptionMaximizeButton = true;
            MDIDockingPaneManager.Options.CloseGroupOnButtonClick = true;
            MDIDockingPaneManager.Options.HideGroupOnButtonClick = true;
        }

        /// <summary>
        /// Fills a pane with content when it is attached: pane 1 gets the attachments form's handle
        /// and pane 2 the search form's. Any other Id is left empty.
        /// </summary>
        private void MDIDockingPaneManager_AttachPaneEvent(object sender, AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEvent e)
        {
            switch (e.item.Id)
            {
                case 1: e.item.Handle = this.frmPaneAttachments.Handle.ToInt32(); break;
                case 2: e.item.Handle = this.frmPaneSearch.Handle.ToInt32(); break;
            }
        }

        /// <summary>
        /// Wired in InitializeComponent, but does nothing.
        /// </summary>
        private void MDIDockingPaneManager_PanePopupMenu(object sender, AxXtremeDockingPane._DDockingPaneEvents_PanePopupMenuEvent e)
        {
        }
        /// <summary>
        /// Runs after the first paint. Refresh first draws the window behind the modal expiry
        /// dialog. Registration is read again after the dialog in case the user registered from it.
        /// </summary>
        private void FrmMain_Shown(object sender, System.EventArgs e)
        {
            this.Refresh();
            if (m_isSoftwareExpired && !m_isSoftwareRegistered)
            {
                FrmExpirationMsg frm = new FrmExpirationMsg();
                frm.ShowDialog();
                m_isSoftwareRegistered = RegistrationManager.Me.IsRegistered();
            }

            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Each LoadBitmap call cuts one strip image into icons and gives them to the Ids in array
        /// order, so the n-th Id gets the n-th image. Reordering an array moves images between
        /// commands. UseSharedImageList is turned off so this instance keeps its own image list.
        /// </summary>
        private void LoadIcons()
        {
            CommandBars.Options.UseSharedImageList = false;

            // The View strip supplies twenty images, one per Id listed.
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\TabView.png",
                new int[] {
				ID_FILE_NEW,
				ID_FILE_OPEN,
				ID_FILE_CLOSE,
				ID_FILE_SENDBYMAIL,
				ID_FILE_SAVE,
				ID_FILE_SAVE_As,
				ID_FILE_PRINT,
				ID_FILE_PRINT_SETUP,
				ID_FILE_FIND,
				ID_FILE_ZOOM_IN,
				ID_FILE_ZOOM_OUT,
				ID_FILE_SINGLE,
				ID_FILE_CONTINUOS,
				ID_FILE_FACING,
				ID_FILE_FACING_CONTINUOS,
				ID_VIEW_ACTUAL_SIZE,
				ID_VIEW_FIT_PAGE,
				ID_VIEW_FIT_WIDTH,
				ID_VIEW_ROTATE_LEFT,
				ID_VIEW_ROTATE_RIGHT
				},
                XTPImageState.xtpImageNormal);
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\TabReview.png",
                new int[] {
				ID_VIEW_PREVSTICKYNOTE,
				ID_VIEW_NEXTSTICKYNOTE,
				ID_VIEW_ADDSTICKYNOTE,
				ID_FORMAT_HEADER_FOOTER,
				ID_FORMAT_THUMBNAILS,
				},
                XTPImageState.xtpImageNormal);
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\TabConvert.png",
                new int[] {
				ID_OFFICE_TO_PDF_WORD,
				ID_OFFICE_TO_PDF_EXCEL,
				ID_OFFICE_TO_PDF_POWERPOINT,
				ID_OFFICE_TO_PDF_COMBINE,
				ID_OFFICE_TO_WORD,
				ID_OFFICE_TO_IMAGE,
				ID_OFFICE_TO_PDF_OTHERS,
				},
                XTPImageState.xtpImageNormal);
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\TabEdit.png",
                new int[] {
				ID_TEXT_NAV,
				ID_TEXT_PREV_PAGE,
				ID_TEXT_NEXT_PAGE,
				3018,
				ID_TEXT_SELECT,
				ID_TEXT_DRAG_DROP,
				ID_TEXT_INSERT,
				ID_TEXT_EDIT,
				ID_TEXT_IMAGE_MOVE_RESIZE,
				ID_TEXT_IMAGE_INSERT,
				ID_TEXT_PAGE_INSERT,
				ID_TEXT_PAGE_MOVE,
				ID_TEXT_PAGE_DELETE,
				ID_TEXT_PAGE_ROTATE,
				ID_CUT,
				ID_COPY,
				ID_COPY_ALL,
				ID_PASTE
				},
                XTPImageState.xtpImageNormal);
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\TabOptions.png",
                new int[] {
				ID_LANGS_MENU,
				ID_LANGS_ENGLISH,
				ID_LANGS_FRENCH,
				ID_HELP_DEFAULT
				},
                XTPImageState.xtpImageNormal);
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\TabHelp.png",
                new int[] {
				9000,
				ID_HELP_USERGUIDE,
				ID_HELP_UPDATE,
				ID_HELP_ABOUT,
				ID_HELP_REGISTER
				},
                XTPImageState.xtpImageNormal);

            // The entries equal to 9000 hold the strip slots this class does not use. They keep
            // ID_FORMAT_BOLD on the fourth image and ID_HIGHLIGHT_COLOR on the twelfth; removing a
            // placeholder shifts both.
            CommandBars.Icons.LoadBitmap(Application.StartupPath + @"\Graphics\GroupFont.bmp",
                new int[] {
				9000,
				9000,
				9000,
				ID_FORMAT_BOLD,
				9000,
				9000,
				9000,
				9000,
				9000,
				9000,
				9000,
				ID_HIGHLIGHT_COLOR
				},
                XTPImageState.xtpImageNormal);
            // Tooltips show a title and the DescriptionText each ribbon control is given, with no
            // icon, 2 px margins and a maximum width of 180 px.
            ToolTipContext _ToolTipContext = CommandBars.ToolTipContext;
            _ToolTipContext.Style = XTPToolTipStyle.xtpToolTipOffice2007;
            _ToolTipContext.ShowTitleAndDescription(true, XTPToolTipIcon.xtpToolTipIconNone);
            _ToolTipContext.SetMargin(2, 2, 2, 2);
            _ToolTipContext.ShowImage(true, 0);
            _ToolTipContext.MaxTipWidth = 180;
        }

        /// <summary>
        /// Builds six tabs at indexes 0 to 5. The File, Save, Print, Search and Zoom groups repeat
        /// on several tabs with the same command Ids, so each copy routes to the same Execute case
        /// and gets the same enabled and checked state. The group locals are reused from tab to
        /// tab; only GroupFont and GroupClipboard are kept in fields.
        /// </summary>
        private void CreateRibbonBar()
        {
            RibbonTab TabView = null;
            RibbonTab TabConvert = null;
            RibbonTab TabEdit = null;
            RibbonTab TabReview = null;
            RibbonTab TabOptions = null;
            RibbonTab TabHelp = null;
            RibbonGroup GroupFile = null;
            RibbonGroup GroupSave = null;
            RibbonGroup GroupPrint = null;
            RibbonGroup GroupSearch = null;
            RibbonGroup GroupZoom = null;
            RibbonGroup GroupDocumentView = null;
            RibbonGroup GroupPageView = null;
            RibbonGroup GroupRotate = null;
            RibbonGroup GroupImport = null;
            RibbonGroup GroupExport = null;
            RibbonGroup GroupNavigation = null;
            RibbonGroup GroupText = null;
            RibbonGroup GroupImages = null;
            RibbonGroup GroupPages = null;
            RibbonGroup GroupComment = null;
            RibbonGroup GroupTitles = null;
            RibbonGroup GroupAttach = null;
            RibbonGroup GroupLanguage = null;
            RibbonGroup GroupDefault = null;
            RibbonGroup GroupHelp = null;
            RibbonGroup GroupProduct = null;
            RibbonGroup GroupRegistration = null;

            CommandBarControl control;

            //---------------------------------------------------------
            // Create the Ribbon Bar
            //---------------------------------------------------------
            RibbonBar _RibbonBar = CommandBars.AddRibbonBar("The Ribbon");
            // The "The Ribbon" title passed to AddRibbonBar is the one ID_PASTE compares against,
            // lower-cased, to decide bForceText.
            _RibbonBar.EnableDocking(XTPToolBarFlags.xtpFlagStretched);

            CommandBarPopup pButton;
            CommandBarPopup pPopup;

            //---------------------------------------------------------
            // Add the system button and it's items
            //---------------------------------------------------------
            pButton = _RibbonBar.AddSystemButton();
            // The system button's menu repeats the file commands and adds Exit, all through the
            // same Ids.
            pButton.IconId = 1200;
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_NEW, "&New", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_OPEN, "&Open", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_CLOSE, "&Close", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE, "&Save", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE_As, "&Save As", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT, "&Print", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT_SETUP, "&Print Setup", false, false);
            pButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_APP_EXIT, "&Exit", false, false);

            // Shortcuts bind keys to command Ids, so Ctrl+F, for example, runs the ID_FILE_FIND
            // case and passes the expiry gate like a click.
            CommandBars.KeyBindings.AddShortcut(ID_FILE_NEW, "Ctrl+N");
            CommandBars.KeyBindings.AddShortcut(ID_FILE_OPEN, "Ctrl+O");
            CommandBars.KeyBindings.AddShortcut(ID_FILE_FIND, "Ctrl+F");
            CommandBars.KeyBindings.AddShortcut(ID_FILE_SAVE, "Ctrl+S");
            CommandBars.KeyBindings.AddShortcut(ID_FILE_SAVE_As, "Ctrl+Shift+S");
            CommandBars.KeyBindings.AddShortcut(ID_FILE_PRINT, "Ctrl+P");


            //---------------------------------------------------------
            // Create the View tab
            //---------------------------------------------------------
            TabView = _RibbonBar.InsertTab(0, "View");
            // Tab Ids 1000 to 6000 line up with the thousands ranges of the command Ids on each
            // tab.
            TabView.Id = 1000;

            //---------------------------------------------------------
            // Create the File group
            //---------------------------------------------------------
            GroupFile = TabView.Groups.AddGroup("File", 1001);
            // The group Id passed to AddGroup is separate from command Ids, and several groups
            // share one: Save and Zoom both use ID_VIEW_ZOOM, Page View and Rotate use 1022,
            // Images and Pages use 3009.
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_NEW, "New", false, false);
            control.DescriptionText = "Create a new pdf document from scratch";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_OPEN, "Open", false, false);
            control.DescriptionText = "Open a pdf document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_CLOSE, "Close", false, false);
            control.DescriptionText = "Close the currently active document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_SENDBYMAIL, "EMail", false, false);
            control.DescriptionText = "Send the currently active document by email";
            //---------------------------------------------------------
            // Create the Save group
            //---------------------------------------------------------
            GroupSave = TabView.Groups.AddGroup("Save", ID_VIEW_ZOOM);
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE, "Save", false, false);
            control.DescriptionText = "Save the currently active document";
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE_As, "Save As", false, false);
            control.DescriptionText = "Save the currently active document with a new name";

            //---------------------------------------------------------
            // Create the Print group
            //---------------------------------------------------------
            GroupPrint = TabView.Groups.AddGroup("Print", ID_VIEW_PDFOUTLINESIG);
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT, "Print", false, false);
            control.DescriptionText = "Print the currently active document";
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT_SETUP, "Print Setup", false, false);
            control.DescriptionText = "Manage the printer & printing options";

            //---------------------------------------------------------
            // Create the Search group
            //---------------------------------------------------------
            GroupSearch = TabView.Groups.AddGroup("Search", ID_VIEW_THUMBS_PANE);
            control = GroupSearch.Add(XTPControlType.xtpControlButton, ID_FILE_FIND, "Find", false, false);
            control.DescriptionText = "Search for a specific string";

            //---------------------------------------------------------
            // Create the Zoom group
            //---------------------------------------------------------
            GroupZoom = TabView.Groups.AddGroup("Zoom", ID_VIEW_ZOOM);
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_ZOOM_IN, "Zoom In", false, false);
            control.DescriptionText = "Zoom In";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_ZOOM_OUT, "Zoom Out", false, false);
            control.DescriptionText = "Zoom Out";
            //---------------------------------------------------------
            // Create the Document View group
            //---------------------------------------------------------
            GroupDocumentView = TabView.Groups.AddGroup("Document View", ID_VIEW_ZOOM_IN_WIN);
            control = GroupDocumentView.Add(XTPControlType.xtpControlButton, ID_FILE_SINGLE, "Single", false, false);
            control.DescriptionText = "Single Document View";
            // BeginGroup places a separator before this control.
            control.BeginGroup = true;
            control = GroupDocumentView.Add(XTPControlType.xtpControlButton, ID_FILE_CONTINUOS, "Continuous", false, false);
            control.DescriptionText = "Continuous Document View";
            control = GroupDocumentView.Add(XTPControlType.xtpControlButton, ID_FILE_FACING, "Facing", false, false);
            control.DescriptionText = "Facing Document View";
            control = GroupDocumentView.Add(XTPControlType.xtpControlButton, ID_FILE_FACING_CONTINUOS, "Facing Continuous", false, false);
            control.DescriptionText = "Facing Continuous Document View";

            //---------------------------------------------------------
            // Create the Page View group
            //---------------------------------------------------------
            GroupPageView = TabView.Groups.AddGroup("Page View", 1022);
            control = GroupPageView.Add(XTPControlType.xtpControlButton, ID_VIEW_ACTUAL_SIZE, "Actual Size", false, false);
            control.BeginGroup = true;
            control.DescriptionText = "Actual Page Size";
            control = GroupPageView.Add(XTPControlType.xtpControlButton, ID_VIEW_FIT_PAGE, "Fit Page", false, false);
            control.DescriptionText = "View the entire page";
            control = GroupPageView.Add(XTPControlType.xtpControlButton, ID_VIEW_FIT_WIDTH, "Fit Width", false, false);
            control.DescriptionText = "Fit the page to window width";
            //---------------------------------------------------------
            // Create the Rotate group
            //---------------------------------------------------------
            GroupRotate = TabView.Groups.AddGroup("Rotate", 1022);
            control = GroupRotate.Add(XTPControlType.xtpControlButton, ID_VIEW_ROTATE_LEFT, "Left", false, false);
            control.DescriptionText = "Rotate the currently active document to left";
            control = GroupRotate.Add(XTPControlType.xtpControlButton, ID_VIEW_ROTATE_RIGHT, "Right", false, false);
            control.DescriptionText = "Rotate the currently active document to right";

            //---------------------------------------------------------
            // Create the Convert tab
            //---------------------------------------------------------
            TabConvert = _RibbonBar.InsertTab(1, "Convert");
            TabConvert.Id = 2000;

            //---------------------------------------------------------
            // Create the File group
            //---------------------------------------------------------
            GroupFile = TabConvert.Groups.AddGroup("File", 1001);
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_NEW, "New", false, false);
            control.DescriptionText = "Create a new pdf document from scratch";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_OPEN, "Open", false, false);
            control.DescriptionText = "Open a pdf document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_CLOSE, "Close", false, false);
            control.DescriptionText = "Close the currently active document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_SENDBYMAIL, "EMail", false, false);
            control.DescriptionText = "Send the currently active document by email";
            //---------------------------------------------------------
            // Create the Save group
            //---------------------------------------------------------
            GroupSave = TabConvert.Groups.AddGroup("Save", ID_VIEW_ZOOM);
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE, "Save", false, false);
            control.DescriptionText = "Save the currently active document";
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE_As, "Save As", false, false);
            control.DescriptionText = "Save the currently active document with a new name";

            //---------------------------------------------------------
            // Create the Print group
            //---------------------------------------------------------
            GroupPrint = TabConvert.Groups.AddGroup("Print", ID_VIEW_PDFOUTLINESIG);
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT, "Print", false, false);
            control.DescriptionText = "Print the currently active document";
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT_SETUP, "Print Setup", false, false);
            control.DescriptionText = "Manage the printer & printing options";

            //---------------------------------------------------------
            // Create the Search group
            //---------------------------------------------------------
            GroupSearch = TabConvert.Groups.AddGroup("Search", ID_VIEW_THUMBS_PANE);
            control = GroupSearch.Add(XTPControlType.xtpControlButton, ID_FILE_FIND, "Find", false, false);
            control.DescriptionText = "Search for a specific string";

            //---------------------------------------------------------
            // Create the Zoom group
            //---------------------------------------------------------
            GroupZoom = TabConvert.Groups.AddGroup("Zoom", ID_VIEW_ZOOM);
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_ZOOM_IN, "Zoom In", false, false);
            control.DescriptionText = "Zoom In";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_ZOOM_OUT, "Zoom Out", false, false);
            control.DescriptionText = "Zoom Out";

            // The Convert and Review Zoom groups also hold Single, Facing and Fit Width. Because
            // they reuse those Ids they tick in step with the View tab buttons.
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_SINGLE, "Single", false, false);
            control.DescriptionText = "Single Document View";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_FACING, "Facing", false, false);
            control.DescriptionText = "Facing Document View";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_VIEW_FIT_WIDTH, "Fit Width", false, false);
            control.DescriptionText = "Fit the page to window width";

            //---------------------------------------------------------
            // Create the Import group
            //---------------------------------------------------------
            GroupImport = TabConvert.Groups.AddGroup("Import", 2001);
            control = GroupImport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_PDF_WORD, "DOC To PDF", false, false);
            control.DescriptionText = "Convert any Microsoft Word Document to PDF";
            control = GroupImport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_PDF_EXCEL, "XLS To PDF", false, false);
            control.DescriptionText = "Convert any Microsoft Excel Workbook to PDF";
            control = GroupImport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_PDF_POWERPOINT, "PPT To PDF", false, false);
            control.DescriptionText = "Convert any Microsoft Powerpoint Presentation to PDF";
            control = GroupImport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_PDF_OTHERS, "Other Files To PDF", false, false);
            control.DescriptionText = "Convert any Printable Document to PDF";
            control = GroupImport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_PDF_COMBINE, "Combine", false, false);
            control.DescriptionText = "Combine multiple documents to a PDF docuemnt";
            //---------------------------------------------------------
            // Create the Export group
            //---------------------------------------------------------
            GroupExport = TabConvert.Groups.AddGroup("Export", 2006);
            control = GroupExport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_WORD, "PDF To Doc", false, false);
            control.DescriptionText = "Export the currently active document to DOC";
            control = GroupExport.Add(XTPControlType.xtpControlButton, ID_OFFICE_TO_IMAGE, "PDF To Image", false, false);
            control.DescriptionText = "Export the currently active document to Image";

            //---------------------------------------------------------
            // Create the Edit tab
            //---------------------------------------------------------
            TabEdit = _RibbonBar.InsertTab(2, "Edit");
            TabEdit.Id = 3000;

            //---------------------------------------------------------
            // Create the File group
            //---------------------------------------------------------
            GroupFile = TabEdit.Groups.AddGroup("File", 1001);
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_NEW, "New", false, false);
            control.DescriptionText = "Create a new pdf document from scratch";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_OPEN, "Open", false, false);
            control.DescriptionText = "Open a pdf document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_CLOSE, "Close", false, false);
            control.DescriptionText = "Close the currently active document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_SENDBYMAIL, "EMail", false, false);
            control.DescriptionText = "Send the currently active document by email";
            //---------------------------------------------------------
            // Create the Save group
            //---------------------------------------------------------
            GroupSave = TabEdit.Groups.AddGroup("Save", ID_VIEW_ZOOM);
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE, "Save", false, false);
            control.DescriptionText = "Save the currently active document";
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE_As, "Save As", false, false);
            control.DescriptionText = "Save the currently active document with a new name";

            //---------------------------------------------------------
            // Create the Print group
            //---------------------------------------------------------
            GroupPrint = TabEdit.Groups.AddGroup("Print", ID_VIEW_PDFOUTLINESIG);
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT, "Print", false, false);
            control.DescriptionText = "Print the currently active document";
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT_SETUP, "Print Setup", false, false);
            control.DescriptionText = "Manage the printer & printing options";

            //---------------------------------------------------------
            // Create the Navigation group
            //---------------------------------------------------------
            GroupNavigation = TabEdit.Groups.AddGroup("Navigation", ID_TOOLS_BASE);
            control = GroupNavigation.Add(XTPControlType.xtpControlButton, ID_TEXT_NAV, "Hand", false, false);
            control.DescriptionText = "Allows to pan the currently active document";
            control = GroupNavigation.Add(XTPControlType.xtpControlButton, ID_TEXT_PREV_PAGE, "Previous Page", false, false);
            control.DescriptionText = "Move to the previous page of the currently active document";
            control = GroupNavigation.Add(XTPControlType.xtpControlButton, ID_TEXT_NEXT_PAGE, "Next Page", false, false);
            control.DescriptionText = "Move to the next page of the currently active document";

            // Hidden 1 px control 3020 with an empty caption. Only the Go To Page case changes it,
            // making it visible together with the edit box.
            control = GroupNavigation.Add(XTPControlType.xtpControlButton, 3020, "", false, false);
            control.Visible = false;
            control.Width = 1;

            // Page edit 3019 starts hidden and 90 px wide. With the delayed edit style, Execute
            // fires once entry is committed rather than on every keystroke.
            CommandBarEdit cbEdit = (CommandBarEdit)GroupNavigation.Add(XTPControlType.xtpControlEdit, 3019, "", false, false);
            cbEdit.Visible = false;
            cbEdit.EditStyle = XTPCommandBarEditStyle.xtpCommandBarEditStyleDelayed;
            cbEdit.Width = 90;

            // 3018 only toggles the two controls above; paging happens through the edit's own Id.
            control = GroupNavigation.Add(XTPControlType.xtpControlButton, 3018, "Go To Page", false, false);
            control.DescriptionText = "Move to a particular page";

            //---------------------------------------------------------
            // Create the Text group
            //---------------------------------------------------------
            GroupText = TabEdit.Groups.AddGroup("Text", 3001);
            control = GroupText.Add(XTPControlType.xtpControlButton, ID_TEXT_SELECT, "Select", false, false);
            control.DescriptionText = "Select the text in the currently active pdf document";
            control = GroupText.Add(XTPControlType.xtpControlButton, ID_TEXT_DRAG_DROP, "Move / Delete", false, false);
            control.DescriptionText = "Move or delete the text in the currently active pdf document";
            control = GroupText.Add(XTPControlType.xtpControlButton, ID_TEXT_INSERT, "Insert", false, false);
            control.DescriptionText = "Insert new text in the currently active pdf document";
            control = GroupText.Add(XTPControlType.xtpControlButton, ID_TEXT_EDIT, "Edit", false, false);
            control.DescriptionText = "Edit text in the currently active pdf document";
            //---------------------------------------------------------
            // Create the Images group
            //---------------------------------------------------------
            GroupImages = TabEdit.Groups.AddGroup("Images", 3009);
            control = GroupImages.Add(XTPControlType.xtpControlButton, ID_TEXT_IMAGE_MOVE_RESIZE, "Move / Resize", false, false);
            control.DescriptionText = "Move or resize the images in the currently active pdf document";
            control = GroupImages.Add(XTPControlType.xtpControlButton, ID_TEXT_IMAGE_INSERT, "Insert", false, false);
            control.DescriptionText = "Insert new image in the currently active pdf document";

            //-------------------------------------------------------------------
            //Clipboard Group
            //-------------------------------------------------------------------
            GroupClipboard = TabEdit.Groups.AddGroup("&Clipboard", ID_GROUP_CLIPBOARD);
            // The Clipboard group starts hidden; only the select, move and image tools make it
            // visible.
            GroupClipboard.Visible = false;
            control = GroupClipboard.Add(XTPControlType.xtpControlButton, ID_CUT, "Cut", false, false);
            control.DescriptionText = "Cut text/image to the clipboard";
            control = GroupClipboard.Add(XTPControlType.xtpControlButton, ID_COPY, "Copy", false, false);
            control.DescriptionText = "Copy text/image to the clipboard";
            control = GroupClipboard.Add(XTPControlType.xtpControlButton, ID_COPY_ALL, "Copy All", false, false);
            control.DescriptionText = "Copy all the text of the currently active pdf document to the clipboard";
            control = GroupClipboard.Add(XTPControlType.xtpControlButton, ID_PASTE, "Paste", false, false);
            control.DescriptionText = "Paste text/image from clipboard to the currently active pdf document";

            //---------------------------------------------------------
            // Create the Formating Group
            //---------------------------------------------------------
            GroupFont = TabEdit.Groups.AddGroup("&Font", ID_GROUP_FONT);
            // The Font group starts hidden; only the text insert and edit tools make it visible.
            GroupFont.Visible = false;

            //---------------------------------------------------------
            // Create the Pages group
            //---------------------------------------------------------
            GroupPages = TabEdit.Groups.AddGroup("Pages", 3009);
            // The Pages buttons use the constants, while Execute matches the literals 3010 to
            // 3013.
            control = GroupPages.Add(XTPControlType.xtpControlButton, ID_TEXT_PAGE_INSERT, "Insert", false, false);
            control.DescriptionText = "Insert a new page in the currently active pdf document";
            control = GroupPages.Add(XTPControlType.xtpControlButton, ID_TEXT_PAGE_MOVE, "Move", false, false);
            control.DescriptionText = "Move pages in the currently active pdf document";
            control = GroupPages.Add(XTPControlType.xtpControlButton, ID_TEXT_PAGE_DELETE, "Delete", false, false);
            control.DescriptionText = "Delete page(s) in the currently active pdf document";
            control = GroupPages.Add(XTPControlType.xtpControlButton, ID_TEXT_PAGE_ROTATE, "Rotate", false, false);
            control.DescriptionText = "Rotate page(s) in the currently active pdf document";


            CommandBarComboBox combo = null;
            CommandBar commandBar1;
            CommandBarGallery items;

            // Font names are read from the installed families once, while the ribbon is built;
            // fonts installed later do not appear. Each item's Id is its index in the families
            // array.
            CommandBarGalleryItems itemsFonts = CommandBars.CreateGalleryItems(ID_FONTNAME);
            itemsFonts.ItemWidth = 0;
            itemsFonts.ItemHeight = 26;
            itemsFonts.AddLabel("System Fonts");
            System.Drawing.FontFamily[] families;
            System.Drawing.Text.InstalledFontCollection colFonts = new System.Drawing.Text.InstalledFontCollection();
            families = colFonts.Families;
            for (int i = 0; i < families.Length; i++)
            {
                itemsFonts.AddItem(i, families[i].Name);
            }

            // The font combo and the gallery in its drop-down share ID_FONTNAME. Execute reads the
            // combo's Text for the font name.
            combo = (CommandBarComboBox)GroupFont.Add(XTPControlType.xtpControlComboBox, ID_FONTNAME, "", false, false);
            combo.DropDownListStyle = true;
            combo.Width = 130;
            combo.AutoComplete = true;
            // Each call to CommandBars.Add makes a new popup bar that becomes the combo's
            // drop-down.
            commandBar1 = CommandBars.Add("Combo Popup", XTPBarPosition.xtpBarComboBoxDropDown);
            items = (CommandBarGallery)commandBar1.Controls.Add(XTPControlType.xtpControlGallery, ID_FONTNAME, "", -1, false);
            items.Width = 290;
            items.Height = 508;
            items.Items = itemsFonts;
            combo.CommandBar = commandBar1;

            // Each size item's Id equals its point size, for example Id 12 for "12". The size
            // combo starts at "10".
            CommandBarGalleryItems itemsFontSizes = CommandBars.CreateGalleryItems(ID_FONTSIZE);
            itemsFontSizes.ItemWidth = 0;
            itemsFontSizes.ItemHeight = 17;
            itemsFontSizes.AddItem(8, "8");
            itemsFontSizes.AddItem(9, "9");
            itemsFontSizes.AddItem(10, "10");
            itemsFontSizes.AddItem(11, "11");
            itemsFontSizes.AddItem(12, "12");
            itemsFontSizes.AddItem(14, "14");
            itemsFontSizes.AddItem(16, "16");
            itemsFontSizes.AddItem(18, "18");
            itemsFontSizes.AddItem(20, "20");
            itemsFontSizes.AddItem(22, "22");
            itemsFontSizes.AddItem(24, "24");
            itemsFontSizes.AddItem(26, "26");
            itemsFontSizes.AddItem(28, "28");
            itemsFontSizes.AddItem(36, "36");
            itemsFontSizes.AddItem(48, "48");
            itemsFontSizes.AddItem(72, "72");
            combo = (CommandBarComboBox)GroupFont.Add(XTPControlType.xtpControlComboBox, ID_FONTSIZE, "", false, false);
            combo.DropDownListStyle = true;
            combo.Width = 50;
            combo.Text = "10";
            commandBar1 = CommandBars.Add("Combo Popup", XTPBarPosition.xtpBarComboBoxDropDown);
            items = (CommandBarGallery)commandBar1.Controls.Add(XTPControlType.xtpControlGallery, ID_FONTSIZE, "", -1, false);
            items.Width = 42;
            items.Height = 272;
            items.Items = itemsFontSizes;
            combo.CommandBar = commandBar1;

            // The local named bold is reused later to hold the popup's Auto button.
            CommandBarControl bold = GroupFont.Add(XTPControlType.xtpControlButton, ID_FORMAT_BOLD, "", false, false);
            // The highlight popup is created by class name. Its drop-down is a toolbar-style popup
            // holding an Auto button with Id 0 and a colour selector with Id ID_TEXTCOLOR. Picking
            // a swatch therefore runs the text colour case in Execute.
            CommandBarPopupColor popup = (CommandBarPopupColor)CommandBars.CreateCommandBarControl("CXTPControlPopupColor");
            popup.Id = ID_HIGHLIGHT_COLOR;
            popup.TooltipText = "Highlight Color";
            popup.Style = XTPButtonStyle.xtpButtonIcon;
            GroupFont.AddControl((CommandBarControl)popup, false);
            CommandBar commandBarColors = CommandBars.Add("Color Popup", XTPBarPosition.xtpBarPopup);
            commandBarColors.SetPopupToolBar(true);
            popup.CommandBar = commandBarColors;
            bold = commandBarColors.Controls.Add(XTPControlType.xtpControlButton, 0, "Auto", false, false);
            bold.Width = 148;
            CommandBarControlColorSelector palette = (CommandBarControlColorSelector)CommandBars.CreateCommandBarControl("CXTPControlColorSelector");
            palette.Id = ID_TEXTCOLOR;
            commandBarColors.Controls.AddControl((CommandBarControl)palette, false);
            bold.Width = 148;

            //---------------------------------------------------------
            // Create the Review tab
            //---------------------------------------------------------
            TabReview = _RibbonBar.InsertTab(3, "Review");
            TabReview.Id = 4000;

            //---------------------------------------------------------
            // Create the File group
            //---------------------------------------------------------
            GroupFile = TabReview.Groups.AddGroup("File", 1001);
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_NEW, "New", false, false);
            control.DescriptionText = "Create a new pdf document from scratch";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_OPEN, "Open", false, false);
            control.DescriptionText = "Open a pdf document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_CLOSE, "Close", false, false);
            control.DescriptionText = "Close the currently active document";
            control = GroupFile.Add(XTPControlType.xtpControlButton, ID_FILE_SENDBYMAIL, "EMail", false, false);
            control.DescriptionText = "Send the currently active document by email";
            //---------------------------------------------------------
            // Create the Save group
            //---------------------------------------------------------
            GroupSave = TabReview.Groups.AddGroup("Save", ID_VIEW_ZOOM);
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE, "Save", false, false);
            control.DescriptionText = "Save the currently active document";
            control = GroupSave.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE_As, "Save As", false, false);
            control.DescriptionText = "Save the currently active document with a new name";

            //---------------------------------------------------------
            // Create the Print group
            //---------------------------------------------------------
            GroupPrint = TabReview.Groups.AddGroup("Print", ID_VIEW_PDFOUTLINESIG);
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT, "Print", false, false);
            control.DescriptionText = "Print the currently active document";
            control = GroupPrint.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT_SETUP, "Print Setup", false, false);
            control.DescriptionText = "Manage the printer & printing options";

            //---------------------------------------------------------
            // Create the Search group
            //---------------------------------------------------------
            GroupSearch = TabReview.Groups.AddGroup("Search", ID_VIEW_THUMBS_PANE);
            control = GroupSearch.Add(XTPControlType.xtpControlButton, ID_FILE_FIND, "Find", false, false);
            control.DescriptionText = "Search for a specific string";

            //---------------------------------------------------------
            // Create the Zoom group
            //---------------------------------------------------------
            GroupZoom = TabReview.Groups.AddGroup("Zoom", ID_VIEW_ZOOM);
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_ZOOM_IN, "Zoom In", false, false);
            control.DescriptionText = "Zoom In";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_ZOOM_OUT, "Zoom Out", false, false);
            control.DescriptionText = "Zoom Out";

            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_SINGLE, "Single", false, false);
            control.DescriptionText = "Single Document View";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_FILE_FACING, "Facing", false, false);
            control.DescriptionText = "Facing Document View";
            control = GroupZoom.Add(XTPControlType.xtpControlButton, ID_VIEW_FIT_WIDTH, "Fit Width", false, false);
            control.DescriptionText = "Fit the page to window width";

            //---------------------------------------------------------
            // Create the Comment group
            //---------------------------------------------------------
            GroupComment = TabReview.Groups.AddGroup("Comment", 4001);
            control = GroupComment.Add(XTPControlType.xtpControlButton, ID_VIEW_PREVSTICKYNOTE, "Previous", false, false);
            control.DescriptionText = "Go to the previous sticker note";
            control = GroupComment.Add(XTPControlType.xtpControlButton, ID_VIEW_NEXTSTICKYNOTE, "Next", false, false);
            control.DescriptionText = "Go to the next sticker note";
            control = GroupComment.Add(XTPControlType.xtpControlButton, ID_VIEW_ADDSTICKYNOTE, "Add Sticker Note", false, false);
            control.DescriptionText = "Add a new sticker note";
            //---------------------------------------------------------
            // Create the Titles group
            //---------------------------------------------------------
            GroupTitles = TabReview.Groups.AddGroup("Titles", ID_FORMAT_HEADER_FOOTER);
            control = GroupTitles.Add(XTPControlType.xtpControlButton, ID_FORMAT_HEADER_FOOTER, "Headers And Footers", false, false);
            control.DescriptionText = "Add Header and/or Footer to the currently active document";
            //---------------------------------------------------------
            // Create the Attach group
            //---------------------------------------------------------
            GroupAttach = TabReview.Groups.AddGroup("Attach", 4006);
            control = GroupAttach.Add(XTPControlType.xtpControlButton, ID_FORMAT_THUMBNAILS, "Attachments", false, false);
            control.DescriptionText = "Manage attachment to the currently active document";

            //---------------------------------------------------------
            // Create the Options tab
            //---------------------------------------------------------
            TabOptions = _RibbonBar.InsertTab(4, "Options");
            TabOptions.Id = 5000;

            //---------------------------------------------------------
            // Create the Language group
            //---------------------------------------------------------
            GroupLanguage = TabOptions.Groups.AddGroup("Language", 5001);
            // A split popup with English and French items. SetPopupIconSize(32, 32) sets popup
            // icon size for the whole CommandBars, not just this menu.
            CommandBarPopup popupLang = (CommandBarPopup)GroupLanguage.Add(XTPControlType.xtpControlSplitButtonPopup, ID_LANGS_MENU, "English", false, false);
            popupLang.DescriptionText = "Choose the program Language";
            CommandBars.Options.SetPopupIconSize(32, 32);

            popupLang.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_LANGS_ENGLISH, "English", false, false);
            popupLang.CommandBar.Controls.Add(XTPControlType.xtpControlButton, ID_LANGS_FRENCH, "French", false, false);

            // Blank label used as a 10 px spacer. Its Id 9000 is above 5000, so UpdateEvent keeps
            // it enabled with no document open.
            control = GroupLanguage.Add(XTPControlType.xtpControlLabel, 9000, " ", false, false);
            control.Width = 10;

            //---------------------------------------------------------
            // Create the Default group
            //---------------------------------------------------------
            GroupDefault = TabOptions.Groups.AddGroup("Default", 5005);
            control = GroupDefault.Add(XTPControlType.xtpControlButton, ID_HELP_DEFAULT, "Make Default", false, false);
            control.DescriptionText = "Make this application the default pdf processor";
            control = GroupDefault.Add(XTPControlType.xtpControlLabel, 9000, "    ", false, false);
            control.Width = 10;

            //---------------------------------------------------------
            // Create the Help tab
            //---------------------------------------------------------
            TabHelp = _RibbonBar.InsertTab(5, "Help");
            TabHelp.Id = 6000;

            //---------------------------------------------------------
            // Create the Help group
            //---------------------------------------------------------
            GroupHelp = TabHelp.Groups.AddGroup("Help", 6001);
            control = GroupHelp.Add(XTPControlType.xtpControlButton, ID_HELP_USERGUIDE, "UserGuide", false, false);
            control.DescriptionText = "This guide illustrates the program's basic features";

            //---------------------------------------------------------
            // Create the Product group
            //---------------------------------------------------------
            GroupProduct = TabHelp.Groups.AddGroup("Product", 6002);
            control = GroupProduct.Add(XTPControlType.xtpControlButton, ID_HELP_UPDATE, "Check For Updates", false, false);
            control.DescriptionText = "Check for program updates on our server";
            control = GroupProduct.Add(XTPControlType.xtpControlButton, ID_HELP_ABOUT, "About", false, false);
            control.DescriptionText = "Display program information, version number and copyrights";

            // Each tab gets a Registration group at its end while the copy is unregistered.
            AddRegistrationMenuItem(TabView);
            AddRegistrationMenuItem(TabConvert);
            AddRegistrationMenuItem(TabEdit);
            AddRegistrationMenuItem(TabReview);
            AddRegistrationMenuItem(TabOptions);
            AddRegistrationMenuItem(TabHelp);

            //Add Quick Access Items
            CommandBarControls QA = _RibbonBar.QuickAccessControls;
            // Quick access buttons reuse the system-menu Ids, so they behave like those items and
            // follow the same enabled state.
            QA.Add(XTPControlType.xtpControlButton, ID_FILE_NEW, "&New", false, false);
            QA.Add(XTPControlType.xtpControlButton, ID_FILE_OPEN, "&Open", false, false);
            QA.Add(XTPControlType.xtpControlButton, ID_FILE_SAVE, "&Save", false, false);
            QA.Add(XTPControlType.xtpControlButton, ID_FILE_PRINT, "&Print", false, false);
        }

        /// <summary>
        /// Registration is queried once per call, at ribbon build time. Every tab's Registration
        /// group gets Id 6006, and its button uses ID_HELP_REGISTER, which runs even after the
        /// trial expires.
        /// </summary>
        private void AddRegistrationMenuItem(RibbonTab tab)
        {
            if (!RegistrationManager.Me.IsRegistered())
            {
                RibbonGroup GroupRegistration = tab.Groups.AddGroup("Registration", 6006);
                CommandBarControl control = GroupRegistration.Add(XTPControlType.xtpControlButton, ID_HELP_REGISTER, "Register Classic PDF", false, false);
                control.DescriptionText = "Register the program to remove the Trial Version Limitations";
            }
        }


        /// <summary>
        /// Queried per control to refresh state. With no active child, ribbon-group controls and
        /// the five file commands follow a fixed enable list. Every other case reaches the else
        /// branch, which sets Enabled from the active view and ticks mode buttons.
        /// </summary>
        private void CommandBars_UpdateEvent(object sender, AxXtremeCommandBars._DCommandBarsEvents_UpdateEvent e)
        {
            // With no active child: a ribbon-group control, or Close, Save, Save As, Print or
            // Print Setup from anywhere, is enabled only if it is New, Open, an import, or has an
            // Id above 5000. For example Zoom In (1015) is disabled, About (6005) stays enabled,
            // and PDF To Doc (2007) is disabled. System-menu New, Open and Exit are not in a
            // ribbon group, so they fall to the else branch and stay enabled.
            if (this.ActiveMdiChild == null && ((e.control.RibbonGroup != null) ||
                e.control.Id == ID_FILE_CLOSE || e.control.Id == ID_FILE_SAVE || e.control.Id == ID_FILE_SAVE_As
                || e.control.Id == ID_FILE_PRINT || e.control.Id == ID_FILE_PRINT_SETUP)
                )
            {
                if (e.control.Id == ID_FILE_NEW || e.control.Id == ID_FILE_OPEN || e.control.Id == ID_OFFICE_TO_PDF_WORD ||
                    e.control.Id == ID_OFFICE_TO_PDF_EXCEL || e.control.Id == ID_OFFICE_TO_PDF_POWERPOINT ||
                    e.control.Id == ID_OFFICE_TO_PDF_COMBINE || e.control.Id == ID_OFFICE_TO_PDF_OTHERS ||
                    e.control.Id > 5000)
                {
                    e.control.Enabled = true;
                }
                else
                {
                    e.control.Enabled = false;
                }
            }
            else
            {
                // Previous Page is disabled on page 1 and Next Page on the last page. If the
                // active child is not an FrmPDFView, the control's state is left as it was.
                if ((int)ID_TEXT_PREV_PAGE == e.control.Id)
                {
                    FrmPDFView child = ActiveMdiChild as FrmPDFView;
                    if (child != null)
                        e.control.Enabled = child.GetCurrentPage() == 1 ? false : true;
                }
                else if ((int)ID_TEXT_NEXT_PAGE == e.control.Id)
                {
                    FrmPDFView child = ActiveMdiChild as FrmPDFView;
                    if (child != null)
                        e.control.Enabled = child.GetCurrentPage() == child.GetPageCount() ? false : true;
                }
                else if (e.control.Id == ID_VIEW_NEXTSTICKYNOTE || e.control.Id == ID_VIEW_PREVSTICKYNOTE)
                {
                    // The sticky-note Next and Previous buttons are enabled only while the
                    // document has annotations.
                    FrmPDFView child = ActiveMdiChild as FrmPDFView;
                    if (child != null)
                        e.control.Enabled = child.DocHasAnnot();
                }
                else if (e.control.Id == 3028)
                {
                    // 3028, 3029 and 3031 are ID_CUT, ID_COPY and ID_PASTE; each takes its Enabled
                    // from the child's matching query.
                    FrmPDFView child = ActiveMdiChild as FrmPDFView;
                    if (child != null)
                        e.control.Enabled = child.IsCutEnabled();
                }
                else if (e.control.Id == 3029)
                {
                    FrmPDFView child = ActiveMdiChild as FrmPDFView;
                    if (child != null)
                        e.control.Enabled = child.IsCopyEnabled();
                }
                else if (e.control.Id == 3031)
                {
                    FrmPDFView child = ActiveMdiChild as FrmPDFView;
                    if (child != null)
                        e.control.Enabled = child.IsPasteEnabled();
                }
                else
                {
                    // Every other control is enabled, and PnlFind is kept in step with whether a
                    // PDF view is active. When the last view goes, the find text, page box and
                    // ribbon page edit are cleared and the strip is disabled. The Enabled checks
                    // mean this runs only on a change, not on every update call.
                    e.control.Enabled = true;
                    FrmPDFView childFrm = ActiveMdiChild as FrmPDFView;
                    if (childFrm == null && PnlFind.Enabled)
                    {
                        TxtSBFind.Text = "";
                        TxtSBPageNumber.Text = "";
                        CommandBarEdit commandBarEdit = (CommandBarEdit)RibbonBar().FindControl(null, 3019, null, null);
                        commandBarEdit.Text = "";
                        PnlFind.Enabled = false;
                    }
                    else if (childFrm != null && !PnlFind.Enabled)
                        PnlFind.Enabled = true;

                    // Each mode button is ticked when the active child's mode matches its own and
                    // unticked when no view is active. The return after each case skips nothing
                    // further; it only ends the handler.
                    switch (e.control.Id)
                    {
                        case ID_FILE_SINGLE:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPagePresentationMode() == PDFView.PagePresentationMode.e_single_page;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_FILE_CONTINUOS:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPagePresentationMode() == PDFView.PagePresentationMode.e_single_continuous;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_FILE_FACING:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPagePresentationMode() == PDFView.PagePresentationMode.e_facing;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_FILE_FACING_CONTINUOS:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPagePresentationMode() == PDFView.PagePresentationMode.e_facing_continuous;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_VIEW_ACTUAL_SIZE:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPageViewMode() == PDFView.PageViewMode.e_zoom;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_VIEW_FIT_PAGE:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPageViewMode() == PDFView.PageViewMode.e_fit_page;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_VIEW_FIT_WIDTH:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetPageViewMode() == PDFView.PageViewMode.e_fit_width;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_VIEW_ADDSTICKYNOTE:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_addStickerNote;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_TEXT_IMAGE_MOVE_RESIZE:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_imageMoveResize;
                                else
                                    e.control.Checked = false;
                            }
                            return;

                        case ID_TEXT_NAV:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_pan;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_TEXT_SELECT:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_text_struct_select;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_TEXT_DRAG_DROP:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_textMoveDelete;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_TEXT_INSERT:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_textInsert;
                                else
                                    e.control.Checked = false;
                            }
                            return;
                        case ID_TEXT_EDIT:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetToolMode() == MyPDFView.CustomToolMode.e_textEdit;
                                else
                                    e.control.Checked = false;
                            }
                            return;

                        // Both colour controls display the child's GetTextColor, converted back to
                        // an OLE value the reverse way of FromOle in Execute. With no view they
                        // keep their last colour.
                        case ID_TEXTCOLOR:
                            {
                                CommandBarControlColorSelector control = e.control as CommandBarControlColorSelector;
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    control.Color = (uint)ColorTranslator.ToOle(child.GetTextColor());
                            }
                            return;

                        case ID_HIGHLIGHT_COLOR:
                            {
                                CommandBarPopupColor control = e.control as CommandBarPopupColor;
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    control.Color = (uint)ColorTranslator.ToOle(child.GetTextColor());
                            }
                            return;

                        case ID_FORMAT_BOLD:
                            {
                                FrmPDFView child = ActiveMdiChild as FrmPDFView;
                                if (child != null)
                                    e.control.Checked = child.GetTextBold();
                                else
                                    e.control.Checked = false;
                            }
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// On every activation change the page display is refreshed, the attachments pane is
        /// pointed at the new document, and each other child is told it is no longer active. When
        /// the last child closes, ActiveMdiChild is null, so only UpdateSBPageNumber runs; it
        /// returns without changes and SetCurrentDoc is not called.
        /// </summary>
        private void FrmMain_MdiChildActivate(object sender, System.EventArgs e)
        {
            UpdateSBPageNumber();

            FrmPDFView view = ActiveMdiChild as FrmPDFView;

            if (view != null)
            {
                this.frmPaneAttachments.SetCurrentDoc(view.GetPDFDoc());

                foreach (Form frm in MdiChildren)
                {
                    if (frm != view)
                    {
                        ((FrmPDFView)frm).MdiChildDeactivated();
                    }
                }
            }
        }


        /// <summary>
        /// Returns null when no MDI child is active or the active one is not an FrmPDFView.
        /// </summary>
        public FrmPDFView GetCurrentView()
        {
            return ActiveMdiChild as FrmPDFView;
        }


        /// <summary>
        /// Lays out the status strip from both ends. The zoom cluster is placed from the right edge
        /// leftwards, each step subtracting the next control's width plus a gap. With the 826 px
        /// width, the 191 px slider and the 16 px icons: ZoomIn at 796, slider at 605, ZoomOut at
        /// 589, and so on leftwards. LblZoom is AutoSize, so its width, and every position to its
        /// left, shifts with its text.
        /// </summary>
        private void PnlFind_SizeChanged(object sender, System.EventArgs e)
        {
            int l = this.PnlFind.Width - 30;

            PBoxZoomIn.Location = new Point(l, 4);
            l -= TBarZoom.Width;
            TBarZoom.Location = new Point(l, -3);
            l -= PBoxZoomOut.Width;
            PBoxZoomOut.Location = new Point(l, 4);
            l -= (LblZoom.Width + 10 + 15);
            LblZoom.Location = new Point(l, 4);
            l -= (PBoxPageView.Width + 5);
            PBoxPageView.Location = new Point(l, 2);
            l -= (PBoxDocumentView.Width + 5);
            PBoxDocumentView.Location = new Point(l, 4);

            // The page box is centred and moved 40 px left: (826 − 100) / 2 − 40 = 323. Next then
            // sits at 427 and Last at 447.
            l = (PnlFind.Width - TxtSBPageNumber.Width) / 2 - 40;
            TxtSBPageNumber.Location = new Point(l, 1);
            l += TxtSBPageNumber.Width + 4;
            PBoxNextPage.Location = new Point(l, 4);
            l += PBoxNextPage.Width + 4;
            PBoxLastPage.Location = new Point(l, 4);

            // Same starting point, going left: Prev at 323 − 20 = 303 and First at 283.
            l = (PnlFind.Width - TxtSBPageNumber.Width) / 2 - 40;
            l -= PBoxPrevPage.Width + 4;
            PBoxPrevPage.Location = new Point(l, 4);
            l -= PBoxFirstPage.Width + 4;
            PBoxFirstPage.Location = new Point(l, 4);
        }

        /// <summary>
        /// Same toggle of pane 2 as the ID_FILE_FIND command.
        /// </summary>
        private void PBoxFind_Click(object sender, System.EventArgs e)
        {
            if (MDIDockingPaneManager.get_Panes(2).Closed)
                MDIDockingPaneManager.ShowPane(2);
            else
                MDIDockingPaneManager.get_Panes(2).Close();
        }

        /// <summary>
        /// Each click builds a new popup bar whose items reuse the ribbon Ids, so a choice runs
        /// through Execute and its tick comes from UpdateEvent. The icon's top-left corner is
        /// converted from PnlFind to screen coordinates to place the popup.
        /// </summary>
        private void PBoxDocumentView_Click(object sender, System.EventArgs e)
        {
            CommandBar commandBar = null;

            // Page View and Zoom popups are built the same way; each click adds another bar
            // through CommandBars.Add.
            commandBar = CommandBars.Add("Popup", XTPBarPosition.xtpBarPopup);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_SINGLE, "Single", -1, false);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_CONTINUOS, "Continuous", -1, false);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_FACING, "Facing", -1, false);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_FILE_FACING_CONTINUOS, "Facing Continuous", -1, false);
            

            Point point = this.PnlFind.PointToScreen(new Point(PBoxDocumentView.Left, PBoxDocumentView.Top));
            commandBar.ShowPopup(null, point.X, point.Y);
        }

        private void PBoxPageView_Click(object sender, System.EventArgs e)
        {
            CommandBar commandBar = null;

            commandBar = CommandBars.Add("Popup", XTPBarPosition.xtpBarPopup);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ACTUAL_SIZE, "Actual Size", -1, false);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_FIT_PAGE, "Fit Page", -1, false);
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_FIT_WIDTH, "Fit Width", -1, false);
            

            Point point = this.PnlFind.PointToScreen(new Point(PBoxPageView.Left, PBoxPageView.Top));
            commandBar.ShowPopup(null, point.X, point.Y);
        }

        /// <summary>
        /// Builds the preset zoom popup, ticking the item whose factor equals the active child's
        /// zoom exactly. Slider zooms fall between presets, so none may be ticked: slider value 10
        /// gives 62.5 / 100 = 0.625, which matches nothing.
        /// </summary>
        private void LblZoom_Click(object sender, System.EventArgs e)
        {
            CommandBar commandBar = null;
            commandBar = CommandBars.Add("Popup", XTPBarPosition.xtpBarPopup);
            FrmPDFView currFrm = ActiveMdiChild as FrmPDFView;
            double d = currFrm.GetZoom();
            // Items are added with their checked state in one expression; the popup's Ids reuse
            // the ID_VIEW_ZOOM presets handled in Execute.
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM400, "400%", -1, false).Checked = d == 4 ? true : false;
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM200, "200%", -1, false).Checked = d == 2 ? true : false;
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM150, "150%", -1, false).Checked = d == 1.5 ? true : false;
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM100, "100%", -1, false).Checked = d == 1 ? true : false;
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM75, "75%", -1, false).Checked = d == .75 ? true : false;
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM50, "50%", -1, false).Checked = d == .5 ? true : false;
            commandBar.Controls.Add(XTPControlType.xtpControlButton, ID_VIEW_ZOOM25, "25%", -1, false).Checked = d == .25 ? true : false;

            Point point = this.PnlFind.PointToScreen(new Point(LblZoom.Left, LblZoom.Top));
            commandBar.ShowPopup(null, point.X, point.Y);
        }

        /// <summary>
        /// The label shows the zoom rounded up to a whole percent: 0.625 shows 63% and 1/3 shows
        /// 34%. The int cast when writing the slider truncates, so zoom 0.3 gives (30 − 25) / 3.75
        /// = 1.33 and the slider lands on 1.
        /// </summary>
        void FrmPDFView_OnZoomChanged(double zoom)
        {
            LblZoom.Text = Math.Ceiling(zoom * 100) + "%";
            // The two flags break the loop between slider and view. A zoom from elsewhere mutes
            // the slider event its own set raises. A zoom started by the slider skips the
            // write-back once and clears its flag.
            if (!ZoomChangedThruTBar)
            {
                MuteTBar = true;
                // Maps zoom onto the 0..100 slider, 3.75 percentage points per step from 25%. For
                // example, zoom 1.0 gives (100 - 25) / 3.75 = 20, 0.25 gives 0, and 4.0 gives 100,
                // which is the slider Maximum. Setting Value here raises ValueChanged, which
                // MuteTBar causes TBarZoom_ValueChanged to swallow. An unchanged value raises
                // none, so the flag is cleared here as well.
                TBarZoom.Value = (int)(((100 * zoom) - 25) / 3.75);
                MuteTBar = false;
            }
            else
                ZoomChangedThruTBar = false;

        }

        /// <summary>
        /// Converts slider value v back to zoom as (25 + 3.75·v) / 100, the inverse of
        /// OnZoomChanged's formula up to its truncation. For example v = 20 gives 1.0, v = 0 gives
        /// 0.25 and v = 100 gives 4.0. ZoomChangedThruTBar is set before ZoomTo so the callback it
        /// causes skips writing the slider.
        /// </summary>
        private void TBarZoom_ValueChanged(object sender, decimal value)
        {
            // MuteTBar is set only while FrmPDFView_OnZoomChanged sets the value, so only that
            // event is ignored.
            if (MuteTBar)
                MuteTBar = false;
            else
            {
                ZoomChangedThruTBar = true;
                FrmPDFView frm = ActiveMdiChild as FrmPDFView;
                if (frm != null)
                    frm.ZoomTo((double)(25 + ((double)value * 3.75)) / 100);
            }
        }

        /// <summary>
        /// Halves the current zoom, with 0.25 as the floor; for example 0.4 becomes 0.2, then 0.25.
        /// The floor matches the slider's 0 position.
        /// </summary>
        private void PBoxZoomOut_Click(object sender, System.EventArgs e)
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                double zoom = child.GetZoom();
                zoom /= 2;
                if (zoom < 0.25)
                {
                    zoom = 0.25;
                }
                child.ZoomTo(zoom);
            }
        }

        /// <summary>
        /// Doubles the current zoom, capped at 4; for example 3 becomes 6, then 4. The cap matches
        /// the slider's maximum of 100.
        /// </summary>
        private void PBoxZoomIn_Click(object sender, System.EventArgs e)
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                double zoom = child.GetZoom();
                zoom *= 2;
                if (zoom > 4)
                {
                    zoom = 4;
                }
                child.ZoomTo(zoom);
            }
        }


        /// <summary>
        /// Search state kept between Enter presses: the result list from PDFSearchManager, the
        /// query text that produced it, the index of the highlighted result, and the view it was
        /// run against.
        /// </summary>
        System.Collections.ArrayList SearchResults = null;
        string LastSearchQuery = "";
        int LastSearchResultIndex = -1;
        FrmPDFView LastSearchView = null;


        /// <summary>
        /// Handles Enter in the find box and ignores other keys. With no active PDF view it does
        /// nothing.
        /// </summary>
        private void TxtSBFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            FrmPDFView frmCurr = ActiveMdiChild as FrmPDFView;

            if (frmCurr == null)
                return;

            if (e.KeyChar == '\r')
            {
                // A query of only spaces is rejected after trimming. The later comparison with
                // LastSearchQuery uses the untrimmed text.
                if (TxtSBFind.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please enter a search query", Application.ProductName);
                    return;
                }
                else if (LastSearchQuery == TxtSBFind.Text && SearchResults != null && LastSearchView != null)
                {
                    // The same text with stored results steps to the next match and wraps: with 3
                    // results, index 2 becomes 3 and wraps to 0, back to the first match.
                    LastSearchResultIndex++;
                    if (LastSearchResultIndex >= this.SearchResults.Count)
                        LastSearchResultIndex = 0;

                    LastSearchView.HighlightSearchResult((PDFSearchResult)this.SearchResults[LastSearchResultIndex]);
                }
                else
                {
                    // New text runs a fresh search on the active view's document. It returns
                    // quietly if the view has no document.
                    FrmPDFView view = GetCurrentView();
                    PDFDoc doc = view.GetPDFDoc();

                    if (doc == null)
                    {
                        return;
                    }

                    // The stored list is replaced before the count is checked, so a search with no
                    // matches leaves an empty list behind.
                    SearchResults = PDFSearchManager.Me.Search(doc, TxtSBFind.Text);

                    if (this.SearchResults.Count == 0)
                    {
                        MessageBox.Show("No matches could be found", Application.ProductName);
                        return;
                    }
                    else
                    {
                        // On a hit, the query, view and index 0 are stored so the next Enter with
                        // the same text steps forward instead of searching again.
                        this.LastSearchQuery = TxtSBFind.Text;
                        this.LastSearchView = view;
                        this.LastSearchResultIndex = 0;

                        LastSearchView.HighlightSearchResult((PDFSearchResult)this.SearchResults[LastSearchResultIndex]);
                    }

                }
            }
        }

        /// <summary>
        /// Page callback registered with SetCurrentPageProc for each new or opened view. It stores
        /// the values in fields and hands off to the method that updates the controls. obj is the
        /// state passed at registration, null in both places here.
        /// </summary>
        public void FrmPDFView_CurrentPage(int current_page, int num_pages, Object obj)
        {
            this.CurrentPage = current_page;
            this.TotalPages = num_pages;
            FrmPDFView_CurrentPage1();
        }

        /// <summary>
        /// Both are −1 until a view reports its first page.
        /// </summary>
        private int CurrentPage = -1;
        private int TotalPages = -1;

        /// <summary>
        /// If called off the UI thread, the method re-posts itself with BeginInvoke and returns.
        /// The fields are read when the posted call runs, so if two callbacks arrive first, the
        /// later values are displayed. Both the status page box and the ribbon edit 3019 get the
        /// "current of total" text.
        /// </summary>
        public void FrmPDFView_CurrentPage1()
        {
            if (TxtSBPageNumber.InvokeRequired)
            {
                TxtSBPageNumber.BeginInvoke(new MethodInvoker(this.FrmPDFView_CurrentPage1));
                return;
            }

            TxtSBPageNumber.Text = CurrentPage + " of " + TotalPages;

            CommandBarEdit commandBarEdit = (CommandBarEdit)RibbonBar().FindControl(null, 3019, null, null);
            commandBarEdit.Text = TxtSBPageNumber.Text;
        }

        /// <summary>
        /// Enter moves focus off the box toward LblZoom. The typed page is applied by the Leave
        /// handler, which runs when focus leaves the box.
        /// </summary>
        private void TxtSBPageNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.LblZoom.Focus();
            }
        }

        /// <summary>
        /// Applies the typed page using the same trailing-trim parse as the ribbon edit. For
        /// example "7 of 30" shrinks to "7 " and requests page 7. Empty or non-numeric input ends
        /// with the box showing the view's "current of count" again. With no active view the box is
        /// just cleared.
        /// </summary>
        private void TxtSBPageNumber_Leave(object sender, EventArgs e)
        {
            FrmPDFView frm = ActiveMdiChild as FrmPDFView;

            if (frm == null)
            {
                TxtSBPageNumber.Text = "";
                return;
            }
            else
            {
                string strInput = TxtSBPageNumber.Text;
                while (true)
                {
                    if (strInput.Length == 0)
                    {
                        TxtSBPageNumber.Text = frm.GetCurrentPage() + " of " + frm.GetPageCount();
                        break;
                    }

                    int page = -1;
                    if (int.TryParse(strInput, out page))
                    {
                        frm.SetCurrentPage(page);
                        TxtSBPageNumber.Text = frm.GetCurrentPage() + " of " + frm.GetPageCount();
                        break;
                    }
                    else
                    {
                        strInput = strInput.Substring(0, strInput.Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Entering clears the box so a new number can be typed; Leave restores the display if
        /// nothing is typed.
        /// </summary>
        private void TxtSBPageNumber_Enter(object sender, EventArgs e)
        {
            TxtSBPageNumber.Text = "";
        }

        /// <summary>
        /// Reads the page straight from the active view rather than from the callback fields, and
        /// writes both the status box and the ribbon edit. With no active view nothing changes;
        /// UpdateEvent clears the boxes when the strip is disabled.
        /// </summary>
        private void UpdateSBPageNumber()
        {
            FrmPDFView frm = ActiveMdiChild as FrmPDFView;
            if (frm != null)
            {
                TxtSBPageNumber.Text = frm.GetCurrentPage() + " of " + frm.GetPageCount();
                CommandBarEdit commandBarEdit = (CommandBarEdit)RibbonBar().FindControl(null, 3019, null, null);
                commandBarEdit.Text = TxtSBPageNumber.Text;
            }
        }

        /// <summary>
        /// The four status-bar arrows go straight to the child's page navigation and do nothing
        /// with no active view.
        /// </summary>
        private void PBoxNextPage_Click(object sender, EventArgs e)
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                child.NextPage();
            }
        }

        private void PBoxLastPage_Click(object sender, EventArgs e)
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                child.LastPage();
            }
        }

        private void PBoxPrevPage_Click(object sender, EventArgs e)
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                child.PrevPage();
            }
        }

        private void PBoxFirstPage_Click(object sender, EventArgs e)
        {
            FrmPDFView child = ActiveMdiChild as FrmPDFView;
            if (child != null)
            {
                child.FirstPage();
            }
        }

        /// <summary>
        /// Shows a font name and size in the Font group combos, found by their literal Ids 3022 and
        /// 3023. The size is shown with ToString, so 12 shows as "12". fontStyle does not affect
        /// either combo.
        /// </summary>
        public void SetFontMenuGroupAttributes(string fontName, double fontSize, System.Drawing.FontStyle fontStyle)
        {
            CommandBarComboBox cb1 = (CommandBarComboBox)RibbonBar().FindControl(null, 3022, null, null);
            cb1.Text = fontName;

            CommandBarComboBox cb2 = (CommandBarComboBox)RibbonBar().FindControl(null, 3023, null, null);
            cb2.Text = fontSize.ToString();
        }

        /// <summary>
        /// Disposes the components container, which owns contextMenuStrip1, then lets the base Form
        /// dispose the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates every control and wires the event handlers the rest of the class depends on:
        /// Execute and UpdateEvent, pane attach, slider ValueChanged, the status-bar clicks, page
        /// box Enter/Leave/KeyPress, and form Load, Shown and MdiChildActivate. The two ActiveX
        /// hosts get their state from resources. PnlFind and PnlLoading start hidden, and the
        /// slider runs 0 to 100 starting at 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.CommandBars = new AxXtremeCommandBars.AxCommandBars();
            this.MDIDockingPaneManager = new AxXtremeDockingPane.AxDockingPane();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.qwqwdqwdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qwdqwdqwqwdqwdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qwdwqdwqqwdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PBoxLoading = new System.Windows.Forms.PictureBox();
            this.PnlFind = new System.Windows.Forms.Panel();
            this.PBoxZoomIn = new System.Windows.Forms.PictureBox();
            this.PBoxZoomOut = new System.Windows.Forms.PictureBox();
            this.TBarZoom = new XComponent.SliderBar.MACTrackBar();
            this.LblZoom = new System.Windows.Forms.Label();
            this.PBoxPageView = new System.Windows.Forms.PictureBox();
            this.PBoxDocumentView = new System.Windows.Forms.PictureBox();
            this.PBoxPrevPage = new System.Windows.Forms.PictureBox();
            this.PBoxFirstPage = new System.Windows.Forms.PictureBox();
            this.PBoxLastPage = new System.Windows.Forms.PictureBox();
            this.PBoxNextPage = new System.Windows.Forms.PictureBox();
            this.TxtSBPageNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PBoxFind = new System.Windows.Forms.PictureBox();
            this.TxtSBFind = new System.Windows.Forms.TextBox();
            this.PnlLoading = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MDIDockingPaneManager)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxLoading)).BeginInit();
            this.PnlFind.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPageView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxDocumentView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPrevPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxFirstPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxLastPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxNextPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxFind)).BeginInit();
            this.PnlLoading.SuspendLayout();
            this.SuspendLayout();
            // 
            // CommandBars
            // 
            this.CommandBars.Enabled = true;
            this.CommandBars.Location = new System.Drawing.Point(128, 104);
            this.CommandBars.Name = "CommandBars";
            this.CommandBars.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("CommandBars.OcxState")));
            this.CommandBars.Size = new System.Drawing.Size(24, 24);
            this.CommandBars.TabIndex = 1;
            this.CommandBars.UpdateEvent += new AxXtremeCommandBars._DCommandBarsEvents_UpdateEventHandler(this.CommandBars_UpdateEvent);
            this.CommandBars.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.CommandBars_Execute);
            this.CommandBars.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);
            this.CommandBars.ResizeClient += new AxXtremeCommandBars._DCommandBarsEvents_ResizeClientEventHandler(this.CommandBars_ResizeClient);
            // 
            // MDIDockingPaneManager
            // 
            this.MDIDockingPaneManager.Enabled = true;
            this.MDIDockingPaneManager.Location = new System.Drawing.Point(128, 146);
            this.MDIDockingPaneManager.Name = "MDIDockingPaneManager";
            this.MDIDockingPaneManager.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MDIDockingPaneManager.OcxState")));
            this.MDIDockingPaneManager.Size = new System.Drawing.Size(24, 24);
            this.MDIDockingPaneManager.TabIndex = 3;
            this.MDIDockingPaneManager.PanePopupMenu += new AxXtremeDockingPane._DDockingPaneEvents_PanePopupMenuEventHandler(this.MDIDockingPaneManager_PanePopupMenu);
            this.MDIDockingPaneManager.AttachPaneEvent += new AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEventHandler(this.MDIDockingPaneManager_AttachPaneEvent);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qwqwdqwdToolStripMenuItem,
            this.qwdqwdqwqwdqwdToolStripMenuItem,
            this.qwdwqdwqqwdToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(180, 70);
            // 
            // qwqwdqwdToolStripMenuItem
            // 
            this.qwqwdqwdToolStripMenuItem.Name = "qwqwdqwdToolStripMenuItem";
            this.qwqwdqwdToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.qwqwdqwdToolStripMenuItem.Text = "qwqwdqwd";
            // 
            // qwdqwdqwqwdqwdToolStripMenuItem
            // 
            this.qwdqwdqwqwdqwdToolStripMenuItem.Name = "qwdqwdqwqwdqwdToolStripMenuItem";
            this.qwdqwdqwqwdqwdToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.qwdqwdqwqwdqwdToolStripMenuItem.Text = "qwdqwdqwqwdqwd";
            // 
            // qwdwqdwqqwdToolStripMenuItem
            // 
            this.qwdwqdwqqwdToolStripMenuItem.Name = "qwdwqdwqqwdToolStripMenuItem";
            this.qwdwqdwqqwdToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.qwdwqdwqqwdToolStripMenuItem.Text = "qwdwqdwqqwd";
            // 
            // PBoxLoading
            // 
            this.PBoxLoading.BackColor = System.Drawing.Color.Transparent;
            this.PBoxLoading.Image = global::PDFEditor.Properties.Resources.Loading;
            this.PBoxLoading.Location = new System.Drawing.Point(94, 43);
            this.PBoxLoading.Name = "PBoxLoading";
            this.PBoxLoading.Size = new System.Drawing.Size(101, 100);
            this.PBoxLoading.TabIndex = 8;
            this.PBoxLoading.TabStop = false;
            // 
            // PnlFind
            // 
            this.PnlFind.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.PnlFind.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PnlFind.BackgroundImage")));
            this.PnlFind.Controls.Add(this.PBoxZoomIn);
            this.PnlFind.Controls.Add(this.PBoxZoomOut);
            this.PnlFind.Controls.Add(this.TBarZoom);
            this.PnlFind.Controls.Add(this.LblZoom);
            this.PnlFind.Controls.Add(this.PBoxPageView);
            this.PnlFind.Controls.Add(this.PBoxDocumentView);
            this.PnlFind.Controls.Add(this.PBoxPrevPage);
            this.PnlFind.Controls.Add(this.PBoxFirstPage);
            this.PnlFind.Controls.Add(this.PBoxLastPage);
            this.PnlFind.Controls.Add(this.PBoxNextPage);
            this.PnlFind.Controls.Add(this.TxtSBPageNumber);
            this.PnlFind.Controls.Add(this.label1);
            this.PnlFind.Controls.Add(this.PBoxFind);
            this.PnlFind.Controls.Add(this.TxtSBFind);
            this.PnlFind.Location = new System.Drawing.Point(2, 391);
            this.PnlFind.Name = "PnlFind";
            this.PnlFind.Size = new System.Drawing.Size(826, 51);
            this.PnlFind.TabIndex = 6;
            this.PnlFind.Visible = false;
            this.PnlFind.SizeChanged += new System.EventHandler(this.PnlFind_SizeChanged);
            // 
            // PBoxZoomIn
            // 
            this.PBoxZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.PBoxZoomIn.Image = global::PDFEditor.Properties.Resources.Plus1;
            this.PBoxZoomIn.Location = new System.Drawing.Point(810, 3);
            this.PBoxZoomIn.Name = "PBoxZoomIn";
            this.PBoxZoomIn.Size = new System.Drawing.Size(16, 16);
            this.PBoxZoomIn.TabIndex = 16;
            this.PBoxZoomIn.TabStop = false;
            this.PBoxZoomIn.Click += new System.EventHandler(this.PBoxZoomIn_Click);
            // 
            // PBoxZoomOut
            // 
            this.PBoxZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.PBoxZoomOut.Image = global::PDFEditor.Properties.Resources.Minus1;
            this.PBoxZoomOut.Location = new System.Drawing.Point(600, 3);
            this.PBoxZoomOut.Name = "PBoxZoomOut";
            this.PBoxZoomOut.Size = new System.Drawing.Size(16, 16);
            this.PBoxZoomOut.TabIndex = 15;
            this.PBoxZoomOut.TabStop = false;
            this.PBoxZoomOut.Click += new System.EventHandler(this.PBoxZoomOut_Click);
            // 
            // TBarZoom
            // 
            this.TBarZoom.BackColor = System.Drawing.Color.Transparent;
            this.TBarZoom.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.TBarZoom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBarZoom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.TBarZoom.IndentHeight = 6;
            this.TBarZoom.Location = new System.Drawing.Point(622, -4);
            this.TBarZoom.Maximum = 100;
            this.TBarZoom.Minimum = 0;
            this.TBarZoom.Name = "TBarZoom";
            this.TBarZoom.Size = new System.Drawing.Size(191, 47);
            this.TBarZoom.TabIndex = 8;
            this.TBarZoom.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.TBarZoom.TickHeight = 4;
            this.TBarZoom.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(198)))));
            this.TBarZoom.TrackerSize = new System.Drawing.Size(16, 16);
            this.TBarZoom.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(93)))), ((int)(((byte)(90)))));
            this.TBarZoom.TrackLineHeight = 3;
            this.TBarZoom.Value = 0;
            this.TBarZoom.ValueChanged += new XComponent.SliderBar.ValueChangedHandler(this.TBarZoom_ValueChanged);
            // 
            // LblZoom
            // 
            this.LblZoom.AutoSize = true;
            this.LblZoom.BackColor = System.Drawing.Color.Transparent;
            this.LblZoom.Location = new System.Drawing.Point(565, 8);
            this.LblZoom.Name = "LblZoom";
            this.LblZoom.Size = new System.Drawing.Size(34, 13);
            this.LblZoom.TabIndex = 14;
            this.LblZoom.Text = "Zoom";
            this.LblZoom.Click += new System.EventHandler(this.LblZoom_Click);
            // 
            // PBoxPageView
            // 
            this.PBoxPageView.BackColor = System.Drawing.Color.Transparent;
            this.PBoxPageView.Image = global::PDFEditor.Properties.Resources.ActualSize1;
            this.PBoxPageView.Location = new System.Drawing.Point(543, 6);
            this.PBoxPageView.Name = "PBoxPageView";
            this.PBoxPageView.Size = new System.Drawing.Size(16, 16);
            this.PBoxPageView.TabIndex = 13;
            this.PBoxPageView.TabStop = false;
            this.PBoxPageView.Click += new System.EventHandler(this.PBoxPageView_Click);
            // 
            // PBoxDocumentView
            // 
            this.PBoxDocumentView.BackColor = System.Drawing.Color.Transparent;
            this.PBoxDocumentView.Image = global::PDFEditor.Properties.Resources.PageContinuous;
            this.PBoxDocumentView.Location = new System.Drawing.Point(521, 6);
            this.PBoxDocumentView.Name = "PBoxDocumentView";
            this.PBoxDocumentView.Size = new System.Drawing.Size(16, 16);
            this.PBoxDocumentView.TabIndex = 12;
            this.PBoxDocumentView.TabStop = false;
            this.PBoxDocumentView.Click += new System.EventHandler(this.PBoxDocumentView_Click);
            // 
            // PBoxPrevPage
            // 
            this.PBoxPrevPage.BackColor = System.Drawing.Color.Transparent;
            this.PBoxPrevPage.Image = global::PDFEditor.Properties.Resources.Play1;
            this.PBoxPrevPage.Location = new System.Drawing.Point(334, 4);
            this.PBoxPrevPage.Name = "PBoxPrevPage";
            this.PBoxPrevPage.Size = new System.Drawing.Size(16, 16);
            this.PBoxPrevPage.TabIndex = 11;
            this.PBoxPrevPage.TabStop = false;
            this.PBoxPrevPage.Click += new System.EventHandler(this.PBoxPrevPage_Click);
            // 
            // PBoxFirstPage
            // 
            this.PBoxFirstPage.BackColor = System.Drawing.Color.Transparent;
            this.PBoxFirstPage.Image = global::PDFEditor.Properties.Resources.Button_First1;
            this.PBoxFirstPage.Location = new System.Drawing.Point(312, 2);
            this.PBoxFirstPage.Name = "PBoxFirstPage";
            this.PBoxFirstPage.Size = new System.Drawing.Size(16, 16);
            this.PBoxFirstPage.TabIndex = 10;
            this.PBoxFirstPage.TabStop = false;
            this.PBoxFirstPage.Click += new System.EventHandler(this.PBoxFirstPage_Click);
            // 
            // PBoxLastPage
            // 
            this.PBoxLastPage.BackColor = System.Drawing.Color.Transparent;
            this.PBoxLastPage.Image = global::PDFEditor.Properties.Resources.Button_Last;
            this.PBoxLastPage.Location = new System.Drawing.Point(481, 6);
            this.PBoxLastPage.Name = "PBoxLastPage";
            this.PBoxLastPage.Size = new System.Drawing.Size(16, 16);
            this.PBoxLastPage.TabIndex = 9;
            this.PBoxLastPage.TabStop = false;
            this.PBoxLastPage.Click += new System.EventHandler(this.PBoxLastPage_Click);
            // 
            // PBoxNextPage
            // 
            this.PBoxNextPage.BackColor = System.Drawing.Color.Transparent;
            this.PBoxNextPage.Image = global::PDFEditor.Properties.Resources.Button_Play;
            this.PBoxNextPage.Location = new System.Drawing.Point(459, 4);
            this.PBoxNextPage.Name = "PBoxNextPage";
            this.PBoxNextPage.Size = new System.Drawing.Size(16, 16);
            this.PBoxNextPage.TabIndex = 7;
            this.PBoxNextPage.TabStop = false;
            this.PBoxNextPage.Click += new System.EventHandler(this.PBoxNextPage_Click);
            // 
            // TxtSBPageNumber
            // 
            this.TxtSBPageNumber.Location = new System.Drawing.Point(355, 1);
            this.TxtSBPageNumber.Name = "TxtSBPageNumber";
            this.TxtSBPageNumber.Size = new System.Drawing.Size(100, 20);
            this.TxtSBPageNumber.TabIndex = 8;
            this.TxtSBPageNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TxtSBPageNumber.Enter += new System.EventHandler(this.TxtSBPageNumber_Enter);
            this.TxtSBPageNumber.Leave += new System.EventHandler(this.TxtSBPageNumber_Leave);
            this.TxtSBPageNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtSBPageNumber_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Find:";
            // 
            // PBoxFind
            // 
            this.PBoxFind.BackColor = System.Drawing.Color.Transparent;
            this.PBoxFind.Image = global::PDFEditor.Properties.Resources.Find1;
            this.PBoxFind.Location = new System.Drawing.Point(146, 5);
            this.PBoxFind.Name = "PBoxFind";
            this.PBoxFind.Size = new System.Drawing.Size(16, 16);
            this.PBoxFind.TabIndex = 6;
            this.PBoxFind.TabStop = false;
            this.PBoxFind.Click += new System.EventHandler(this.PBoxFind_Click);
            // 
            // TxtSBFind
            // 
            this.TxtSBFind.Location = new System.Drawing.Point(41, 1);
            this.TxtSBFind.Name = "TxtSBFind";
            this.TxtSBFind.Size = new System.Drawing.Size(100, 20);
            this.TxtSBFind.TabIndex = 5;
            this.TxtSBFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtSBFind_KeyPress);
            // 
            // PnlLoading
            // 
            this.PnlLoading.BackColor = System.Drawing.Color.White;
            this.PnlLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlLoading.Controls.Add(this.label2);
            this.PnlLoading.Controls.Add(this.PBoxLoading);
            this.PnlLoading.Location = new System.Drawing.Point(279, 199);
            this.PnlLoading.Name = "PnlLoading";
            this.PnlLoading.Size = new System.Drawing.Size(295, 162);
            this.PnlLoading.TabIndex = 9;
            this.PnlLoading.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(232, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Please wait while the conversion is taking place";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 535);
            this.Controls.Add(this.PnlLoading);
            this.Controls.Add(this.PnlFind);
            this.Controls.Add(this.CommandBars);
            this.Controls.Add(this.MDIDockingPaneManager);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Classic PDF Editor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.MdiChildActivate += new System.EventHandler(this.FrmMain_MdiChildActivate);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MDIDockingPaneManager)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PBoxLoading)).EndInit();
            this.PnlFind.ResumeLayout(false);
            this.PnlFind.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPageView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxDocumentView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPrevPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxFirstPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxLastPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxNextPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxFind)).EndInit();
            this.PnlLoading.ResumeLayout(false);
            this.PnlLoading.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Find query box; its KeyPress handler searches on Enter.
        /// </summary>
        private System.Windows.Forms.TextBox TxtSBFind;
        /// <summary>
        /// Hosted inside status-bar pane 101 from Load. UpdateEvent keeps Enabled true only while a
        /// PDF view is active.
        /// </summary>
        private System.Windows.Forms.Panel PnlFind;
        private System.Windows.Forms.PictureBox PBoxFind;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shows "current of total" and accepts a typed page number, applied on Leave.
        /// </summary>
        private System.Windows.Forms.TextBox TxtSBPageNumber;
        private System.Windows.Forms.PictureBox PBoxLastPage;
        private System.Windows.Forms.PictureBox PBoxNextPage;
        private System.Windows.Forms.PictureBox PBoxPrevPage;
        private System.Windows.Forms.PictureBox PBoxFirstPage;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem qwqwdqwdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qwdqwdqwqwdqwdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qwdwqdwqqwdToolStripMenuItem;
        private System.Windows.Forms.PictureBox PBoxDocumentView;
        private System.Windows.Forms.PictureBox PBoxPageView;
        private System.Windows.Forms.Label LblZoom;
        /// <summary>
        /// Zoom slider, 0 to 100: value v stands for zoom (25 + 3.75·v)%, so 20 is 100% and 100 is
        /// 400%.
        /// </summary>
        private XComponent.SliderBar.MACTrackBar TBarZoom;
        private System.Windows.Forms.PictureBox PBoxZoomOut;
        private System.Windows.Forms.PictureBox PBoxZoomIn;
        private System.Windows.Forms.PictureBox PBoxLoading;
        /// <summary>
        /// Waiting panel with the loading picture and message; ShowPBoxLoading centres and shows or
        /// hides it.
        /// </summary>
        private System.Windows.Forms.Panel PnlLoading;
        private System.Windows.Forms.Label label2;
    }
}
