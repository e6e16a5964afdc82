using System;

namespace Tiny
{
    /// <summary>
    /// A CSymble contains the address and label for a memory location.
    /// </summary>
    public class CSymbol
    {
        private int m_Address;
        private String m_Label;

        public CSymbol(int Address, String Label)
        {
            m_Address = Address;
            // Label is trimmed here, so a null label throws; stored labels never carry leading or
            // trailing blanks.
            m_Label = Label.Trim();
        }

        public int Address
        {
            get { return m_Address; }
        }

        public String Label
        {
            get { return m_Label; }
        }
    }
}
