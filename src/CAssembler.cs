using System;
using System.Collections;
using System.IO;

namespace Tiny
{
	/// <summary>
	/// CAssembler converts Tiny Assembly Lanuage (TAL) into executable
	/// code.
	/// </summary>
	public class CAssembler
	{
		StreamWriter m_ListingWriter;	//writes text to the assembly listing file
	
		ArrayList m_Errors;				//collection of errors
		CMachineInstructions m_MachineInstructions;	//collection of machine instructions
		CSymbolTable m_SymbolTable;		//collection of symbol to address references
		string[ ] m_OrigionalSource;
		string[ ] m_Source;				//the source code that has been assembled
	
		string m_SourceFileName;		//the name of the source file
		string m_AssemblyFileName;		//the name of the assembly file
		string m_ListingFileName;		//the name of the assembly listing file

		int m_SourceLineNumber;			//the current line number in the source
		int m_Address;					//the current address in the assembly instructions

		/// <summary>
		/// returns the collection of errors generated after an assembly attempt
		/// </summary>
		public ArrayList Errors { get { return m_Errors; } }

		/// <summary>
		/// returns the symbol table after an assembly attempt. The symbol table
		/// holds all user created labels and their corresponding memory addresses.
		/// </summary>
		public CSymbolTable SymbolTable { get { return m_SymbolTable; } }

		/// <summary>
		/// returns the name of the native code file created by assembling the
		/// source code file.
		/// </summary>
		public string AssemblyFileName { get { return m_AssemblyFileName; } }
		
		/// <summary>
		/// returns the name of the listing file created during the assembly
		/// step.
		/// </summary>
		public string ListingFileName { get { return m_ListingFileName; } }
		
		/// <summary>
		/// Keeps two line arrays split the same way, so index i is the same line in both. The
		/// original keeps its case and any trailing '\r' for the listing and for string bytes. The
		/// uppercased copy is the one that is parsed.
		/// </summary>
		void InitializeSource( string Source )
		{
			string LineDelimiter = "\n";
			char[] LineDelimeters = LineDelimiter.ToCharArray();
			m_OrigionalSource = Source.Split( LineDelimeters );
			Source = Source.ToUpper();
			m_Source = Source.Split( LineDelimeters );

			// Comments go first because the comment mark may appear inside a quoted constant. Only
			// this step tracks quotes.
			RemoveSourceComments();
			FormatSourceWhiteSpace();
			TrimSourceLines();
		}//InitializeSource()
		
		void RemoveSourceComments()
		{
			for ( int i = 0; i < m_Source.Length; i++ )
			{
				m_Source[i] = LineWithoutComment( m_Source[i] );
			}//for i
		}//RemoveSourceComments()

		void FormatSourceWhiteSpace()
		{
			for ( int i = 0; i < m_Source.Length; i++ )
			{
				m_Source[i] = FormatSourceWhiteSpaceForLine( m_Source[i] );
			}//for i
		}//FormatSourceWhiteSpace()

		/// <summary>
		/// removes the comment from a line of source and returns
		/// the remaining line.
		/// </summary>
		string LineWithoutComment( string Line )
		{
			bool StringConstant = false;
			char StringConstantDelimiter = '0';

			for ( int i = 0, LineLength = Line.Length; i < LineLength; i++ )
			{
				if ( !StringConstant )
					if ( Line[i] == CConstants.SINGLEQUOTE || Line[i] == CConstants.DOUBLEQUOTE )
					{
						StringConstant = true;
						StringConstantDelimiter = Line[i];
						continue;
					}//if
				// An escaped quote is stepped over so that it cannot close the constant.
				if ( StringConstant && Line[i] == CConstants.ESCAPE_CHAR && i + 1 < LineLength )
					if ( Line[i+1] == CConstants.SINGLEQUOTE || Line[i+1] == CConstants.DOUBLEQUOTE )
					{
						i++;
						continue;
					}//if
				if ( StringConstant && Line[i] == StringConstantDelimiter ) StringConstant = false;
				if ( !StringConstant && Line[i] == CConstants.COMMENTMARK )
				{
					Line = Line.Remove( i );
					break;
				}//if commentmark
			}//for i
			return Line;
		}//LineWithoutComment()

