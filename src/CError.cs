/*
 * Holds one diagnostic as a message paired with the source line number and the memory address
 * where it arose, all read-only once built. The static strings below hold the fixed message texts,
 * so callers can pass one of them as the message.
 */
namespace Tiny
{
    public class CError
    {
        private int m_SourceLineNumber;
        private int m_Address;
        private string m_Message; 

        /// <summary>
        /// The arguments come in the order line number, message, address, which differs from the
        /// field order, so positional calls must follow this signature.
        /// </summary>
        public CError(int SourceLineNumber, string Message, int Address)
        {
            m_SourceLineNumber = SourceLineNumber;
            m_Address = Address;
            m_Message = Message;
        }

        /// <summary>
        /// Returns the error message.
        /// </summary>
        public string Message
        {
            get
            {
                return m_Message;
            }
        }

        /// <summary>
        /// Returns the address of the error.
        /// </summary>
        public int Address
        {
            get
            {
                return m_Address;
            }
        }

        /// <summary>
        /// Returns the line number of the error.
        /// </summary>
        public int SourceLineNumber
        {
            get
            {
                return m_SourceLineNumber;
            }
        }

        #region List of Possible Error Messages
        /// <summary>
        /// Each text is a plain static string, so comparing Message with one of these fields using
        /// == tells which kind of error was recorded.
        /// </summary>
        public static string OPERAND_BAD_NUMBER = "The operand given is not a valid number.";
        public static string STRING_FORMATTING = "Incorrect quotes or semicolons within a character string.";
        public static string BAD_OPERATOR = "The operator given is not a valid TINY operator.";
        public static string NO_OPERAND = "No operand is allowed for this operator.";
        public static string OPERAND_BAD_SYMBOL = "The operand given is not a defined symbol.";
        public static string LABEL_REDEFINED = "The label given has already been defined.";
        public static string BAD_NUMBER = "The number given is too large or too small for TINY.";
        public static string OUT_OF_MEMORY = "The location counter has exceeded TINY's memory.";
        public static string BAD_FILE_NAME = "Tiny filename must have a .tny extention.";
        public static string MISMATCH_DELIMITER = "Mismatched string delimiter.";
        #endregion
    }
}
