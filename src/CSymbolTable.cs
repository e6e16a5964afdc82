namespace Tiny
{
	using System.Collections;

    /// <summary>	
    /// The symbol table recorded which label declared in Tiny source code corresponds
    /// to a memory address.
    /// </summary>
	public class CSymbolTable
	{
		private ArrayList m_Symbols;

		public CSymbolTable()
		{
			m_Symbols = new ArrayList();
		}

		public bool Add( CSymbol Symbol )
		{
			bool WasAdded = false;

			// Labels are unique and case-sensitive; a duplicate is refused and leaves the first
			// address in place.
			if ( ! AlreayInSymbolTable( Symbol.Label ) )
			{
				m_Symbols.Add( Symbol );
				WasAdded = true;
			}
			return WasAdded;
		}

		/// <summary>
		/// Returns false when the label is already declared, so the caller can report the
		/// redefinition.
		/// </summary>
		public bool Add( int Address, string Label )
		{
            return Add( new CSymbol( Address, Label ) );
		}

		public void Clear()
		{
			m_Symbols.Clear();
		}

		/// <summary>
		/// Is the label declared in the symbol table.
		/// </summary>
		public bool LableIsInTable( string Label )
		{
			bool IsInTable = false;

			foreach ( CSymbol Sym in m_Symbols )
			{
				if ( Sym.Label == Label )
				{
					IsInTable = true;
				}
			}

			return IsInTable;
		}

		/// <summary>
		/// Gets the memory address of a label, or LABEL_NOT_IN_TABLE.
		/// </summary>
		public int Address( string Label )
		{
			// Returns LABEL_NOT_IN_TABLE, which is -1, when the label is absent, the same value as
			// CConstants.NOT_FOUND.
			int LabelAddress = LABEL_NOT_IN_TABLE;

			foreach ( CSymbol Sym in m_Symbols )
			{
				if ( Sym.Label == Label )
				{
					LabelAddress = Sym.Address;
				}
			}

			return LabelAddress;
		}

        private bool AlreayInSymbolTable( string Label )
		{
			bool AlreadyInTable = false;

			foreach ( CSymbol Sym in m_Symbols )
			{
				if ( Sym.Label == Label )
				{
					AlreadyInTable = true;
				}
			}

			return AlreadyInTable;
		}

        public IEnumerator GetEnumerator()
        {
            return m_Symbols.GetEnumerator();
        }

        /// <summary>
        /// Kept outside 0 to MAX_ADDRESS so that it cannot be mistaken for a real address.
        /// </summary>
        public static readonly int LABEL_NOT_IN_TABLE = -1;
    }
}