		void TrimSourceLines()
		{
			for ( int i = 0; i < m_Source.Length; i++ )
			{
				m_Source[i] = m_Source[i].Trim();
			}//for i
		}//TrimSourceLines()
		
		/// <summary>
		/// Collapses tabs and runs of spaces to one space, for example "LD\t  X" becomes "LD X".
		/// Operand parsing splits at the first space, so it relies on this.
		/// </summary>
		string FormatSourceWhiteSpaceForLine( string Line )
		{
			Line = Line.Replace( "\t", " " );
			int OldLength;
			do
			{
				OldLength = Line.Length;
				Line = Line.Replace( "  ", " " );
			}while ( Line.Length != OldLength );
			return Line;
		}//FormatSourceWhiteSpaceForLine()
		

		
		/// <summary>
		/// CAssembler Constructor
		/// </summary>
		public CAssembler()
		{
			m_MachineInstructions = new CMachineInstructions();
			m_Source = null;
			m_Errors = new ArrayList();
			m_SymbolTable = new CSymbolTable();
		}//constructor

		/// <summary>
		/// returns an array of strings of each line of TAL source code.
		/// </summary>
		public string[] OrigionalSource { get { return m_OrigionalSource; } }
		
		/// <summary>
		/// returns the collection of native code machine instructions that
		/// were generated from assembling TAL source code.
		/// </summary>
		public CMachineInstructions MachineInstructions { get { return m_MachineInstructions; } }

		/// <summary>
		/// Output names come from replacing the source extension, for example "prog" + extension
		/// gives "prog.tnc" and "prog.lis". The file's name, not its folders', is lowercased
		/// first, which matches how Assemble matches the extension.
		/// </summary>
		public void InitializeFileNames( string SourceFileName )
		{
			m_SourceFileName = Path.Combine( Path.GetDirectoryName( SourceFileName ), Path.GetFileName( SourceFileName ).ToLower() );
			m_AssemblyFileName = m_SourceFileName.Replace( CConstants.SOURCE_FILE_EXTENTION, CConstants.ASSEMBLY_FILE_EXTENTION );
			m_ListingFileName = m_SourceFileName.Replace( CConstants.SOURCE_FILE_EXTENTION, ".lis" );
		}//InitializeFileNames()

		/// <summary>
		/// Assembles TAL source code.
		/// </summary>
		public bool Assemble( string SourceFileName, string Source )
		{
			// All results from an earlier call are discarded, so one CAssembler can be reused.
			m_Errors.Clear();
			m_MachineInstructions.Clear();
			m_SymbolTable.Clear();
			if ( SourceFileName.ToLower().LastIndexOf( CConstants.SOURCE_FILE_EXTENTION ) > -1 )
			{
				InitializeFileNames( SourceFileName );
				InitializeSource( Source );
				// Pass one assigns every label an address, so pass two can resolve forward
				// references. Both passes must count words identically.
				BuildSymbolTable();
				BuildMachineInstructions();
				// The object file is written even when errors were recorded. The return value
				// alone reports success.
				WriteMachineInstuctionsToFile();
			}
			else
			{
				m_Errors.Add( new CError( 0, CError.BAD_FILE_NAME, 0 ) );
			}//if
			return ( Errors.Count == 0 );
		}//Assemble()

