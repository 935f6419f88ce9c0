/*
 * Builds a static two-level lookup of three-byte records, once, keyed first by font name and then
 * by an ASCII letter byte. The static constructor fills a local Hashtable whose keys are font-name
 * strings and whose values are inner Hashtables mapping the bytes 'A' through 'H' to byte arrays.
 * It then publishes the finished table through DATA. A reader reaches a record by indexing DATA
 * with the exact font key, casting the result to Hashtable, indexing that with a byte and casting
 * the result to byte[]. The runtime runs the constructor before DATA is first read, so no setup
 * call is needed.
 */
using System;
using System.Collections;

namespace EquationConverter
{
    /// <summary>
    /// Holds no instance state: everything lives in the shared DATA property, so every caller sees
    /// the same tables. A change that one caller makes through the public setter, or by editing an
    /// inner table or array, is seen by all the others. A worked lookup: DATA["MTMain\0"] returns
    /// the MTMain table as object. Casting it to Hashtable and indexing with (byte)'C', which is
    /// 0x43, returns the array {0x43, 0, 0x43}. Indexing instead with 'C' as a char or with the int
    /// 67 returns null, because a boxed byte key only equals another boxed byte.
    /// </summary>
    public static class RplENCCHAR8Def
    {
        //*** common some text should be in every fonts
        //*** and have the same hex value
        public static System.Collections.Hashtable DATA { get; set; }
        /// <summary>
        /// Runs once per application domain, before the first access of DATA. Every table goes into
        /// the local hashBase first and DATA is assigned only at the end, so DATA is never seen
        /// holding part of the set. Both levels use Hashtable.Add: directly for the font names, and
        /// through the collection initializers for the letters. Repeating a font name, or repeating
        /// a letter within one table, therefore throws ArgumentException. Thrown here, it surfaces
        /// as TypeInitializationException on the first use of the class, and the class stays
        /// unusable for the rest of the process.
        /// </summary>
        static RplENCCHAR8Def()
        {
            // Outer keys are strings compared with ordinary case-sensitive ordinal equality, and
            // every font key except "_Default_" carries a trailing "\0" as part of the key. A
            // lookup must supply the name exactly as written here, terminator included: "MTMain\0"
            // finds its table, while "MTMain", "mtmain\0" or a name padded with further characters
            // all miss. For a missing key the Hashtable indexer returns null rather than throwing.
            // Several tables hold identical records, for example MTMain, MacStd and TeXCMRoman.
            // Each is still a separate Hashtable with its own arrays, so altering one leaves the
            // others unchanged.
            System.Collections.Hashtable hashBase = new System.Collections.Hashtable();
            // Unlike every other key, "_Default_" has no trailing "\0", so a key formed by
            // appending a terminator to that name does not match it; it must be looked up by this
            // exact string. Nothing in this class substitutes this table when a font name is
            // missing, so any fallback to it happens in the caller. Its inner keys, like those of
            // every table here, are boxed bytes from (byte)'A' to (byte)'H', that is 0x41 to 0x48.
            // Each value is a newly created three-byte array.
            hashBase.Add("_Default_", new System.Collections.Hashtable()
{
{(byte)'A',new byte[]{ 0x91,0x03,0x41} },
{(byte)'B',new byte[]{ 0x92,0x03,0x42} },
{(byte)'C',new byte[]{ 0x93,0x03,0x43} },
{(byte)'D',new byte[]{ 0x94,0x03,0x44} },
{(byte)'E',new byte[]{ 0x95,0x03,0x45} },
{(byte)'F',new byte[]{ 0x96,0x03,0x46} },
{(byte)'G',new byte[]{ 0x97,0x03,0x47} },
{(byte)'H',new byte[]{ 0x98,0x03,0x48} },
});

            //Euclid Math One
            hashBase.Add("EuclidMath1\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} },
});

            //Euclid Math Two
            hashBase.Add("EuclidMath2\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0xEA, 0x22, 0x2A}},
{(byte)'B',new byte[]{0xEB, 0x22, 0x29}},
{(byte)'C',new byte[]{0xEC, 0x22, 0x2C}},
{(byte)'D',new byte[]{0xED, 0x22, 0x2B}},
{(byte)'E',new byte[]{0xB2, 0x25, 0x23}},
{(byte)'F',new byte[]{0x64, 0x22, 0x84}},  //***** less then and greater which is deviated from 2200
{(byte)'G',new byte[]{0x65, 0x22, 0x85}},  //***** less then and greater which is deviated from 2200
{(byte)'H',new byte[]{0xBC, 0x25, 0x24}},
});

