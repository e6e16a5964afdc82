/*
 * Holds one static Regex for each TINY instruction, storage directive and macro, created once when
 * the class is first used; every pattern begins with ^, so it matches only at the start of the
 * text tested. There are two pattern styles. Patterns ending " .*" need a space after the
 * mnemonic, so "LDA X" matches LoadAddress but not Load. Patterns ending in \b match the mnemonic
 * with or without an operand, but not when more letters follow it.
 */
using System.Text.RegularExpressions;

namespace Tiny
{
    /// <summary>
    /// A CExpression is a set of regular expressions that describe the
    /// allowable syntax for the TINY language. There only needs to be 
    /// one instance of class CExpression.
    /// </summary>
    public class CExpression
    {
        public CExpression()
        {
        }

        //----------------------------------------------------------------------
        // Operations

        public static Regex Stop  = new Regex("^STOP");
        public static Regex Load  = new Regex("^LD .*");
        public static Regex LoadIndirect = new Regex("^LDI .*");
        public static Regex LoadAddress = new Regex("^LDA .*");
        public static Regex Store = new Regex("^ST .*");
        public static Regex StoreIndirect = new Regex("^STI .*");
        public static Regex Add   = new Regex("^ADD .*");
        public static Regex Subtract = new Regex("^SUB .*");
        public static Regex Multiply = new Regex("^MUL .*");
        public static Regex Divide = new Regex("^DIV .*");
        /// <summary>
        /// "IN" and "IN X" match, but "INPUTN" does not, because the P after IN leaves no word
        /// boundary.
        /// </summary>
        public static Regex InputCharacter = new Regex(@"^IN\b");
        public static Regex OutputCharacter = new Regex(@"^OUT\b");
        public static Regex Branch = new Regex("^B .*");
        public static Regex Jump = new Regex("^JMP .*");
        public static Regex BranchPositive = new Regex("^BP .*");
        public static Regex JumpGreaterThan = new Regex("^JG .*");
        public static Regex BranchNegative = new Regex("^BN .*");
        public static Regex JumpLessThan = new Regex("^JL .*");
        public static Regex BranchZero = new Regex("^BZ .*");
        public static Regex JumpEqual = new Regex("^JE .*");
        public static Regex JumpSubroutine = new Regex("^JSB .*");
        public static Regex Call = new Regex(@"^CALL\b");
        public static Regex ReturnSubroutine = new Regex(@"^RSB\b");
        public static Regex Return = new Regex(@"^RET\b");
        public static Regex PushStack = new Regex(@"^PUSH\b");
        public static Regex PopStack = new Regex(@"^POP\b");
        public static Regex LoadParam = new Regex(@"^LDPARAM\b");
        
        //----------------------------------------------------------------------
        // Stores

        public static Regex DefineString = new Regex(@"^DC ['\x22].*['\x22]$");
        /// <summary>
        /// Takes DB, DD or DW with an optional minus and one to five digits; "DW -12345" matches,
        /// but "DW 123456" does not, because no word boundary follows any prefix of five or fewer
        /// digits.
        /// </summary>
        public static Regex DefineByte = new Regex(@"^D[BDW] -?\d{1,5}\b");
        /// <summary>
        /// Takes a size of one or two digits, or three digits with a first digit of 0 to 8; "DS 12"
        /// and "DS 899" match, but "DS 900" does not.
        /// </summary>
        public static Regex DefineStorage = new Regex(@"^DS (\d{1,2}|[0-8]\d\d)\b");

        //----------------------------------------------------------------------
        // Macros

        public static Regex PrintNumber = new Regex(@"^PRINTN\b");
        public static Regex PrintString = new Regex(@"^PRINTC\b");
        public static Regex InputNumber = new Regex(@"^INPUTN\b");
        public static Regex InputString = new Regex(@"^INPUTC\b");
    }
}