		/// <summary>
		/// Create a symbol table in the current assembly by finding all of the labels
		/// in the source code.
		/// </summary>
		void BuildSymbolTable()
		{
			m_Address = 0;
			m_SourceLineNumber = 1;
			m_SymbolTable.Clear();
			
			foreach ( string Line in m_Source )
			{
				// A colon starts a label only when it comes before the first space. A colon later
				// in the line belongs to the operand.
				int l = Line.IndexOf( ":" );
				int s = Line.IndexOf( " " );
				if ( l > CConstants.NOT_FOUND )
					if ( l < s || s == CConstants.NOT_FOUND )
					{
						string Label = Line.Substring( 0, l );

						if ( !m_SymbolTable.Add( m_Address, Label ) )
						{
							m_Errors.Add( new CError( m_SourceLineNumber, CError.LABEL_REDEFINED, m_Address ) );
							
						}//if

						string Command = Line.Substring( l + 1 );
						// Text after the label still occupies memory, so a label with an
						// instruction on the same line takes that instruction's address.
						m_Address += BytesUsedByCommand( Command );
						if ( m_Address > CConstants.MAX_ADDRESS )
							m_Errors.Add( new CError( m_SourceLineNumber, "Program exceeds available memory", m_Address ) );
						m_SourceLineNumber++;
						continue;
					}//if
				// Blank lines still advance the line number, which keeps it aligned with
				// m_OrigionalSource.
				if ( Line != "" ) m_Address += BytesUsedByCommand( Line );
				m_SourceLineNumber++;
			}//foreach
			// These fixed addresses are added after the user labels, and their return values are
			// ignored, so a clash with a user label reports nothing here.
			m_SymbolTable.Add( 900, "PRINTN" );
			m_SymbolTable.Add( 925, "PRINTC" );
			m_SymbolTable.Add( 950, "INPUTN" );
			m_SymbolTable.Add( 975, "INPUTC" );
		}//BuildSymbolTable()
		
		/// <summary>
		/// Returns only the characters inside quotes, with the delimiters removed. For example
		/// 'IT''S' gives IT'S. An escape char emits the next character literally, and text outside
		/// the quotes is dropped.
		/// </summary>
		string LineWithoutTicDelimiters( string Line )
		{
			string NewLine = "";
			int Length = Line.Length;
			char Delimiter = ' ';
			bool StringConstant = false;
			for ( int i = 0; i < Length; i++ )
			{
				if ( !StringConstant )
					if ( Line[i] == CConstants.SINGLEQUOTE || Line[i] == CConstants.DOUBLEQUOTE )
					{
						StringConstant = true;
						Delimiter = Line[i];
						continue;
					}//if
				if ( StringConstant )
				{
					if ( Line[i] == CConstants.ESCAPE_CHAR && i + 1 < Length )
					{
						NewLine += Line[i+1];
						i++;
					}
					else
					if ( Line[i] == CConstants.SINGLEQUOTE || Line[i] == CConstants.DOUBLEQUOTE )
					{
						char c = Line[i];
						if ( i + 1 < Length )
							if ( Line[i+1] == c )
							{
								NewLine += Line[i];
								i++;
								continue;
							}//if
						if ( c == Delimiter )
						{
							StringConstant = false;
							continue;
						}//if
						NewLine += Line[i];
					}
					else
						NewLine += Line[i];
				}//if
			}//for i
			return NewLine;
		}//LineWithoutTicDelimiters()

		/// <summary>
		/// Assumes the directive takes the first three characters and the rest is a decimal count.
		/// A negative count becomes 0, and a non-number gives 0 plus an error.
		/// </summary>
		int BytesFromStorageDefinition( string Command )
		{
			int NBytes = 0;
			Command = Command.Trim();
			try
			{
				NBytes = Convert.ToInt32( Command.Substring( 3 , Command.Length - 3 ), 10 );
				if ( NBytes < 0 )
				{
					NBytes = 0;
					m_Errors.Add( new CError( m_SourceLineNumber, "Invalid storage request", m_Address ) );
				}//if
				// Clamps the count so that the storage ends at MAX_ADDRESS.
				if ( NBytes + m_Address > CConstants.MAX_ADDRESS )
				{
					NBytes = CConstants.MAX_ADDRESS - m_Address;
					m_Errors.Add( new CError( m_SourceLineNumber, "Storage request exceeds available memory", m_Address ) );
				}//if
			}
			catch
			{
				m_Errors.Add( new CError( m_SourceLineNumber, CError.OPERAND_BAD_NUMBER, m_Address ) );
				NBytes = 0;
			}//catch
			return NBytes;
		}//BytesFromStorageDefinition()
		