            //Euclid Fraktur
            hashBase.Add("EuclidFraktur\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },// 1
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} }, // 8
});

            //AMS mathmatics B
            hashBase.Add("AMSMathSymbolB\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{ 0xEA, 0x22, 0x36 }},
{(byte)'B',new byte[]{ 0xEB, 0x22, 0x37 }},
{(byte)'C',new byte[]{ 0xEC, 0x22, 0x35 }},
{(byte)'D',new byte[]{ 0xED, 0x22, 0x34 }},
{(byte)'E',new byte[]{ 0x8A, 0x22, 0x28 }},
{(byte)'F',new byte[]{ 0x8B, 0x22, 0x29 }},
{(byte)'G',new byte[]{ 0x88, 0x22, 0x2A }},
{(byte)'H',new byte[]{ 0x89, 0x22, 0x2B }},
});

            //math extra
            hashBase.Add("MTExtra\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{ 0x3C, 0x22, 0x3A }},
{(byte)'B',new byte[]{ 0x43, 0x22, 0x3B }},
{(byte)'C',new byte[]{ 0x6A, 0x22, 0x3D }},
{(byte)'D',new byte[]{ 0x6B, 0x22, 0x3F }},
{(byte)'E',new byte[]{ 0xB2, 0x22, 0x3C }},
{(byte)'F',new byte[]{ 0xB3, 0x22, 0x3E }},
{(byte)'G',new byte[]{ 0x5C, 0x22, 0x40 }},
{(byte)'H',new byte[]{ 0x59, 0x22, 0x41 }},
});

