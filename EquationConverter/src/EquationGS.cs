/*
 * Holds byte codes grouped by name prefix: typeface codes from 0x80, character and line option
 * flags, record type tags from 0 to 0x13, embellishment codes from 2 to 0x25, character styles,
 * and one-byte arrays that wrap record tags. Values repeat across groups: 10 is _selectorROOT_,
 * _recordFULL_ and _recordembNOT_. A byte's meaning therefore depends on which group the reading
 * code compares it against.
 */
namespace EquationConverter
{
    public static class EquationGS
    {
        /// <summary>
        /// Typeface codes run without gaps from 0x80 to 140 (0x8c), with some written in decimal,
        /// such as 130 = 0x82. They resume at 0x96 to 0x98 for the last three entries.
        /// </summary>
        public const byte _fnEXPLICIT_ = 0x80;
        public const byte _fnTEXT_ = 0x81;
        public const byte _fnFUNCTION_ = 130;
        public const byte _fnVARIABLE_ = 0x83;
        public const byte _fnLCGREEK_ = 0x84;
        public const byte _fnUCGREEK_ = 0x85;
        public const byte _fnSYMBOL_ = 0x86;
        public const byte _fnVECTOR_ = 0x87;
        public const byte _fnNUMBER_ = 0x88;
        public const byte _fnUSER1_ = 0x89;
        public const byte _fnUSER2_ = 0x8a;
        public const byte _fnMTEXTRA_ = 0x8b;
        public const byte _fnTEXT_FE_ = 140;
        public const byte _fnEXPAND_ = 0x96;
        public const byte _fnMARKER_ = 0x97;
        public const byte _fnSPACE_ = 0x98;
        /// <summary>
        /// The character option values 1, 2, 4, 0x10 and 0x20 are each a single bit, so several can
        /// be combined with OR and tested with AND; _optNONE_ is 0, meaning no bits set.
        /// </summary>
        public const byte _optNONE_ = 0;
        public const byte _optchrEMBELL_ = 1;
        public const byte _optchrFUNC_START_ = 2;
        public const byte _optchrENC_CHAR_8_ = 4;
        public const byte _optchrENC_CHAR_16_ = 0x10;
        public const byte _optchrENC_NO_MTCODE_ = 0x20;
        /// <summary>
        /// Shares value 1 with _optchrEMBELL_, so the two can only be told apart by which kind of
        /// option byte is being read.
        /// </summary>
        public const byte _optlineNULL_ = 1;
        public const byte _selectorROOT_ = 10;
        public const byte _selectorSUB_ = 0x1b;
        /// <summary>
        /// The radical and sub/sup variations are plain numbers, 0 and 1, not bit flags.
        /// </summary>
        public const byte _variationRadicalsSQ_ = 0;
        public const byte _variationRadicalsNTH_ = 1;
        public const byte _variationSubSupNONE_ = 0;
        public const byte _recordEND_ = 0;
        public const byte _recordLINE_ = 1;
        public const byte _recordCHAR_ = 2;
        public const byte _recordTMPL_ = 3;
        public const byte _recordPILE_ = 4;
        public const byte _recordMATRIX_ = 5;
        public const byte _recordEMBELL_ = 6;
        public const byte _recordRULER_ = 7;
        public const byte _recordFONT_STYLE_DEF_ = 8;
        public const byte _recordSIZE_ = 9;
        public const byte _recordFULL_ = 10;
        public const byte _recordSUB_ = 11;
        public const byte _recordSUB2_ = 12;
        public const byte _recordSYM_ = 13;
        public const byte _recordSUBSYM_ = 14;
        public const byte _recordCOLOR_ = 15;
        public const byte _recordCOLOR_DEF_ = 0x10;
        public const byte _recordFONT_DEF_ = 0x11;
        public const byte _recordEQN_PREFS_ = 0x12;
        public const byte _recordENCODING_DEF_ = 0x13;
        /// <summary>
        /// Embellishment codes start at 2 and run without gaps to 0x25, so they overlap the record
        /// tag range from 2 to 0x13.
        /// </summary>
        public const byte _recordemb1DOT_ = 2;
        public const byte _recordemb2DOT_ = 3;
        public const byte _recordemb3DOT_ = 4;
        public const byte _recordemb1PRIME_ = 5;
        public const byte _recordemb2PRIME_ = 6;
        public const byte _recordembBPRIME_ = 7;
        public const byte _recordembTILDE_ = 8;
        public const byte _recordembHAT_ = 9;
        public const byte _recordembNOT_ = 10;
        public const byte _recordembRARROW_ = 11;
        public const byte _recordembLARROW_ = 12;
        public const byte _recordembBARROW_ = 13;
        public const byte _recordembR1ARROW_ = 14;
        public const byte _recordembL1ARROW_ = 15;
        public const byte _recordembMBAR_ = 0x10;
        public const byte _recordembOBAR_ = 0x11;
        public const byte _recordemb3PRIME_ = 0x12;
        public const byte _recordembFROWN_ = 0x13;
        public const byte _recordembSMILE_ = 20;
        public const byte _recordembX_BARS_ = 0x15;
        public const byte _recordembUP_BAR_ = 0x16;
        public const byte _recordembDOWN_BAR_ = 0x17;
        public const byte _recordemb4DOT_ = 0x18;
        public const byte _recordembU_1DOT_ = 0x19;
        public const byte _recordembU_2DOT_ = 0x1a;
        public const byte _recordembU_3DOT_ = 0x1b;
        public const byte _recordembU_4DOT_ = 0x1c;
        public const byte _recordembU_BAR_ = 0x1d;
        public const byte _recordembU_TILDE_ = 30;
        public const byte _recordembU_FROWN_ = 0x1f;
        public const byte _recordembU_SMILE_ = 0x20;
        public const byte _recordembU_RARROW_ = 0x21;
        public const byte _recordembU_LARROW_ = 0x22;
        public const byte _recordembU_BARROW_ = 0x23;
        public const byte _recordembU_R1ARROW_ = 0x24;
        public const byte _recordembU_L1ARROW_ = 0x25;
        public const byte _charstylePLAIN_ = 0;
        public const byte _charstyleBOLD_ = 1;
        public const byte _charstyleITALIC_ = 2;
        /// <summary>
        /// 3 equals _charstyleBOLD_ | _charstyleITALIC_ (1 | 2), so the four styles behave as two
        /// independent bits.
        /// </summary>
        public const byte _charstyleBOLDANDITALIC_ = 3;
        /// <summary>
        /// Each array wraps one record tag, e.g. sigrecordFONT_DEF holds 0x11. The arrays are
        /// shared static instances, so a change to an element is visible to every reader.
        /// </summary>
        public static byte[] sigrecordFONT_STYLE_DEF = new byte[] { _recordFONT_STYLE_DEF_ };
        public static byte[] sigrecordFONT_DEF = new byte[] { _recordFONT_DEF_ };
        public static byte[] sigrecordENCODING_DEF = new byte[] { _recordENCODING_DEF_ };
        public static byte[] sigrecordEND = new byte[] { _recordEND_ };
        /// <summary>
        /// Despite the different prefix, these wrap record tags _recordSUB_ (11) and _recordSUB2_
        /// (12).
        /// </summary>
        public static byte[] sigtypeSUB = new byte[] { _recordSUB_ };
        public static byte[] sigtypeSUB2 = new byte[] { _recordSUB2_ };
    }
}
