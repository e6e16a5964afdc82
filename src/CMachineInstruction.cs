namespace Tiny
{
	/// <summary>
	/// a single machine instruction together with its address and source line.
	/// </summary>
	public class CMachineInstruction
	{
		int m_SourceLineNumber;
		int m_Address;
		string m_Instruction;
		/// <summary>
		/// SourceLineNumber is -1 for data words from string or byte definitions, and the 1-based
		/// line for instructions.
		/// </summary>
		public CMachineInstruction( string Instruction, int SourceLineNumber, int Address )
		{
			m_SourceLineNumber = SourceLineNumber;
			m_Instruction = Instruction;
			m_Address = Address;
		}//constructor
		
		public string Instruction
		{
			get { return m_Instruction ; }
		}//Instruction
		public int Address
		{
			get { return m_Address; }
		}//Address
		public int SourceLineNumber
		{
			get { return m_SourceLineNumber; }
		}//SourceLineNumber
	}//CMachineInstruction
}//namespace Tiny
