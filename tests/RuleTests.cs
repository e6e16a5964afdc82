/*
 * The assembler is checked directly, with Words rendering each machine instruction as
 * "address:word", and the machine through Run, which assembles and runs a program in a window with
 * Start Without Debugging and returns its Input/Output text. Every word is the op code times 1000
 * plus the operand address, so LD y with y at 2 reads 01002. The remaining tests cover the stack
 * of a call, fatal errors and warnings, breakpoint lookup and the recent-files list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tiny.Tests
{
  /// <summary>
  /// The rules that the jobs rest on: the assembler's addresses and errors, the machine's stack,
  /// calls, warnings and fatal errors, breakpoints and the recent-files list.
  /// </summary>
  public class RuleTests
  {
    static CAssembler Assemble(string source, string name = "rules.tny")
    {
      CAssembler a = new CAssembler();
      // The name only matters for its extension, since the source text is passed in.
      a.Assemble(Path.Combine(H.Folder, name), source);
      return a;
    }

    static List<string> Words(CAssembler a)
    {
      List<string> words = new List<string>();
      foreach (CMachineInstruction mi in a.MachineInstructions)
        words.Add(mi.Address + ":" + mi.Instruction.Trim());
      return words;
    }

    /// <summary>Runs a program with Start Without Debugging and returns Input/Output.</summary>
    static string Run(string source)
    {
      // Each run overwrites the same source file, and the window is disposed even when the run
      // throws.
      frmMain f = H.Start(H.Source("run rules.tny", source));
      try
      {
        H.Menu(f, "mnuDebugStartWithoutDegugging_Click");
        return H.Output(f);
      }
      finally
      {
        f.Dispose();
      }
    }

    [Fact]
    public void TabsAndRunsOfSpacesAssembleAsSingleSpaces()
    {
      Assert.Equal(Words(Assemble("x:\tLD \t  y\n\t STOP\ny:  \tDW\t3\n")), Words(Assemble("x: LD y\nSTOP\ny: DW 3\n")));
      Assert.Equal(new[] { "0:01002", "1:00000", "2:00003" }, Words(Assemble("x:\tLD \t  y\n\t STOP\ny:  \tDW\t3\n")));
    }

    [Fact]
    public void StringConstantsTakeOneWordACharacter()
    {
      // In a string, \' and '' each stand for one quote and a semicolon is kept, so the strings
      // take 2, 4 and 3 words, one character code each, and END lands at 9.
      CAssembler a = Assemble("one: dc 'A\\''\ntwo: dc 'IT''S'\nsemi: dc \"Q;\\\"\" ; comment\nend: dw 7\n  ld end\n");
      Assert.Empty(a.Errors);
      Assert.Equal(0, a.SymbolTable.Address("ONE"));
      Assert.Equal(2, a.SymbolTable.Address("TWO"));
      Assert.Equal(6, a.SymbolTable.Address("SEMI"));
      Assert.Equal(9, a.SymbolTable.Address("END"));
      Assert.Equal(new[] { "0:00065", "1:00039", "2:00073", "3:00084", "4:00039", "5:00083", "6:00081", "7:00059", "8:00034", "9:00007", "10:01009" }, Words(a));

      // Runs of spaces inside quotes are kept, so 'a  b' takes four words; 'c\d' takes two and
      // '\'' one.
      a = Assemble("wide: dc 'a  b'\nesc: dc 'c\\d'\ntic: dc '\\''\nend: dw 7\n");
      Assert.Empty(a.Errors);
      Assert.Equal(new[] { 0, 4, 6, 7 }, new[] { "WIDE", "ESC", "TIC", "END" }.Select(a.SymbolTable.Address));
      Assert.Equal("7:00007", Words(a).Last());
    }

    [Theory]
    [InlineData("  ld nowhere\n", 1, 0, "The operand given is not a defined symbol.")]
    [InlineData("a: dw 1\na: dw 2\n", 2, 1, "The label given has already been defined.")]
    [InlineData("  stop\n  ds 899\n", 2, 1, "Storage request exceeds available memory")]
    [InlineData("x: ds 899\ny: dw 1\n", 2, 900, "Program exceeds available memory")]
    [InlineData("  stop\n  dc ''\n", 2, 1, "Invalid storage request")]
    public void AssemblerErrorsNameTheirLineAndAddress(string source, int line, int address, string message)
    {
      // Each error records its source line and the address reached: ld has address 0, and a second
      // a is reached at 1.
      CAssembler a = Assemble(source);
      CError e = (CError)a.Errors[0];
      Assert.Equal(new object[] { line, address, message }, new object[] { e.SourceLineNumber, e.Address, e.Message });
    }

    [Fact]
    public void OnlyTnyFilesAssemble()
    {
      // A name not ending in .tny gives an error and no assembly file name.
      CAssembler a = Assemble("  stop\n", "rules.txt");
      Assert.Equal(CError.BAD_FILE_NAME, ((CError)a.Errors[0]).Message);
      Assert.Null(a.AssemblyFileName);
    }

    [Fact]
    public void CallsPassParametersOnTheStackAndReturn()
    {
      // Addresses run ld a 0 to stop 10, then diff at 11; the caller pushes a then b and pops both
      // after the call returns to 5.
      string source = "  ld a\n  push\n  ld b\n  push\n  jsb diff\n  st r\n  pop\n  pop\n  ld r\n  jsb printn\n  stop\n"
        + "diff: ldparam 2\n  st t\n  ldparam 1\n  st u\n  ld t\n  sub u\n  ret\n"
        + "a: dw 7\nb: dw 5\nr: ds 1\nt: ds 1\nu: ds 1\n";
      Assert.Equal("2", Run(source));

      frmMain f = H.Start(H.Source("calls.tny", source));
      try
      {
        H.Menu(f, "mnuDebugStart_Click");
        for (int i = 0; i < 5; i++)
          H.Menu(f, "mnuDebugStepInto_Click");
        CRuntime run = H.Runtime(f);
        // After five steps the call has pushed its return address 5 and the old base pointer 900
        // on top of b and a, with both pointers at 896.
        Assert.Equal(new[] { 11, 896, 896 }, new[] { run.ProgramCounter, run.StackPointer, run.BasePointer });
        Assert.Equal(new object[] { " 00900", " 00005", " 00005", " 00007" }, H.Get<ListBox>(f, "lstStack").Items.Cast<object>());
        Assert.Equal(5, run.Memory[897]);
        // ldparam 2 reads a (7) and ldparam 1 reads b (5), so 7 minus 5 leaves 2; ret restores the
        // base pointer to 900 and the stack pointer to 898.
        for (int i = 0; i < 7; i++)
          H.Menu(f, "mnuDebugStepInto_Click");
        Assert.Equal(new[] { 5, 898, 900, 2 }, new[] { run.ProgramCounter, run.StackPointer, run.BasePointer, run.Accumulator });
        Assert.Equal(new object[] { " 00005", " 00007" }, H.Get<ListBox>(f, "lstStack").Items.Cast<object>());
      }
      finally
      {
        f.Dispose();
      }
    }

    [Theory]
    [InlineData("  ret\n", "RET instruction caused STACK underflow error (Empty Stack).")]
    [InlineData("  pop\n", "Invalid POP instruction - Empty stack.")]
    [InlineData("  ldparam 1\n", "Invalid attempt to load non-existent parameter (PC = 0)")]
    [InlineData("  b x\nx: dw 25000\n", "OpCode at address 1 equals 25 - which is not a valid OpCode")]
    [InlineData("  ld neg\n  jsb inputc\nneg: dw -1\n", "Invalid Destination Address")]
    public void FatalErrorsStopTheRun(string source, string message)
    {
      // Each fatal error ends the output with its message on a new line.
      Assert.EndsWith("\n*** Fatal Error ***  " + message, Run(source));
    }

    [Fact]
    public void ACallBelowTheBottomOfTheStackIsFatal()
    {
      frmMain f = H.Start(H.Source("overflow.tny", "  jsb sub\n  stop\nsub: ret\n"));
      try
      {
        H.Menu(f, "mnuDebugStart_Click");
        // A stack pointer of 1 leaves too little room for the words the call pushes.
        H.Runtime(f).StackPointer = 1;
        H.Menu(f, "mnuDebugStepInto_Click");
        Assert.EndsWith("\n*** Fatal Error ***  Stack Overflow", H.Output(f));
        Assert.False(H.Runtime(f).Debugging);
      }
      finally
      {
        f.Dispose();
      }
    }

    [Fact]
    public void ADebugRunOfAMissingFileIsFatal()
    {
      frmMain f = H.Start(H.Source("missing.tny", "  ld a\n  stop\na: dw 1\n"));
      try
      {
        H.Menu(f, "mnuBuildAssemble_Click");
        // Deleting the .tnc after assembling makes the debug run fail to load it, so the counter
        // stays at 0.
        File.Delete(Path.Combine(H.Folder, "missing.tnc"));
        H.Menu(f, "mnuDebugStart_Click");
        H.Menu(f, "mnuDebugStepInto_Click");
        Assert.EndsWith(" not found.", H.Output(f));
        Assert.Equal(0, H.Runtime(f).ProgramCounter);
      }
      finally
      {
        f.Dispose();
      }
    }

    [Fact]
    public void ExecutableLinesAreFoundByAddressBeforeTheSymbolTable()
    {
      frmMain f = H.Start(H.Source("find.tny", "  ld a\nbuf: ds 2\na: dw 1\n"));
      try
      {
        H.Menu(f, "mnuBuildAssemble_Click");
        CCodeTextBox exe = H.Executable(f);
        // ds 2 writes no executable lines, so address 3 is the second line and address 1 is
        // absent.
        Assert.Equal(2, exe.LineNumberStartingWith("003"));
        Assert.Equal(CConstants.NOT_FOUND, exe.LineNumberStartingWith("001"));
        exe.Text = "000, 01003\n003, 00001\n";
        Assert.Equal(2, exe.LineNumberStartingWith("003"));
        exe.Text = "";
        Assert.Equal(CConstants.NOT_FOUND, exe.LineNumberStartingWith("003"));
      }
      finally
      {
        f.Dispose();
      }
    }

    [Fact]
    public void WarningsLeaveTheRunGoing()
    {
      // 99999 plus 1 gives 100000, which is changed to -99999; dividing by zero at address 2 only
      // warns, so -99999 is printed.
      string output = Run("  ld big\n  add one\n  div zero\n  jsb printn\n  stop\nbig: dw 99999\none: dw 1\nzero: dw 0\n");
      Assert.Equal("\n** WARNING **  Integer is out of range: 100000\nChanged to -99999\n"
        + " ** WARNING **  Division by zero at m_ProgramCounter002\n-99999", output);
    }

    [Fact]
    public void BreakpointsToggleByLineAndAreFoundByAddress()
    {
      CBreakPoints points = new CBreakPoints();
      points.Toggle(3, 2);
      points.Toggle(new CBreakPoint(5, 4));
      Assert.True(points.Contains(2) && points.Contains(4));
      Assert.False(points.Contains(3));
      points.Toggle(3, 2);
      Assert.False(points.Contains(2));
      Assert.True(points.Contains(4));
    }

    [Fact]
    public void RecentFilesKeepTheLastFiveNewestFirst()
    {
      CRecentFiles files = new CRecentFiles();
      // The list persists in H.Folder across tests, so it is cleared first.
      files.Clear();
      for (int i = 1; i <= 6; i++)
        files.Add("file" + i + ".tny");
      // Six adds leave file6 to file2; adding file3 again moves it to the front rather than adding
      // a copy.
      files.Add("file3.tny");
      files.WriteToFile();
      Assert.Equal(new object[] { "file3.tny", "file6.tny", "file5.tny", "file4.tny", "file2.tny" }, ((IList)new CRecentFiles()).Cast<object>());
    }
  }
}
