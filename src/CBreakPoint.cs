namespace Tiny
{
    /// <summary>
    /// The CBreakPoint class which contains source line number and
    /// memory address where an executable breakpoint exists. If execution
    /// stops just before an instruction that has a breakpoint, the
    /// breakpoint is stored in a CBreakPoint object and placed in a CBreakPoints
    /// object when the Execution module receives a GetBreakPoints message from 
    /// the tideform.
    /// </summary>
    public class CBreakPoint
    {
        private int m_SourceLineNumber;
        private int m_MemoryAddress;

        /// <summary>
        /// Both values stay settable after construction through the properties below.
        /// </summary>
        public CBreakPoint(int NewSourceLineNumber, int NewMemoryAddress)
        {
            m_SourceLineNumber = NewSourceLineNumber;
            m_MemoryAddress = NewMemoryAddress;
        }

        //----------------------------------------------------------------------
        // Properties

        public int SourceLineNumber
        {
            get { return m_SourceLineNumber; }
            set { m_SourceLineNumber = value; }
        }

        //....................................................................
        
        public int MemoryAddress
        {
            get { return m_MemoryAddress; }
            set { m_MemoryAddress = value; }
        }
    }
}
