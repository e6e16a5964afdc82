namespace Tiny
{
    using System;



    /// <summary>
    /// Constants used throughout Tiny; cannot be instantiated.
    /// </summary>   
	public class CConstants
	{
        private CConstants()
        {
        }

        public static readonly String VERSION  = "4.2010";

        /// <summary>
        /// Size of memory in the Tiny Virtual Machine.
        /// </summary>
        public static readonly int    MEMORY_SIZE = 900;

        /// <summary>
        /// The largest memory address that can be accessed in the tiny virtual machine.
        /// </summary>
        public static readonly int    MAX_ADDRESS = 899;

        /// <summary>
        /// The smallest op code which the Tiny Virtual Machin can execute.
        /// </summary>
        public static readonly int    MIN_OP_CODE = 0;

        /// <summary>
        /// The maximum op code the TVM can execute.
        /// </summary>
        public static readonly int MAX_OP_CODE = 20;

        /// <summary>
        /// Minimum integer value which can be stored in a Tiny memory location.
        /// </summary>
        public static readonly int    MIN_INTEGER = -99999;

        /// <summary>
        /// Maximum value of an integer which can be stored in a Tiny memory location.
        /// </summary>
         public static readonly int    MAX_INTEGER =  99999;

        /// <summary>
        /// The top or Maximum address of the run-time stack.
        /// </summary>
        public static readonly int    TOP_OF_STACK = MAX_ADDRESS;

        /// <summary>
        /// The bottom or minimum address of the run-time stack.
        /// </summary>
        public static readonly int    BOTTOM_OF_STACK = 0;

        /// <summary>
        /// The number of digits in a Tiny Machine language integer.
        /// </summary>
        public static readonly int    INTEGER_SIZE = 5;

        /// <summary>
        /// Marks the end of an assembled Tiny machine code file.
        /// </summary>
        public static readonly String SYMBOL_TABLE_MARKER = "*START SYMBOL TABLE*";
        /// <summary>
        /// Source files use this extension; assembled files use the one below.
        /// </summary>
        public static readonly String SOURCE_FILE_EXTENTION = ".tny";
        public static readonly String ASSEMBLY_FILE_EXTENTION = ".tnc";

        /// <summary>
        /// Shared "no match" result; callers compare against it, so it must stay outside the valid
        /// address range 0 to 899.
        /// </summary>
        public static readonly int    NOT_FOUND = -1;

        public static readonly String APP_NAME = "TIDE";

        public static readonly String USER_DOC_FILE_NAME = "UserDoc.pdf";
        public static readonly String ASCII_DOC_FILE_NAME = "ASCII.htm";
        public static readonly String TINY_INSTRUCTIONS_FILE_NAME = "Instructions.htm";

        public static readonly char  SINGLEQUOTE = '\'';
        public static readonly char  DOUBLEQUOTE = '"';
        public static readonly char  ESCAPE_CHAR = '\\';

        public static readonly Char COMMENTMARK = ';';
    }
}