		/// <summary>
		/// Gives the number of memory words a line will occupy in pass two. A string uses one word
		/// per character, storage uses its count, and everything else uses one word.
		/// </summary>
		int BytesUsedByCommand( string Command )
		{
			int nBytes = 0;
			Command = Command.Trim();
			if ( Command == "" )
				nBytes = 0;
			else
			if ( CExpression.DefineString.Match( Command ).Success )
			{
				// Counts what pass two emits, from the same original line, so spaces, tabs and
				// escapes inside the quotes take their words here too. For example, DC 'AB' gives 2.
				nBytes = LineWithoutTicDelimiters( LineWithoutComment( m_OrigionalSource[m_SourceLineNumber - 1] ).Trim() ).Length;
				if ( nBytes <= 0 ) m_Errors.Add( new CError( m_SourceLineNumber, "Invalid storage request", m_Address ) );
			}
			else
			if ( CExpression.DefineStorage.Match( Command ).Success )
			{
				nBytes = BytesFromStorageDefinition( Command );
			}
			else
				nBytes = 1;
			return nBytes;
		}//BytesUsedByCommand()
		
		/// <summary>
		/// Resets the address and line number so that pass two lands on the same addresses as pass
		/// one.
		/// </summary>
		void BuildMachineInstructions()
		{
			m_Address = 0;
			m_SourceLineNumber = 1;
			m_ListingWriter = new StreamWriter( m_ListingFileName );
			WriteListingTitle();
			
			foreach ( string Line in m_Source )
			{
				int l = Line.IndexOf( ":" );
				int s = Line.IndexOf( " " );
				if ( l > CConstants.NOT_FOUND )
					if ( l < s || s == CConstants.NOT_FOUND )
					{
						string Command = Line.Substring( l + 1 ).Trim();
						if ( Command == "" )
						{
							// A label-only line gets no address column.
							m_ListingWriter.WriteLine( "          \t\t" + Line );
						}
						else
						{
							AddMachineCommand( Command );
						}//if
						WriteListingError();
						m_SourceLineNumber++;
						continue;
					}//if
				if ( Line != "" ) AddMachineCommand( Line );
				WriteListingError();
				m_SourceLineNumber++;
			}//foreach
			m_ListingWriter.Close();
		}//BuildMachineInstructions()
		
		/// <summary>
		/// Only the most recent error is checked. A line with several errors shows just its last
		/// one, and this must run before the line number advances.
		/// </summary>
		void WriteListingError()
		{
			int LastError = m_Errors.Count - 1;
			if ( LastError > -1 )
			{
				CError e = (CError)(m_Errors[LastError]);
				if ( e.SourceLineNumber == m_SourceLineNumber )
					m_ListingWriter.WriteLine( "         ***ERROR*** " + e.Message );
			}//if
		}//WriteListingError()

		void WriteMachineInstuctionsToFile()
		{
			StreamWriter sw = new StreamWriter( m_AssemblyFileName );
			
			//Write the instructions
			foreach ( CMachineInstruction mi in m_MachineInstructions )
			{
				// Each record is a three-digit zero-padded address, a comma, and the instruction
				// text. For example, address 7 gives "007,...".
				sw.WriteLine( mi.Address.ToString().PadLeft( 3, '0' ) + "," + mi.Instruction );
			}//foreach
			
			//Write the symbol table
			sw.WriteLine( CConstants.SYMBOL_TABLE_MARKER );
			foreach ( CSymbol s in m_SymbolTable )
			{
				sw.WriteLine( s.Address.ToString().PadLeft( 3, '0' ) + "," + s.Label );
			}//foreach
			sw.WriteLine( "*END SYMBOL TABLE*" );
			
			sw.Close();
		}//WriteMachineInstuctionsToFile()

