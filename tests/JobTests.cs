/*
 * Each job of the main window is driven by calling its private menu and event handlers through H,
 * as a click would. Dialogs answers the modal dialogs that a job opens and records their titles in
 * order. Start builds a fresh frmMain and keeps it in m_Form, so Dispose closes it even when an
 * assertion throws. Source files, and the recent-files list under USERPROFILE, all live in
 * H.Folder and are shared by every test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tiny.Tests
{
  /// <summary>
  /// One test for each job of the main window, driven through its menu and event handlers.
  /// </summary>
  public class JobTests : IDisposable
  {
    /// <summary>
    /// Addresses run ld 0, add 1, add 2, st 3, jsb 4, stop 5, a 6, so the third source line is
    /// address 2; printn prints 3, three times a's 1.
    /// </summary>
    const string Program = "        ld   a\n        add  a\n        add  a\n        st   a\n        jsb  printn\n        stop\na:      dw   1\n";
    frmMain m_Form;

    frmMain Start(string name, string text)
    {
      // A null text means name is already a path to open as it stands, and an empty name starts
      // with no file; otherwise the text is first written to name under H.Folder.
      m_Form = H.Start(text == null ? name : H.Source(name, text));
      return m_Form;
    }

    public void Dispose()
    {
      // Some tests dispose the window themselves, by Exit or before starting a second one, so it
      // is disposed only if still open.
      if (m_Form != null && !m_Form.IsDisposed)
        m_Form.Dispose();
    }

    [Fact]
    public void StartOpensTheFileNamedOnTheCommandLine()
    {
      string path = H.Source("start.tny", "  stop\n");
      frmMain f = Start(path, null);
      Assert.Equal("TIDE - " + path, f.Text);
      Assert.Equal("  stop\n", H.Code(f).Text);
    }

    [Fact]
    public void NewAsksToSaveAModifiedSourceThenClearsIt()
    {
      frmMain f = Start("new.tny", "  stop\n");
      H.Code(f).Text = "  ld x\n";
      using (Dialogs d = new Dialogs(H.Press("No")))
      {
        H.Menu(f, "mnuFileNew_Click");
        Assert.Equal(new[] { "SaveSource?" }, d.Seen);
      }
      // Answering No at the save prompt discards the edit: the box empties and the title shows
      // that nothing has been saved.
      Assert.Equal("", H.Code(f).Text);
      Assert.Equal("TIDE - Not Yet Saved", f.Text);
    }

    [Fact]
    public void OpenReadsATinyFileAndRefusesAnyOtherName()
    {
      string path = H.Source("open.tny", "  stop\n");
      string other = H.Source("open.txt", "  stop\n");
      frmMain f = Start("", null);
      // The second Open picks a .txt file, which is refused with a message answered by OK, so the
      // title keeps the first path.
      using (Dialogs d = new Dialogs(H.Press("Open", path), H.Press("Open", other), H.Press("OK")))
      {
        H.Menu(f, "mnuFileOpen_Click");
        Assert.Equal("TIDE - " + path, f.Text);
        H.Menu(f, "mnuFileOpen_Click");
        Assert.Equal(new[] { "Open Tiny File", "Open Tiny File", "Not a Tiny File." }, d.Seen);
      }
      Assert.Equal("TIDE - " + path, f.Text);
    }

    [Fact]
    public void OpenKeepsAModifiedSourceWhenItsSaveAsIsCancelled()
    {
      frmMain f = Start("", null);
      H.Code(f).Text = "  stop\n";
      // After Yes and then Cancel in Save As, only two dialogs appear, so the Open dialog never
      // shows and the spare Cancel is left unused.
      using (Dialogs d = new Dialogs(H.Press("Yes"), H.Press("Cancel"), H.Press("Cancel")))
      {
        H.Menu(f, "mnuFileOpen_Click");
        Assert.Equal(new[] { "SaveSource?", "Save Tiny File" }, d.Seen);
      }
      Assert.Equal("  stop\n", H.Code(f).Text);
    }

    [Fact]
    public void SaveWritesTheSourceAndSaveAsRefusesANameWithoutTny()
    {
      string path = H.Source("save.tny", "  stop\n");
      frmMain f = Start(path, null);
      H.Code(f).Text = "  ld a\n  stop\na: dw 1";
      H.Menu(f, "mnuFileSave_Click");
      // \r is dropped so either line ending passes; the saved text gains a final newline that the
      // box's text lacked.
      Assert.Equal("  ld a\n  stop\na: dw 1\n", File.ReadAllText(path).Replace("\r", ""));

      string renamed = Path.Combine(H.Folder, "saved as.tny");
      // Save As shows its dialog again after refusing bad.txt, which Dialogs.Hidden lets the third
      // answer reach.
      using (Dialogs d = new Dialogs(H.Press("Save", Path.Combine(H.Folder, "bad.txt")), H.Press("OK"), H.Press("Save", renamed)))
      {
        H.Menu(f, "mnuFileSaveAs_Click");
        Assert.Equal(new[] { "Save Tiny File", "Bad file extention.", "Save Tiny File" }, d.Seen);
      }
      Assert.Equal("TIDE - " + renamed, f.Text);
      Assert.True(File.Exists(renamed));
    }

    [Fact]
    public void RecentFilesListsOpenedFilesAndReopensOne()
    {
      string first = H.Source("recent1.tny", "  stop\n");
      string second = H.Source("recent2.tny", "  ld a\n");
      frmMain f = Start(first, null);
      // Reading a file puts it first in the recent list, so the newest file is items[0].
      H.Call(f, "ReadSourceFile", second);
      Menu.MenuItemCollection items = H.Get<MenuItem>(f, "mnuFileRecentFiles").MenuItems;
      Assert.Equal(second, items[0].Text);
      Assert.Equal(first, items[1].Text);
      // Reopening the older entry moves it back to the top.
      H.Call(f, "RecentFileClick", items[1], EventArgs.Empty);
      Assert.Equal("TIDE - " + first, f.Text);
      Assert.Equal(first, H.Get<MenuItem>(f, "mnuFileRecentFiles").MenuItems[0].Text);

      H.Code(f).Text = "  edited\n";
      // Cancelling the save prompt cancels the reopen, so the edited text stays.
      using (Dialogs d = new Dialogs(H.Press("Cancel")))
      {
        H.Call(f, "RecentFileClick", H.Get<MenuItem>(f, "mnuFileRecentFiles").MenuItems[1], EventArgs.Empty);
        Assert.Equal(new[] { "SaveSource?" }, d.Seen);
      }
      Assert.Equal("  edited\n", H.Code(f).Text);
    }

    [Fact]
    public void CutAndPasteInTheSourceBox()
    {
      frmMain f = Start("", null);
      CCodeTextBox code = H.Code(f);
      code.Text = "stop";
      // The Edit handlers act on the active control, so the source box must be active before Cut
      // and Paste.
      f.ActiveControl = code;
      H.Box(code).SelectAll();
      H.Menu(f, "mnuEditCut_Click");
      Assert.Equal("", code.Text);
      H.Menu(f, "mnuEditPaste_Click");
      H.Menu(f, "mnuEditPaste_Click");
      // Cut leaves the text on the clipboard, so two pastes give it twice; trailing whitespace is
      // not compared.
      Assert.Equal("stopstop", code.Text.TrimEnd());
    }

    [Fact]
    public void AssembleWritesItsFilesAndAnErrorSelectsItsLines()
    {
      Directory.CreateDirectory(Path.Combine(H.Folder, "Work"));
      string path = H.Source(Path.Combine("Work", "assemble.tny"), "  bad a\n  ld a\n  stop\na: dw 1\n");
      frmMain f = Start(path, null);
      H.Menu(f, "mnuBuildAssemble_Click");
      // The .tnc and .lis files are written beside the source, even though assembly reports an
      // error.
      Assert.True(File.Exists(Path.ChangeExtension(path, ".tnc")));
      Assert.True(File.Exists(Path.ChangeExtension(path, ".lis")));
      Assert.StartsWith("Tiny Assembler Listing of", H.Get<RichTextBox>(f, "txtListing").Text);
      Assert.Contains("003\tA", H.Get<ListBox>(f, "lstSymbols").Items.Cast<string>());
      ListBox errors = H.Get<ListBox>(f, "lstAssemblyErrors");
      Assert.Equal(new[] { "Ln 1\t" + CError.BAD_OPERATOR, "Assembly failed.  1 errors" }, errors.Items.Cast<string>());

      // Selecting the error selects its source line and the executable line of its address, 000.
      errors.SelectedIndex = 0;
      Assert.Equal("  bad a", H.Box(H.Code(f)).SelectedText);
      Assert.StartsWith("000,", H.Box(H.Executable(f)).SelectedText);
    }

    [Fact]
    public void StartWithoutDebuggingRunsWithInputAndOutput()
    {
      frmMain f = Start("", null);
      H.Code(f).Text = "  stop\n";
      using (Dialogs d = new Dialogs(H.Press("Cancel")))
        H.Menu(f, "mnuDebugStartWithoutDegugging_Click");
      Assert.Equal("", H.Output(f));
      // Start replaces m_Form, so the first window is disposed here.
      f.Dispose();

      f = Start("run.tny", "  jsb inputn\n  add one\n  jsb printn\n  in\n  out\n  stop\none: dw 1\n");
      // Type ends the number input with Enter and the IN input with its one character; 41 plus one
      // gives 42, then x is read and written.
      using (Dialogs d = new Dialogs(H.Type("41"), H.Type("x")))
        H.Menu(f, "mnuDebugStartWithoutDegugging_Click");
      Assert.Equal("41\n42x", H.Output(f));
      Assert.True(f.Enabled);
    }

    [Fact]
    public void DebugStartsThenStepsIntoAndOverACall()
    {
      // Addresses are ld 0, jsb 1, stop 2, sub 3, ret 4, and a 5 holds 5.
      frmMain f = Start("debug.tny", "  ld a\n  jsb sub\n  stop\nsub: add a\n  ret\na: dw 5\n");
      H.Menu(f, "mnuDebugStart_Click");
      Assert.Equal(" 000", H.Label(f, "lblProgramCounter"));
      // Step Into runs only ld a, so the counter moves to 1 and the accumulator holds 5.
      H.Menu(f, "mnuDebugStepInto_Click");
      Assert.Equal(" 001", H.Label(f, "lblProgramCounter"));
      Assert.Equal(" 00005", H.Label(f, "lblAccumulator"));
      H.Menu(f, "mnuDebugStepOver_Click");
      Assert.Equal(" 002", H.Label(f, "lblProgramCounter"));
      Assert.Equal(" 00010", H.Label(f, "lblAccumulator"));
      Assert.Equal(3, H.Get<int>(H.Code(f), "m_CurrentLine"));
      Assert.Equal(2, H.Get<ListBox>(f, "lstMemory").SelectedIndex);

      TabControl tabs = H.Get<TabControl>(f, "tabControl");
      // Leaving the tab and coming back must keep the current line coloured blue.
      tabs.SelectedIndex = 1;
      tabs.SelectedIndex = 0;
      H.Code(f).SelectLine(3);
      Assert.Equal(Color.Blue, H.Box(H.Code(f)).SelectionColor);
    }

    [Fact]
    public void BreakpointStopsARunAndStaysRed()
    {
      frmMain f = Start("break.tny", Program);
      H.Menu(f, "mnuDebugStart_Click");
      RichTextBox box = H.Box(H.Code(f));
      // The box gets focus and pending messages are handled before the caret is placed.
      box.Focus();
      Application.DoEvents();
      // The caret goes just past the second newline, the start of the third line, add a at address
      // 2.
      box.SelectionStart = box.Text.IndexOf('\n', box.Text.IndexOf('\n') + 1) + 1;
      H.Menu(f, "mnuDebugSetBreakPoint_Click");
      Assert.True(H.Runtime(f).BreakPoints.Contains(2));

      // Start again runs until the breakpoint at address 2.
      H.Menu(f, "mnuDebugStart_Click");
      Assert.Equal(2, H.Runtime(f).ProgramCounter);
      H.Menu(f, "mnuDebugStepInto_Click");
      // Once the counter has moved past it, the breakpoint's line is shown red again.
      H.Code(f).SelectLine(3);
      Assert.Equal(Color.Red, box.SelectionColor);
    }

    [Fact]
    public void StopEndsTheSession()
    {
      frmMain f = Start("stop.tny", Program);
      H.Menu(f, "mnuDebugStart_Click");
      // Stop ends debugging, disables the memory list and enables Assemble again.
      H.Menu(f, "mnuDebugStop_Click");
      Assert.False(H.Runtime(f).Debugging);
      Assert.False(H.Get<ListBox>(f, "lstMemory").Enabled);
      Assert.True(H.Get<MenuItem>(f, "mnuBuildAssemble").Enabled);
    }

    [Fact]
    public void EditMemoryAtTheLastAddressWrapsToTheFirst()
    {
      frmMain f = Start("memory.tny", Program);
      H.Menu(f, "mnuDebugStart_Click");
      ListBox memory = H.Get<ListBox>(f, "lstMemory");
      memory.SelectedIndex = CConstants.MAX_ADDRESS;
      // 100000 is refused as out of range and the dialog comes back; 42 is stored at 899, the
      // dialog opens for the next address, and Cancel ends it.
      using (Dialogs d = new Dialogs(H.Press("OK", "100000"), H.Press("OK"), H.Press("OK", "42"), H.Press("Cancel")))
      {
        H.Menu(f, "lstMemory_DoubleClick");
        Assert.Equal(new[] { "Edit Memory", "Integer Out Of Range", "Edit Memory", "Edit Memory" }, d.Seen);
      }
      Assert.Equal(42, H.Runtime(f).Memory[899]);
      Assert.Equal("899  00042 *", memory.Items[899]);
      // The selection moves past the last address and wraps round to address 0.
      Assert.Equal(0, memory.SelectedIndex);
    }

    [Fact]
    public void EditRegistersSetsThemAndMovesToTheNewCounter()
    {
      frmMain f = Start("registers.tny", Program);
      H.Menu(f, "mnuDebugStart_Click");
      // The register dialog is filled in and confirmed from within its own message loop.
      Action<Form> edit = form =>
      {
        H.Get<TextBox>(form, "txtAccumulator").Text = "77";
        H.Get<TextBox>(form, "txtPC").Text = "3";
        H.Press("OK")(form);
      };
      using (Dialogs d = new Dialogs(edit))
        H.Menu(f, "btnEditRegisters_Click");
      CRuntime run = H.Runtime(f);
      Assert.Equal(77, run.Accumulator);
      Assert.Equal(3, run.ProgramCounter);
      Assert.Equal(run.Memory[3], run.InstructionRegister);
      Assert.Equal(" 003", H.Label(f, "lblProgramCounter"));
      Assert.Equal(4, H.Get<int>(H.Code(f), "m_CurrentLine"));
    }

    [Fact]
    public void HelpDocumentsStandBesideTideExe()
    {
      // The documents are looked for beside the assembly that holds frmMain.
      string folder = Path.GetDirectoryName(new Uri(typeof(frmMain).Assembly.CodeBase).LocalPath);
      foreach (string name in new[] { CConstants.USER_DOC_FILE_NAME, CConstants.TINY_INSTRUCTIONS_FILE_NAME, CConstants.ASCII_DOC_FILE_NAME })
        Assert.True(File.Exists(Path.Combine(folder, name)), name);
      Assert.Contains("LDPARAM", File.ReadAllText(Path.Combine(folder, CConstants.TINY_INSTRUCTIONS_FILE_NAME)));
    }

    [Fact]
    public void AboutShowsTheNameAndVersion()
    {
      frmMain f = Start("", null);
      string shown = "";
      // Every label of the About dialog is collected, giving the name and version lines it sets.
      Action<Form> read = form =>
      {
        foreach (Control c in H.All(form))
          if (c is Label)
            shown += c.Text + "\n";
        H.Press("OK")(form);
      };
      using (Dialogs d = new Dialogs(read))
      {
        H.Menu(f, "mnuHelpAbout_Click");
        Assert.Equal(new[] { "About TIDE" }, d.Seen);
      }
      Assert.Contains("TIDE\n", shown);
      Assert.Contains("4.2010", shown);
    }

    [Fact]
    public void ExitWritesTheRecentFiles()
    {
      string path = H.Source("exit.tny", "  stop\n");
      frmMain f = Start(path, null);
      H.Menu(f, "mnuFileExit_Click");
      Assert.True(f.IsDisposed);
      // Exit writes the list to USERPROFILE, which is H.Folder, so a new CRecentFiles reads the
      // path back first.
      Assert.Equal(path, ((System.Collections.IList)new CRecentFiles())[0]);
    }

    [Fact]
    public void ExitStaysOpenWhenSaveAsIsCancelled()
    {
      frmMain f = Start("", null);
      H.Code(f).Text = "  stop\n";
      // Exit asks "Save?" rather than "SaveSource?"; cancelling its Save As keeps the window open
      // and visible.
      using (Dialogs d = new Dialogs(H.Press("Yes"), H.Press("Cancel")))
      {
        H.Menu(f, "mnuFileExit_Click");
        Assert.Equal(new[] { "Save?", "Save Tiny File" }, d.Seen);
      }
      Assert.False(f.IsDisposed);
      Assert.True(f.Visible);
    }
  }
}
