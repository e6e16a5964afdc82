namespace Tiny
{
    /// <summary>
    /// Op codes of the Tiny Virtual Machine; cannot be instantiated.
    /// </summary>
	public class COpCodes
	{
        private COpCodes()
        {
        }

        /// <summary>
        /// Each value is the op code that CAssembler emits for the mnemonic, from MIN_OP_CODE to
        /// MAX_OP_CODE.
        /// </summary>
        public enum OpCodes
        {
            HALT       = 0,     // STOP
            LOADACC    = 1,     // LD
            LOADIND    = 2,     // LDI
            LOADADDR   = 3,     // LDA
            STORE      = 4,     // ST
            STOREIND   = 5,     // STI
            ADD        = 6,     // ADD
            SUBT       = 7,     // SUB
            MULT       = 8,     // MUL
            DIV        = 9,     // DIV
            CHARIN     = 10,    // IN
            CHAROUT    = 11,    // OUT
            BRANCH     = 12,    // B, JMP
            BRANCHPOS  = 13,    // BP, JG
            BRANCHNEG  = 14,    // BN, JL
            BRANCHZERO = 15,    // BZ, JE
            JUMPSUB    = 16,    // JSB, CALL
            RET        = 17,    // RSB, RET
            PUSH       = 18,    // PUSH
            POP        = 19,    // POP
            LOADPARAM  = 20     // LDPARAM
        }
    }
}