//MT Main
            hashBase.Add("MTMain\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{ 0x41, 0, 0x41} },
{(byte)'B',new byte[]{ 0x42, 0, 0x42} },
{(byte)'C',new byte[]{ 0x43, 0, 0x43} },
{(byte)'D',new byte[]{ 0x44, 0, 0x44} },
{(byte)'E',new byte[]{ 0x45, 0, 0x45} },
{(byte)'F',new byte[]{ 0x46, 0, 0x46} },
{(byte)'G',new byte[]{ 0x47, 0, 0x47} },
{(byte)'H',new byte[]{ 0x48, 0, 0x48} },
});

            //MacStd
            hashBase.Add("MacStd\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{ 0x41, 0, 0x41} },
{(byte)'B',new byte[]{ 0x42, 0, 0x42} },
{(byte)'C',new byte[]{ 0x43, 0, 0x43} },
{(byte)'D',new byte[]{ 0x44, 0, 0x44} },
{(byte)'E',new byte[]{ 0x45, 0, 0x45} },
{(byte)'F',new byte[]{ 0x46, 0, 0x46} },
{(byte)'G',new byte[]{ 0x47, 0, 0x47} },
{(byte)'H',new byte[]{ 0x48, 0, 0x48} },
});

            //Math Pi1
            hashBase.Add("MathPi1\0",new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x91, 0x03, 0x41} },
{(byte)'B',new byte[]{ 0x92, 0x03, 0x42} },
{(byte)'C',new byte[]{ 0x6A, 0x22, 0x21 } },
{(byte)'D',new byte[]{ 0x6B, 0x22, 0x40} },
{(byte)'E',new byte[]{ 0x95, 0x03, 0x45} },
{(byte)'F',new byte[]{ 0x64, 0x22, 0xF8 } },
{(byte)'G',new byte[]{ 0x65, 0x22, 0xF9 } },
{(byte)'H',new byte[]{ 0x97, 0x03, 0x48} },
});

            //Math Pi4
            hashBase.Add("MathPi4\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x91, 0x03, 0x41} },
{(byte)'B',new byte[]{ 0x92, 0x03, 0x42} },
{(byte)'C',new byte[]{ 0x93, 0x03, 0x47 } },
{(byte)'D',new byte[]{ 0x94, 0x03, 0x44 } },
{(byte)'E',new byte[]{ 0x95, 0x03, 0x45} },
{(byte)'F',new byte[]{ 0x96, 0x03, 0x5A} },
{(byte)'G',new byte[]{ 0x98, 0x03, 0x55} },
{(byte)'H',new byte[]{ 0x97, 0x03, 0x48} },
});

            //Mathmatoca Math One
            hashBase.Add("Mathematica1\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} },
});

            //TeX: cmmi10
            hashBase.Add("TeXCMMathItalic\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} },
});

            //TeX: cmr10
            hashBase.Add("TeXCMRoman\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x41, 0, 0x41} },
{(byte)'B',new byte[]{ 0x42, 0, 0x42} },
{(byte)'C',new byte[]{ 0x43, 0, 0x43} },
{(byte)'D',new byte[]{ 0x44, 0, 0x44} },
{(byte)'E',new byte[]{ 0x45, 0, 0x45} },
{(byte)'F',new byte[]{ 0x46, 0, 0x46} },
{(byte)'G',new byte[]{ 0x47, 0, 0x47} },
{(byte)'H',new byte[]{ 0x48, 0, 0x48} },
});

            //TeX: cmcsc10
            hashBase.Add("TeXCMSmallCaps\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} },
});

            //TeX: cmtt10
            hashBase.Add("TeXCMTypewriter\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} },
});

            //TeX texnansi: cmtex10
            hashBase.Add("TeXCMTypewriterExtended\0", new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x31, 0, 0x31} },
{(byte)'B',new byte[]{ 0x32, 0, 0x32} },
{(byte)'C',new byte[]{ 0x33, 0, 0x33} },
{(byte)'D',new byte[]{ 0x34, 0, 0x34} },
{(byte)'E',new byte[]{ 0x35, 0, 0x35} },
{(byte)'F',new byte[]{ 0x36, 0, 0x36} },
{(byte)'G',new byte[]{ 0x37, 0, 0x37} },
{(byte)'H',new byte[]{ 0x38, 0, 0x38} },
});

            //Universal GreeK Math Pi
            hashBase.Add("UniversalGreekMathPi\0",new System.Collections.Hashtable(){
{(byte)'A',new byte[]{ 0x91, 0x03, 0x41} },
{(byte)'B',new byte[]{ 0x92, 0x03, 0x42} },
{(byte)'C',new byte[]{ 0x93, 0x03, 0x47 } },
{(byte)'D',new byte[]{ 0x94, 0x03, 0x44 } },
{(byte)'E',new byte[]{ 0x95, 0x03, 0x45} },
{(byte)'F',new byte[]{ 0x96, 0x03, 0x5A} },
{(byte)'G',new byte[]{ 0x98, 0x03, 0x55} },
{(byte)'H',new byte[]{ 0x97, 0x03, 0x48} },
});

            //AMSMathSymbolA
            hashBase.Add("AMSMathSymbolA\0",new System.Collections.Hashtable(){
{(byte)'A',new byte[]{0xDC,0x22,0x30 } },
{(byte)'B',new byte[]{0xDD,0x22,0x31 } },
{(byte)'C',new byte[]{0xDE,0x22,0x32 } },
{(byte)'D',new byte[]{0xDF,0x22,0x33 } },
{(byte)'E',new byte[]{0x7C,0x22,0x34 } },
{(byte)'F',new byte[]{0x66,0x22,0x35 } },
{(byte)'G',new byte[]{0x64,0x22,0x36 } },
{(byte)'H',new byte[]{0x76,0x22,0x37 } },
});

            //Datapage Math 1
            hashBase.Add("DatapageMath1\0",  new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0xA3,0x21,0x49 } },
{(byte)'B',new byte[]{0xA2,0x21,0x4A } },
{(byte)'C',new byte[]{0x9D,0x21,0x4B } },
{(byte)'D',new byte[]{0xA0,0x21,0x4C } },
{(byte)'E',new byte[]{0xAA,0x21,0x4D } },
{(byte)'F',new byte[]{0x9B,0x21,0x4E } },
{(byte)'G',new byte[]{0x9A,0x21,0x4F } },
{(byte)'H',new byte[]{0x9E,0x21,0x50 } },
});

            //Datapage Math 2
            hashBase.Add("DatapageMath2\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0x24,0x21,0xFE } },
{(byte)'B',new byte[]{0x19,0x21,0xF4 } },
{(byte)'C',new byte[]{0x02,0x21,0xE7 } },
{(byte)'D',new byte[]{0x1A,0x21,0xF5 } },
{(byte)'E',new byte[]{0x2F,0x21,0x25 } },
{(byte)'F',new byte[]{0x1D,0x21,0xF6 } },
{(byte)'G',new byte[]{0x0A,0x21,0x27 } },
{(byte)'H',new byte[]{0x0D,0x21,0xEC } },
});

            //Datapage Math 3
            hashBase.Add("DatapageMath3\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0xDC,0x22,0x62 } },
{(byte)'B',new byte[]{0x2A,0x22,0x64 } },
{(byte)'C',new byte[]{0xDE,0x22,0x53 } },
{(byte)'D',new byte[]{0xDF,0x22,0x89 } },
{(byte)'E',new byte[]{0x7C,0x22,0x37 } },
{(byte)'F',new byte[]{0x66,0x22,0x2F } },
{(byte)'G',new byte[]{0x64,0x22,0x54 } },
{(byte)'H',new byte[]{0x76,0x22,0x51 } },
});

            //Datapage Math 4
            hashBase.Add("DatapageMath4\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0xD5,0x03,0x21 } },
{(byte)'B',new byte[]{0xD6,0x03,0x22 } },
{(byte)'C',new byte[]{0xF1,0x03,0x23 } },
{(byte)'D',new byte[]{0xF0,0x00,0x24 } },
{(byte)'E',new byte[]{0x9B,0x01,0x25 } },
{(byte)'F',new byte[]{0xF0,0x03,0x26 } },
{(byte)'G',new byte[]{0xD0,0x03,0x27 } },
{(byte)'H',new byte[]{0xA8,0x03,0x43 } },
});

            //Datapage Math 5
            hashBase.Add("DatapageMath5\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0xE9,0x25,0x21 } },
{(byte)'B',new byte[]{0xEA,0x25,0x22 } },
{(byte)'C',new byte[]{0x66,0x26,0x25 } },
{(byte)'D',new byte[]{0xBC,0x25,0x27 } },
{(byte)'E',new byte[]{0xB2,0x25,0x26 } },
{(byte)'F',new byte[]{0xB6,0x25,0x28 } },
{(byte)'G',new byte[]{0xCD,0x25,0x29 } },
{(byte)'H',new byte[]{0xCF,0x25,0x2A } },
});

            //Lucida Math Italic
            hashBase.Add("LucidaMathItalic\0", new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0x31,0x00,0x53 } },
{(byte)'B',new byte[]{0x32,0x00,0x54 } },
{(byte)'C',new byte[]{0x33,0x00,0x55 } },
{(byte)'D',new byte[]{0x34,0x00,0x56 } },
{(byte)'E',new byte[]{0x35,0x00,0x57 } },
{(byte)'F',new byte[]{0x36,0x00,0x58 } },
{(byte)'G',new byte[]{0x37,0x00,0x59 } },
{(byte)'H',new byte[]{0x38,0x00,0x5A } },
});

            //Lucida Math Symbol
            hashBase.Add("LucidaMathSymbol\0",
            new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0x48,0x22,0x3C } },
{(byte)'B',new byte[]{0x2A,0x22,0x7E } },
{(byte)'C',new byte[]{0x82,0x22,0x3D } },
{(byte)'D',new byte[]{0x83,0x22,0x3E } },
{(byte)'E',new byte[]{0x7C,0x22,0x39 } },
{(byte)'F',new byte[]{0x66,0x22,0xD7 } },
{(byte)'G',new byte[]{0x64,0x22,0x37 } },
{(byte)'H',new byte[]{0x76,0x22,0xDB } },
});

            //LucidaNewMathArrows
            hashBase.Add("LucidaNewMathArrows\0",
            new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0xA3,0x21,0x29 } },
{(byte)'B',new byte[]{0xA2,0x21,0x28 } },
{(byte)'C',new byte[]{0x9D,0x21,0x90 } },
{(byte)'D',new byte[]{0xA0,0x21,0x25 } },
{(byte)'E',new byte[]{0xAA,0x21,0x3E } },
{(byte)'F',new byte[]{0x9B,0x21,0x33 } },
{(byte)'G',new byte[]{0x9A,0x21,0x32 } },
{(byte)'H',new byte[]{0x9E,0x21,0x23 } },
});

            //LucidaNewMathItalic
            hashBase.Add("LucidaNewMathItalic\0",
            new System.Collections.Hashtable(){
{(byte)'A',new byte[]{0x31,0x00,0x31 } },
{(byte)'B',new byte[]{0x32,0x00,0x32 } },
{(byte)'C',new byte[]{0x33,0x00,0x33 } },
{(byte)'D',new byte[]{0x34,0x00,0x34 } },
{(byte)'E',new byte[]{0x35,0x00,0x35 } },
{(byte)'F',new byte[]{0x36,0x00,0x36 } },
{(byte)'G',new byte[]{0x37,0x00,0x37 } },
{(byte)'H',new byte[]{0x38,0x00,0x38 } },});

            //LucidaNewMathSymbol
            hashBase.Add("LucidaNewMathSymbol\0",
            new System.Collections.Hashtable() {
{(byte)'A',new byte[]{0x48,0x22,0x19 } },
{(byte)'B',new byte[]{0x2A,0x22,0x5B } },
{(byte)'C',new byte[]{0x82,0x22,0x1A } },
{(byte)'D',new byte[]{0x83,0x22,0x1B } },
{(byte)'E',new byte[]{0x7C,0x22,0x16 } },
{(byte)'F',new byte[]{0x66,0x22,0xDA } },
{(byte)'G',new byte[]{0x64,0x22,0x14 } },
{(byte)'H',new byte[]{0x76,0x22,0xDE } },
});



            // Publishes the data in one assignment of the completed outer table. DATA has a public
            // setter, so other code may later replace the whole table or set it to null. After a
            // replacement every reader gets the new table, and a null DATA makes the indexing
            // described above throw NullReferenceException. The inner Hashtables and byte arrays
            // are handed out by reference, not copied. Writing into a returned array, or adding
            // keys to an inner table, therefore changes the data for every later lookup as well.
            DATA = hashBase;
        }
    }

}
