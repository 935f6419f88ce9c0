/*
 * Holds a shared lookup table that is built once in the static constructor. Under the key
 * "_Default_", it stores an inner table mapping single byte keys to four-byte arrays.
 */
namespace EquationConverter
{    
    using System.Collections;

    public static class RplENCCHAR16Def
    {
        public static Hashtable DATA { get; set; }

        static RplENCCHAR16Def()
        {
            DATA = new Hashtable();

            // The inner keys are boxed bytes, so lookups must use a byte key too; an int of the
            // same value would not match.
            DATA.Add("_Default_", new Hashtable
            {
                { (byte)65, new byte[] {0x91, 0x03, 0x41, 0xFF } }, //'A'
                { (byte)66, new byte[] {0x92, 0x03, 0x42, 0xFF } }, //'B'
                { (byte)67, new byte[] {0x93, 0x03, 0x43, 0xFF } }, //'C'
                { (byte)68, new byte[] {0x94, 0x03, 0x44, 0xFF } }, //'D'
                { (byte)69, new byte[] {0x95, 0x03, 0x45, 0xFF } }, //'E'
                { (byte)70, new byte[] {0x96, 0x03, 0x46, 0xFF } }, //'F'
                { (byte)71, new byte[] {0x97, 0x03, 0x47, 0xFF } }, //'G'
                { (byte)72, new byte[] {0x98, 0x03, 0x48, 0xFF } }, //'H'
            });
        }
    }
}