		void WriteListingTitle()
		{
			string Title = "";
			string sfn = m_SourceFileName;
			// The +1 makes a missing backslash give 0, so the whole name is kept.
			int SlashIndex = m_SourceFileName.LastIndexOf( @"\" ) + 1;
			if ( SlashIndex != -1 ) sfn = m_SourceFileName.Substring( SlashIndex );
			Title = "Tiny Assembler Listing of " + sfn +
				" on " + DateTime.Now.ToShortDateString() + " at " + DateTime.Now.ToShortTimeString();
			m_ListingWriter.WriteLine( Title );
			m_ListingWriter.WriteLine();
			m_ListingWriter.WriteLine( "ADR   VALUE\tSOURCE LINE" );
			m_ListingWriter.WriteLine( "---   -----\t-----------" );
		}//WriteListingTitle()

		/// <summary>
		/// returns a machine instruction code together with the address
		/// of one operand.
		/// </summary>
		string MachineCommandWithOperand( string OpCode, string OperandSymbol )
		{
			// Joins a two-digit opcode and a three-digit address, for example "01" and 7 give
			// "01007". An unknown symbol gives "???" and an error, but the word is still emitted
			// so that addresses stay aligned.
			string Instruction = "";
			int OperandAddress = m_SymbolTable.Address( OperandSymbol ); 
			if ( OperandAddress == CSymbolTable.LABEL_NOT_IN_TABLE )
			{
				Instruction = OpCode + "???";
				m_Errors.Add( new CError( m_SourceLineNumber, CError.OPERAND_BAD_SYMBOL, m_Address ) );
			}
			else
			{
				Instruction = OpCode + OperandAddress.ToString().PadLeft( 3, '0' );
			}//if
			return Instruction;
		}//MachineCommandWithOperand()

		/// <summary>
		/// generates a machine instruction from a well formed TAL command.
		/// </summary>
		void AddMachineCommand( string Mnemonic )
		{
			string Instruction = "";
			// Holds the index just past the first space, or 0 when there is no space.
			int FirstSpace = Mnemonic.IndexOf( " " ) + 1; //find the division between the OPCODE and the Operand
			// The first matching pattern wins. Synonym mnemonics share opcodes, for example Branch
			// and Jump both give 12.
			if ( CExpression.Stop.Match( Mnemonic ).Success )
			{
				Instruction = "00000";
			}
			else
			if ( CExpression.Load.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "01", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.LoadIndirect.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "02", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.LoadAddress.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "03", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Store.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "04", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.StoreIndirect.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "05", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Add.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "06", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Subtract.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "07", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Multiply.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "08", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Divide.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "09", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.InputCharacter.Match( Mnemonic ).Success )
			{
				Instruction = "10000";
			}
			else
			if ( CExpression.OutputCharacter.Match( Mnemonic ).Success )
			{
				Instruction = "11000";
			}
			else
			if ( CExpression.Branch.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "12", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Jump.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "12", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.BranchPositive.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "13", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.JumpGreaterThan.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "13", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.BranchNegative.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "14", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.JumpLessThan.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "14", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.BranchZero.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "15", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.JumpEqual.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "15", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.JumpSubroutine.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "16", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.Call.Match( Mnemonic ).Success )
			{
				Instruction = MachineCommandWithOperand( "16", Mnemonic.Substring( FirstSpace ).Trim() );
			}
			else
			if ( CExpression.ReturnSubroutine.Match( Mnemonic ).Success )
			{
				Instruction = "17000";
			}
			else
			if ( CExpression.Return.Match( Mnemonic ).Success )
			{
				Instruction = "17000";
			}
			else
			if ( CExpression.PushStack.Match( Mnemonic ).Success )
			{
				Instruction = "18000";
			}
			else
			if ( CExpression.PopStack.Match( Mnemonic ).Success )
			{
				Instruction = "19000";
			}
			else
			if ( CExpression.LoadParam.Match( Mnemonic ).Success )
			{
				// The operand is taken as a literal number, not looked up as a symbol.
				Instruction = "20" + Mnemonic.Substring( FirstSpace ).Trim().PadLeft( 3, '0' );
			}
			else
			if ( CExpression.DefineString.Match( Mnemonic ).Success )
			{
				string tic;
				if ( Mnemonic.Substring( FirstSpace, 1 ) == "'" ) tic = "'";else
					if ( Mnemonic.Substring( FirstSpace, 1 ) == "\"" ) tic = "\"";else
						tic = "Missing";
				if ( tic != "Missing" && Mnemonic.Substring( Mnemonic.Length - 1, 1 ) == tic ) //make sure there are tics to either side of the string (valid string)
				{
					Instruction = "";
					// Bytes come from the original line, so the letters keep their case. Line
					// numbers are 1-based, hence the -1.
					string Line = LineWithoutComment( m_OrigionalSource[m_SourceLineNumber - 1] );
					Line = Line.Trim();
					string Characters = LineWithoutTicDelimiters( Line );
					for ( int i = 0; i < Characters.Length; i++ )
					{
						char c = Characters[i];
						string InstructionWithAddress = Utility.PadLeft( c );
						// Data words carry -1 as their source line. Only the first byte lists the
						// source text.
						m_MachineInstructions.Add( InstructionWithAddress, -1, m_Address );
						if ( i == 0 )
						{
							m_ListingWriter.WriteLine( m_Address.ToString().PadLeft( 3, '0' ) + "\t" + InstructionWithAddress + "\t" + m_OrigionalSource[m_SourceLineNumber - 1] );
						}
						else
						{
							m_ListingWriter.WriteLine( m_Address.ToString().PadLeft( 3, '0' ) + "\t" + InstructionWithAddress );
						}//if
						m_Address++;
					}//for i
				}
				else
				{
					Instruction = "";
					m_Errors.Add( new CError( m_SourceLineNumber, CError.STRING_FORMATTING, m_Address ) );
				}//if
			}
			else
			if ( CExpression.DefineByte.Match( Mnemonic ).Success )
			{
				try
				{
					// This also accepts values up to and including MAX_INTEGER and down to
					// MIN_INTEGER.
					int d = Convert.ToInt32( Mnemonic.Substring( FirstSpace ) );
					if ( d <= CConstants.MAX_INTEGER && d >= CConstants.MIN_INTEGER )
					{
						Instruction = Utility.PadLeft( d );
						m_MachineInstructions.Add( Instruction, -1, m_Address );
						m_ListingWriter.WriteLine( m_Address.ToString().PadLeft( 3, '0' ) + "\t" + Instruction 
							+ "\t" + m_OrigionalSource[ m_SourceLineNumber - 1 ] );
						m_Address++;
						Instruction = "";
					}
					else
					{
						Instruction = "";
						m_Errors.Add( new CError( m_SourceLineNumber, "Integer out of range", m_Address ) );
					}//if
				}
				catch
				{
					Instruction = "";
					m_Errors.Add( new CError( m_SourceLineNumber, "Invalid Integer", m_Address ) );
				}//catch
			}
			else
			if ( CExpression.DefineStorage.Match( Mnemonic ).Success )
			{
				int n = 0;
				// Errors for a bad or clamped count were already recorded in pass one. Here the
				// value is only recomputed to advance the address.
				try
				{
					n = Convert.ToInt32( Mnemonic.Substring( 3, Mnemonic.Length - 3 ), 10 );
					if ( n < 0 )
						n = 0;
					if ( n + m_Address > CConstants.MAX_ADDRESS )
						n = CConstants.MAX_ADDRESS - m_Address;
				}
				catch
				{
				}
					
				// Reserved storage emits no words and is only skipped over.
				m_ListingWriter.WriteLine( m_Address.ToString().PadLeft( 3, '0' ) + "\t ?????" + "\t" + m_OrigionalSource[ m_SourceLineNumber - 1 ] );
				m_Address += n;

			}
			else
			if ( Mnemonic == "" )
			{
				Instruction = "";
			}
			else
			{
				int s = Mnemonic.IndexOf( " " );
				if ( s > -1 )
				{
					// An unknown operator is still encoded with a "??" opcode, and its operand is
					// still resolved, so addresses stay aligned with pass one.
					Instruction = MachineCommandWithOperand( "??", Mnemonic.Substring( s + 1 ).Trim() );
				}
				else
				{
					Instruction = "??000";
				}//if
				m_Errors.Add( new CError( m_SourceLineNumber, CError.BAD_OPERATOR, m_Address ) );
			}//if
			
			if ( Instruction != "" )
			{
				// Only instruction words get the leading space and the real source line number.
				// Data words are added earlier without them.
				Instruction = " " + Instruction;
				m_MachineInstructions.Add( Instruction, m_SourceLineNumber, m_Address );
				m_ListingWriter.WriteLine( m_Address.ToString().PadLeft( 3, '0' ) + "\t" + Instruction + "\t" +
					m_OrigionalSource[ m_SourceLineNumber - 1 ] );
				m_Address++;
			}//if
		}//AddMachineCommand()
		
	}//CAssembler

}//Tiny
