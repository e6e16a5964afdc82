namespace Tiny
{
	using System.Collections;

	/// <summary>
	/// Collection of Tiny machine instructions.
	/// </summary>
	public class CMachineInstructions
	{
		/// <summary>
		/// List of Tiny machine instructions.
		/// </summary>
		private ArrayList m_MachineInstructions;

		public CMachineInstructions()
		{
			m_MachineInstructions = new ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return m_MachineInstructions.GetEnumerator();
		}


		/// <summary>
		/// Entries are kept in insertion order and duplicates are not rejected, which is why the
		/// lookups below take the last match.
		/// </summary>
		public void Add( CMachineInstruction MachineInstruction )
		{
			m_MachineInstructions.Add( MachineInstruction );
		}

		public void Add( string MachineInstruction, int SourceLineNumber, int Address )
		{
			Add( new CMachineInstruction( MachineInstruction, SourceLineNumber, Address ) );
		}

		public void Clear()
		{
			m_MachineInstructions.Clear();
		}

		public int Count
		{
			get
			{
				return m_MachineInstructions.Count;
			}
		}

		/// <summary>
		/// Gets the source line number of the Tiny source code which corresponds
		/// to a memory address.
		/// </summary>
		/// <param name="MemoryAddress"></param>
		/// <returns></returns>
		public int SourceLineNumber( int MemoryAddress )
		{
			// Returns NOT_FOUND when no instruction sits at the address; an empty collection
			// always gives NOT_FOUND.
			int n = CConstants.NOT_FOUND;

			// The loop runs to the end without breaking, so if two instructions share an address,
			// the last one added wins.
			foreach ( CMachineInstruction MI in m_MachineInstructions )
			{
				if ( MI.Address == MemoryAddress )
				{
					n = MI.SourceLineNumber;
				}
			}
			return n;
		}

		/// <summary>
		/// Gets the memory address which corresponds to a line in the Tiny source code.
		/// </summary>
		/// <param name="SourceLineNumber"></param>
		/// <returns></returns>
		public int MemoryAddress( int SourceLineNumber )
		{
			int Address = CConstants.NOT_FOUND;

			foreach ( CMachineInstruction MI in m_MachineInstructions )
			{
				// When one source line produced several instructions, the address of the last one
				// added is returned, not the first.
				if ( MI.SourceLineNumber == SourceLineNumber )
				{
					Address = MI.Address;
				}
			}
			return Address;
		}
	}
}
