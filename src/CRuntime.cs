/*
 * Simulates a TINY machine inside a Windows Forms control. A text file of "address,value" lines is
 * loaded into a memory array, then a fetch, increment, decode and execute cycle runs over it using
 * an accumulator, program counter, stack pointer and base pointer. The run and step methods all
 * share this register state, and the step methods continue from whatever RunInDebugMode set up.
 * Output goes to a read-only text box and input comes from a dialog, while the events let a host
 * view follow memory writes, stack pushes and pops, finished steps, and the start and stop of
 * execution. Each instruction is a number whose thousands part selects the operation and whose
 * last three digits are the operand.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Tiny
{
	public class CRuntime : System.Windows.Forms.UserControl
	{
		#region Public Events and Delegates

		public event MemoryChangedDelegate MemoryChanged;
		public event ExecutionStartedDelegate ExecutionStarted;
		public event ExecutionStopedDelegate  ExecutionStoped;
		public event StepCompleteDelegate StepComplete;
		public event PushCompleteDelegate PushComplete;
		public event PopCompleteDelegate PopComplete;
		#endregion

		#region Private Data Members
		private int[] m_Memory;
		/// <summary>
		/// Advanced past an instruction before it executes, so during execution it already holds
		/// the next address, and branches overwrite it with their target.
		/// </summary>
		private int m_ProgramCounter;
		private int m_Accumulator;
		private int m_InstructionRegister;
		/// <summary>
		/// The stack grows downward and this points at the last word pushed, so it holds
		/// MAX_ADDRESS + 1 when the stack is empty.
		/// </summary>
		private int m_StackPointer;
		/// <summary>
		/// Marks the current call frame: the word at BP holds the caller's saved BP and the word at
		/// BP + 1 holds the return address.
		/// </summary>
		private int m_BasePointer;

		private CSymbolTable m_SymbolTable;
		private bool m_FatalError;
		private string m_ErrorMessage;
		/// <summary>
		/// Set by Stop, which HALT also calls; every run and step loop tests it together with
		/// m_FatalError.
		/// </summary>
		private bool m_Stop;
		/// <summary>
		/// Highest address written by loading or by STORE and STOREIND; a push that reaches this
		/// address or below prints a warning that the stack overlaps program or data.
		/// </summary>
		private int m_HighAddr;
		private bool m_Debugging;
		/// <summary>
		/// Goes up by two for each subroutine call (return address and saved BP) and down by two on
		/// RET; StepOver compares it so that a whole call runs as one step.
		/// </summary>
		private int m_CallStackDepth;
		private CBreakPoints m_BreakPoints;
		#endregion

		#region Forms and User Controls
		private System.Windows.Forms.RichTextBox txtIO;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox txtInput;

		#region Constructor

		public CRuntime()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeMemory();
			m_FatalError = false;
			m_Stop = false;
			m_ErrorMessage = "";
			m_CallStackDepth = 0;
			m_BreakPoints = new CBreakPoints();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtIO = new System.Windows.Forms.RichTextBox();
			this.txtInput = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtIO
			// 
			this.txtIO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtIO.Location = new System.Drawing.Point(0, 0);
			this.txtIO.Name = "txtIO";
			this.txtIO.ReadOnly = true;
			this.txtIO.Size = new System.Drawing.Size(592, 168);
			this.txtIO.TabIndex = 0;
			this.txtIO.Text = "";
			// 
			// txtInput
			// 
			this.txtInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtInput.Enabled = false;
			this.txtInput.Location = new System.Drawing.Point(0, 168);
			this.txtInput.Name = "txtInput";
			this.txtInput.ReadOnly = true;
			this.txtInput.Size = new System.Drawing.Size(592, 20);
			this.txtInput.TabIndex = 14;
			this.txtInput.Text = "";
			// 
			// CRuntime
			// 
			this.Controls.Add(this.txtInput);
			this.Controls.Add(this.txtIO);
			this.Name = "CRuntime";
			this.Size = new System.Drawing.Size(592, 192);
			this.ResumeLayout(false);

		}
		#endregion

		#region Access Functions on Registers and Memory
		
		public bool Debugging
		{
			get
			{
				return m_Debugging;
			}
		}
		
		/// <summary>
		/// Returns the live array, so a host holding it sees later writes without calling again.
		/// </summary>
		public int[] Memory
		{
			get
			{
				return m_Memory;
			}
		}

		public int ProgramCounter
		{
			get
			{
				return m_ProgramCounter;
			}
			set
			{
				m_ProgramCounter = value;
			}
		}

		public int Accumulator
		{
			get
			{
				return m_Accumulator;
			}
			set
			{
				m_Accumulator = value;
			}
		}

		public int StackPointer
		{
			get
			{
				return m_StackPointer;
			}
			set
			{
				m_StackPointer = value;
			}
		}

		public int BasePointer
		{
			get
			{
				return m_BasePointer;
			}
			set
			{
				m_BasePointer = value;
			}
		}

		public int InstructionRegister
		{
			get
			{
				return m_InstructionRegister;
			}
			set 
			{
				m_InstructionRegister = value;
			}
		}

		public CBreakPoints BreakPoints
		{
			get
			{
				return m_BreakPoints;
			}
		}


		#endregion

		#region Public Functions

		/// <summary>
		/// HALT also ends up here, so a program stopping itself and a user stopping it look the
		/// same to the host.
		/// </summary>
		public void Stop()
		{
			m_Debugging = false;
			m_Stop = true;
			m_ProgramCounter = -1;
			m_BreakPoints.Clear();
			ExecutionStoped();
		}
        
		/// <summary>
		/// Flags and registers are reset but memory is not, so addresses the file does not set keep
		/// their earlier contents. Fetch primes the instruction register because each cycle
		/// executes what was fetched before it.
		/// </summary>
		public void RunToCompletion(string MachineFileName)
		{
			m_Debugging = false;
			m_FatalError = false;
			m_Stop = false;
			m_ErrorMessage = "";
			InitializeRegisters();
			txtIO.Clear();
            if (ReadFile(MachineFileName))
			{
				ExecutionStarted();
				Fetch();
				while (!m_Stop && !m_FatalError)
				{
					ExecuteInstructionCycle();
				}
			}
			else
				PrintFatalError();
		}

		/// <summary>
		/// The first StepInto lets the run move off a breakpoint the PC already sits on; without it
		/// the loop would end at once. That step raises its own StepComplete, and the last one
		/// reports from the address after it to where the run halted.
		/// </summary>
		public void RunToBreakPoint()
		{
			StepInto();
			int PrevPC = m_ProgramCounter;
			while (!m_Stop && !m_FatalError &&  !m_BreakPoints.Contains(m_ProgramCounter))
			{
				ExecuteInstructionCycle();
			}
			StepComplete(PrevPC, m_ProgramCounter);
		}
	
		public void RunInDebugMode(string MachineFileName)
		{
			m_FatalError = false;
			m_Stop = false;
			m_ErrorMessage = "";
			m_Debugging = true;
			m_BreakPoints.Clear();
			m_CallStackDepth = 0;
			InitializeRegisters();
			txtIO.Clear();
            if (ReadFile(MachineFileName))
			{
				Fetch();
			}
			else
			{
				// A file that failed to load is fatal, so no step runs what memory held before.
				m_FatalError = true;
				PrintFatalError();
			}
			// This is raised even when loading failed, so the debugger view opens with the error
			// already printed.
			ExecutionStarted();
		}
    
		/// <summary>
		/// A JSR raises the call depth by two, so the loop keeps running until the matching RET
		/// brings it back down; any other instruction runs just once.
		/// </summary>
		public void StepOver()
		{
			int PrevPC = m_ProgramCounter;
			int PrevCallStackDepth = m_CallStackDepth;
			if (!m_Stop && !m_FatalError)
			{
				do
				{
					ExecuteInstructionCycle();
				}
				while (!m_Stop && !m_FatalError && PrevCallStackDepth < m_CallStackDepth);
			}
			StepComplete(PrevPC, m_ProgramCounter);
		}
 
		public void StepInto()
		{
			int PreviousPC = m_ProgramCounter;
			if (!m_Stop && !m_FatalError)
				ExecuteInstructionCycle();
			StepComplete(PreviousPC, m_ProgramCounter);
		}

		/// <summary>
		/// The PC is incremented before decoding, so the instruction sees it as the following
		/// address. After a fatal error Stop is called, and after HALT the next fetch is skipped as
		/// well.
		/// </summary>
		public void ExecuteInstructionCycle()
		{
			IncrementProgramCounter();
			DecodeAndExecute();
			if (m_FatalError)
			{
				PrintFatalError();
				Stop();
			}
			else if (!m_Stop)
				Fetch();
		}

		public void ToggleBreakPoint()
		{

		}

		/// <summary>
		/// Copies the word at the current PC into the instruction register that the next cycle will
		/// decode.
		/// </summary>
		public void Fetch()
		{
			m_InstructionRegister = m_Memory[m_ProgramCounter];
		}

		#endregion

		#region Initialize Functions

		private void InitializeMemory()
		{
			m_Memory = new int[CConstants.MEMORY_SIZE];
			Random Num = new Random();
			for (int i = 0; i < CConstants.MEMORY_SIZE; i++)
			{
				// Random.Next is non-negative, so each cell starts with an arbitrary value from 0
				// to MAX_INTEGER - 1, which makes the use of unset memory visible.
				m_Memory[i] = Num.Next() % CConstants.MAX_INTEGER;
			}
			InitializeRegisters();
		}
    
		private void InitializeRegisters()
		{
			m_ProgramCounter = 0;
			// One past the highest address marks an empty stack, because a push decrements before
			// it writes.
			m_StackPointer = CConstants.MAX_ADDRESS + 1;
			m_BasePointer = CConstants.MAX_ADDRESS + 1;
			m_Accumulator = 0;
		}
        
		#endregion

		#region Machine Instructions

		private void IncrementProgramCounter()
		{
			// Wraps around: after address MEMORY_SIZE - 1 the next address is 0.
			if (m_ProgramCounter < CConstants.MEMORY_SIZE - 1)
				m_ProgramCounter++;
			else
				m_ProgramCounter = 0;
		}

		private void PrintFatalError()
		{
			txtIO.Text = txtIO.Text + "\n*** Fatal Error ***  " + m_ErrorMessage;
		}

		private bool ReadFile(string MachineFileName)
		{
			bool OK = false;
			try 
			{
				StreamReader r = new StreamReader(MachineFileName);
				String MachineContents = r.ReadToEnd();
				r.Close();
				//Check for symbol table
				int i = MachineContents.IndexOf(CConstants.SYMBOL_TABLE_MARKER);
				if (i == CConstants.NOT_FOUND)
					i = MachineContents.Length;
				if (LoadInstructions(MachineContents.Substring(0,i)) && i > CConstants.NOT_FOUND)
					OK = LoadSymbolTable(MachineContents.Substring(i));
			} 
			catch 
			{
				m_ErrorMessage = MachineFileName + " not found.";
			}
			return OK;
		}
    
		private bool LoadInstructions(string MachineCode)
		{
			bool OK = true;
			// Carriage returns are stripped and the text trimmed so that Windows line endings and
			// trailing blank lines are not counted as bad lines. For example, "12,3042" puts 3042
			// at address 12.
			MachineCode = MachineCode.Replace("\r","");
			MachineCode = MachineCode.Trim();
			String[] Lines = MachineCode.Split(new char[]{'\n'});
			m_HighAddr = 0;
			// A bad line marks failure but loading goes on, so the message keeps only the number
			// of the last bad line.
			for (int i = 0; i< Lines.Length; i++)
			{
				String Line = Lines[i];
				int j = Line.IndexOf(",");
				if (j != -1 && Line.Length > j + 1)
				{
					try 
					{
						int Addr = System.Convert.ToInt32(Line.Substring(0,j));
						int Inst = System.Convert.ToInt32(Line.Substring(j+1));
						m_Memory[Addr] = Inst;
						if (Addr > m_HighAddr)
							m_HighAddr = Addr;
					} 
					catch
					{
						OK = false;
						m_ErrorMessage = "Invalid contents at line " + (i+1);
					}
				}
				else
				{
					OK = false;
					m_ErrorMessage = "Invalid contents at line " + (i+1);
				}
			}
			return OK;
		}

		private bool LoadSymbolTable(string SymbolFile)
		{
			bool OK = true;
			SymbolFile = SymbolFile.Replace("\r","");
			m_SymbolTable = new CSymbolTable();
			String[] Lines = SymbolFile.Split(new char[]{'\n'});			
			for (int i = 0; i< Lines.Length; i++)
			{
				String Line = Lines[i];
				int j = Line.IndexOf(",");
				// Lines without a comma, or with nothing after it, are skipped without an error.
				if (j != -1 && Line.Length > j + 1)
				{
					String Addr = Line.Substring(0, j);
					String Sym = Line.Substring(j+1);
					try 
					{
						m_SymbolTable.Add(System.Convert.ToInt32(Addr), Sym);
					} 
					catch
					{
						OK = false;
						m_ErrorMessage = "Symbol #" + (i + 1) + ": " + Sym + " has an invalid address.";
					}
				}
			}			
			return OK;
		}
    
		private void DecodeAndExecute()
		{
			// The sign is dropped: 3042 and -3042 both decode to opcode 3 with operand 42. Error
			// messages use PC - 1 because the PC has already been advanced.
			int OpCode = (Math.Abs(m_InstructionRegister) / 1000);
			int Operand = Math.Abs(m_InstructionRegister) % 1000;
			if (OpCode < CConstants.MIN_OP_CODE || OpCode > CConstants.MAX_OP_CODE)
			{
				m_FatalError = true;
				m_ErrorMessage = "OpCode at address " + (m_ProgramCounter - 1) + 
					" equals " + OpCode +" - which is not a valid OpCode";
			} 
			else
			{
				switch ((COpCodes.OpCodes)OpCode)
				{
					case COpCodes.OpCodes.HALT:    
						Stop();
						break;

					case COpCodes.OpCodes.LOADACC:
						LoadAccumulator(Operand);
						break;

					case COpCodes.OpCodes.LOADIND:
						LoadIndirect(Operand);
						break;
                 
					case COpCodes.OpCodes.LOADADDR: 
						LoadAddress(Operand);
						break;
                 
					case COpCodes.OpCodes.STORE:
						Store(Operand);
						break;

					case COpCodes.OpCodes.STOREIND:
						StoreIndirect(Operand);
						break;
                 
					case COpCodes.OpCodes.ADD: 
						Add(Operand);
						break;

					case COpCodes.OpCodes.SUBT:
						Subtract(Operand);
						break;
                 
					case COpCodes.OpCodes.MULT: 
						Multiply(Operand);
						break;

					case COpCodes.OpCodes.DIV: 
						Divide(Operand);
						break;
                 
					case COpCodes.OpCodes.CHARIN:
						CharIn();
						break;

					case COpCodes.OpCodes.CHAROUT:
						CharOut();
						break;
                 
					case COpCodes.OpCodes.BRANCH:
						Branch(Operand);
						break;
                 
					case COpCodes.OpCodes.BRANCHPOS:
						BranchPositive(Operand);
						break;
                 
					case COpCodes.OpCodes.BRANCHNEG:
						BranchNegative(Operand);
						break;
                 
					case COpCodes.OpCodes.BRANCHZERO:
						BranchZero(Operand);
						break;
                 
					case COpCodes.OpCodes.JUMPSUB:
						JumpSubroutine(Operand);
						break;
                 
					case COpCodes.OpCodes.RET:
						Return();
						break;

					case COpCodes.OpCodes.PUSH:
						Push();
						break;
                 
					case COpCodes.OpCodes.POP:
						Pop();
						break;
                 
					case COpCodes.OpCodes.LOADPARAM:
						LoadParam(Operand);
						break;
				}
			}
		}

		private void LoadAccumulator(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
				m_Accumulator = m_Memory[Operand];
		}

		private void LoadIndirect(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else if (Memory[Operand] > CConstants.MAX_ADDRESS || Memory[Operand] < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
				m_Accumulator = Memory[Memory[Operand]];
		}

		/// <summary>
		/// Puts the operand itself into the accumulator rather than the memory it names, so no
		/// range check is needed.
		/// </summary>
		private void LoadAddress(int Operand)
		{
			m_Accumulator = Operand;
		}

		private void Store(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
			{
				m_Memory[Operand] = m_Accumulator;
				// In this method MemoryChanged is raised only while debugging.
				if (m_Debugging)
					MemoryChanged(Operand, m_Accumulator);
				// Raising the high address here makes later pushes warn if they reach this stored
				// value.
				if (Operand > m_HighAddr)
					m_HighAddr = Operand;
			}
		}

    
		private void DebugStore(int Address, int NewValue)
		{
			m_Memory[Address] = NewValue % CConstants.MAX_INTEGER;
			MemoryChanged(Address, NewValue);
		}

		private void DebugStore(int Address, char NewValue)
		{
			m_Memory[Address] = NewValue % CConstants.MAX_INTEGER;
			MemoryChanged(Address, NewValue);
		}

		private void StoreIndirect(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else if (Memory[Operand] > CConstants.MAX_ADDRESS || Memory[Operand] < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
			{
				Memory[Memory[Operand]] = m_Accumulator;
				if (m_Debugging)
					MemoryChanged(Memory[Operand], m_Accumulator);
				if (m_Memory[Operand] > m_HighAddr)
					m_HighAddr = m_Memory[Operand];
			}
		}

		private void Add(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
			{
				// CheckNumber folds a result outside the TINY range back into it and prints a
				// warning, instead of stopping.
				int sum = m_Accumulator + m_Memory[Operand];
				CheckNumber(ref sum);
				m_Accumulator = sum;
			}
		}                
		
		private void Subtract(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
			{
				int diff = m_Accumulator - m_Memory[Operand];
				CheckNumber(ref diff);
				m_Accumulator = diff;
			}
		}
	
		private void Multiply(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
			{
				int prod = m_Accumulator * m_Memory[Operand];
				CheckNumber(ref prod);
				m_Accumulator = prod;
			}
		}
    
		private void Divide(int Operand)
		{
			if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else if (m_Memory[Operand] == 0)
			{
				PrintLine(" ** WARNING **  Division by zero at m_ProgramCounter" + (m_ProgramCounter-1).ToString().PadLeft(3,'0'));
			}
			else
			{
				int quot = m_Accumulator / m_Memory[Operand];
				CheckNumber(ref quot);
				m_Accumulator = quot;
			}
		}

		private void CharIn()
		{
			String InputValue = Input(true);
			// Anything other than exactly one character, such as empty input, becomes 13.
			if (InputValue.Length == 1)
				m_Accumulator = InputValue[0];
			else
				m_Accumulator = 13;
		}

		private void CharOut() 
		{
			// Only positive values print. The code is taken modulo 128, so 200 prints character
			// code 72, and 7 sounds a beep instead of printing.
			if (m_Accumulator > 0)
			{
				if (m_Accumulator % 128 == 7)
					System.Console.Beep();
				else
				{
					char Char = (char)(m_Accumulator % 128);
					Print(Char.ToString());
				}
			}
		}

		private void Branch(int Operand)
		{
			m_ProgramCounter = Operand;
		}

		private void BranchPositive(int Operand)
		{
			if (m_Accumulator > 0)
				m_ProgramCounter = Operand;
		}

		private void BranchNegative(int Operand)
		{
			if (m_Accumulator < 0)
				m_ProgramCounter = Operand;
		}
       
		private void BranchZero(int Operand)
		{
			if (m_Accumulator == 0)
				m_ProgramCounter = Operand;
		}
           
		private void PrintNumber()
		{
			Print(m_Accumulator.ToString());
		}

		private void InputNumber()
		{
			String InputValue = Input(false);
			try 
			{
				int Num = System.Convert.ToInt32(InputValue);
				CheckNumber(ref Num);
				m_Accumulator = Num;
			}
			catch
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Integer";
			}
		}

		private void InputString()
		{
			// Characters go into consecutive cells starting at the address in the accumulator,
			// wrapping from MAX_ADDRESS to 0, followed by a 0 terminator. The accumulator ends on
			// the terminator's address.
			if (m_Accumulator >= 0 && m_Accumulator <= CConstants.MAX_ADDRESS)
			{
				String InputValue = Input(false);
				for (int i = 0; i < InputValue.Length; i++)
				{
					int Char = InputValue[i];
					m_Memory[m_Accumulator] = Char;
					MemoryChanged(m_Accumulator, Char);
					m_Accumulator++;
					if (m_Accumulator > CConstants.MAX_ADDRESS)
						m_Accumulator = 0;
				}
				m_Memory[m_Accumulator] = 0;
				MemoryChanged(m_Accumulator, 0);

			}
			else
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Destination Address";
			}
		}

		private string Input(bool AcceptOneChar)
		{
			CInput InputDlg = new CInput(AcceptOneChar);
			// The dialog's position is built by adding the Top and Left of every parent up the
			// chain to this control's own offsets.
			int Top = 72 + this.Top + txtInput.Top;
			int Left = 10 + this.Left;
			Control Container = Parent;
			while (Container.Parent != null)
			{
				Container = Container.Parent;
				Top += Container.Top;
				Left += Container.Left;
			}
			InputDlg.Top = Top;
			InputDlg.Left = Left;
			InputDlg.Width = txtInput.Width;
			InputDlg.Height = txtInput.Height;
			InputDlg.ShowDialog();
			InputDlg.Dispose();
			// Number and string input is echoed to the output box, but a single character is not.
			if (!AcceptOneChar)
				PrintLine(InputDlg.InputText);

			return InputDlg.InputText;
		}
    
		private void JumpSubroutine(int Operand)
		{
			// Operands 900, 925, 950 and 975 select the built-in print and input routines rather
			// than a subroutine address.
			switch (Operand)
			{
				case 900:
				{
					PrintNumber();
					break;
				}
				case 925:
				{
					PrintString();
					break;
				}
				case 950:
				{
					InputNumber();
					break;
				}
				case 975:
				{
					InputString();
					break;
				}
				default:
				{
					if (Operand > CConstants.MAX_ADDRESS || Operand < 0)
					{
						m_FatalError = true;
						m_ErrorMessage = "Invalid Address";
						break;
					}

					// Push the return address
					m_StackPointer--;
					if (m_StackPointer < CConstants.BOTTOM_OF_STACK)
					{
						m_FatalError = true;
						m_ErrorMessage = "Stack Overflow";
					}
					else
					{
						m_CallStackDepth++;
						if (m_StackPointer <= m_HighAddr)
							PrintLine(" ** WARNING **  The stack has overwritten previously allocated memory.");
						Memory[m_StackPointer] = m_ProgramCounter;
						MemoryChanged(m_StackPointer, m_ProgramCounter);
						PushComplete(m_ProgramCounter);
						m_ProgramCounter = Operand;
					}

					// Push the caller's base pointer
					m_StackPointer--;
					if (m_StackPointer < CConstants.BOTTOM_OF_STACK)
					{
						m_FatalError = true;
						m_ErrorMessage = "Stack Overflow";
					}
					else
					{
						m_CallStackDepth++;
						if (m_StackPointer <= m_HighAddr)
							PrintLine(" ** WARNING **  The stack has overwritten previously allocated memory.");
						Memory[m_StackPointer] = m_BasePointer;
						MemoryChanged(m_StackPointer, m_BasePointer);
						PushComplete(m_BasePointer);
						// BP now points at the saved BP, with the return address at BP + 1. Return
						// and LoadParam rely on this layout.
						m_BasePointer = m_StackPointer;
					}
					break;
				}
			}
		}

		private void Return()
		{
			if (m_StackPointer > CConstants.TOP_OF_STACK)
			{
				m_FatalError = true;
				m_ErrorMessage = "RET instruction caused STACK underflow error (Empty Stack)";
			}
			else if (m_StackPointer > m_BasePointer)
			{
				m_FatalError = true;
				m_ErrorMessage = "The stack has been corrupted";
			}
			else
			{
                //Break open the activation record

				// First pop off the local variables
				while (m_StackPointer < m_BasePointer)
				{
					m_StackPointer++;
					PopComplete();
				}

                // Now pop off the caller's base pointer & restore it
                m_BasePointer = Memory[m_StackPointer];
                m_StackPointer++;
                PopComplete();

				m_CallStackDepth--;
				// MAX_ADDRESS + 1 is allowed because it is the empty-stack value restored when
				// returning from a top-level call.
				if (m_BasePointer > CConstants.MAX_ADDRESS + 1 || m_BasePointer < 0)
				{
						m_FatalError = true;
						m_ErrorMessage = "Corrupted Contents in BP register.";
				}
			}
			if (m_StackPointer > CConstants.TOP_OF_STACK)
			{
				m_FatalError = true;
				m_ErrorMessage = "RET instruction caused STACK underflow error (Empty Stack).";
			}
			else
			{
                // now pop off the caller's program counter & restore it.
                m_ProgramCounter = Memory[m_StackPointer];
				m_StackPointer++;
                PopComplete();
            
				m_CallStackDepth--;
				if (m_ProgramCounter > CConstants.MAX_ADDRESS || 
                       m_ProgramCounter < 0)
				{
					m_FatalError = true;
					m_ErrorMessage = "Invalid Return Address";
				}
			}
		}

		private void Push()
		{
			// The check is made before decrementing, so a failed push leaves SP unchanged.
			if (m_StackPointer - 1 < CConstants.BOTTOM_OF_STACK)  
			{
				m_FatalError = true;
				m_ErrorMessage = "Stack Overflow - Exceeded Memory Capacity";
			}
			else
			{
				m_StackPointer--;
				Memory[m_StackPointer] = m_Accumulator;
				MemoryChanged(m_StackPointer, m_Accumulator);
				if (m_StackPointer <= m_HighAddr)
					PrintLine(" ** WARNING **  The stack has overwritten previously allocated memory.");
			}
			PushComplete(m_Accumulator);
		}

		private void Pop()
		{
			if (m_StackPointer > CConstants.TOP_OF_STACK)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid POP instruction - Empty stack.";
			}
			else
			{
				m_Accumulator = Memory[m_StackPointer];
				m_StackPointer++;
			}
			PopComplete();
		}

		private void LoadParam(int Operand)
		{
			if (m_BasePointer < CConstants.TOP_OF_STACK)
			{
				// Parameters pushed by the caller before the JSR lie above the return address:
				// parameter 1 is at BP + 2 and parameter 2 at BP + 3. Operand 0 is rejected.
				if (Operand > 0 && m_BasePointer + Operand + 1 <= CConstants.MAX_ADDRESS)
					m_Accumulator = Memory[m_BasePointer + Operand + 1];
				else
				{
					m_FatalError = true;
					m_ErrorMessage = "Missing Paramter #" + Operand.ToString() + 
						" (PC = " + (m_ProgramCounter-1).ToString() + ")";
				}
			}
			else
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid attempt to load non-existent parameter (PC = " + (m_ProgramCounter-1).ToString() + ")";
			}
		}

		private void CheckNumber(ref int Number)
		{
			if (Number < CConstants.MIN_INTEGER || Number > CConstants.MAX_INTEGER) {
				PrintLine("");
				PrintLine("** WARNING **  Integer is out of range: " + Number.ToString());
				// Wraps in steps of 2 * MAX_INTEGER + 1; for example, MAX_INTEGER + 1 becomes
				// -MAX_INTEGER after one step.
				while (Number > CConstants.MAX_INTEGER)
					Number = Number - 2 * CConstants.MAX_INTEGER - 1;
				while (Number < CConstants.MIN_INTEGER)
					Number = Number + 2 * CConstants.MAX_INTEGER + 1 ;
				PrintLine("Changed to " + Number.ToString());
			}
		}

		private void PrintLine(String Message)
		{
			txtIO.Text = txtIO.Text + Message + "\n";
			// Moves the caret to the last character of the output after each write.
			txtIO.SelectionStart = txtIO.Text.Length - 1;
			RemoveBackspaces();
		}

		private void Print(String Message)
		{
			txtIO.Text = txtIO.Text + Message;
			if (txtIO.Text.Length > 0)
				txtIO.SelectionStart = txtIO.Text.Length - 1;
			RemoveBackspaces();
		}

		/// <summary>
		/// Each backspace removes itself and the character before it, repeated until none remain.
		/// For example, "ab\bc" becomes "ac", and a leading backspace is simply dropped.
		/// </summary>
		private void RemoveBackspaces()
		{
			int Index;
			do
			{
				Index = txtIO.Text.IndexOf("\b");
				if (Index >= 1)
				{
					txtIO.Text = txtIO.Text.Remove(Index-1,2);
				}
				else if (Index == 0)
				{
					txtIO.Text = txtIO.Text.Remove(Index, 1);
				}
			}
			while (Index >= 0);
		}

		private void PrintString()
		{
			String OutputString = "";
			int Addr;
			int Count = 0;
			
			Addr = m_Accumulator; 
			if (Addr > CConstants.MAX_ADDRESS || Addr < 0)
			{
				m_FatalError = true;
				m_ErrorMessage = "Invalid Address";
			}
			else
			{
				// Characters are read as the absolute value modulo 128 until a 0, the end of
				// memory (which is fatal), or 256 characters, because Count runs from 0 to 255
				// before the limit stops the loop.
				int Char = Math.Abs(Memory[Addr] % 128);
				while ( Addr <= CConstants.MAX_ADDRESS && Char != 0 && Count <= 255)
				{ 
					OutputString += (char)Char;
					Addr++; 
					Count++; 
					if (Addr > CConstants.MAX_ADDRESS && Char != 0)
					{
						m_FatalError = true;
						m_ErrorMessage = "Invalid Address";
					}
					else
						Char = Math.Abs(m_Memory[Addr] % 128);
				}
				Print(OutputString);
			}
		}
		#endregion
	}
}
