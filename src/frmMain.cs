/*
 * Main window of an editor, assembler front end and step debugger for Tiny programs. Source text
 * in txtCode is saved to disk and given to a fresh CAssembler. The resulting symbol table, error
 * list, executable text and listing are then loaded into the tabs and side panels. The CRuntime
 * control rtmIO runs the executable file either to completion or in debug mode, and raises step,
 * memory, push, pop, start and stop events that this form turns into highlighted lines, register
 * labels, a memory list and a stack list. Two flags tie the flow together: m_CodeSaved decides
 * whether New, Open, recent-file clicks and closing prompt to save, and m_AssemblyNeeded makes the
 * run commands assemble first. The memory list is indexed by address throughout, so it must hold
 * one row per address in address order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Tiny
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem mnuFileNew;
    private System.Windows.Forms.MenuItem mnuFileOpen;
    private System.Windows.Forms.MenuItem mnuFileExit;
    private System.Windows.Forms.MenuItem menuItem6;
    private System.Windows.Forms.MenuItem mnuFileSave;
    private System.Windows.Forms.MenuItem menuItem8;
    private System.Windows.Forms.OpenFileDialog dlgOpenFile;
    private System.Windows.Forms.SaveFileDialog dlgSaveFile;
    private System.Windows.Forms.TabPage tabSource;
    private System.Windows.Forms.TabPage tabAssembly;
    private System.Windows.Forms.TabPage tabListing;
    private System.Windows.Forms.TabPage tabMemory;
    private System.Windows.Forms.TabPage tabAssemblyErrors;
    private System.Windows.Forms.TabPage tabOutput;
    /// <summary>
    /// True when the editor text matches the file on disk; New, Open, recent-file clicks and
    /// closing prompt only when it is false.
    /// </summary>
    private bool m_CodeSaved;
    /// <summary>
    /// True when the last assembly is missing, failed or stale; the run commands call Assemble
    /// first while it is set.
    /// </summary>
    private bool m_AssemblyNeeded;
    /// <summary>
    /// Replaced by a new instance on every Assemble, so symbols, errors and machine instructions
    /// always come from the latest assembly.
    /// </summary>
    private CAssembler m_Assembler;
    private string m_CodeFileName;
    private CRecentFiles m_RecentFiles;
    /// <summary>
    /// Static because Main sets it before the form exists, and frmMain_Load reads it afterwards.
    /// </summary>
    private static string m_FirstFile;
    private System.Windows.Forms.MenuItem mnuFileSaveAs;
    private System.Windows.Forms.MenuItem mnuBuildAssemble;
    private System.Windows.Forms.MenuItem mnuDebugStepOver;
    private System.Windows.Forms.MenuItem mnuDebugStepInto;
    private System.Windows.Forms.ListBox lstMemory;
    private System.Windows.Forms.MenuItem mnuEditCut;
    private System.Windows.Forms.MenuItem mnuEditCopy;
    private System.Windows.Forms.MenuItem mnuEditPaste;
    private System.Windows.Forms.MenuItem mnuHelpAbout;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.ListBox lstAssemblyErrors;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ListBox lstStack;
		private System.Windows.Forms.ImageList imlToolBar;
		private System.Windows.Forms.Label lblAccumulator;
		private System.Windows.Forms.Label lblStackPointer;
		private System.Windows.Forms.Label lblProgramCounter;
		private System.Windows.Forms.Label lblInstructionRegister;
		private System.Windows.Forms.ListBox lstSymbols;
    private System.Windows.Forms.RichTextBox txtListing;
    private System.Windows.Forms.MenuItem mnuDebugStart;
    private System.Windows.Forms.MenuItem mnuDebugStartWithoutDegugging;
    private System.Windows.Forms.MenuItem menuItem9;
    /// <summary>
    /// The runtime control that owns memory, registers and breakpoints; its events drive the debug
    /// views on this form.
    /// </summary>
    private CRuntime rtmIO;
    private System.Windows.Forms.TabControl tabBottom;
    private System.Windows.Forms.GroupBox grbRegisters;
    private System.Windows.Forms.GroupBox grbStack;
    private System.Windows.Forms.GroupBox grbSymbols;
    private System.Windows.Forms.MenuItem mnuDebugSetBreakPoint;
    private System.Windows.Forms.MenuItem mnuDebugStop;
    private System.Windows.Forms.MenuItem menuItem7;
    private System.Windows.Forms.MenuItem mnuFile;
    private System.Windows.Forms.MenuItem mnuEdit;
    private System.Windows.Forms.MenuItem mnuBuild;
    private System.Windows.Forms.MenuItem mnuDebug;
    private System.Windows.Forms.MenuItem mnuHelp;
    private CCodeTextBox txtCode;
    private CCodeTextBox txtAssembly;
    private System.Windows.Forms.MenuItem mnuHelpTinyOverview;
    private System.Windows.Forms.MenuItem mnuHelpTinyInstuctions;
    private System.Windows.Forms.MenuItem mnuHelpASCIITable;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.Button btnEditRegisters;
    private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuFileRecentFiles;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label lblBasePointer;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Page indexes of tabControl, in the same order the pages are added in
		/// InitializeComponent; reordering the pages breaks the mapping.
		/// </summary>
		private enum eTopTabs 
		{
			Source		= 0,
			Listing		= 1,
			Assembly	= 2,
			Memory		= 3
		}
		/// <summary>
		/// Page indexes of tabBottom in their added order; Assemble and the run commands use them
		/// to switch between the error list and the runtime page.
		/// </summary>
		private enum eBottomTabs 
		{
			AddemblyErrors  = 0,
			Runtime			= 1
		}

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
      // Starting as saved and needing assembly lets an empty editor close without a prompt, while
      // the first run command still assembles.
      m_CodeSaved = true;
      m_AssemblyNeeded = true;
			m_CodeFileName = "";
      // UpdateTitle runs before m_RecentFiles is created; this works only because m_CodeFileName
      // is empty here, so the branch that touches the recent list is skipped.
      UpdateTitle();
      m_Assembler = new CAssembler();
      m_RecentFiles = new CRecentFiles();
      // Both dialogs start in the Documents folder under the user profile path.
      dlgOpenFile.InitialDirectory = Environment.GetEnvironmentVariable("USERPROFILE") + @"\Documents";
      dlgSaveFile.InitialDirectory = Environment.GetEnvironmentVariable("USERPROFILE") + @"\Documents";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only on explicit disposal, not from the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mainMenu = new System.Windows.Forms.MainMenu(components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileNew = new System.Windows.Forms.MenuItem();
			this.mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuFileRecentFiles = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuEditCut = new System.Windows.Forms.MenuItem();
			this.mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.mnuEditPaste = new System.Windows.Forms.MenuItem();
			this.mnuBuild = new System.Windows.Forms.MenuItem();
			this.mnuBuildAssemble = new System.Windows.Forms.MenuItem();
			this.mnuDebug = new System.Windows.Forms.MenuItem();
			this.mnuDebugStart = new System.Windows.Forms.MenuItem();
			this.mnuDebugStop = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuDebugStepOver = new System.Windows.Forms.MenuItem();
			this.mnuDebugStepInto = new System.Windows.Forms.MenuItem();
			this.mnuDebugSetBreakPoint = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuDebugStartWithoutDegugging = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpTinyOverview = new System.Windows.Forms.MenuItem();
			this.mnuHelpTinyInstuctions = new System.Windows.Forms.MenuItem();
			this.mnuHelpASCIITable = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabSource = new System.Windows.Forms.TabPage();
			this.tabListing = new System.Windows.Forms.TabPage();
			this.txtListing = new System.Windows.Forms.RichTextBox();
			this.tabAssembly = new System.Windows.Forms.TabPage();
			this.tabMemory = new System.Windows.Forms.TabPage();
			this.lstMemory = new System.Windows.Forms.ListBox();
			this.tabBottom = new System.Windows.Forms.TabControl();
			this.tabAssemblyErrors = new System.Windows.Forms.TabPage();
			this.lstAssemblyErrors = new System.Windows.Forms.ListBox();
			this.tabOutput = new System.Windows.Forms.TabPage();
			this.grbRegisters = new System.Windows.Forms.GroupBox();
			this.lblBasePointer = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnEditRegisters = new System.Windows.Forms.Button();
			this.lblInstructionRegister = new System.Windows.Forms.Label();
			this.lblStackPointer = new System.Windows.Forms.Label();
			this.lblProgramCounter = new System.Windows.Forms.Label();
			this.lblAccumulator = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.grbStack = new System.Windows.Forms.GroupBox();
			this.lstStack = new System.Windows.Forms.ListBox();
			this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this.grbSymbols = new System.Windows.Forms.GroupBox();
			this.lstSymbols = new System.Windows.Forms.ListBox();
			this.rtmIO = new CRuntime();
			this.txtCode = new CCodeTextBox();
			this.txtAssembly = new CCodeTextBox();
			this.tabControl.SuspendLayout();
			this.tabSource.SuspendLayout();
			this.tabListing.SuspendLayout();
			this.tabAssembly.SuspendLayout();
			this.tabMemory.SuspendLayout();
			this.tabBottom.SuspendLayout();
			this.tabAssemblyErrors.SuspendLayout();
			this.tabOutput.SuspendLayout();
			this.grbRegisters.SuspendLayout();
			this.grbStack.SuspendLayout();
			this.grbSymbols.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																							this.mnuFile,
																																							this.mnuEdit,
																																							this.mnuBuild,
																																							this.mnuDebug,
																																							this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																						this.mnuFileNew,
																																						this.mnuFileOpen,
																																						this.menuItem8,
																																						this.mnuFileSave,
																																						this.mnuFileSaveAs,
																																						this.menuItem6,
																																						this.mnuFileRecentFiles,
																																						this.menuItem3,
																																						this.mnuFileExit});
			this.mnuFile.Text = "&File";
			// 
			// mnuFileNew
			// 
			this.mnuFileNew.Index = 0;
			this.mnuFileNew.Text = "&New";
			this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Index = 1;
			this.mnuFileOpen.Text = "&Open";
			this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "-";
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Index = 3;
			this.mnuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuFileSave.Text = "&Save";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Index = 4;
			this.mnuFileSaveAs.Text = "Save &As";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-";
			// 
			// mnuFileRecentFiles
			// 
			this.mnuFileRecentFiles.Index = 6;
			this.mnuFileRecentFiles.Text = "Recent Files";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 8;
			this.mnuFileExit.Text = "E&xit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																						this.mnuEditCut,
																																						this.mnuEditCopy,
																																						this.mnuEditPaste});
			this.mnuEdit.Text = "&Edit";
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.Index = 0;
			this.mnuEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.mnuEditCut.Text = "Cu&t";
			this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Index = 1;
			this.mnuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mnuEditCopy.Text = "&Copy";
			this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.Index = 2;
			this.mnuEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.mnuEditPaste.Text = "&Paste";
			this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
			// 
			// mnuBuild
			// 
			this.mnuBuild.Index = 2;
			this.mnuBuild.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																						this.mnuBuildAssemble});
			this.mnuBuild.Text = "&Build";
			// 
			// mnuBuildAssemble
			// 
			this.mnuBuildAssemble.Index = 0;
			this.mnuBuildAssemble.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftB;
			this.mnuBuildAssemble.Text = "&Assemble";
			this.mnuBuildAssemble.Click += new System.EventHandler(this.mnuBuildAssemble_Click);
			// 
			// mnuDebug
			// 
			this.mnuDebug.Index = 3;
			this.mnuDebug.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																						this.mnuDebugStart,
																																						this.mnuDebugStop,
																																						this.menuItem9,
																																						this.mnuDebugStepOver,
																																						this.mnuDebugStepInto,
																																						this.mnuDebugSetBreakPoint,
																																						this.menuItem7,
																																						this.mnuDebugStartWithoutDegugging});
			this.mnuDebug.Text = "&Debug";
			// 
			// mnuDebugStart
			// 
			this.mnuDebugStart.Index = 0;
			this.mnuDebugStart.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mnuDebugStart.Text = "Start ";
			this.mnuDebugStart.Click += new System.EventHandler(this.mnuDebugStart_Click);
			// 
			// mnuDebugStop
			// 
			this.mnuDebugStop.Enabled = false;
			this.mnuDebugStop.Index = 1;
			this.mnuDebugStop.Shortcut = System.Windows.Forms.Shortcut.ShiftF5;
			this.mnuDebugStop.Text = "Stop";
			this.mnuDebugStop.Click += new System.EventHandler(this.mnuDebugStop_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			this.menuItem9.Text = "-";
			// 
			// mnuDebugStepOver
			// 
			this.mnuDebugStepOver.Index = 3;
			this.mnuDebugStepOver.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.mnuDebugStepOver.Text = "Step Ove&r";
			this.mnuDebugStepOver.Click += new System.EventHandler(this.mnuDebugStepOver_Click);
			// 
			// mnuDebugStepInto
			// 
			this.mnuDebugStepInto.Index = 4;
			this.mnuDebugStepInto.Shortcut = System.Windows.Forms.Shortcut.F11;
			this.mnuDebugStepInto.Text = "Step &Into";
			this.mnuDebugStepInto.Click += new System.EventHandler(this.mnuDebugStepInto_Click);
			// 
			// mnuDebugSetBreakPoint
			// 
			this.mnuDebugSetBreakPoint.Enabled = false;
			this.mnuDebugSetBreakPoint.Index = 5;
			this.mnuDebugSetBreakPoint.Shortcut = System.Windows.Forms.Shortcut.F9;
			this.mnuDebugSetBreakPoint.Text = "Toggle Breakpoint";
			this.mnuDebugSetBreakPoint.Click += new System.EventHandler(this.mnuDebugSetBreakPoint_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 6;
			this.menuItem7.Text = "-";
			// 
			// mnuDebugStartWithoutDegugging
			// 
			this.mnuDebugStartWithoutDegugging.Index = 7;
			this.mnuDebugStartWithoutDegugging.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
			this.mnuDebugStartWithoutDegugging.Text = "Start Without Debugging";
			this.mnuDebugStartWithoutDegugging.Click += new System.EventHandler(this.mnuDebugStartWithoutDegugging_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 4;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																						this.mnuHelpTinyOverview,
																																						this.mnuHelpTinyInstuctions,
																																						this.mnuHelpASCIITable,
																																						this.menuItem1,
																																						this.mnuHelpAbout});
			this.mnuHelp.Text = "&Help";
			// 
			// mnuHelpTinyOverview
			// 
			this.mnuHelpTinyOverview.Index = 0;
			this.mnuHelpTinyOverview.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.mnuHelpTinyOverview.Text = "Tiny Overview";
			this.mnuHelpTinyOverview.Click += new System.EventHandler(this.mnuHelpTinyOverview_Click);
			// 
			// mnuHelpTinyInstuctions
			// 
			this.mnuHelpTinyInstuctions.Index = 1;
			this.mnuHelpTinyInstuctions.Text = "Tiny Instructions";
			this.mnuHelpTinyInstuctions.Click += new System.EventHandler(this.mnuHelpTinyInstuctions_Click);
			// 
			// mnuHelpASCIITable
			// 
			this.mnuHelpASCIITable.Index = 2;
			this.mnuHelpASCIITable.Text = "ASCII Table";
			this.mnuHelpASCIITable.Click += new System.EventHandler(this.mnuHelpASCIITable_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Index = 4;
			this.mnuHelpAbout.Text = "&About";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// dlgOpenFile
			// 
			this.dlgOpenFile.DefaultExt = "tny";
			this.dlgOpenFile.Filter = "tiny files //.tny)|*.tny";
			this.dlgOpenFile.Title = "Open Tiny File";
			// 
			// dlgSaveFile
			// 
			this.dlgSaveFile.DefaultExt = "tny";
			this.dlgSaveFile.Filter = "tiny files //.tny)|*.tny";
			this.dlgSaveFile.Title = "Save Tiny File";
			// 
			// tabControl
			// 
			this.tabControl.AllowDrop = true;
			this.tabControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							this.tabSource,
																																							this.tabListing,
																																							this.tabAssembly,
																																							this.tabMemory});
			this.tabControl.HotTrack = true;
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(980, 329);
			this.tabControl.TabIndex = 5;
			// 
			// tabSource
			// 
			this.tabSource.Controls.Add(this.txtCode);
			this.tabSource.Location = new System.Drawing.Point(4, 22);
			this.tabSource.Name = "tabSource";
			this.tabSource.Size = new System.Drawing.Size(972, 303);
			this.tabSource.TabIndex = 0;
			this.tabSource.Text = "Source";
			// 
			// tabListing
			// 
			this.tabListing.Controls.Add(this.txtListing);
			this.tabListing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabListing.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tabListing.Location = new System.Drawing.Point(4, 22);
			this.tabListing.Name = "tabListing";
			this.tabListing.Size = new System.Drawing.Size(972, 324);
			this.tabListing.TabIndex = 2;
			this.tabListing.Text = "Listing";
			// 
			// txtListing
			// 
			this.txtListing.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtListing.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtListing.HideSelection = false;
			this.txtListing.Location = new System.Drawing.Point(8, 10);
			this.txtListing.Name = "txtListing";
			this.txtListing.ReadOnly = true;
			this.txtListing.Size = new System.Drawing.Size(956, 395);
			this.txtListing.TabIndex = 3;
			this.txtListing.Text = "";
			this.txtListing.WordWrap = false;
			// 
			// tabAssembly
			// 
			this.tabAssembly.Controls.Add(this.txtAssembly);
			this.tabAssembly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabAssembly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tabAssembly.Location = new System.Drawing.Point(4, 22);
			this.tabAssembly.Name = "tabAssembly";
			this.tabAssembly.Size = new System.Drawing.Size(972, 324);
			this.tabAssembly.TabIndex = 1;
			this.tabAssembly.Text = "Executable";
			// 
			// tabMemory
			// 
			this.tabMemory.Controls.AddRange(new System.Windows.Forms.Control[] {
																																						this.lstMemory});
			this.tabMemory.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.tabMemory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabMemory.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tabMemory.Location = new System.Drawing.Point(4, 22);
			this.tabMemory.Name = "tabMemory";
			this.tabMemory.Size = new System.Drawing.Size(972, 324);
			this.tabMemory.TabIndex = 3;
			this.tabMemory.Text = "Memory";
			// 
			// lstMemory
			// 
			this.lstMemory.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lstMemory.ColumnWidth = 150;
			this.lstMemory.Enabled = false;
			this.lstMemory.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstMemory.ItemHeight = 18;
			this.lstMemory.Location = new System.Drawing.Point(8, 10);
			this.lstMemory.MultiColumn = true;
			this.lstMemory.Name = "lstMemory";
			this.lstMemory.ScrollAlwaysVisible = true;
			this.lstMemory.Size = new System.Drawing.Size(961, 330);
			this.lstMemory.Sorted = true;
			this.lstMemory.TabIndex = 9;
			this.lstMemory.DoubleClick += new System.EventHandler(this.lstMemory_DoubleClick);
			// 
			// tabBottom
			// 
			this.tabBottom.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tabBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
																																						this.tabAssemblyErrors,
																																						this.tabOutput});
			this.tabBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabBottom.Location = new System.Drawing.Point(8, 343);
			this.tabBottom.Name = "tabBottom";
			this.tabBottom.SelectedIndex = 0;
			this.tabBottom.Size = new System.Drawing.Size(980, 192);
			this.tabBottom.TabIndex = 6;
			// 
			// tabAssemblyErrors
			// 
			this.tabAssemblyErrors.Controls.AddRange(new System.Windows.Forms.Control[] {
																																										this.lstAssemblyErrors});
			this.tabAssemblyErrors.Location = new System.Drawing.Point(4, 22);
			this.tabAssemblyErrors.Name = "tabAssemblyErrors";
			this.tabAssemblyErrors.Size = new System.Drawing.Size(972, 166);
			this.tabAssemblyErrors.TabIndex = 0;
			this.tabAssemblyErrors.Text = "Assembly Errors";
			// 
			// lstAssemblyErrors
			// 
			this.lstAssemblyErrors.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lstAssemblyErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstAssemblyErrors.ItemHeight = 15;
			this.lstAssemblyErrors.Location = new System.Drawing.Point(8, 8);
			this.lstAssemblyErrors.Name = "lstAssemblyErrors";
			this.lstAssemblyErrors.ScrollAlwaysVisible = true;
			this.lstAssemblyErrors.Size = new System.Drawing.Size(956, 154);
			this.lstAssemblyErrors.TabIndex = 12;
			this.lstAssemblyErrors.SelectedIndexChanged += new System.EventHandler(this.lstAssemblyErrors_SelectedIndexChanged);
			// 
			// tabOutput
			// 
			this.tabOutput.Controls.Add(this.rtmIO);
			this.tabOutput.Location = new System.Drawing.Point(4, 22);
			this.tabOutput.Name = "tabOutput";
			this.tabOutput.Size = new System.Drawing.Size(972, 166);
			this.tabOutput.TabIndex = 1;
			this.tabOutput.Text = "Input/Output";
			// 
			// grbRegisters
			// 
			this.grbRegisters.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.grbRegisters.Controls.AddRange(new System.Windows.Forms.Control[] {
																																								this.lblBasePointer,
																																								this.label2,
																																								this.btnEditRegisters,
																																								this.lblInstructionRegister,
																																								this.lblStackPointer,
																																								this.lblProgramCounter,
																																								this.lblAccumulator,
																																								this.label5,
																																								this.label1,
																																								this.label4,
																																								this.label3});
			this.grbRegisters.Enabled = false;
			this.grbRegisters.Location = new System.Drawing.Point(1004, 24);
			this.grbRegisters.Name = "grbRegisters";
			this.grbRegisters.Size = new System.Drawing.Size(264, 145);
			this.grbRegisters.TabIndex = 23;
			this.grbRegisters.TabStop = false;
			this.grbRegisters.Text = "Registers";
			// 
			// lblBasePointer
			// 
			this.lblBasePointer.AutoSize = true;
			this.lblBasePointer.ForeColor = System.Drawing.Color.Blue;
			this.lblBasePointer.Location = new System.Drawing.Point(128, 100);
			this.lblBasePointer.Name = "lblBasePointer";
			this.lblBasePointer.Size = new System.Drawing.Size(29, 13);
			this.lblBasePointer.TabIndex = 35;
			this.lblBasePointer.Text = "NaN";
			this.lblBasePointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 13);
			this.label2.TabIndex = 34;
			this.label2.Text = "Base Pointer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// btnEditRegisters
			// 
			this.btnEditRegisters.Location = new System.Drawing.Point(200, 16);
			this.btnEditRegisters.Name = "btnEditRegisters";
			this.btnEditRegisters.Size = new System.Drawing.Size(56, 23);
			this.btnEditRegisters.TabIndex = 32;
			this.btnEditRegisters.Text = "Edit";
			this.btnEditRegisters.Click += new System.EventHandler(this.btnEditRegisters_Click);
			// 
			// lblInstructionRegister
			// 
			this.lblInstructionRegister.ForeColor = System.Drawing.Color.Blue;
			this.lblInstructionRegister.Location = new System.Drawing.Point(128, 118);
			this.lblInstructionRegister.Name = "lblInstructionRegister";
			this.lblInstructionRegister.Size = new System.Drawing.Size(110, 23);
			this.lblInstructionRegister.TabIndex = 31;
			this.lblInstructionRegister.Text = "NaN";
			this.lblInstructionRegister.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblInstructionRegister.Click += new System.EventHandler(this.lblInstructionRegister_Click);
			// 
			// lblStackPointer
			// 
			this.lblStackPointer.ForeColor = System.Drawing.Color.Blue;
			this.lblStackPointer.Location = new System.Drawing.Point(128, 76);
			this.lblStackPointer.Name = "lblStackPointer";
			this.lblStackPointer.Size = new System.Drawing.Size(100, 16);
			this.lblStackPointer.TabIndex = 30;
			this.lblStackPointer.Text = "NaN";
			this.lblStackPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblProgramCounter
			// 
			this.lblProgramCounter.ForeColor = System.Drawing.Color.Blue;
			this.lblProgramCounter.Location = new System.Drawing.Point(128, 47);
			this.lblProgramCounter.Name = "lblProgramCounter";
			this.lblProgramCounter.Size = new System.Drawing.Size(72, 23);
			this.lblProgramCounter.TabIndex = 29;
			this.lblProgramCounter.Text = "NaN";
			this.lblProgramCounter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAccumulator
			// 
			this.lblAccumulator.ForeColor = System.Drawing.Color.Blue;
			this.lblAccumulator.Location = new System.Drawing.Point(128, 24);
			this.lblAccumulator.Name = "lblAccumulator";
			this.lblAccumulator.Size = new System.Drawing.Size(72, 16);
			this.lblAccumulator.TabIndex = 28;
			this.lblAccumulator.Text = "NaN";
			this.lblAccumulator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(110, 23);
			this.label5.TabIndex = 27;
			this.label5.Text = "Instruction Register";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 26;
			this.label1.Text = "Accumulator";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 73);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 25;
			this.label4.Text = "Stack Pointer";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 47);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 24;
			this.label3.Text = "Program Counter";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grbStack
			// 
			this.grbStack.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.grbStack.Controls.AddRange(new System.Windows.Forms.Control[] {
																																					this.lstStack});
			this.grbStack.Enabled = false;
			this.grbStack.Location = new System.Drawing.Point(1004, 185);
			this.grbStack.Name = "grbStack";
			this.grbStack.Size = new System.Drawing.Size(264, 160);
			this.grbStack.TabIndex = 24;
			this.grbStack.TabStop = false;
			this.grbStack.Text = "Stack";
			// 
			// lstStack
			// 
			this.lstStack.Location = new System.Drawing.Point(8, 19);
			this.lstStack.Name = "lstStack";
			this.lstStack.ScrollAlwaysVisible = true;
			this.lstStack.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstStack.Size = new System.Drawing.Size(248, 134);
			this.lstStack.TabIndex = 11;
			this.lstStack.SelectedIndexChanged += new System.EventHandler(this.lstStack_SelectedIndexChanged);
			// 
			// imlToolBar
			// 
			this.imlToolBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// grbSymbols
			// 
			this.grbSymbols.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.grbSymbols.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							this.lstSymbols});
			this.grbSymbols.Location = new System.Drawing.Point(1004, 355);
			this.grbSymbols.Name = "grbSymbols";
			this.grbSymbols.Size = new System.Drawing.Size(264, 184);
			this.grbSymbols.TabIndex = 25;
			this.grbSymbols.TabStop = false;
			this.grbSymbols.Text = "Symbols";
			// 
			// lstSymbols
			// 
			this.lstSymbols.Location = new System.Drawing.Point(8, 20);
			this.lstSymbols.Name = "lstSymbols";
			this.lstSymbols.ScrollAlwaysVisible = true;
			this.lstSymbols.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstSymbols.Size = new System.Drawing.Size(248, 147);
			this.lstSymbols.TabIndex = 13;
			// 
			// rtmIO
			// 
			this.rtmIO.Accumulator = 0;
			this.rtmIO.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.rtmIO.AutoScroll = true;
			this.rtmIO.BasePointer = 900;
			this.rtmIO.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtmIO.InstructionRegister = 0;
			this.rtmIO.Location = new System.Drawing.Point(8, 8);
			this.rtmIO.Name = "rtmIO";
			this.rtmIO.ProgramCounter = 0;
			this.rtmIO.Size = new System.Drawing.Size(817, 152);
			this.rtmIO.StackPointer = 0;
			this.rtmIO.TabIndex = 0;
			this.rtmIO.MemoryChanged += new MemoryChangedDelegate(this.rtmIO_MemoryChanged);
			this.rtmIO.ExecutionStarted += new ExecutionStartedDelegate(this.rtmIO_ExecutionStarted);
			this.rtmIO.ExecutionStoped += new ExecutionStopedDelegate(this.rtmIO_ExecutionStoped);
			this.rtmIO.StepComplete += new StepCompleteDelegate(this.rtmIO_StepComplete);
			this.rtmIO.PushComplete += new PushCompleteDelegate(this.rtmIO_PushComplete);
			this.rtmIO.PopComplete += new PopCompleteDelegate(this.rtmIO_PopComplete);
			this.rtmIO.Load += new System.EventHandler(this.rtmIO_Load);
			// 
			// txtCode
			// 
			this.txtCode.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtCode.Location = new System.Drawing.Point(8, 8);
			this.txtCode.Name = "txtCode";
			this.txtCode.ReadOnly = false;
			this.txtCode.Size = new System.Drawing.Size(956, 289);
			this.txtCode.TabIndex = 27;
			this.txtCode.SourceChanged += new SourceChangeDelegate(this.txtCode_SourceChanged);
			this.txtCode.Load += new System.EventHandler(this.txtCode_Load);
			// 
			// txtAssembly
			// 
			this.txtAssembly.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtAssembly.Location = new System.Drawing.Point(3, 7);
			this.txtAssembly.Name = "txtAssembly";
			this.txtAssembly.ReadOnly = false;
			this.txtAssembly.Size = new System.Drawing.Size(961, 398);
			this.txtAssembly.TabIndex = 0;
			this.txtAssembly.SourceChanged += new SourceChangeDelegate(this.txtAssembly_SourceChanged);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1284, 544);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.grbSymbols,
																																	this.tabBottom,
																																	this.tabControl,
																																	this.grbStack,
																																	this.grbRegisters});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "frmMain";
			this.Text = "TIDE";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.tabControl.ResumeLayout(false);
			this.tabSource.ResumeLayout(false);
			this.tabListing.ResumeLayout(false);
			this.tabAssembly.ResumeLayout(false);
			this.tabMemory.ResumeLayout(false);
			this.tabBottom.ResumeLayout(false);
			this.tabAssemblyErrors.ResumeLayout(false);
			this.tabOutput.ResumeLayout(false);
			this.grbRegisters.ResumeLayout(false);
			this.grbRegisters.PerformLayout();
			this.grbStack.ResumeLayout(false);
			this.grbSymbols.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
      // Only the first command-line argument is kept; any further arguments are ignored.
      if(args.Length > 0)
      {
        m_FirstFile = args[0];
      }
      else
      {
        m_FirstFile = "";
      }
			Application.Run(new frmMain());
		}

    private void mnuDebugStop_Click(object sender, System.EventArgs e)
    {
      rtmIO.Stop();
    }

		private void mnuDebugStepOver_Click(object sender, System.EventArgs e)
		{
      // When no session is active, the first press only starts debugging and assembles if needed;
      // stepping happens on later presses.
      if(!rtmIO.Debugging)
      {
        StartDebugging();
      }
      else
      {
        rtmIO.StepOver();
      }
		}

    private void mnuFileOpen_Click(object sender, System.EventArgs e)
    {
      OpenSourceFile();
    }

    private void mnuFileSave_Click(object sender, System.EventArgs e)
    {
      // A source that was never saved has no name, so Save falls back to the Save As dialog.
      if(m_CodeFileName == "")
      {
        SaveSourceAs();
      }
      else
      {
        SaveSource();
      }
    }

    private void mnuFileSaveAs_Click(object sender, System.EventArgs e)
    {
      SaveSourceAs();
    }

    private void mnuFileNew_Click(object sender, System.EventArgs e)
    {
      CreateNewSourceFile();
    }
   
    private void mnuEditCopy_Click(object sender, System.EventArgs e)
    {
      try
      {
        // ActiveControl is cast to the code editor; when another control is active the cast throws
        // and the empty catch makes the command do nothing, as in Paste and Cut.
        CCodeTextBox rtfCurrent = (CCodeTextBox) this.ActiveControl;
        rtfCurrent.Copy();
      }
      catch
      {
      }
    }

    private void mnuEditPaste_Click(object sender, System.EventArgs e)
    {
      try
      {
        CCodeTextBox rtfCurrent = (CCodeTextBox) this.ActiveControl;
        rtfCurrent.Paste();
      }
      catch
      {}
    }

    private void mnuHelpAbout_Click(object sender, System.EventArgs e)
    {
			About fmAbout = new About();
			fmAbout.ShowDialog(this);
			fmAbout = null;
    }

    private void mnuEditCut_Click(object sender, System.EventArgs e)
    {
      try
      {
        CCodeTextBox rtfCurrent = (CCodeTextBox) this.ActiveControl;
        rtfCurrent.Cut();
      }
      catch
      {
      }
    }

    private void mnuBuildAssemble_Click(object sender, System.EventArgs e)
    {
      Assemble();
    }
    private void Assemble()
    {
      // Saving comes first; Cancel can only come from a cancelled Save As dialog for an unnamed
      // source, and then nothing is assembled.
      DialogResult rslt = SaveSource();
      if(rslt != DialogResult.Cancel)
      {
        m_Assembler = new CAssembler();
        // A true result clears m_AssemblyNeeded; a false one keeps the run commands assembling
        // again.
        m_AssemblyNeeded = !m_Assembler.Assemble(m_CodeFileName, this.txtCode.Text);
        FillSymbolList();
        FillErrorList();
        // The assembler writes executable and listing files and exposes their names; both are read
        // back in full, and a read failure propagates out of this method.
        LoadAssembly(m_Assembler.AssemblyFileName);
        LoadListing(m_Assembler.ListingFileName);
        // Selecting the last row, the summary line, raises SelectedIndexChanged, whose guard
        // ignores that row.
        lstAssemblyErrors.SelectedIndex = lstAssemblyErrors.Items.Count - 1;
        this.tabBottom.SelectedIndex = (int) eBottomTabs.AddemblyErrors;
      }
      else
      {
        lstAssemblyErrors.Items.Clear();
        lstAssemblyErrors.Items.Add("Source must be saved before assembling.");
        lstAssemblyErrors.SelectedIndex = lstAssemblyErrors.Items.Count - 1;
      }
    }

    private void CreateNewSourceFile()
    {
      // Starting at Yes lets an unmodified source skip the prompt. No discards the edits and Yes
      // saves. A cancelled Save As becomes Cancel and leaves everything as it was.
      DialogResult rslt = DialogResult.Yes;
      if(m_CodeSaved == false)
      {
        rslt = MessageBox.Show(this, "Source has been modified but not saved.  Do you want to save before creating a new file?", "SaveSource?", MessageBoxButtons.YesNoCancel);
        if(rslt == DialogResult.Yes)
        {
          rslt = SaveSource();
        }
      }

      if(rslt != DialogResult.Cancel)
      {
        m_CodeFileName = "";
        txtCode.Clear();
        // Set after Clear so the emptied editor counts as saved.
        m_CodeSaved = true;
        UpdateTitle();
        lstAssemblyErrors.Items.Clear();
        this.txtCode.Focus();
      }
    }

    private void OpenSourceFile()
    {
      DialogResult rslt = DialogResult.Yes;
      if(!m_CodeSaved)
      {
        rslt = MessageBox.Show(this, "Source has been modified but not saved.  Do you want to save before opening another file?", "SaveSource?", MessageBoxButtons.YesNoCancel);
        if(rslt == DialogResult.Yes)
        {
          rslt = SaveSource();
        }
      }

      if(rslt != DialogResult.Cancel)
      {
        // rslt is reused for the open dialog, so only OK reads a file.
        rslt = dlgOpenFile.ShowDialog(this);
        if(rslt == DialogResult.OK)
        {
          ReadSourceFile(dlgOpenFile.FileName);
        }
      }
    }
    private bool ReadSourceFile(string FileName)
    {
      bool rslt = false;
      string ext = "";
      // Only the last four characters are compared, lowercased, with the source extension; a name
      // shorter than four characters leaves ext empty.
      if(FileName.Length >= 4)
      {
        ext = FileName.Substring(FileName.Length - 4);
      }
      if(ext.ToLower() == CConstants.SOURCE_FILE_EXTENTION)
      {
        // Proper File
        try
        {
          StreamReader sr = new StreamReader(FileName);
          // The name and saved state change only after the reader has opened, so a file that
          // cannot be opened leaves the current source and name as they were.
          m_CodeFileName = FileName;
          txtCode.Text = sr.ReadToEnd();
          sr.Close();
          rslt = true;
          m_CodeSaved = true;
          lstAssemblyErrors.Items.Clear();
          UpdateTitle();
      }
        catch
        {
          MessageBox.Show(this, "Unable to open " + FileName, "File Not Found");
        }
      }
      else
      {
        // Improper File
        MessageBox.Show(this, CError.BAD_FILE_NAME, "Not a Tiny File.");
      }
      // UpdateTitle runs on every path; on failure it re-adds whichever file was already loaded to
      // the recent list.
      UpdateTitle();
      return rslt;
    }

    private DialogResult SaveSource()
    {
      DialogResult rslt = DialogResult.Cancel;
      if(m_CodeFileName == "")
      {
        rslt = SaveSourceAs();
      }
      else
      {
        // Each editor line is written with WriteLine, so the file always ends with a line break;
        // write failures are not caught here.
        StreamWriter sw = new StreamWriter(m_CodeFileName);
        for(int i = 0; i < this.txtCode.Lines.Length; i ++)
        {
          sw.WriteLine(txtCode.Lines[i]);
        }
        sw.Close();
        m_CodeSaved = true;
        rslt = DialogResult.OK;
      }
      UpdateTitle();
      return rslt;
    }

    private DialogResult SaveSourceAs()
    {
      DialogResult rslt = DialogResult.Cancel;
      // The dialog repeats until the user cancels or picks a name whose lowercased text ends with
      // the source extension, as ReadSourceFile requires.
      do
      {
        rslt = dlgSaveFile.ShowDialog(this);
        if(rslt == DialogResult.OK)
        {
          if(!dlgSaveFile.FileName.ToLower().EndsWith(CConstants.SOURCE_FILE_EXTENTION))
          {
            MessageBox.Show(this, CError.BAD_FILE_NAME, "Bad file extention.");
          }
        }
      }while(rslt == DialogResult.OK && !dlgSaveFile.FileName.ToLower().EndsWith(CConstants.SOURCE_FILE_EXTENTION));

      // After the loop, OK can only mean a name with the right extension, because any other OK
      // answer repeats the dialog.
      if(rslt == DialogResult.OK)
      {
        m_CodeFileName = dlgSaveFile.FileName;
        StreamWriter sw = new StreamWriter(m_CodeFileName);
        for(int i = 0; i < this.txtCode.Lines.Length; i ++)
        {
          sw.WriteLine(txtCode.Lines[i]);
        }
        sw.Close();
        m_CodeSaved = true;
        UpdateTitle();
      }
      return rslt;
    }

    private void UpdateTitle()
    {
      if(m_CodeFileName != "")
      {
        this.Text = CConstants.APP_NAME + " - " + m_CodeFileName;
        // Every titled update adds the current file to the recent list and rebuilds the menu, so
        // opening and saving both keep the menu current.
        m_RecentFiles.Add(m_CodeFileName);
        RefreshRecentFiles();
      }
      else
      {
        this.Text = CConstants.APP_NAME + " - Not Yet Saved";
      }
    }

    private void FillSymbolList()
    {
      lstSymbols.Items.Clear();
      foreach(CSymbol sym in m_Assembler.SymbolTable)
      {
        // Addresses are zero-padded to three digits and tab-separated from the label; address 7
        // labelled LOOP gives 007, a tab, then LOOP.
        lstSymbols.Items.Add(sym.Address.ToString().PadLeft(3, '0') + "\t" +  sym.Label);
      }
    }

    private void FillErrorList()
    {
      lstAssemblyErrors.Items.Clear();
			foreach(CError err in m_Assembler.Errors)
			{
				lstAssemblyErrors.Items.Add("Ln " + err.SourceLineNumber + "\t" + err.Message);
			}
      if(lstAssemblyErrors.Items.Count == 0)
      {
        lstAssemblyErrors.Items.Add("Assembly succeeded.  0 errors");
      }
      else
      {
        // The count is taken before the summary row is added, so it equals the number of errors;
        // with two errors the list shows two Ln rows, then Assembly failed. 2 errors. The summary
        // is always the last row, which the selection handler relies on.
        string sNumErrors = lstAssemblyErrors.Items.Count.ToString();
        lstAssemblyErrors.Items.Add("Assembly failed.  " + sNumErrors + " errors");
      }

    }

    private void LoadAssembly(string AssemblyFileName)
    {
      StreamReader sr = new StreamReader(AssemblyFileName);
      this.txtAssembly.Text = sr.ReadToEnd();
      sr.Close();
    }

    private void LoadListing(string ListingFileName)
    {
      StreamReader sr = new StreamReader(ListingFileName);
      this.txtListing.Text = sr.ReadToEnd();
      sr.Close();
    }

    private void lstAssemblyErrors_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Every row except the last maps by index to m_Assembler.Errors, so the summary row, and the
      // single row of a successful assembly, select nothing.
      if(lstAssemblyErrors.SelectedIndex < lstAssemblyErrors.Items.Count - 1)
      {
        CError err = (CError) m_Assembler.Errors[lstAssemblyErrors.SelectedIndex];
        txtCode.SelectLine(err.SourceLineNumber);
        // Executable lines are found by their three-digit address prefix, the same format the
        // breakpoint code parses.
        txtAssembly.SelectLineStartingWith(err.Address.ToString().PadLeft(3, '0'));
      }
    }

    private void mnuDebugStartWithoutDegugging_Click(object sender, System.EventArgs e)
    {
      if(m_AssemblyNeeded)
      {
        Assemble();
      }
      // As in StartDebugging, the flag stays true when Assemble did not run or failed.
      if(!m_AssemblyNeeded && m_Assembler.Errors.Count == 0)
      {
        this.tabBottom.SelectedIndex = (int) eBottomTabs.Runtime;
        // Emptying the memory list makes rtmIO_MemoryChanged's count guard skip every write during
        // an uninterrupted run.
        ClearMemoryListing();
        rtmIO.RunToCompletion(m_Assembler.AssemblyFileName);
      }
    }

    private void StartDebugging()
    {
      // The wait cursor covers assembling and loading, and the previous cursor is restored at the
      // end.
      Cursor prevCursor = this.Cursor;
      this.Cursor = Cursors.WaitCursor;
      if(m_AssemblyNeeded)
      {
        Assemble();
      }
      if(!m_AssemblyNeeded && m_Assembler.Errors.Count == 0)
      {
        this.tabBottom.SelectedIndex = (int) eBottomTabs.Runtime;
        rtmIO.RunInDebugMode(m_Assembler.AssemblyFileName);
        // Highlights run only when the program counter indexes an existing instruction: the first
        // executable line, and the source line mapped from that address.
        if(m_Assembler.MachineInstructions.Count > rtmIO.ProgramCounter)
        {

          int codeLine = this.m_Assembler.MachineInstructions.SourceLineNumber(rtmIO.ProgramCounter);
          this.txtAssembly.Step(1, false);
          this.txtCode.Step(codeLine, false);
        }
        UpdateRegisters();
        // Memory is listed after RunInDebugMode so it shows the loaded program; the stack list
        // starts empty and is filled by push and pop events.
        InitializeMemoryListing();
        InitializeStackListing();
        lstMemory.SelectedIndex = 0;
      }
      this.Cursor = prevCursor;
    }

    private void mnuDebugStart_Click(object sender, System.EventArgs e)
    {
      // While debugging, F5 continues to the next breakpoint; otherwise it starts a session.
      if(rtmIO.Debugging)
      {
        rtmIO.RunToBreakPoint();
      }
      else
      {
        StartDebugging();
      }
    }

    private string FormattedMemoryContents(int MemoryAddress, int Contents)
    {
      char character = ' ';
      // Only printable ASCII, 32 to 126, is shown as a character; any other value shows a blank.
      // Address 5 holding 65 ends with a space and A after the padded value.
      if(Contents >= 32  && Contents <= 126)
      {
        character = (char)Contents;
      }
      // The zero-padded address prefix keeps the sorted memory list in address order for addresses
      // below 1000. Each row index then equals its address, which the edit, step and change
      // handlers assume.
      return(MemoryAddress.ToString().PadLeft(3, '0') + ' ' + Utility.PadLeft(Contents) + ' ' + character);
    }

    private void ClearMemoryListing()
    {
      lstMemory.Items.Clear();
    }
    private void InitializeMemoryListing()
    {
      lstMemory.Items.Clear();
      // One row per address from 0 through MAX_ADDRESS inclusive, read from rtmIO.Memory.
      for(int memoryAddress = 0; memoryAddress <= CConstants.MAX_ADDRESS; memoryAddress ++)
      {
        int contents = rtmIO.Memory[memoryAddress];
        lstMemory.Items.Add(FormattedMemoryContents(memoryAddress, contents));
      }
    }

    private void InitializeStackListing()
    {
      lstStack.Items.Clear();
    }

		private void mnuDebugStepInto_Click(object sender, System.EventArgs e)
		{
      if(!rtmIO.Debugging)
      {
        StartDebugging();
      }
      else
      {
        rtmIO.StepInto();
      }
		}
    
    private void UpdateRegisters()
    {
      lblAccumulator.Text = Utility.PadLeft(rtmIO.Accumulator);
      // Program counter, stack pointer and base pointer are shown as three-digit addresses;
      // accumulator and instruction register go through Utility.PadLeft.
      lblProgramCounter.Text = " " + rtmIO.ProgramCounter.ToString().PadLeft(3, '0');
      lblStackPointer.Text = " " + rtmIO.StackPointer.ToString().PadLeft(3, '0');
      lblBasePointer.Text = " " + rtmIO.BasePointer.ToString().PadLeft(3, '0');
      lblInstructionRegister.Text = Utility.PadLeft(rtmIO.InstructionRegister);
    }

    private void mnuDebugSetBreakPoint_Click(object sender, System.EventArgs e)
    {
      // Add or remove breakpoints.
      if(txtCode.Focused)
      {
        // Add breakpoint to Source
        int sourceLine = txtCode.LineNumberOfCarrot();
        if(sourceLine != CConstants.NOT_FOUND)
        {
          // Toggle breakpoint in Runtime
          int memoryAddress = m_Assembler.MachineInstructions.MemoryAddress(sourceLine);
          // The executable line is looked up by the address's three-digit prefix, the key
          // StepComplete also uses.
          int assemblyLine = txtAssembly.LineNumberStartingWith(memoryAddress.ToString().PadLeft(3, '0'));
          if(memoryAddress != CConstants.NOT_FOUND)
          {
            // The runtime, source and executable views are toggled together; toggling only one
            // would leave the marks out of step with the breakpoints that stop execution.
            rtmIO.BreakPoints.Toggle(sourceLine, memoryAddress);
            txtCode.ToggleBreakPoint(sourceLine);
            txtAssembly.ToggleBreakPoint(assemblyLine);
          }
        }
      }

      // Both branches run in turn, but only one editor can hold focus, so at most one of them
      // toggles.
      if(txtAssembly.Focused)
      {
        // Add breakpoint to Assembly
        int assemblyLine = txtAssembly.LineNumberOfCarrot();
        if(assemblyLine != CConstants.NOT_FOUND)
        {
          string assemblyText = txtAssembly.TextOfLine(assemblyLine);
          if(assemblyText != "")
          {
            try
            {
              // The first three characters of the executable line are read as its address; a short
              // or non-numeric line throws, and the empty catch ignores the keypress.
              int memoryAddress = Convert.ToInt32(assemblyText.Substring(0, 3));
              int sourceLine = m_Assembler.MachineInstructions.SourceLineNumber(memoryAddress);
              if(sourceLine != CConstants.NOT_FOUND)
              {
                // Toggle breakpoint in Runtime
                rtmIO.BreakPoints.Toggle(sourceLine, memoryAddress);
                txtCode.ToggleBreakPoint(sourceLine);
                txtAssembly.ToggleBreakPoint(assemblyLine);
              }
            }
            catch
            {
            }
          }
        }
      } 
    }

    private void EditMemoryAtAddress(int Address)
    {
      if(lstMemory.Items.Count >= Address)
      {
        DialogResult rslt;
        // The dialog reopens at the next address after each accepted entry and stops only on
        // Cancel, so consecutive values can be entered in one go.
        do
        {
          // Placed just below the memory list and centred horizontally on the form.
          CEditMemory editMemory = new CEditMemory(Address);
          editMemory.Top = lstMemory.Bottom + this.Top + 75;
          editMemory.Left = this.Left + this.Width / 2 - lstMemory.Width / 2;
          rslt = editMemory.ShowDialog(this);
          if(rslt != DialogResult.Cancel)
          {
            if(editMemory.IsNumeric)
            {
              rtmIO.Memory[Address] = editMemory.NewInteger;
              lstMemory.Items[Address] = FormattedMemoryContents(Address, editMemory.NewInteger);
              // After MAX_ADDRESS the address wraps to 0, so consecutive entries keep filling
              // memory in order.
              if(Address < CConstants.MAX_ADDRESS)
              {
                Address ++;
              }
              else
              {
                Address = 0;
              }
              lstMemory.SelectedIndex = Address;
            }
            else // Not Numeric
            {
              char newChar;
              int newValue;
              // Text is stored as one character code per cell; entering Hi at 10 puts 72 in 10 and
              // 105 in 11, and the selection moves to 12.
              string newString = editMemory.NewString;
              for(int i = 0; i < newString.Length; i++)
              {
                newChar = newString[i];
                newValue = newChar;
                rtmIO.Memory[Address] = newValue;
                lstMemory.Items[Address] = FormattedMemoryContents(Address, newValue);
                if(Address < CConstants.MAX_ADDRESS)
                {
                  Address ++;
                }
                else
                {
                  Address = 0;
                }
                lstMemory.SelectedIndex = Address;
              }
            }
          }
        }while(rslt != DialogResult.Cancel);
      }
      // Refresh the Instruction Register
      rtmIO.Fetch();
      lblInstructionRegister.Text = rtmIO.InstructionRegister.ToString().PadLeft(CConstants.INTEGER_SIZE, '0');
    }
    private void lstMemory_DoubleClick(object sender, System.EventArgs e)
    {
      if(lstMemory.SelectedIndex >= 0)
      {
        // The selected row index is the address, because the list holds one row per address.
        EditMemoryAtAddress(lstMemory.SelectedIndex);
      }
    }

    private void rtmIO_MemoryChanged(int AddressChanged, int NewValue)
    {
      // Writes are shown only while the list holds a row for that address; an empty list ignores
      // them.
      if(lstMemory.Items.Count > AddressChanged)
      {
        lstMemory.Items[AddressChanged] = FormattedMemoryContents(AddressChanged, NewValue);
      }
    }

    private void rtmIO_ExecutionStarted()
    {
      grbRegisters.Enabled = true;
      grbStack.Enabled = true;
      lstMemory.Enabled = true;
      // While a run is active the source is read-only and assembling is disabled, so the editor
      // text cannot change mid-run.
      txtCode.ReadOnly = true;
      mnuDebugStop.Enabled = true;
      mnuDebugStartWithoutDegugging.Enabled = false;
      mnuDebugSetBreakPoint.Enabled = true;
			mnuBuildAssemble.Enabled = false;
    }

    private void rtmIO_ExecutionStoped()
    {
      grbRegisters.Enabled = false;
      grbStack.Enabled = false;
      lstMemory.Enabled = false;
      txtCode.ReadOnly = false;
      mnuDebugStop.Enabled = false;
      mnuDebugStartWithoutDegugging.Enabled = true;
      mnuDebugSetBreakPoint.Enabled = false;
			mnuBuildAssemble.Enabled = true;
      // Breakpoint marks are cleared from both editors when execution stops.
      txtCode.RemoveAllBreakPoints();
      txtAssembly.RemoveAllBreakPoints();
      // Closing after a run does not prompt, because frmMain_Closing asks only when this flag is
      // false.
      m_CodeSaved = true;
    }

    private void rtmIO_StepComplete(int OldInstructionCounter, int NewInstructionCounter)
    {
      // StepComplete is kept separate because btnEditRegisters_Click also calls it when the
      // program counter is edited.
      StepComplete(OldInstructionCounter, NewInstructionCounter);
    }
    private void StepComplete(int OldInstructionCounter, int NewInstructionCounter)
    {
      int assemblyLine = 0;
      int sourceLine = 0;
      // The new counter is found in the executable text by its three-digit prefix; 12 finds the
      // line starting with 012.
      assemblyLine = txtAssembly.LineNumberStartingWith(NewInstructionCounter.ToString().PadLeft(3, '0'));

      bool atBreakpoint = rtmIO.BreakPoints.Contains(NewInstructionCounter);
        
      txtAssembly.Step(assemblyLine, atBreakpoint);
      // The source line comes from the assembler's address-to-line map, not from the executable
      // text.
      sourceLine = m_Assembler.MachineInstructions.SourceLineNumber(NewInstructionCounter);
      txtCode.Step(sourceLine, atBreakpoint);
      
      // Update memory list selected index to new instruction pointer
      if(NewInstructionCounter >= 0)
      {
        lstMemory.SelectedIndex = NewInstructionCounter;
      }
      // A negative counter skips both the memory selection and the register refresh.
      if(NewInstructionCounter >= 0)
      {
        UpdateRegisters();
      }

      m_CodeSaved = true;
    }

    private void txtCode_SourceChanged()
    {
      // Any source edit makes the file unsaved and the last assembly stale.
      this.m_CodeSaved = false;
      m_AssemblyNeeded = true;
    }

    private void mnuFileExit_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      DialogResult rslt = DialogResult.Yes;
      // No prompt appears during a debug session. Cancel from the prompt or from a Save As dialog
      // stops the window from closing.
      if(!m_CodeSaved && !rtmIO.Debugging )
      {
        rslt = MessageBox.Show(this, "Source has been modified but not saved.  Do you want to save before exiting?", "Save?", MessageBoxButtons.YesNoCancel);
        if(rslt == DialogResult.Yes)
        {
          rslt = SaveSource();
        }
      }
      if(rslt == DialogResult.Cancel)
      {
        e.Cancel = true;
      }
      else// Write Recent Files to File
      {
        // The recent-file list is written to disk only when the window really closes.
        m_RecentFiles.WriteToFile();
      }
    }

    private void txtAssembly_SourceChanged()
    {
    }

    private void mnuRunToBreakPoint_Click(object sender, System.EventArgs e)
    {
      // Does nothing when no debug session is active.
      if(rtmIO.Debugging)
      {
        rtmIO.RunToBreakPoint();
      }
    }

    private void mnuHelpTinyOverview_Click(object sender, System.EventArgs e)
    {
      // Any exception from Help.ShowHelp shows a message that the file belongs beside the
      // executable.
      try{Help.ShowHelp(this, CConstants.USER_DOC_FILE_NAME);}
      catch{MessageBox.Show(this, CConstants.USER_DOC_FILE_NAME + " must be located in the same directory as TIDE.exe.", "Help Missing!");}
    }

		private void mnuHelpTinyInstuctions_Click(object sender, System.EventArgs e)
		{
      try{Help.ShowHelp(this, CConstants.TINY_INSTRUCTIONS_FILE_NAME);}
      catch{MessageBox.Show(this, CConstants.TINY_INSTRUCTIONS_FILE_NAME + " must be located in the same directory as TIDE.exe.", "Help Missing!");}
		}

    private void mnuHelpASCIITable_Click(object sender, System.EventArgs e)
    {
      try{Help.ShowHelp(this, CConstants.ASCII_DOC_FILE_NAME);}
      catch{MessageBox.Show(this, CConstants.ASCII_DOC_FILE_NAME + " must be located in the same directory as TIDE.exe.", "Help Missing!");}
		}

    private void rtmIO_PushComplete(int Contents)
    {
      // Each new value is inserted at index 0, so the top of the stack is always the first row.
      lstStack.Items.Insert(0, Utility.PadLeft(Contents)); 
    }

    private void rtmIO_PopComplete()
    {
      // A pop on an empty list is ignored.
      if(lstStack.Items.Count > 0)
      {
        lstStack.Items.RemoveAt(0);
      }
    }

    private void btnEditRegisters_Click(object sender, System.EventArgs e)
    {
      // The dialog is prefilled with the current register values.
      FormEditRegisters fer = new FormEditRegisters(rtmIO.Accumulator, rtmIO.ProgramCounter, rtmIO.StackPointer, rtmIO.BasePointer, rtmIO.InstructionRegister);
      DialogResult rslt = fer.ShowDialog();
      if(rslt == DialogResult.OK)
      {
        // The old counter is kept to detect a jump.
        int oldProgramCounter = rtmIO.ProgramCounter; 
        rtmIO.Accumulator = fer.ACC;
        rtmIO.StackPointer = fer.SP;
        rtmIO.BasePointer = fer.BP;
        rtmIO.ProgramCounter = fer.PC;
        rtmIO.InstructionRegister = fer.IR;
        UpdateRegisters();
        if(oldProgramCounter != rtmIO.ProgramCounter)
        {
          // After a counter change, the instruction register is reloaded from memory at the new
          // address, replacing any value typed for it. Moving from 5 to 12 loads Memory[12] and
          // highlights the line starting with 012.
          rtmIO.InstructionRegister = rtmIO.Memory[rtmIO.ProgramCounter];
          this.StepComplete(oldProgramCounter, rtmIO.ProgramCounter);
        }
      }
    }
		private void frmMain_Load(object sender, System.EventArgs e)
		{
      RefreshRecentFiles();
      // Opens the file named on the command line, if any; the null check covers a form created
      // when Main did not run.
      if(m_FirstFile != null && m_FirstFile != "")
      {
        ReadSourceFile(m_FirstFile);
      }
		}

    private void RefreshRecentFiles()
    {
      // The submenu is rebuilt from scratch; each item's text is the full path, which
      // RecentFileClick reads back.
      mnuFileRecentFiles.MenuItems.Clear();
      MenuItem mnuItem;
      foreach(string file in m_RecentFiles)
      {
        mnuItem = new MenuItem(file, new EventHandler(RecentFileClick) );
        mnuFileRecentFiles.MenuItems.Add(mnuItem);
      }
    }

    private void RecentFileClick(object sender, System.EventArgs e)
    {
      try
      {
        MenuItem mnu = (MenuItem) sender;
        // As in OpenSourceFile, a modified source is offered for saving first, and Cancel keeps it.
        DialogResult rslt = DialogResult.Yes;
        if(!m_CodeSaved)
        {
          rslt = MessageBox.Show(this, "Source has been modified but not saved.  Do you want to save before opening another file?", "SaveSource?", MessageBoxButtons.YesNoCancel);
          if(rslt == DialogResult.Yes)
          {
            rslt = SaveSource();
          }
        }
        if(rslt != DialogResult.Cancel)
        {
          // The path is removed before reading. On success, UpdateTitle adds the newly loaded file
          // back. If the file cannot be opened, the current name is unchanged, so the clicked path
          // stays out of the list.
          m_RecentFiles.Remove(mnu.Text);
          this.ReadSourceFile(mnu.Text);
        }
      }
      catch
      {
        // Any exception, including a failed cast of the sender, ends in this general message.
        MessageBox.Show(this, "Error in RecentFileClick function of Form Main");
      }
    }

    /// <summary>
    /// The empty handlers below are wired in InitializeComponent; removing one means removing its
    /// subscription there too.
    /// </summary>
    private void lstStack_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    
    }

    private void label2_Click(object sender, System.EventArgs e)
    {
    
    }

    private void rtmIO_Load(object sender, System.EventArgs e)
    {
    
    }

    private void lblInstructionRegister_Click(object sender, System.EventArgs e)
    {
    
    }

    private void txtCode_Load(object sender, System.EventArgs e)
    {
    
    }
  }
}
