/*
 * Rewrites MTEF equation byte streams by finding CHAR records (a 0x02 tag, an option byte, a
 * typeface byte and the character bytes) together with any ENCODING_DEF, FONT_DEF and
 * FONT_STYLE_DEF records that sit directly in front of them, and then substituting byte patterns
 * built from what was found. Initialize must run first: it fills the static tables m_htDEFFN and
 * m_htDEFFNExplict, which CheckFONTSTYLEDEF, GetExplictSize and FillCHARbyte read on later calls.
 * The public Find* methods scan the stream through recursive helpers; each step passes on a copied
 * suffix of the array and tracks absolute positions as source length minus remaining length. The
 * matching replace methods (SubStyle2Script, ExplictDefFontCharReplaceA and B,
 * AbnormalCharReplace) build a source and a destination pattern for each found item and rewrite
 * every occurrence with ReplaceData, feeding each result into the next replacement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EquationConverter
{
    class MTEFHelper
    {
        #region 2.3 修复公式中公式样式跟随超INK量造成的分割SUP问题
        /// <summary>
        /// Names the definition records that directly precede a CHAR record: kEncode is an
        /// ENCODING_DEF, FONT_DEF, FONT_STYLE_DEF chain, kFont a FONT_DEF then FONT_STYLE_DEF,
        /// KStyle a FONT_STYLE_DEF alone, and kNone nothing. GetExplictSize and FillCHARbyte use
        /// this value to size and write that prefix again.
        /// </summary>
        public enum ExplictType
        {
            kNone = 1,
            kEncode = 2,
            kFont = 3,
            KStyle = 4
        }
        /// <summary>
        /// 用于解决公式样式中mathtype增加指数结构的问题，所该问题是由于mtef在其他样式下，字符的编码超INT，因此在处理类型为SUB和SUP2的字符列时，判断出当前公式的编码中含有显式编码，将此显式编码的列找出替换出来。
        /// </summary>
        public class StChar
        {
            /// <summary>
            /// Prefix kind; IndexOfRecordCHAR sets it to the longest chain that ends exactly at
            /// this record, and every record built by the explicit-definition scans is kNone.
            /// </summary>
            public ExplictType Type;
            /// <summary>
            /// Encoding-definition index written after the 0x11 tag when Type is kEncode or kFont,
            /// as one byte or three through UintFillByte.
            /// </summary>
            public uint Enc;
            /// <summary>
            /// Font-definition index written after the 0x08 tag for every Type except kNone.
            /// </summary>
            public uint Font;
            /// <summary>
            /// Count of embellishment bytes at the end of CHAR, as measured by GetCharEMBELLSize;
            /// GetCharSize adds it only for options 0x01, 0x03, 0x05 and 0x11.
            /// </summary>
            public Int32 EMBSz { get; set; }
            /// <summary>
            /// Style byte written last in the prefix; FillCHARbyte skips it for kNone.
            /// </summary>
            public byte Sty { get; set; }
            /// <summary>
            /// Option byte that follows the 0x02 tag; with EMBSz it decides through GetCharSize how
            /// many bytes the record's character part takes.
            /// </summary>
            public byte Opt { get; set; }
            /// <summary>
            /// Typeface byte written after the option byte; it is also the key into
            /// m_htDEFFNExplict for the encoding and font names that FillCHARbyte writes into the
            /// prefix.
            /// </summary>
            public byte FN { get; set; }
            /// <summary>
            /// Character bytes after the typeface, embellishments included; FillCHARbyte writes
            /// them as they are.
            /// </summary>
            public List<byte> CHAR { get; set; }
            /// <param name="type">公式字符的显式类型</param>
            /// <param name="enc">公式字符集的(Encoding Definitions) 指数(<0-255>)</param>
            /// <param name="font">公式字符集的字体(Font Definitions) 指数(<0-255>)</param>
            /// <param name="embsz">公式字符集嵌入式部分的大小</param>
            /// <param name="sty">公式字符集的样式</param>
            /// <param name="opt">公式字符集的Character Options</param>
            /// <param name="fn">公式字符集的Typeface/Fontstyle Definition指数(0x80-0xFF)</param>
            /// <param name="lstb">公式字符集的实际字符值</param>
            public StChar(ExplictType type, uint enc, uint font, Int32 embsz, byte sty, byte opt, byte fn, List<byte> lstb)
            {
                this.Type = type;
                this.Enc = enc;
                this.Font = font;
                this.EMBSz = embsz;
                this.Sty = sty;
                this.Opt = opt;
                this.FN = fn;
                // CHAR is a fresh list filled from lstb, so later changes to the caller's list do
                // not reach this record.
                this.CHAR = new List<byte>();
                this.CHAR.AddRange(lstb);
            }
        }
        /// <summary>
        /// 用于解决公式样式中mathtype增加指数结构的问题，所该问题是由于mtef在其他样式下，字符的编码超INT，因此在处理类型为SUB和SUP2的字符列时，判断出当前公式的编码中含有显式编码，将此显式编码的列找出替换出来。
        /// </summary>
        public class StSubChar
        {
            /// <summary>
            /// The character the script attaches to; FindSubStyleCharList always stores exactly one
            /// here.
            /// </summary>
            public List<StChar> Base { get; set; }
            /// <summary>
            /// The consecutive CHAR records that followed the SUB or SUB2 marker, as collected by
            /// GetCharList.
            /// </summary>
            public List<StChar> Sub { get; set; }
            /// <summary>
            /// Definition-record bytes found between the base character and the marker, or null
            /// when there were none; both Build methods copy them into their patterns.
            /// </summary>
            public byte[] MTEFOthSty { get; set; }
            public StSubChar(List<StChar> lstb, List<StChar> lsts, byte[] bothsty)
            {
                this.Base = new List<StChar>();
                this.Base.AddRange(lstb);
                this.Sub = new List<StChar>();
                this.Sub.AddRange(lsts);
                // An empty array is stored as null, so the Build methods only need a null test to
                // leave this part out.
                if (bothsty != null && bothsty.Length != 0)
                {
                    this.MTEFOthSty = new byte[bothsty.Length];
                    System.Buffer.BlockCopy(bothsty, 0, this.MTEFOthSty, 0, bothsty.Length);
                }
                else
                {
                    this.MTEFOthSty = null;
                }
            }
        }
        /// <summary>
        /// A run of characters together with the explicit definitions found in front of it;
        /// ExplictDefFontCharReplaceA and B turn each instance into one source and one destination
        /// pattern.
        /// </summary>
        public class StSeqChar
        {
            /// <summary>
            /// ENCODING_DEF name bytes including their zero terminator, or null when the chain had
            /// none and no earlier entry lent one.
            /// </summary>
            public byte[] MTEFEncoding { get; set; }
            /// <summary>
            /// FONT_DEF name bytes including their zero terminator, or null.
            /// </summary>
            public byte[] MTEFFont { get; set; }
            /// <summary>
            /// Index read after the FONT_DEF tag; it stays zero for FONT_STYLE_DEF-only chains and
            /// for entries made by FindExplictDefFontCharList.
            /// </summary>
            public uint Enc_def_index { get; set; }
            /// <summary>
            /// Index read after the FONT_STYLE_DEF tag; the font and style passes compare it with
            /// earlier entries in the list to borrow missing names.
            /// </summary>
            public uint Font_def_index { get; set; }
            /// <summary>
            /// Style byte that followed the font-definition index, in the range 0 to 3 when parsed
            /// by CheckSeqCharacterstyle.
            /// </summary>
            public byte Char_style { get; set; }
            public List<StChar> Seq { get; set; }
            /// <summary>
            /// 字符列的构造函数
            /// </summary>
            /// <param name="lstc">字符列</param>
            /// <param name="bEndcoding">编码串</param>
            /// <param name="bFont">字体串</param>
            /// <param name="eindex">Encoding Definition的指数</param>
            /// <param name="findex">Font Definition的指数</param>
            /// <param name="style">字符样式</param>
            public StSeqChar(List<StChar> lstc, byte[] bEndcoding, byte[] bFont, uint eindex, uint findex, byte style)
            {
                // Null and empty arrays both become null, so a stored name is either absent or a
                // non-empty copy.
                if (bEndcoding != null && bEndcoding.Length != 0)
                {
                    this.MTEFEncoding = new byte[bEndcoding.Length];
                    System.Buffer.BlockCopy(bEndcoding, 0, this.MTEFEncoding, 0, bEndcoding.Length);
                }
                else
                {
                    this.MTEFEncoding = null;
                }
                if (bFont != null && bFont.Length != 0)
                {
                    this.MTEFFont = new byte[bFont.Length];
                    System.Buffer.BlockCopy(bFont, 0, this.MTEFFont, 0, bFont.Length);
                }
                else
                {
                    this.MTEFFont = null;
                }
                this.Enc_def_index = eindex;
                this.Font_def_index = findex;
                this.Char_style = style;
                this.Seq = new List<StChar>();
                this.Seq.AddRange(lstc);
            }
        }
        /// <summary>
        /// Explicit definition data kept per typeface byte in m_htDEFFNExplict; it holds the same
        /// fields as StSeqChar without the character run.
        /// </summary>
        public class StExFNDef
        {
            public byte[] MTEFEncoding { get; set; }
            public byte[] MTEFFont { get; set; }
            public uint Enc_def_index { get; set; }
            public uint Font_def_index { get; set; }
            public byte Char_style { get; set; }
            public StExFNDef(byte[] bEndcoding, byte[] bFont, uint eindex, uint findex, byte style)
            {
                // Names are copied into new arrays, so table entries do not share arrays with the
                // StSeqChar they were built from.
                if (bEndcoding != null && bEndcoding.Length != 0)
                {
                    this.MTEFEncoding = new byte[bEndcoding.Length];
                    System.Buffer.BlockCopy(bEndcoding, 0, this.MTEFEncoding, 0, bEndcoding.Length);
                }
                else
                {
                    this.MTEFEncoding = null;
                }
                if (bFont != null && bFont.Length != 0)
                {
                    this.MTEFFont = new byte[bFont.Length];
                    System.Buffer.BlockCopy(bFont, 0, this.MTEFFont, 0, bFont.Length);
                }
                else
                {
                    this.MTEFFont = null;
                }
                this.Enc_def_index = eindex;
                this.Font_def_index = findex;
                this.Char_style = style;
            }
        }
        #endregion
        //存储默认的非显式编码
        public static Hashtable m_htDEFFN = null;
        /// <summary>
        /// Maps a typeface byte to the StExFNDef of the first explicit chain found for it by
        /// Initialize; CheckFONTSTYLEDEF accepts its keys as valid typefaces and FillCHARbyte takes
        /// prefix names from its entries. Both tables stay null until Initialize runs, and every
        /// caller in the process shares them.
        /// </summary>
        public static Hashtable m_htDEFFNExplict = null;

        #region 显式编码
        /// <summary>
        /// 类初始化，预设所有的默认编码
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        public static void Initialize(byte[] bsrcMTEF)
        {
            // Fixed typeface bytes accepted in every stream; only the keys are read, through
            // CheckFONTSTYLEDEF, and the zero values are never looked at.
            m_htDEFFN = new Hashtable(){
                { (byte)0x81, (byte)0x00 },
                { (byte)0x83, (byte)0x00 },
                { (byte)0x84, (byte)0x00 },
                { (byte)0x85, (byte)0x00 },
                { (byte)0x88, (byte)0x00 },
                { (byte)0x8c, (byte)0x00 },
                { (byte)0x97, (byte)0x00 },
                { (byte)0x98, (byte)0x00 }
            };

            // The explicit table is created before the scan so it is non-null afterwards; the scan
            // itself needs neither table, since it tests typefaces only against the below-128
            // rule. Calling Initialize again drops everything found in an earlier stream.
            m_htDEFFNExplict = new Hashtable();
            FindExplictFontDEF(bsrcMTEF, m_htDEFFNExplict);
        }
        /// <summary>
        /// 将公式中的字符转移到上下标中 
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="lst"></param>
        public static void SubStyle2Script(byte[] bsrcMTEF, out byte[] bdstMTEF, List<StSubChar> lst,string sType)
        {
            //将原始公式复制进现位转换的临时公式中
            byte[] buftmp = new byte[bsrcMTEF.Length];
            // The working copy leaves bsrcMTEF untouched; each replacement below produces a new
            // array that becomes the input of the next one.
            System.Buffer.BlockCopy(bsrcMTEF, 0, buftmp, 0, bsrcMTEF.Length);
            //遍历上下标列表，对每个上下标依次进行上下标的替换
            foreach (StSubChar sb in lst)
            {
                //编译当前的上下标，构造成立的上下标结构
                byte[] sigsrc = BuildSigSubStyle(sb,sType);
                //构造非公式样式的上下标公式
                byte[] sigdst = BuildSigSubScript(sb,sType);
                // Entries from FindSubStyleCharList always have a non-empty Sub, so both Build
                // methods return arrays here. The source pattern is the base, saved definition
                // bytes, marker byte and sub characters as they occur; the destination wraps the
                // same parts in a fixed header and trailer, with sType choosing the marker value
                // in both.
                byte[] btmpnext;
                //替换上下标
                ReplaceData(buftmp, out btmpnext, sigsrc, sigdst);
                // Every occurrence of the pattern is replaced in one pass, and the next entry
                // searches the already rewritten buffer, so the order of lst can change the result
                // when patterns overlap.
                buftmp = new byte[btmpnext.Length];
                System.Buffer.BlockCopy(btmpnext, 0, buftmp, 0, btmpnext.Length);
            }
            //返回最终转换结果
            bdstMTEF = new byte[buftmp.Length];
            System.Buffer.BlockCopy(buftmp, 0, bdstMTEF, 0, buftmp.Length);
        }
        /// <summary>
        /// 找出目标子字符集
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="lst"></param> 
        public static void FindSubStyleCharList(byte[] bsrcMTEF, List<StSubChar> lst, string sType)
        {
            //当前记录字符集，
            byte byteOpt = 0;
            // Outputs of IndexOfRecordCHAR; type stays kNone when no definition chain ends at the
            // found record, and then the explicit indices and style are not written again.
            byte byteFN = 0;
            int nSize = 0;
            int nEMBSize = 0;
            //当前字符集上面的显示样式类型
            ExplictType type = ExplictType.kNone;
            uint enc = 0;
            uint font = 0;
            byte ch = 0;
            //去查当前字符集的信息
            int istartData = IndexOfRecordCHAR(bsrcMTEF, ref type, ref enc, ref font, ref ch, ref byteOpt, ref byteFN, ref nSize, ref nEMBSize);
            // bseq1 starts at the character bytes, three bytes past the tag, and bseq2 starts
            // right after them; either step fails when nothing would remain, which ends the scan
            // without adding anything.
            byte[] bseq1, bseq2;
            
            //判断存在字符记录
            if (istartData >= 0)
            {
                //判断当前字符集在公式流的最尾部处
                if (CheckSeqBegin(bsrcMTEF, out bseq1, istartData, 3))
                {
                    //判断当前字符集是否为所需要的字符列的尾部
                    if (CheckSeqbytes(bseq1, out bseq2, nSize))
                    {
                        // GetOtherStyleMTEF peels off any ENCODING_DEF, FONT_DEF and
                        // FONT_STYLE_DEF records that directly follow the character and returns
                        // them separately in bstyle, so the marker test sees the byte after them.
                        byte[] bothMTEF, bstyle;
                        //得到除样式定义外的公式内容，及样式定义字符串
                        GetOtherStyleMTEF(bseq2, out bothMTEF, out bstyle);
                        //判断他是否为SUB的开始部分
                        byte[] bseq3;
                        // CheckSeqSub only succeeds when the marker for sType is the first byte of
                        // what remains; bseq3 then starts one byte later, at the first sub
                        // character.
                        if (CheckSeqSub(bothMTEF, out bseq3,sType))
                        {
                            List<StChar> lstsub = new List<StChar>();
                            // GetCharList adds characters only while each record, prefix included,
                            // starts exactly where the previous one ended, and leaves their total
                            // size in lenth2; two plain characters with option 0x00 give 5 + 5 =
                            // 10.
                            int lenth2 = 0;
                            //得到后面的子字符集
                            GetCharList(bseq3, lstsub, ref lenth2);
                            // With no character after the marker, scanning resumes from the byte
                            // after the marker.
                            if (lstsub.Count > 0)
                            {
                                GetCharbyte(bseq1, nSize);

                                //将得到的常规上下标记录下来
                                lst.Add(new StSubChar(new List<StChar>(1) { new StChar(type, enc, font, nEMBSize, ch, byteOpt, byteFN, GetCharbyte(bseq1, nSize)) }, lstsub, bstyle));
                                //判断上下标后面是否有需要处理的字符
                                byte[] bseq4;
                                // Scanning continues right after the collected sub characters;
                                // when no byte remains the recursion ends.
                                if (CheckSeqNext(bseq3, out bseq4, lenth2))
                                {
                                    FindSubStyleCharList(bseq4, lst, sType);
                                }
                            }
                            else
                            {
                                FindSubStyleCharList(bseq3, lst, sType);
                            }

                        }
                        else
                        {
                            // No marker: scanning resumes right after the base character, so the
                            // next CHAR record becomes the next base candidate.
                            FindSubStyleCharList(bseq2, lst, sType);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 查找公式中显式的字体字符信息
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="lst"></param>
        public static void FindExplictFontCharList(byte[] bsrcMTEF, List<StSeqChar> lst)
        {
            //查找显式的ENCODING_DEF字符
            Hashtable htEnc = new Hashtable();
            // htEnc is shared by all three passes and keyed by the offset just past the
            // FONT_STYLE_DEF tag, so a run already recorded through a longer chain is not added
            // again by a shorter one that ends at the same place.
            int idx = 0;
            // The encoding pass runs first so its entries can lend encoding names to the later
            // passes, which search lst for a matching font-definition index.
            FindEncodingDEFCharList(bsrcMTEF, lst, htEnc, ref idx);

            //查找显式的FONT_DEF字符
            idx = 0;
            // idx is reset before each pass because every pass starts again at offset 0 of the
            // full stream.
            FindFontDEFCharList(bsrcMTEF, lst, htEnc, ref idx);
            //查找显式的FONTSYTLE_DEF字符
            idx = 0;
            // The style-only pass runs last and records FONT_STYLE_DEF chains not already covered;
            // its entries can borrow both names from the earlier passes.
            FindFontStyleDEFCharList(bsrcMTEF, lst, htEnc, ref idx);

        }
        /// <summary>
        /// Finds each ENCODING_DEF, FONT_DEF, FONT_STYLE_DEF chain followed by CHAR records with
        /// typefaces below 128 and adds one StSeqChar per new chain; idx carries the offset of
        /// bsrcMTEF within the full stream across the recursion.
        /// </summary>
        private static void FindEncodingDEFCharList(byte[] bsrcMTEF, List<StSeqChar> lst, Hashtable htBegin, ref int idx)
        {
            //当前记录字符集，
            uint enc_def_index = 0;
            uint font_def_index = 0;
            byte char_style = 0;
            //按指定的格式顺序查找字模
            byte[] bseq1, bseq2, bseq3, bseq4, bseq5, bseq6, bseq7, bseq8, bseq9;
            byte[] bencoding, bfont;
            // The search starts at the first ENCODING_DEF signature anywhere in this slice, so
            // bytes before it are skipped without being examined.
            int iBegin = IndexOf(bsrcMTEF, EquationGS.sigrecordENCODING_DEF);
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                //记录最后检查的位置，检查失败时从该位置继续查找
                byte[] bfail = bseq1;
                // Each check consumes its part and passes on the rest; bfail is reassigned as each
                // argument is evaluated, so after a failure it holds the input of the check that
                // failed and scanning resumes there instead of at the signature. The names keep
                // their zero terminator, and one optional 0x0B or 0x0C byte may sit between the
                // style byte and the first CHAR record.
                if (CheckSeqNullTerminatedString(bseq1, out bseq2, out bencoding)
                    && CheckSeqRecordFONT_DEF(bfail = bseq2, out bseq3)
                    && CheckSeqUnsignedinteger(bfail = bseq3, out bseq4, ref enc_def_index)//获取Unsignedinteger
                    && CheckSeqNullTerminatedString(bfail = bseq4, out bseq5, out bfont)
                    && CheckSeqRecordFONT_STYLE_DEF(bfail = bseq5, out bseq6)
                    && CheckSeqUnsignedinteger(bfail = bseq6, out bseq7, ref font_def_index)
                    && CheckSeqCharacterstyle(bfail = bseq7, out bseq8, ref char_style)
                    && CheckSeqFontDefCharBreak(bfail = bseq8, out bseq9))
                {
                    //得到字符列
                    List<StChar> lstb = new List<StChar>();
                    int lenth2 = 0;
                    // Collects consecutive CHAR records at the start of bseq9; lenth2 becomes
                    // their total size, 3 plus the character size for each.
                    GetExplictFontCharList(bseq9, lstb, ref lenth2);//获取Char
                    if (lstb.Count > 0)
                    {
                        //找出位置,是否已经获取
                        int iG = idx + (bsrcMTEF.Length - bseq6.Length);
                        // iG is the absolute offset just past the FONT_STYLE_DEF tag: idx plus the
                        // bytes consumed up to bseq6. Example: a 200-byte slice starting at offset
                        // 40 with a 180-byte bseq6 gives iG = 40 + 20 = 60.
                        if (!htBegin.ContainsKey(iG))
                        {
                            lst.Add(new StSeqChar(lstb, bencoding, bfont, enc_def_index, font_def_index, char_style));
                            htBegin.Add(iG, lstb[0].FN);
                        }
                        byte[] bnext;
                        // Whether or not the chain was new, scanning resumes past the collected
                        // characters; when no byte remains after them the pass ends.
                        if (CheckSeqNext(bseq9, out bnext, lenth2))
                        {
                            idx = idx + (bsrcMTEF.Length - bnext.Length);
                            FindEncodingDEFCharList(bnext, lst, htBegin, ref idx);

                        }
                    }
                    else
                    {
                        // No CHAR record with a typeface below 128 followed the chain, so scanning
                        // resumes where the characters were expected.
                        idx = idx + (bsrcMTEF.Length - bseq9.Length);
                        FindEncodingDEFCharList(bseq9, lst, htBegin, ref idx);
                    }
                }
                else
                {
                    // idx grows by what this slice consumed before the failing check, which keeps
                    // later iG values absolute.
                    idx = idx + (bsrcMTEF.Length - bfail.Length);
                    FindEncodingDEFCharList(bfail, lst, htBegin, ref idx);
                }
            }
        }
        /// <summary>
        /// Decides whether the CHAR record at absolute offset istartchar is directly preceded by a
        /// full ENCODING_DEF, FONT_DEF, FONT_STYLE_DEF chain, leaving that chain's indices and
        /// style in the ref parameters. bFind is not reset on entry and stays unchanged when no
        /// chain is found at all, so callers pass false.
        /// </summary>
        private static void FindEncodingDEFChar(byte[] bsrcMTEF, int istartchar, ref uint enc_def_index, ref uint font_def_index, ref byte char_style, ref int idx, ref bool bFind)
        {
            // Each recursive call clears the outputs first, so they describe only the last chain
            // examined.
            enc_def_index = 0;
            font_def_index = 0;
            char_style = 0;
            //按指定的格式顺序查找字模
            byte[] bseq1, bseq2, bseq3, bseq4, bseq5, bseq6, bseq7, bseq8;
            byte[] bencoding, bfont;
            int iBegin = IndexOf(bsrcMTEF, EquationGS.sigrecordENCODING_DEF);
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                //记录最后检查的位置，检查失败时从该位置继续查找
                byte[] bfail = bseq1;
                if (CheckSeqNullTerminatedString(bseq1, out bseq2, out bencoding)
                    && CheckSeqRecordFONT_DEF(bfail = bseq2, out bseq3)
                    && CheckSeqUnsignedinteger(bfail = bseq3, out bseq4, ref enc_def_index)//获取Unsignedinteger
                    && CheckSeqNullTerminatedString(bfail = bseq4, out bseq5, out bfont)
                    && CheckSeqRecordFONT_STYLE_DEF(bfail = bseq5, out bseq6)
                    && CheckSeqUnsignedinteger(bfail = bseq6, out bseq7, ref font_def_index)
                    && CheckSeqCharacterstyle(bfail = bseq7, out bseq8, ref char_style))
                {
                    //得到字符列
                    List<StChar> lstb = new List<StChar>();
                    int lenth2 = 0;
                    GetExplictFontCharList(bseq8, lstb, ref lenth2);//获取Char
                    if (lstb.Count > 0)
                    {
                        //找出位置
                        Int32 nIdx = idx + (bsrcMTEF.Length - bseq8.Length);
                        // nIdx is the absolute offset of the CHAR tag right after the style byte;
                        // unlike the list scan, no separator byte is allowed between them, so
                        // equality means the chain ends exactly at the target record.
                        if (nIdx == istartchar)
                        {
                            bFind = true;
                        }
                        else if (nIdx < istartchar)
                        {
                            // Chains are met in stream order, so a chain whose record lies before
                            // the target lets the search continue past its characters, while one
                            // lying after the target ends the search.
                            byte[] bnext;
                            if (CheckSeqNext(bseq8, out bnext, lenth2))
                            {
                                idx = idx + (bsrcMTEF.Length - bnext.Length);
                                FindEncodingDEFChar(bnext, istartchar, ref enc_def_index, ref font_def_index, ref char_style, ref idx, ref bFind);

                            }
                            else
                            {
                                bFind = false;
                            }
                        }
                        else if (nIdx > istartchar)
                        {
                            bFind = false;
                        }
                    }
                    else
                    {
                        // A chain followed by no CHAR record with a typeface below 128 is skipped,
                        // and the search continues from its end without any position test.
                        idx = idx + (bsrcMTEF.Length - bseq8.Length);
                        FindEncodingDEFChar(bseq8, istartchar, ref enc_def_index, ref font_def_index, ref char_style, ref idx, ref bFind);
                    }
                }
                else
                {
                    idx = idx + (bsrcMTEF.Length - bfail.Length);
                    FindEncodingDEFChar(bfail, istartchar, ref enc_def_index, ref font_def_index, ref char_style, ref idx, ref bFind);
                }
            }
        }
        /// <summary>
        /// Same scan as FindEncodingDEFCharList for chains that start at FONT_DEF; the encoding
        /// name is not part of these chains and is borrowed from an earlier entry with the same
        /// font-definition index.
        /// </summary>
        private static void FindFontDEFCharList(byte[] bsrcMTEF, List<StSeqChar> lst, Hashtable htBegin, ref int idx)
        {
            //当前记录字符集，
            uint enc_def_index = 0;
            uint font_def_index = 0;
            byte char_style = 0;
            //按指定的格式顺序查找字模
            byte[] bseq1, bseq2, bseq3, bseq4, bseq5, bseq6, bseq7;
            byte[] bfont;
            int iBegin = IndexOf(bsrcMTEF, EquationGS.sigrecordFONT_DEF);
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                //记录最后检查的位置，检查失败时从该位置继续查找
                byte[] bfail = bseq1;
                // Reads the encoding index after the FONT_DEF tag, then the font name, the
                // FONT_STYLE_DEF tag, the font index and the style; bfail tracks the failing point
                // as in the encoding pass.
                if (CheckSeqUnsignedinteger(bseq1, out bseq2, ref enc_def_index)//获取Unsignedinteger
                    && CheckSeqNullTerminatedString(bfail = bseq2, out bseq3, out bfont)
                    && CheckSeqRecordFONT_STYLE_DEF(bfail = bseq3, out bseq4)
                    && CheckSeqUnsignedinteger(bfail = bseq4, out bseq5, ref font_def_index)
                    && CheckSeqCharacterstyle(bfail = bseq5, out bseq6, ref char_style)
                    && CheckSeqFontDefCharBreak(bfail = bseq6, out bseq7))
                {
                    //得到字符列
                    List<StChar> lstb = new List<StChar>();
                    int lenth2 = 0;
                    GetExplictFontCharList(bseq7, lstb, ref lenth2);//获取Char
                    if (lstb.Count > 0)
                    {
                        //找出位置,是否已经获取
                        int iG = idx + (bsrcMTEF.Length - bseq4.Length);
                        // bseq4 starts just past the FONT_STYLE_DEF tag, the same point the
                        // encoding pass used as its key, so chains that pass already recorded are
                        // skipped here.
                        if (!htBegin.ContainsKey(iG))
                        {
                            //由于FONT_DEF无编码，向前查找相应的编码信息，并且如果查找不到，再使用默认的编码信息
                            //查找字体定义与字体风格定义之间是否存在字体编码
                            //查找完成后的LST列表，将已有的字体存储到H表中，
                            //向前查找字体编码信息
                            byte[] bencodingtmp = null;
                            // Takes the encoding name from the first earlier entry with the same
                            // font-definition index; the loop stops at that entry even when its
                            // name is null, leaving bencodingtmp null.
                            foreach (StSeqChar sib in lst)
                            {
                                if (sib.Font_def_index.Equals(font_def_index))
                                {
                                    if (sib.MTEFEncoding != null)
                                    {
                                        bencodingtmp = new byte[sib.MTEFEncoding.Length];
                                        System.Buffer.BlockCopy(sib.MTEFEncoding, 0, bencodingtmp, 0, sib.MTEFEncoding.Length);
                                    }
                                    break;
                                }
                            }
                            // The entry keeps the encoding index read from this FONT_DEF together
                            // with whatever encoding name was borrowed above.
                            lst.Add(new StSeqChar(lstb, bencodingtmp, bfont, enc_def_index, font_def_index, char_style));
                            htBegin.Add(iG, lstb[0].FN);
                        }
                        byte[] bnext;
                        if (CheckSeqNext(bseq7, out bnext, lenth2))
                        {
                            idx = idx + (bsrcMTEF.Length - bnext.Length);
                            FindFontDEFCharList(bnext, lst, htBegin, ref idx);
                        }
                    }
                    else
                    {
                        idx = idx + (bsrcMTEF.Length - bseq7.Length);
                        FindFontDEFCharList(bseq7, lst, htBegin, ref idx);
                    }
                }
                else
                {
                    idx = idx + (bsrcMTEF.Length - bfail.Length);
                    FindFontDEFCharList(bfail, lst, htBegin, ref idx);
                }
            }
        }
        /// <summary>
        /// Position test like FindEncodingDEFChar for chains starting at FONT_DEF;
        /// IndexOfRecordCHAR calls it only after the full-chain test found nothing.
        /// </summary>
        private static void FindFontDEFChar(byte[] bsrcMTEF, int istartchar, ref uint enc_def_index, ref uint font_def_index, ref byte char_style, ref int idx, ref bool bFind)
        {
            enc_def_index = 0;
            font_def_index = 0;
            char_style = 0;
            //按指定的格式顺序查找字模
            byte[] bseq1, bseq2, bseq3, bseq4, bseq5, bseq6;
            byte[] bfont;
            int iBegin = IndexOf(bsrcMTEF, EquationGS.sigrecordFONT_DEF);
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                //记录最后检查的位置，检查失败时从该位置继续查找
                byte[] bfail = bseq1;
                if (CheckSeqUnsignedinteger(bseq1, out bseq2, ref enc_def_index)//获取Unsignedinteger
                    && CheckSeqNullTerminatedString(bfail = bseq2, out bseq3, out bfont)
                    && CheckSeqRecordFONT_STYLE_DEF(bfail = bseq3, out bseq4)
                    && CheckSeqUnsignedinteger(bfail = bseq4, out bseq5, ref font_def_index)
                    && CheckSeqCharacterstyle(bfail = bseq5, out bseq6, ref char_style))
                {
                    //得到字符列
                    List<StChar> lstb = new List<StChar>();
                    int lenth2 = 0;
                    GetExplictFontCharList(bseq6, lstb, ref lenth2);//获取Char
                    if (lstb.Count > 0)
                    {
                        //找出位置
                        Int32 nIdx = idx + (bsrcMTEF.Length - bseq6.Length);
                        // nIdx is the offset of the record right after the style byte; equality
                        // means this chain ends at the target record.
                        if (nIdx == istartchar)
                        {
                            bFind = true;
                        }
                        else if (nIdx < istartchar)
                        {
                            byte[] bnext;
                            if (CheckSeqNext(bseq6, out bnext, lenth2))
                            {
                                idx = idx + (bsrcMTEF.Length - bnext.Length);
                                FindFontDEFChar(bnext, istartchar, ref enc_def_index, ref font_def_index, ref char_style, ref idx, ref bFind);

                            }
                            else
                            {
                                bFind = false;
                            }
                        }
                        else if (nIdx > istartchar)
                        {
                            bFind = false;
                        }
                    }
                    else
                    {
                        idx = idx + (bsrcMTEF.Length - bseq6.Length);
                        FindFontDEFChar(bseq6, istartchar, ref enc_def_index, ref font_def_index, ref char_style, ref idx, ref bFind);
                    }
                }
                else
                {
                    idx = idx + (bsrcMTEF.Length - bfail.Length);
                    FindFontDEFChar(bfail, istartchar, ref enc_def_index, ref font_def_index, ref char_style, ref idx, ref bFind);
                }
            }
        }
        /// <summary>
        /// Third pass, for chains made of a FONT_STYLE_DEF record alone, which carry only a font
        /// index and a style; both names are borrowed from the first earlier entry with the same
        /// font index, and enc_def_index stays zero.
        /// </summary>
        private static void FindFontStyleDEFCharList(byte[] bsrcMTEF, List<StSeqChar> lst, Hashtable htBegin, ref int idx)
        {
            //当前记录字符集，
            uint enc_def_index = 0;
            uint font_def_index = 0;
            byte char_style = 0;
            //按指定的格式顺序查找字模
            byte[] bseq1, bseq2, bseq3, bseq4;
            int iBegin = IndexOf(bsrcMTEF, EquationGS.sigrecordFONT_STYLE_DEF);
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                //记录最后检查的位置，检查失败时从该位置继续查找
                byte[] bfail = bseq1;
                if (CheckSeqUnsignedinteger(bseq1, out bseq2, ref font_def_index)//获取Unsignedinteger
                    && CheckSeqCharacterstyle(bfail = bseq2, out bseq3, ref char_style)
                    && CheckSeqFontDefCharBreak(bfail = bseq3, out bseq4))
                {
                    //得到字符列
                    List<StChar> lstb = new List<StChar>();
                    int lenth2 = 0;
                    GetExplictFontCharList(bseq4, lstb, ref lenth2);//获取Char
                    if (lstb.Count > 0)
                    {
                        //找出位置,是否已经获取
                        int iG = idx + (bsrcMTEF.Length - bseq1.Length);
                        // bseq1 is the slice just past the tag byte, so iG lines up with the keys
                        // written by the two earlier passes.
                        if (!htBegin.ContainsKey(iG))
                        {
                            //由于FONT_STYLE_DEF无编码，向前查找相应的编码信息，并且如果查找不到，再使用默认的编码信息
                            //查找字体定义与字体风格定义之间是否存在字体编码
                            //查找完成后的LST列表，将已有的字体存储到H表中，
                            //向前查找字体编码信息
                            byte[] bencoding = null;
                            byte[] bfont = null;
                            // The first entry with a matching index ends the loop in both
                            // branches, so both names come from that one entry, either possibly
                            // null.
                            foreach (StSeqChar sib in lst)
                            {
                                if (sib.Font_def_index.Equals(font_def_index))
                                {
                                    if (sib.MTEFEncoding != null)
                                    {
                                        bencoding = new byte[sib.MTEFEncoding.Length];
                                        System.Buffer.BlockCopy(sib.MTEFEncoding, 0, bencoding, 0, sib.MTEFEncoding.Length);
                                    }
                                    if (sib.MTEFFont != null)
                                    {
                                        bfont = new byte[sib.MTEFFont.Length];
                                        System.Buffer.BlockCopy(sib.MTEFFont, 0, bfont, 0, sib.MTEFFont.Length);
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            lst.Add(new StSeqChar(lstb, bencoding, bfont, enc_def_index, font_def_index, char_style));
                            htBegin.Add(iG, lstb[0].FN);
                        }
                        byte[] bnext;
                        if (CheckSeqNext(bseq4, out bnext, lenth2))
                        {
                            idx = idx + (bsrcMTEF.Length - bnext.Length);
                            FindFontStyleDEFCharList(bnext, lst, htBegin, ref idx);

                        }
                    }
                    else
                    {
                        idx = idx + (bsrcMTEF.Length - bseq4.Length);
                        FindFontStyleDEFCharList(bseq4, lst, htBegin, ref idx);
                    }
                }
                else
                {
                    idx = idx + (bsrcMTEF.Length - bfail.Length);
                    FindFontStyleDEFCharList(bfail, lst, htBegin, ref idx);
                }
            }
        }
        /// <summary>
        /// Position test for chains made of a FONT_STYLE_DEF record alone; it reads only the font
        /// index and style, so the caller's encoding index is left as it was.
        /// </summary>
        private static void FindFontStyleDEFChar(byte[] bsrcMTEF, int istartchar, ref uint font_def_index, ref byte char_style, ref int idx, ref bool bFind)
        {
            font_def_index = 0;
            char_style = 0;
            //按指定的格式顺序查找字模
            byte[] bseq1, bseq2, bseq3;
            int iBegin = IndexOf(bsrcMTEF, EquationGS.sigrecordFONT_STYLE_DEF);
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                //记录最后检查的位置，检查失败时从该位置继续查找
                byte[] bfail = bseq1;
                if (CheckSeqUnsignedinteger(bseq1, out bseq2, ref font_def_index)//获取Unsignedinteger
                    && CheckSeqCharacterstyle(bfail = bseq2, out bseq3, ref char_style))
                {
                    //得到字符列
                    List<StChar> lstb = new List<StChar>();
                    int lenth2 = 0;
                    GetExplictFontCharList(bseq3, lstb, ref lenth2);//获取Char
                    if (lstb.Count > 0)
                    {
                        //找出位置
                        Int32 nIdx = idx + (bsrcMTEF.Length - bseq3.Length);
                        // A match here is what IndexOfRecordCHAR reports as KStyle.
                        if (nIdx == istartchar)
                        {
                            bFind = true;
                        }
                        else if (nIdx < istartchar)
                        {
                            byte[] bnext;
                            if (CheckSeqNext(bseq3, out bnext, lenth2))
                            {
                                idx = idx + (bsrcMTEF.Length - bnext.Length);
                                FindFontStyleDEFChar(bnext, istartchar, ref font_def_index, ref char_style, ref idx, ref bFind);

                            }
                            else
                            {
                                bFind = false;
                            }
                        }
                        else if (nIdx > istartchar)
                        {
                            bFind = false;
                        }
                    }
                    else
                    {
                        idx = idx + (bsrcMTEF.Length - bseq3.Length);
                        FindFontStyleDEFChar(bseq3, istartchar, ref font_def_index, ref char_style, ref idx, ref bFind);
                    }
                }
                else
                {
                    idx = idx + (bsrcMTEF.Length - bfail.Length);
                    FindFontStyleDEFChar(bfail, istartchar, ref font_def_index, ref char_style, ref idx, ref bFind);
                }
            }
        }
        /// <summary>
        /// 替换原始的显式编码类型为ENCODING_FONT_DEF
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="lst"></param>
        public static void ExplictDefFontCharReplaceA(byte[] bsrcMTEF, out byte[] bdstMTEF, List<StSeqChar> lst)
        {
            //将原始公式复制进现位转换的临时公式中
            byte[] buftmp = new byte[bsrcMTEF.Length];
            // Works on a copy; each StSeqChar is replaced in turn in the output of the previous
            // one, and bsrcMTEF is not changed.
            System.Buffer.BlockCopy(bsrcMTEF, 0, buftmp, 0, bsrcMTEF.Length);
            //遍历上下标列表，对每个上下标依次进行上下标的替换
            foreach (StSeqChar sb in lst)
            {
                //编译当前的上下标，构造成立的上下标结构
                byte[] sigsrc = BuildSigExplictDefFontChar(sb);
                //构造非公式样式的上下标公式
                byte[] sigdst = BuildSigExplictDefFontCharReplaceA(sb);
                
                // The source pattern is the entry's characters written as CHAR records; the
                // destination is one character chosen by style, A to D for styles 0 to 3, encoded
                // by GetRplCharList for the original option byte.
                byte[] btmpnext;
                //替换上下标
                ReplaceData(buftmp, out btmpnext, sigsrc, sigdst);
                buftmp = new byte[btmpnext.Length];
                System.Buffer.BlockCopy(btmpnext, 0, buftmp, 0, btmpnext.Length);
            }
            //返回最终转换结果
            bdstMTEF = new byte[buftmp.Length];
            System.Buffer.BlockCopy(buftmp, 0, bdstMTEF, 0, buftmp.Length);
        }
        /// <summary>
        /// 替换原始的显式编码类型为B样式
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="lst"></param>
        public static void ExplictDefFontCharReplaceB(byte[] bsrcMTEF, out byte[] bdstMTEF, List<StSeqChar> lst)
        {
            //将原始公式复制进现位转换的临时公式中
            byte[] buftmp = new byte[bsrcMTEF.Length];
            // Same loop as ExplictDefFontCharReplaceA, but the destinations come from
            // BuildSigExplictDefFontCharReplaceB, which uses E to H and never applies the special
            // font case.
            System.Buffer.BlockCopy(bsrcMTEF, 0, buftmp, 0, bsrcMTEF.Length);
            //遍历上下标列表，对每个上下标依次进行上下标的替换
            foreach (StSeqChar sb in lst)
            {
                //编译当前的上下标，构造成立的上下标结构
                byte[] sigsrc = BuildSigExplictDefFontChar(sb);
                //构造非公式样式的上下标公式
                byte[] sigdst = BuildSigExplictDefFontCharReplaceB(sb);

                byte[] btmpnext;
                //替换上下标
                ReplaceData(buftmp, out btmpnext, sigsrc, sigdst);
                buftmp = new byte[btmpnext.Length];
                System.Buffer.BlockCopy(btmpnext, 0, buftmp, 0, btmpnext.Length);
            }
            //返回最终转换结果
            bdstMTEF = new byte[buftmp.Length];
            System.Buffer.BlockCopy(buftmp, 0, bdstMTEF, 0, buftmp.Length);
        }
        /// <summary>
        /// 得到显示编码的字符列表
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="lst"></param>
        public static void FindExplictDefFontCharList(byte[] bsrcMTEF, List<StSeqChar> lst)
        {
            // Requires Initialize: it enumerates m_htDEFFNExplict, whose order is not sorted, so
            // the order of lst follows the Hashtable's internal order.
            IDictionaryEnumerator myEnumerator = m_htDEFFNExplict.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                byte bfn = (byte)myEnumerator.Key;
                byte bcharstyle = ((StExFNDef)myEnumerator.Value).Char_style;
                List<StChar> pblstb = new List<StChar>();
                //查找选定FN下的列表
                FindCharListByFont(bsrcMTEF, bfn, pblstb);
                // Duplicates are tracked per typeface: the key is the decimal text of the
                // character bytes joined together, so 0x41 0x00 gives "650", and a record with the
                // same bytes but another option byte counts as already seen.
                Hashtable htkeyset = new Hashtable();
                StringBuilder sbset = new StringBuilder();
                foreach (StChar c in pblstb)
                {
                    sbset.Clear();
                    foreach (byte b in c.CHAR)
                    {
                        sbset.Append(b);
                    }
                    if (!htkeyset.ContainsKey(sbset.ToString()))
                    {
                        List<StChar> sbl = new List<StChar>();
                        sbl.Add(c);
                        byte[] bEncoding = null;
                        byte[] bFont = null;
                        // c.FN equals the typeface being enumerated, so this lookup finds the same
                        // entry the loop started from.
                        if (m_htDEFFNExplict.ContainsKey(c.FN))
                        {
                            bEncoding = ((StExFNDef)m_htDEFFNExplict[c.FN]).MTEFEncoding;
                            bFont = ((StExFNDef)m_htDEFFNExplict[c.FN]).MTEFFont;
                        }
                        // Indices are stored as zero and the style comes from the table entry, so
                        // each entry holds exactly one character and the replacement letter
                        // depends only on its typeface.
                        lst.Add(new StSeqChar(sbl, bEncoding, bFont, 0, 0, bcharstyle));
                        htkeyset.Add(sbset.ToString(), sbset.ToString());
                    }
                }
            }
        }
        //查找显式的字体字符串，并存储到HASH表中
        private static void FindExplictFontDEF(byte[] bsrcMTEF, Hashtable htDEF)
        {
            // Chains come in the pass order encoding, font, style; for each typeface of a chain's
            // first character only the first chain is kept and later ones are ignored.
            List<StSeqChar> lst = new List<StSeqChar>();
            FindExplictFontCharList(bsrcMTEF, lst);
            foreach (StSeqChar f in lst)
            {
                byte bCharStyle = f.Char_style;
                byte bFN = f.Seq[0].FN;
                //当不存在的时候，开始添加该显式的字体字符
                if (!htDEF.ContainsKey(bFN))
                {
                    htDEF.Add(bFN, new StExFNDef(f.MTEFEncoding, f.MTEFFont, f.Enc_def_index, f.Font_def_index, f.Char_style));
                }
            }
        }
        /// <summary>
        /// Appends every CHAR record whose typeface equals byteFN, scanning left to right and
        /// resuming one byte past a tag that was rejected.
        /// </summary>
        private static void FindCharListByFont(byte[] bsrcMTEF, byte byteFN, List<StChar> lstb)
        {
            //当前记录字符集，
            byte bytCR = 0;
            int nSZ = 0;
            int nEMB = 0;
            byte[] bseq1, bseq2, bseq3;
            int iBegin = IndexOf(bsrcMTEF, new byte[] { 0x02 });
            if (iBegin >= 0 && CheckSeqBegin(bsrcMTEF, out bseq1, iBegin, 1))
            {
                if (CheckSeqCharOPTIONS(bseq1, out bseq2, ref bytCR))
                {
                    if (CheckSeqCharTypefaceFONTSTYLEDEF(bseq2, out bseq3, byteFN))
                    {
                        // The character part is sized from the option byte plus any
                        // embellishments; option 0x04 without embellishment takes 3 bytes.
                        nEMB = GetCharEMBELLSize(bytCR, bseq3);
                        nSZ = GetCharSize(bytCR, nEMB);
                        byte[] bseq4;
                        // The scan stops when the character runs to the end of the slice, since
                        // CheckSeqbytes needs at least one byte left after it.
                        if (CheckSeqbytes(bseq3, out bseq4, nSZ))
                        {
                            // Stored as kNone with style 0, so FillCHARbyte later writes it
                            // without any prefix.
                            StChar stChar = new StChar(ExplictType.kNone, 0, 0, nEMB, 0x00, bytCR, byteFN, GetCharbyte(bseq3, nSZ));
                            lstb.Add(stChar);

                            FindCharListByFont(bseq4, byteFN, lstb);
                        }
                    }
                    else
                    {
                        FindCharListByFont(bseq1, byteFN, lstb);
                    }
                }
                else
                {
                    FindCharListByFont(bseq1, byteFN, lstb);
                }
            }
        }
        #endregion 显式编码

        #region 异常字符替换
        /// <summary>
        /// 替换公式中的特殊字符
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="lst"></param>
        public static void AbnormalCharReplace(byte[] bsrcMTEF, out byte[] bdstMTEF, List<KeyValuePair<byte[], byte[]>> lst)
        {
            //将原始公式复制进现位转换的临时公式中
            byte[] buftmp = new byte[bsrcMTEF.Length];
            // Each pair is a full CHAR-record pattern and its replacement as built by
            // FindAbnormalCharList; pairs are applied in list order to the output of the previous
            // pair.
            System.Buffer.BlockCopy(bsrcMTEF, 0, buftmp, 0, bsrcMTEF.Length);
            //遍历异常字符列表，对每个异常字符依次进行替换
            foreach (KeyValuePair<byte[], byte[]> sb in lst)
            {
                byte[] btmpnext;
                //替换异常字符
                ReplaceData(buftmp, out btmpnext, sb.Key, sb.Value);
                buftmp = new byte[btmpnext.Length];
                System.Buffer.BlockCopy(btmpnext, 0, buftmp, 0, btmpnext.Length);
            }
            //返回最终转换结果
            bdstMTEF = new byte[buftmp.Length];
            System.Buffer.BlockCopy(buftmp, 0, bdstMTEF, 0, buftmp.Length);
        }
        /// <summary>
        /// 得到公式中的异常字符列表
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="lst"></param>
        public static void FindAbnormalCharList(byte[] bsrcMTEF, List<KeyValuePair<byte[], byte[]>> lst)
        {
            // One key set is shared by every pair of AbnormalCHARDef.DATA, so the same record
            // pattern is added only once across the whole list.
            Hashtable htkeyset = new Hashtable();
            foreach (KeyValuePair<byte[], byte[]> sb in AbnormalCHARDef.DATA)
            {
                FindCharbyteList(bsrcMTEF, sb.Key, sb.Value, lst, htkeyset);
            }
        }
        /// <summary>
        /// Walks every CHAR record and, when its character bytes equal bytekchar, records a pattern
        /// of tag, option, typeface and those bytes, mapped to the same head followed by bytevchar.
        /// </summary>
        private static void FindCharbyteList(byte[] bsrcMTEF, byte[] bytekchar, byte[] bytevchar, List<KeyValuePair<byte[], byte[]>> lst, Hashtable htKeySet)
        {
            //当前记录字符集，
            byte byteOpt = 0;
            byte byteFN = 0;
            int nSize = 0;
            int nEMBSize = 0;
            //当前字符集上面的显示样式类型
            ExplictType type = ExplictType.kNone;
            uint enc = 0;
            uint font = 0;
            byte ch = 0;
            //去查当前字符集的信息
            int istartData = IndexOfRecordCHAR(bsrcMTEF, ref type, ref enc, ref font, ref ch, ref byteOpt, ref byteFN, ref nSize, ref nEMBSize);
            byte[] bseq1, bseq2;
            List<byte> lstb = new List<byte>();
            //判断存在字符记录
            if (istartData >= 0)
            {
                //判断当前字符集在公式流的最尾部处
                if (CheckSeqBegin(bsrcMTEF, out bseq1, istartData, 3))
                {
                    //判断当前字符集是否为所需要的字符列的尾部
                    if (CheckSeqbytes(bseq1, out bseq2, nSize))
                    {
                        lstb = GetCharbyte(bseq1, nSize);
                        // Sizes must match before bytes are compared, so a two-byte key never
                        // matches a three-byte character part.
                        if (lstb.Count == bytekchar.Length)
                        {
                            bool blikefull = true;
                            for(int i=0;i<lstb.Count;i++)
                            {
                                if (lstb[i] != bytekchar[i])
                                {
                                    blikefull = false;
                                    break;
                                }
                            }
                            if (blikefull)
                            {
                                // Pattern head copies the record's own option and typeface;
                                // example: option 0x00, typeface 0x03 and key 41 00 give 02 00 03
                                // 41 00.
                                byte[] bkey = new byte[3 + bytekchar.Length];
                                bkey[0] = 0x02;
                                bkey[1] = byteOpt;
                                bkey[2] = byteFN;
                                System.Buffer.BlockCopy(bytekchar, 0, bkey, 3, bytekchar.Length);

                                // The dedupe key is the ASCII text of the whole pattern, shared
                                // through htKeySet across all keys.
                                string strkey = System.Text.ASCIIEncoding.ASCII.GetString(bkey);
                                if (!htKeySet.ContainsKey(strkey))
                                {
                                    byte[] bval = new byte[3 + bytevchar.Length];
                                    bval[0] = 0x02;
                                    bval[1] = byteOpt;
                                    bval[2] = byteFN;
                                    System.Buffer.BlockCopy(bytevchar, 0, bval, 3, bytevchar.Length);

                                    lst.Add(new KeyValuePair<byte[], byte[]>(bkey, bval));
                                    htKeySet.Add(strkey,strkey);
                                    // A new pattern is stored, then scanning resumes three bytes
                                    // past the tag, inside this record's character bytes.
                                    FindCharbyteList(bseq1, bytekchar, bytevchar, lst, htKeySet);
                                }
                                else
                                {
                                    // After a match, the search continues after the CHAR tag, so
                                    // later occurrences with other options or typefaces are found.
                                    FindCharbyteList(bseq1, bytekchar, bytevchar, lst, htKeySet);
                                }
                            }
                            else
                            {
                                FindCharbyteList(bseq1, bytekchar, bytevchar, lst, htKeySet);
                            }
                        }
                        else
                        {
                            FindCharbyteList(bseq1, bytekchar, bytevchar, lst, htKeySet);
                        }
                    }
                    else
                    {
                        // Even when the character bytes run to the end, scanning continues from
                        // past the typeface byte.
                        FindCharbyteList(bseq1, bytekchar, bytevchar, lst, htKeySet);
                    }
                }
            }
        }
        #endregion

        #region Case78
        /// <summary>
        /// Reads one style per name in list from the first 0x0F, 0x0C byte pair: eleven values are
        /// taken from every second byte after the 0x0C, and only values 0 to 3 produce an entry,
        /// mapped through styleCheckDic.
        /// </summary>
        public static Dictionary<string, string> GetSelfStyleDic(byte[] data)
        {
            List<string> list = new List<string>() { "text", "function", "variable", "lc_greek", "uc_greek", "symbol", "vector", "number", "user1style", "user2style", "extra_math" };
            Dictionary<string, string> returnDic = new Dictionary<string, string>();
            Dictionary<int, string> styleCheckDic = new Dictionary<int, string>()
			{
				{0,"normal"},
				{1,"bold"},
				{2,"italic"},
				{3,"bold-italic"}
			};

            int i = 0;
            for (; i < data.Length; i++)
            {
                // Example: with the 0x0C at index 20, values are read from indices 22, 24, up to
                // 42; a 2 at index 22 maps "text" to "italic".
                if (data[i] == (byte)0x0C && data[i - 1] == (byte)0x0F)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        i += 2;
                        if (styleCheckDic.ContainsKey((int)data[i]))
                        {
                            returnDic.Add(list[j], styleCheckDic[(int)data[i]]);
                        }
                    }
                    // Only the first such pair is used.
                    break;
                }
            }
            return returnDic;
        }
        #endregion
        #region 垂直向字体增加的函数
        /// <summary>
        /// Writes an index in the form CheckSeqUnsignedinteger reads: one byte, or three
        /// little-endian bytes when the low byte is 0xFF. Example: 7 writes 07, and 0x00012CFF
        /// writes FF 2C 01; j ends past the last byte written.
        /// </summary>
        private static void UintFillByte(uint u, byte[] signature, ref int j)
        {
            //ENCODING和FONTDEF的数值为公式数值
            byte[] buint = BitConverter.GetBytes(u);
            byte bbuint0 = buint[0];
            if (bbuint0 == 0xFF)
            {
                signature[j++] = buint[0];
                signature[j++] = buint[1];
                signature[j++] = buint[2];
            }
            else
            {
                signature[j++] = buint[0];
            }
        }
        #endregion

        #region 通用函数
        /// <summary>
        /// 替换模块中得到的特征位置信息，用于记录的特殊信息的替换
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bMTEFResult"></param>
        /// <param name="sigSrc"></param>
        /// <param name="sigDst"></param>
        private static void ReplaceData(byte[] bsrcMTEF, out byte[] bMTEFResult, byte[] sigSrc, byte[] sigDst)
        {
            //记录替换的次数
            int ncount = CheckSigCount(bsrcMTEF, sigSrc);
            //原始替换特征的内容
            int nSrcLen = sigSrc == null ? 0 : sigSrc.Length;
            //替换新特征的内容
            int nDstLen = sigDst.Length;

            // A null or empty source pattern returns a one-byte array instead of a copy of the
            // input.
            if (nSrcLen > 0)
            {
                //原始MTEF拷贝使用
                byte[] bsrccopy = new byte[bsrcMTEF.Length];
                // Working on a copy keeps bsrcMTEF unchanged while the loop cuts matches off the
                // front.
                System.Buffer.BlockCopy(bsrcMTEF, 0, bsrccopy, 0, bsrcMTEF.Length);

                // The result is sized exactly from the match count. Example: a 100-byte source
                // with two matches of an 8-byte pattern replaced by 13 bytes gives 100 + 2 * 5 =
                // 110 bytes.
                bMTEFResult = new byte[bsrcMTEF.Length + (ncount) * (sigDst.Length - sigSrc.Length)];

                int nidx = 0;
                int npointer = 0;

                do
                {
                    nidx = IndexOf(bsrccopy, sigSrc);
                    // A match at offset 0 is replaced like any other; CheckSigCount uses the
                    // same test, which keeps the counted size and the bytes written in step.
                    if (nidx >= 0)
                    {
                        System.Buffer.BlockCopy(bsrccopy, 0, bMTEFResult, npointer, nidx);
                        npointer += nidx;
                        System.Buffer.BlockCopy(sigDst, 0, bMTEFResult, npointer, nDstLen);
                        npointer += nDstLen;
                        // The remaining input is cut to the bytes after the match, so matches are
                        // found left to right without overlap, and replacement bytes, written only
                        // to the output, are never searched again.
                        int nLen = bsrccopy.Length - (nidx + nSrcLen);
                        byte[] tmp = new byte[nLen];
                        System.Buffer.BlockCopy(bsrccopy, nidx + nSrcLen, tmp, 0, nLen);
                        bsrccopy = new byte[nLen];
                        System.Buffer.BlockCopy(tmp, 0, bsrccopy, 0, nLen);

                    }
                    else
                    {
                        // Once no match is left, the rest is copied and npointer lands on the end
                        // of the result, since the loop met the same matches CheckSigCount
                        // counted.
                        System.Buffer.BlockCopy(bsrccopy, 0, bMTEFResult, npointer, bsrccopy.Length);
                    }
                } while (nidx >= 0);
            }
            else
            {
                bMTEFResult = new byte[1];
            }
        }

        /// <summary>
        /// 得到公式中特征串重复出现的次数，用于判断是否含有上下标的问题
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="signature"></param>
        /// <returns></returns>
        private static int CheckSigCount(byte[] bsrcMTEF, byte[] signature)
        {
            //记录替换的次数
            int ncount = 0;
            // Counts matches with the same cut-and-search loop as ReplaceData; a null or empty
            // pattern counts zero.
            int nSrcLen = signature == null ? 0 : signature.Length;

            if (nSrcLen > 0)
            {
                //原始MTEF拷贝使用
                byte[] bsrccopy = new byte[bsrcMTEF.Length];
                System.Buffer.BlockCopy(bsrcMTEF, 0, bsrccopy, 0, bsrcMTEF.Length);

                int nidx = 0;

                do
                {
                    nidx = IndexOf(bsrccopy, signature);
                    if (nidx >= 0)
                    {
                        int nLen = bsrccopy.Length - (nidx + nSrcLen);
                        byte[] tmp = new byte[nLen];
                        System.Buffer.BlockCopy(bsrccopy, nidx + nSrcLen, tmp, 0, nLen);
                        bsrccopy = new byte[nLen];
                        System.Buffer.BlockCopy(tmp, 0, bsrccopy, 0, nLen);
                        ncount++;
                    }
                } while (nidx >= 0);
            }
            return ncount;
        }
        /// <summary>
        /// Builds the destination pattern: base characters, a fixed six-byte header whose last byte
        /// is 0x0C for "SUB2" and 0x0B otherwise, two fixed bytes, the saved definition bytes, the
        /// sub characters and a fixed four-byte trailer; null when Sub is empty.
        /// </summary>
        private static byte[] BuildSigSubScript(StSubChar sb, string sType)
        {
            byte[] bsubscript = null;
            if (sb.Sub.Count > 0)
            {
                // Example: one plain base character with option 0x00 (5 bytes), one such sub
                // character and no saved bytes give 5 + 5 + 8 + 4 = 22 bytes.
                bsubscript = new byte[GetListCharSize(sb.Base) + GetListCharSize(sb.Sub) + 8 + 4 + (sb.MTEFOthSty == null ? 0 : sb.MTEFOthSty.Length)];
                int ibasesub = 0;

                FillCHARbyte(bsubscript, sb.Base, ref ibasesub);

                bsubscript[ibasesub++] = 0x03;
                bsubscript[ibasesub++] = 0x00;
                bsubscript[ibasesub++] = 0x1B;
                bsubscript[ibasesub++] = 0x00;
                bsubscript[ibasesub++] = 0x00;
                switch (sType)
                {
                    case "SUB":
                        bsubscript[ibasesub++] = 0x0B;
                        break;
                    case "SUB2":
                        bsubscript[ibasesub++] = 0x0C;
                        break;
                    default:
                        bsubscript[ibasesub++] = 0x0B;
                        break;
                }
                bsubscript[ibasesub++] = 0x01;
                bsubscript[ibasesub++] = 0x00;

                if (sb.MTEFOthSty != null)
                {
                    System.Buffer.BlockCopy(sb.MTEFOthSty, 0, bsubscript, ibasesub, sb.MTEFOthSty.Length);
                    ibasesub = ibasesub + sb.MTEFOthSty.Length;
                }
                FillCHARbyte(bsubscript, sb.Sub, ref ibasesub);
                bsubscript[ibasesub++] = 0x00;
                bsubscript[ibasesub++] = 0x01;
                bsubscript[ibasesub++] = 0x01;
                bsubscript[ibasesub++] = 0x00;
            }
            return bsubscript;
        }
        /// <summary>
        /// Builds the source pattern in the order FindSubStyleCharList met it: base characters,
        /// saved definition bytes, one marker byte, then the sub characters; null when Sub is
        /// empty.
        /// </summary>
        private static byte[] BuildSigSubStyle(StSubChar sb, string sType)
        {
            byte[] bsubstyle = null;
            if (sb.Sub.Count > 0)
            {
                // With the example of BuildSigSubScript the size is 5 + 5 + 1 = 11 bytes, so each
                // replacement grows the stream by 11.
                bsubstyle = new byte[GetListCharSize(sb.Base) + GetListCharSize(sb.Sub) + 1 + (sb.MTEFOthSty == null ? 0 : sb.MTEFOthSty.Length)];
                int ibasesub = 0;

                FillCHARbyte(bsubstyle, sb.Base, ref ibasesub);

                if (sb.MTEFOthSty != null)
                {
                    System.Buffer.BlockCopy(sb.MTEFOthSty, 0, bsubstyle, ibasesub, sb.MTEFOthSty.Length);
                    ibasesub = ibasesub + sb.MTEFOthSty.Length;
                }
                switch (sType)
                {
                    case "SUB":
                        bsubstyle[ibasesub++] = 0x0B;
                        break;
                    case "SUB2":
                        bsubstyle[ibasesub++] = 0x0C;
                        break;
                    default:
                        bsubstyle[ibasesub++] = 0x0B;
                        break;
                }

                FillCHARbyte(bsubstyle, sb.Sub, ref ibasesub);
            }
            return bsubstyle;
        }
        /// <summary>
        /// 输出显式字符的编码字符串
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="benc"></param>
        /// <param name="bfont"></param>
        /// <returns>公式的长度</returns>
        private static int GetSigExplictFontInfo(StSeqChar sb, out byte[] benc, out byte[] bfont)
        {
            //按照说明文档的格式顺序，得到数值
            benc = BitConverter.GetBytes(sb.Enc_def_index);
            bfont = BitConverter.GetBytes(sb.Font_def_index);
            // Length of what BuildExplictFontCharbytes writes for sb: the 0x13 tag plus encoding
            // name, the 0x11 tag plus one or three index bytes plus font name, the 0x08 tag plus
            // index plus style, then the characters.
            int nEncodingLen = sb.MTEFEncoding == null ? 0 : 1 + sb.MTEFEncoding.Length;
            int nFontLen = sb.MTEFFont == null ? 0 : (benc[0] == 0xFF ? 4 + sb.MTEFFont.Length : 2 + sb.MTEFFont.Length);
            // Example: indices 1 and 2, a 6-byte encoding name, a 5-byte font name and one plain
            // character with option 0x00 give 7 + 7 + 3 + 5 = 22.
            int nfontLen = (bfont[0] == 0xFF ? 5 : 3);

            return nEncodingLen + nFontLen + nfontLen + GetListCharSize(sb.Seq);
        }
        /// <summary>
        /// Writes sb at signature[j] in the layout GetSigExplictFontInfo measures, so the array
        /// needs that many bytes from j; j ends after the last character.
        /// </summary>
        private static void BuildExplictFontCharbytes(StSeqChar sb, byte[] signature, ref int j)
        {
            //按照说明文档的格式顺序，得到数值
            byte[] benc = BitConverter.GetBytes(sb.Enc_def_index);
            byte[] bfont = BitConverter.GetBytes(sb.Font_def_index);
            // The encoding and font parts are left out when their names are null, but the
            // FONT_STYLE_DEF part is always written.
            if (sb.MTEFEncoding != null)
            {
                signature[j++] = 0x13;
                System.Buffer.BlockCopy(sb.MTEFEncoding, 0, signature, j, sb.MTEFEncoding.Length);
                j = j + sb.MTEFEncoding.Length;
            }
            if (sb.MTEFFont != null)
            {
                signature[j++] = 0x11;
                UintFillByte(sb.Enc_def_index, signature, ref j);
                System.Buffer.BlockCopy(sb.MTEFFont, 0, signature, j, sb.MTEFFont.Length);
                j = j + sb.MTEFFont.Length;
            }
            signature[j++] = 0x08;
            UintFillByte(sb.Font_def_index, signature, ref j);

            signature[j++] = sb.Char_style;
            FillCHARbyte(signature, sb.Seq, ref j);
        }
        
        /// <summary>
        /// Source pattern for the explicit replacements: all characters of Seq written by
        /// FillCHARbyte, which for the kNone records collected by the Find methods means tag,
        /// option, typeface and character bytes only; null when Seq is empty.
        /// </summary>
        private static byte[] BuildSigExplictDefFontChar(StSeqChar sb)
        {
            byte[] bseq = null;
            if (sb.Seq.Count > 0)
            {
                bseq = new byte[GetListCharSize(sb.Seq)];
                int ibasesub = 0;

                FillCHARbyte(bseq, sb.Seq, ref ibasesub);
            }
            return bseq;
        }
        private static byte[] BuildSigExplictDefFontCharReplaceA(StSeqChar sb)
        {
            byte[] bseq = null;
            if (sb.Seq.Count > 0)
            {
                // Styles 0 to 3 pick A to D; any other value keeps A.
                char cfn = 'A';
                switch (sb.Char_style)
                {
                    case 0x00:
                        cfn = 'A';
                        break;
                    case 0x01:
                        cfn = 'B';
                        break;
                    case 0x02:
                        cfn = 'C';
                        break;
                    case 0x03:
                        cfn = 'D';
                        break;
                    default:
                        break;
                }
                int ilenth = 0;
                List<StChar> lst = new List<StChar>();
                // Only Seq[0] is used, so the replacement is one character whatever the length of
                // Seq.
                List<byte> cChar = sb.Seq[0].CHAR;
                byte[] fChar = sb.MTEFFont;
                // The font name and the original character bytes are passed so GetRplCharList can
                // apply its single fixed special case.
                GetRplCharList(cfn, lst, sb.MTEFEncoding,
                    sb.Seq[0].Type,
                        sb.Seq[0].Enc,
                        sb.Seq[0].Font,
                        sb.Seq[0].EMBSz,
                        sb.Seq[0].CHAR,
                        sb.Seq[0].Sty,
                        sb.Seq[0].Opt,
                        sb.Seq[0].FN, ref ilenth, fChar, cChar);

                // ilenth is the record size GetRplCharList computed for the new character and
                // sizes the pattern.
                bseq = new byte[ilenth];
                int ibasesub = 0;
                FillCHARbyte(bseq, lst, ref ibasesub);
            }
            return bseq;
        }

        private static byte[] BuildSigExplictDefFontCharReplaceB(StSeqChar sb)
        {
            byte[] bseq = null;
            if (sb.Seq.Count > 0)
            {
                // Styles 0 to 3 pick E to H and other values keep E; the null font and character
                // arguments below turn the special case off.
                char cfn = 'E';
                switch (sb.Char_style)
                {
                    case 0x00:
                        cfn = 'E';
                        break;
                    case 0x01:
                        cfn = 'F';
                        break;
                    case 0x02:
                        cfn = 'G';
                        break;
                    case 0x03:
                        cfn = 'H';
                        break;
                    default:
                        break;
                }
                int ilenth = 0;
                List<StChar> lst = new List<StChar>();
                GetRplCharList(cfn, lst, sb.MTEFEncoding,
                    sb.Seq[0].Type,
                        sb.Seq[0].Enc,
                        sb.Seq[0].Font,
                        sb.Seq[0].EMBSz,
                        sb.Seq[0].CHAR,
                        sb.Seq[0].Sty,
                        sb.Seq[0].Opt,
                        sb.Seq[0].FN, ref ilenth, null,null);

                bseq = new byte[ilenth];
                int ibasesub = 0;
                FillCHARbyte(bseq, lst, ref ibasesub);
            }
            return bseq;
        }

        /// <summary>
        /// Returns the first start index where searchBytes matches, or -1 for null or empty input
        /// or a pattern longer than the source.
        /// </summary>
        internal static int IndexOf(byte[] srcBytes, byte[] searchBytes)
        {
            if (srcBytes == null) { return -1; }
            if (searchBytes == null) { return -1; }
            if (srcBytes.Length == 0) { return -1; }
            if (searchBytes.Length == 0) { return -1; }
            if (srcBytes.Length < searchBytes.Length) { return -1; }

            // Candidate starts run from 0 up to but not including srcBytes.Length -
            // searchBytes.Length; a 10-byte source and a 3-byte pattern try starts 0 through 6.
            for (int i = 0; i < srcBytes.Length - searchBytes.Length; i++)
            {
                if (srcBytes[i] != searchBytes[0]) { continue; }
                // A one-byte pattern is settled by the first-byte test alone.
                if (searchBytes.Length == 1) { return i; }
                bool flag = true;
                for (int j = 1; j < searchBytes.Length; j++)
                {
                    if (srcBytes[i + j] != searchBytes[j])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag) { return i; }
            }
            return -1;
        }
        //得到CHAR记录最数据头部的索引值
        private static int IndexOfRecordCHAR(byte[] bsrcMTEF, ref ExplictType type, ref uint enc_def_index, ref uint font_def_index, ref byte char_style, ref byte byteOpt, ref byte byteFN, ref int nSize, ref int nEMBSize)
        {
            // lenth must start at 0 because CheckCHARRecord adds offsets to it as it drops bytes.
            int lenth = 0;
            CheckCHARRecord(bsrcMTEF, ref byteOpt, ref byteFN, ref nSize, ref nEMBSize, ref lenth);
            if (lenth >= 0)
            {
                int ntidx2 = 0;
                bool bfind = false;
                // The chain tests run from longest to shortest: a full chain also contains a
                // FONT_DEF and a FONT_STYLE_DEF chain ending at the same record, so testing it
                // first yields the type that covers the whole prefix.
                FindEncodingDEFChar(bsrcMTEF, lenth, ref enc_def_index, ref font_def_index, ref char_style, ref ntidx2, ref bfind);
                if (bfind)
                {
                    type = ExplictType.kEncode;
                }
                else
                {
                    // Each test scans from offset 0 of this slice, the same base as lenth, with
                    // its own position counter reset.
                    ntidx2 = 0;
                    bfind = false;
                    FindFontDEFChar(bsrcMTEF, lenth, ref enc_def_index, ref font_def_index, ref char_style, ref ntidx2, ref bfind);
                    if (bfind)
                    {
                        type = ExplictType.kFont;
                    }
                    else
                    {
                        ntidx2 = 0;
                        bfind = false;
                        FindFontStyleDEFChar(bsrcMTEF, lenth, ref font_def_index, ref char_style, ref ntidx2, ref bfind);
                        if (bfind)
                        {
                            type = ExplictType.KStyle;
                        }
                    }
                }
            }

            // When no chain ends at the record, type keeps the caller's value, which every caller
            // here sets to kNone.
            return lenth;
        }
        //判断当前记录是否为MTEF中的CHAR记录
        private static void CheckCHARRecord(byte[] bsrcMTEF, ref byte bOpt, ref byte bFN, ref int nSize, ref int nEMBSize, ref int lenth)
        {
            //用于检测字符记录的常用的通用函数
            //需要加入的字符信息的处理：CHAR记录中的TYPEFACE定义，TYPEFACE记录中的FONTSTYLE定义，ENCODING_DEF记录，FONT_DEF,FONT_STYLE_DEF记录
            byte[] bseq1, bseq2, bseq3;
            // Looks at the first 0x02 byte; it counts as a CHAR record only if an accepted option
            // byte and a typeface known to CheckFONTSTYLEDEF follow, otherwise the search resumes
            // just past the byte that failed.
            int ntidx1 = IndexOf(bsrcMTEF, new byte[] { 0x02 });
            if (ntidx1 >= 0)
            {
                if (CheckSeqBegin(bsrcMTEF, out bseq1, ntidx1, 1))
                {
                    if (CheckSeqCharOPTIONS(bseq1, out bseq2, ref bOpt))
                    {
                        if (CheckSeqALLCharTypefaceFONTSTYLEDEF(bseq2, out bseq3, ref bFN))
                        {
                            //找到CHAR记录
                            nEMBSize = GetCharEMBELLSize(bOpt, bseq3);
                            nSize = GetCharSize(bOpt, nEMBSize);
                            // On success lenth is the offset of the tag within the slice first
                            // passed in, and the size outputs belong to that record.
                            lenth = lenth + ntidx1;
                        }
                        else
                        {
                            // The offset grows by the bytes dropped, so the final value stays
                            // relative to the original slice.
                            lenth = lenth + (bsrcMTEF.Length - bseq2.Length);
                            CheckCHARRecord(bseq2, ref bOpt, ref bFN, ref nSize, ref nEMBSize, ref lenth);
                        }
                    }
                    else
                    {
                        lenth = lenth + (bsrcMTEF.Length - bseq1.Length);
                        CheckCHARRecord(bseq1, ref bOpt, ref bFN, ref nSize, ref nEMBSize, ref lenth);
                    }
                }
                else
                {
                    // -1 means no candidate remains, including a tag that is the last byte of the
                    // slice.
                    lenth = -1;
                }
            }
            else
            {
                lenth = -1;
            }

        }
        private static List<byte> GetCharbyte(byte[] bMTEF, int nSize)
        {
            // Callers only pass slices longer than nSize, as checked by CheckSeqbytes beforehand.
            List<byte> lstb = new List<byte>();
            for (int i = 0; i < nSize; i++)
            {
                lstb.Add(bMTEF[i]);
            }
            return lstb;
        }
        #region  bseq 检查字节预示块
        /// <summary>
        /// Unsignedinteger
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="uresult"></param>
        /// <returns></returns>
        private static bool CheckSeqUnsignedinteger(byte[] bsrcMTEF, out byte[] bdstMTEF, ref uint uresult)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                byte bchar = bsrcMTEF[0];
                // A leading 0xFF means three bytes read little-endian with the 0xFF as the low
                // byte: FF 2C 01 gives 0x00012CFF, while a single 05 gives 5.
                if (bchar == 0xFF)//255
                {
                    if (bsrcMTEF.Length >= 3)
                    {
                        uresult = System.BitConverter.ToUInt32(new byte[] { bsrcMTEF[0], bsrcMTEF[1], bsrcMTEF[2], (byte)0x00 }, 0);
                        int m = bsrcMTEF.Length - 3;
                        // Like every CheckSeq helper, success needs at least one byte left after
                        // the consumed part, so a value at the very end of the stream fails.
                        if (m > 0)
                        {
                            bdstMTEF = new byte[m];
                            System.Buffer.BlockCopy(bsrcMTEF, 3, bdstMTEF, 0, m);
                            bReturn = true;
                        }
                    }
                }
                else
                {
                    uresult = System.BitConverter.ToUInt32(new byte[] { bsrcMTEF[0], (byte)0x00, (byte)0x00, (byte)0x00 }, 0);
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }
            }
            return bReturn;
        }
        /// <summary>
        /// Characterstyle
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private static bool CheckSeqCharacterstyle(byte[] bsrcMTEF, out byte[] bdstMTEF, ref byte result)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                result = bsrcMTEF[0];

                // Only styles 0 to 3 are accepted; the byte is stored in result even when
                // rejected.
                if (result >= 0 && result <= 3)
                {
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }
            }
            return bReturn;
        }
        /// <summary>
        /// FontDefCharBreak
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <returns></returns>
        private static bool CheckSeqFontDefCharBreak(byte[] bsrcMTEF, out byte[] bdstMTEF)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                byte byteType = bsrcMTEF[0];
                // One 0x0B or 0x0C byte, the marker values BuildSigSubStyle writes, is skipped;
                // any other first byte stays in place and still counts as success.
                if (byteType == 0x0B || byteType == 0x0C)
                {
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }
                else
                {
                    bdstMTEF = new byte[bsrcMTEF.Length];
                    System.Buffer.BlockCopy(bsrcMTEF, 0, bdstMTEF, 0, bsrcMTEF.Length);
                    bReturn = true;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// NullTerminatedString
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="bstrMTEF"></param>
        /// <returns></returns>
        private static bool CheckSeqNullTerminatedString(byte[] bsrcMTEF, out byte[] bdstMTEF, out byte[] bstrMTEF)
        {
            bdstMTEF = null;
            bstrMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                int j = 0;
                // Example: 41 42 00 07 gives the string 41 42 00 with its terminator and the rest
                // 07; an empty string, a missing zero or nothing after the zero fails.
                for (; j < bsrcMTEF.Length; j++)
                {
                    if (bsrcMTEF[j] == 0)
                    {
                        break;
                    }
                }
                if (j > 0)
                {
                    int m = bsrcMTEF.Length - (j + 1);
                    if (m > 0)
                    {
                        bstrMTEF = new byte[j + 1];
                        System.Buffer.BlockCopy(bsrcMTEF, 0, bstrMTEF, 0, j + 1);
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, j + 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }
            }
            return bReturn;
        }
        /// <summary>
        /// ENCODING_DEF
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <returns></returns>
        private static bool CheckSeqRecordENCODING_DEF(byte[] bsrcMTEF, out byte[] bdstMTEF)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // The tag must be at index 0 and more bytes must follow, so a one-byte slice never
            // matches.
            if (IndexOf(bsrcMTEF, new byte[] { 0x13 }) == 0)
            {
                int m = bsrcMTEF.Length - 1;
                if (m > 0)
                {
                    bdstMTEF = new byte[m];
                    System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                    bReturn = true;
                }

            }
            return bReturn;
        }
        /// <summary>
        /// FONT_DEF
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <returns></returns>
        private static bool CheckSeqRecordFONT_DEF(byte[] bsrcMTEF, out byte[] bdstMTEF)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Same test as CheckSeqRecordENCODING_DEF for a 0x11 tag at index 0.
            if (IndexOf(bsrcMTEF, new byte[] { 0x11 }) == 0)
            {
                int m = bsrcMTEF.Length - 1;
                if (m > 0)
                {
                    bdstMTEF = new byte[m];
                    System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                    bReturn = true;
                }

            }
            return bReturn;
        }
        /// <summary>
        /// FONT_STYLE_DEF
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <returns></returns>
        private static bool CheckSeqRecordFONT_STYLE_DEF(byte[] bsrcMTEF, out byte[] bdstMTEF)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Same test for a 0x08 tag at index 0.
            if (IndexOf(bsrcMTEF, new byte[] { 0x08 }) == 0)
            {
                int m = bsrcMTEF.Length - 1;
                if (m > 0)
                {
                    bdstMTEF = new byte[m];
                    System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                    bReturn = true;
                }

            }
            return bReturn;
        }
        /// <summary>
        /// CHAR
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <returns></returns>
        private static bool CheckSeqRecordCHAR(byte[] bsrcMTEF, out byte[] bdstMTEF)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Same test for a 0x02 tag at index 0; GetExplictFontCharList uses it to require each
            // record to start where the last one ended.
            if (IndexOf(bsrcMTEF, new byte[] { 0x02 }) == 0)
            {
                int m = bsrcMTEF.Length - 1;
                if (m > 0)
                {
                    bdstMTEF = new byte[m];
                    System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                    bReturn = true;
                }

            }
            return bReturn;
        }
        /// <summary>
        /// CHAR Option
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="bOpt"></param>
        /// <returns></returns>
        private static bool CheckSeqCharOPTIONS(byte[] bsrcMTEF, out byte[] bdstMTEF, ref byte bOpt)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                bOpt = bsrcMTEF[0];

                // Accepts 0x00 to 0x05, 0x10 and 0x11, the eight values GetCharSize sizes case by
                // case.
                if (bOpt <= 0x05
                    || bOpt == 0x10
                    || bOpt == 0x11)
                {
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }

            }
            return bReturn;
        }
        /// <summary>
        /// 显式的字体和字体风格字符
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="bFN"></param>
        /// <returns></returns>
        private static bool CheckSeqEXCharTypefaceFONTSTYLEDEF(byte[] bsrcMTEF, out byte[] bdstMTEF, ref byte bFN)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                bFN = bsrcMTEF[0];

                // Only typefaces below 128 are taken as following explicit definitions; a record
                // with a higher typeface ends GetExplictFontCharList.
                if (bFN < 128)
                {
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }
            }
            return bReturn;
        }

        /// <summary>
        /// 所有的字体信息
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="bFN"></param>
        /// <returns></returns>
        private static bool CheckSeqALLCharTypefaceFONTSTYLEDEF(byte[] bsrcMTEF, out byte[] bdstMTEF, ref byte bFN)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                bFN = bsrcMTEF[0];

                // Accepts the fixed typefaces and those Initialize found after explicit
                // definitions.
                if (CheckFONTSTYLEDEF(bFN))
                {
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }

            }
            return bReturn;
        }

        /// <summary>
        /// 所有的字体信息
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="bFN"></param>
        /// <returns></returns>
        private static bool CheckSeqCharTypefaceFONTSTYLEDEF(byte[] bsrcMTEF, out byte[] bdstMTEF, byte bFN)
        {
            bdstMTEF = null;
            bool bReturn = false;
            if (bsrcMTEF.Length != 0)
            {
                // Exact typeface match, used by FindCharListByFont.
                if (bsrcMTEF[0] == bFN)
                {
                    int m = bsrcMTEF.Length - 1;
                    if (m > 0)
                    {
                        bdstMTEF = new byte[m];
                        System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                        bReturn = true;
                    }
                }
            }
            return bReturn;
        }
        private static bool CheckFONTSTYLEDEF(byte bFN)
        {
            // Initialize must have run, since both tables are null before it.
            return m_htDEFFN.ContainsKey(bFN) || m_htDEFFNExplict.ContainsKey(bFN);
        }
        /// <summary>
        /// 检查预示块是否为指定的信息块
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="istart"></param>
        /// <param name="nSize"></param>
        /// <returns></returns>
        private static bool CheckSeqBegin(byte[] bsrcMTEF, out byte[] bdstMTEF, int istart, int nSize)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Drops istart + nSize bytes and fails when nothing would remain; a 4-byte slice with
            // istart 1 and nSize 3 fails.
            int m = bsrcMTEF.Length - (istart + nSize);
            if (m > 0)
            {
                bdstMTEF = new byte[m];
                System.Buffer.BlockCopy(bsrcMTEF, istart + nSize, bdstMTEF, 0, m);
                bReturn = true;
            }
            return bReturn;
        }
        private static bool CheckSeqbytes(byte[] bsrcMTEF, out byte[] bdstMTEF, int nSize)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Drops the first nSize bytes; a slice of exactly nSize bytes fails.
            int m = bsrcMTEF.Length - nSize;
            if (m > 0)
            {
                bdstMTEF = new byte[m];
                System.Buffer.BlockCopy(bsrcMTEF, nSize, bdstMTEF, 0, m);
                bReturn = true;
            }
            return bReturn;
        }
        private static bool CheckSeqSub(byte[] bsrcMTEF, out byte[] bdstMTEF, string sType)
        {
            bdstMTEF = null;
            bool bReturn = false;
            int isub;
            switch (sType)
            {
                case "SUB":
                    isub = IndexOf(bsrcMTEF, EquationGS.sigtypeSUB);
                    break;
                case "SUB2":
                    isub = IndexOf(bsrcMTEF, EquationGS.sigtypeSUB2);
                    break;
                default:
                    isub = IndexOf(bsrcMTEF, EquationGS.sigtypeSUB);
                    break;
            }
            // The marker must be at index 0, and only one byte is dropped after it.
            if (isub == 0)
            {
                int m = bsrcMTEF.Length - 1;
                if (m > 0)
                {
                    bdstMTEF = new byte[m];
                    System.Buffer.BlockCopy(bsrcMTEF, 1, bdstMTEF, 0, m);
                    bReturn = true;
                }
            }
            return bReturn;
        }
        /// <summary>
        /// 判断输入的数组中是否还能往下继续截取数据
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="bdstMTEF"></param>
        /// <param name="lenth"></param>
        /// <returns></returns>
        private static bool CheckSeqNext(byte[] bsrcMTEF, out byte[] bdstMTEF, int lenth)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Skips the lenth bytes already taken by a character run; fails when nothing follows
            // the run.
            int m = bsrcMTEF.Length - lenth;
            if (m > 0)
            {
                bdstMTEF = new byte[m];
                System.Buffer.BlockCopy(bsrcMTEF, lenth, bdstMTEF, 0, m);
                bReturn = true;
            }
            return bReturn;
        }
        private static bool CheckSeqEncodingDEF(byte[] bsrcMTEF, out byte[] bdstMTEF, out byte[] bstrMTEF)
        {
            bdstMTEF = null;
            bstrMTEF = null;
            bool bReturn = false;
            int i = IndexOf(bsrcMTEF, EquationGS.sigrecordENCODING_DEF);
            byte[] bseq1, bseq2;

            // Matches an ENCODING_DEF record at index 0: the tag byte plus a zero-terminated name,
            // which is returned in bstrMTEF.
            if (i == 0
                && CheckSeqBegin(bsrcMTEF, out bseq1, i, 1)
                && CheckSeqNullTerminatedString(bseq1, out bseq2, out bstrMTEF))
            {
                bdstMTEF = new byte[bseq2.Length];
                System.Buffer.BlockCopy(bseq2, 0, bdstMTEF, 0, bseq2.Length);
                bReturn = true;
            }
            return bReturn;
        }

        private static bool CheckSeqFontDEF(byte[] bsrcMTEF, out byte[] bdstMTEF, out byte[] bstrMTEF, ref uint enc_def_index)
        {
            bdstMTEF = null;
            bstrMTEF = null;
            bool bReturn = false;
            int i = IndexOf(bsrcMTEF, EquationGS.sigrecordFONT_DEF);
            byte[] bseq1, bseq2, bseq3;

            // Matches a FONT_DEF record at index 0: tag, encoding index and zero-terminated name.
            if (i == 0
                && CheckSeqBegin(bsrcMTEF, out bseq1, i, 1)
                && CheckSeqUnsignedinteger(bseq1, out bseq2, ref enc_def_index)
                && CheckSeqNullTerminatedString(bseq2, out bseq3, out bstrMTEF))
            {
                bdstMTEF = new byte[bseq3.Length];
                System.Buffer.BlockCopy(bseq3, 0, bdstMTEF, 0, bseq3.Length);
                bReturn = true;
            }
            return bReturn;
        }

        private static bool CheckSeqFontStyleDEF(byte[] bsrcMTEF, out byte[] bdstMTEF, ref uint font_def_index, ref byte char_style)
        {
            bdstMTEF = null;
            bool bReturn = false;
            // Matches a FONT_STYLE_DEF record at index 0: tag, font index and a style of 0 to 3.
            font_def_index = 0;
            char_style = 0;
            int i = IndexOf(bsrcMTEF, EquationGS.sigrecordFONT_STYLE_DEF);
            byte[] bseq1, bseq2, bseq3;

            if (i == 0
                && CheckSeqBegin(bsrcMTEF, out bseq1, i, 1)
                && CheckSeqUnsignedinteger(bseq1, out bseq2, ref font_def_index)
                && CheckSeqCharacterstyle(bseq2, out bseq3, ref char_style))
            {
                bdstMTEF = new byte[bseq3.Length];
                System.Buffer.BlockCopy(bseq3, 0, bdstMTEF, 0, bseq3.Length);
                bReturn = true;
            }
            return bReturn;
        }
        /// <summary>
        /// Strips any leading ENCODING_DEF, FONT_DEF and FONT_STYLE_DEF records, each optional but
        /// only in that order, returning the rest in bdstMTEF and the stripped bytes in bdataMTEF,
        /// which stays null when nothing was stripped.
        /// </summary>
        private static void GetOtherStyleMTEF(byte[] bsrcMTEF, out byte[] bdstMTEF, out byte[] bdataMTEF)
        {
            bdstMTEF = null;
            bdataMTEF = null;

            uint uenc = 0;
            uint ufont = 0;
            byte cchar = 0x00;

            byte[] bseq1, bseq2;
            byte[] bseq3;
            if (CheckSeqEncodingDEF(bsrcMTEF, out bseq1, out bseq2))
            {
                if (CheckSeqFontDEF(bseq1, out bseq3, out bseq2, ref uenc))
                {
                    if (CheckSeqFontStyleDEF(bseq3, out bseq1, ref ufont, ref cchar))
                    {
                        bdstMTEF = new byte[bseq1.Length];
                        System.Buffer.BlockCopy(bseq1, 0, bdstMTEF, 0, bseq1.Length);
                    }
                    else
                    {
                        bdstMTEF = new byte[bseq3.Length];
                        System.Buffer.BlockCopy(bseq3, 0, bdstMTEF, 0, bseq3.Length);
                    }
                }
                else
                {
                    bdstMTEF = new byte[bseq1.Length];
                    System.Buffer.BlockCopy(bseq1, 0, bdstMTEF, 0, bseq1.Length);
                }
            }
            else
            {
                if (CheckSeqFontDEF(bsrcMTEF, out bseq3, out bseq2, ref uenc))
                {
                    if (CheckSeqFontStyleDEF(bseq3, out bseq1, ref ufont, ref cchar))
                    {
                        bdstMTEF = new byte[bseq1.Length];
                        System.Buffer.BlockCopy(bseq1, 0, bdstMTEF, 0, bseq1.Length);
                    }
                    else
                    {
                        bdstMTEF = new byte[bseq3.Length];
                        System.Buffer.BlockCopy(bseq3, 0, bdstMTEF, 0, bseq3.Length);
                    }
                }
                else
                {
                    if (CheckSeqFontStyleDEF(bsrcMTEF, out bseq1, ref ufont, ref cchar))
                    {
                        bdstMTEF = new byte[bseq1.Length];
                        System.Buffer.BlockCopy(bseq1, 0, bdstMTEF, 0, bseq1.Length);
                    }
                    else
                    {
                        bdstMTEF = new byte[bsrcMTEF.Length];
                        System.Buffer.BlockCopy(bsrcMTEF, 0, bdstMTEF, 0, bsrcMTEF.Length);
                    }
                }
            }
            // Example: a 3-byte FONT_STYLE_DEF with a one-byte index at the start of a 20-byte
            // slice gives a 17-byte rest and a 3-byte bdataMTEF.
            int nlendata = bsrcMTEF.Length - bdstMTEF.Length;
            if (nlendata > 0)
            {
                bdataMTEF = new byte[nlendata];
                System.Buffer.BlockCopy(bsrcMTEF, 0, bdataMTEF, 0, nlendata);
            }
        }
        /// <summary>
        /// Returns 0 for null, which is what CheckSeqbytes hands over when too few bytes follow the
        /// character part.
        /// </summary>
        private static int GetEMBELLSize(byte[] bMTEF)
        {
            int nSize = 0;
            if (bMTEF != null)
            {
                GetEMBELLSize(bMTEF, 0, ref nSize);
            }
            return nSize;
        }
        private static bool IsEmbell(byte ch)
        {
            // Accepts kind bytes 2 to 37.
            return ch >= 2 && ch <= 37;
        }
        private static void GetEMBELLSize(byte[] bMTEF, int start, ref int sz)
        {
            // Each record is three bytes matched as 0x06, 0x00, kind; a following 0x00 ends the
            // chain and is counted, 0x06 starts the next record, and any other byte stops after
            // three. Example: 06 00 05 06 00 07 00 gives 3 + 4 = 7.
            if (bMTEF.Length - start > 3 && bMTEF[start] == 0x06 && bMTEF[start + 1] == 0x00 && IsEmbell(bMTEF[start + 2]))
            {
                switch (bMTEF[start + 3])
                {
                    case 0x00:
                        sz = sz + 4;
                        break;
                    case 0x06:
                        sz = sz + 3;
                        GetEMBELLSize(bMTEF, start + 3, ref sz);
                        break;
                    default:
                        sz = sz + 3;
                        break;
                }
            }
        }
        /// <summary>
        /// Skips the fixed character bytes for the option, 2 for 0x01 and 0x03, 3 for 0x05 and 4
        /// for 0x11, and measures embellishments after them; other options have none.
        /// </summary>
        private static int GetCharEMBELLSize(byte bOpt, byte[] bMTEFbytes)
        {
            int nEMBSz = 0;
            switch (bOpt)
            {
                case 0x00:
                    nEMBSz = 0;
                    break;
                case 0x02:
                    nEMBSz = 0;
                    break;
                case 0x04:
                    nEMBSz = 0;
                    break;
                case 0x10:
                    nEMBSz = 0;
                    break;
                case 0x01:
                    byte[] bsrcMTEF;
                    CheckSeqbytes(bMTEFbytes, out bsrcMTEF, 0x02);
                    nEMBSz = GetEMBELLSize(bsrcMTEF);
                    break;
                case 0x03:
                    byte[] bsrcMTEF2;
                    CheckSeqbytes(bMTEFbytes, out bsrcMTEF2, 0x02);
                    nEMBSz = GetEMBELLSize(bsrcMTEF2);
                    break;
                case 0x05:
                    byte[] bsrcMTEF3;
                    CheckSeqbytes(bMTEFbytes, out bsrcMTEF3, 0x03);
                    nEMBSz = GetEMBELLSize(bsrcMTEF3);
                    break;
                case 0x11:
                    byte[] bsrcMTEF4;
                    CheckSeqbytes(bMTEFbytes, out bsrcMTEF4, 0x04);
                    nEMBSz = GetEMBELLSize(bsrcMTEF4);
                    break;
                default:
                    nEMBSz = 0;
                    break;
            }
            return nEMBSz;
        }
        /// <summary>
        /// Bytes after the typeface: 2 for 0x00, 0x02 and unknown values, 3 for 0x04, 4 for 0x10,
        /// and the embellishment size added to 2, 2, 3 or 4 for 0x01, 0x03, 0x05 and 0x11.
        /// </summary>
        private static int GetCharSize(byte bOpt, int nEMBSz)
        {
            int nSize = 0;
            switch (bOpt)
            {
                case 0x00:
                    nSize = 0x02;
                    break;
                case 0x02:
                    nSize = 0x02;
                    break;
                case 0x04:
                    nSize = 0x03;
                    break;
                case 0x10:
                    nSize = 0x04;
                    break;
                case 0x01:
                    nSize = 0x02 + nEMBSz;
                    break;
                case 0x03:
                    nSize = 0x02 + nEMBSz;
                    break;
                case 0x05:
                    nSize = 0x03 + nEMBSz;
                    break;
                case 0x11:
                    nSize = 0x04 + nEMBSz;
                    break;
                default:
                    nSize = 0x02;
                    break;
            }
            return nSize;
        }
        /// <summary>
        /// Prefix size FillCHARbyte writes before the 0x02 tag, counting names from
        /// m_htDEFFNExplict[fn]; zero for kNone or when the entry or a needed name is missing.
        /// </summary>
        private static int GetExplictSize(ExplictType type, uint enc, uint font, byte fn)
        {
            //用于根据ExplictType,enc,font,fn的信息，计算字符跳转的大小，以便于编写EQ公式结构
            int size = 0;
            switch (type)
            {
                case ExplictType.kNone:
                    size = 0;
                    break;
                case ExplictType.kEncode:
                    if (m_htDEFFNExplict.ContainsKey(fn))
                        if (((StExFNDef)m_htDEFFNExplict[fn]).MTEFEncoding != null && ((StExFNDef)m_htDEFFNExplict[fn]).MTEFFont != null)
                            size = 1 + ((StExFNDef)m_htDEFFNExplict[fn]).MTEFEncoding.Length + 1 + (enc > 255 ? 3 : 1) + ((StExFNDef)m_htDEFFNExplict[fn]).MTEFFont.Length + 1 + (font > 255 ? 3 : 1) + 1;
                        else
                            size = 0;
                    else
                        size = 0;
                    break;
                case ExplictType.kFont:
                    if (m_htDEFFNExplict.ContainsKey(fn))
                        if (((StExFNDef)m_htDEFFNExplict[fn]).MTEFFont != null)
                            size = 1 + (enc > 255 ? 3 : 1) + ((StExFNDef)m_htDEFFNExplict[fn]).MTEFFont.Length + 1 + (font > 255 ? 3 : 1) + 1;
                        else
                            size = 0;
                    else
                        size = 0;
                    break;
                case ExplictType.KStyle:
                    // Example: KStyle with font index 5 is 3 bytes, the 0x08 tag, the index and
                    // the style.
                    size = 1 + (font > 255 ? 3 : 1) + 1;
                    break;
                default:
                    break;
            }
            return size;
        }
        private static int GetCharbyteSize(StChar stChar)
        {
            // Whole record size: 3 bytes for tag, option and typeface, the character part and the
            // prefix. Example: a kNone character with option 0x04 is 3 + 3 = 6 bytes.
            return 3 + GetCharSize(stChar.Opt, stChar.EMBSz) + GetExplictSize(stChar.Type, stChar.Enc, stChar.Font, stChar.FN);
        }
        private static int GetListCharSize(List<StChar> lstChar)
        {
            // Sum of record sizes; callers use it to allocate arrays for FillCHARbyte.
            int nsize = 0;
            foreach (StChar stChar in lstChar)
            {
                nsize = nsize + GetCharbyteSize(stChar);
            }
            return nsize;
        }
        private static void FillCHARbyte(byte[] signature, List<StChar> lstChar, ref int idx)
        {
            // Writes each character as prefix, 0x02 tag, option, typeface and character bytes; idx
            // ends past the last byte written.
            for (int i = 0; i < lstChar.Count; i++)
            {
                StChar stChar = lstChar[i];
                ExplictType type = stChar.Type;
                switch (type)
                {
                    // For kEncode and kFont the names come from the table entry for the
                    // character's typeface, not from the record originally read, so that entry
                    // must exist with both arrays set.
                    case ExplictType.kEncode:
                        signature[idx++] = 0x13;
                        for (int j = 0; j < ((StExFNDef)m_htDEFFNExplict[stChar.FN]).MTEFEncoding.Length; j++)
                        {
                            signature[idx++] = ((StExFNDef)m_htDEFFNExplict[stChar.FN]).MTEFEncoding[j];
                        }
                        signature[idx++] = 0x11;
                        UintFillByte(stChar.Enc, signature, ref idx);
                        for (int j = 0; j < ((StExFNDef)m_htDEFFNExplict[stChar.FN]).MTEFFont.Length; j++)
                        {
                            signature[idx++] = ((StExFNDef)m_htDEFFNExplict[stChar.FN]).MTEFFont[j];
                        }
                        signature[idx++] = 0x08;
                        UintFillByte(stChar.Font, signature, ref idx);
                        signature[idx++] = stChar.Sty;
                        break;
                    case ExplictType.kFont:
                        signature[idx++] = 0x11;
                        UintFillByte(stChar.Enc, signature, ref idx);
                        for (int j = 0; j < ((StExFNDef)m_htDEFFNExplict[stChar.FN]).MTEFFont.Length; j++)
                        {
                            signature[idx++] = ((StExFNDef)m_htDEFFNExplict[stChar.FN]).MTEFFont[j];
                        }
                        signature[idx++] = 0x08;
                        UintFillByte(stChar.Font, signature, ref idx);
                        signature[idx++] = stChar.Sty;
                        break;
                    case ExplictType.KStyle:
                        signature[idx++] = 0x08;
                        UintFillByte(stChar.Font, signature, ref idx);
                        signature[idx++] = stChar.Sty;
                        break;
                    case ExplictType.kNone:
                        break;
                }
                signature[idx++] = 0x02;
                signature[idx++] = stChar.Opt;
                signature[idx++] = stChar.FN;

                // CHAR is written whole, embellishments included.
                foreach (byte b in stChar.CHAR)
                    signature[idx++] = b;
            }
        }
        /// <summary>
        /// Collects consecutive CHAR records from the start of bsrcMTEF and adds their sizes to
        /// lenth; it stops at the first record that does not begin right at the start of the
        /// remaining slice.
        /// </summary>
        private static void GetCharList(byte[] bsrcMTEF, List<StChar> lstb, ref int lenth)
        {
            //当前记录字符集，
            byte byteOpt = 0;
            byte byteFN = 0;
            int nSize = 0;
            int nEMBSize = 0;
            //当前字符集上面的显示样式类型
            ExplictType type = ExplictType.kNone;
            uint enc = 0;
            uint font = 0;
            byte ch = 0;
            //去查当前字符集的信息
            int istartData = IndexOfRecordCHAR(bsrcMTEF, ref type, ref enc, ref font, ref ch, ref byteOpt, ref byteFN, ref nSize, ref nEMBSize);
            byte[] bseq1, bseq2;
            // The tag offset must equal the prefix size, meaning that prefix and nothing else
            // precedes the record; a 3-byte KStyle prefix requires the tag at offset 3.
            int nrecvExplictSize = GetExplictSize(type, enc, font, byteFN);

            //判断存在字符记录
            if (istartData >= 0)
            {
                //判断记录前的定义信息是否匹配,如果容量长度相等，代表当前字符列含有显式字体，或者显式字体样式
                if ((istartData - nrecvExplictSize) == 0)
                {
                    //判断当前字符集在公式流的最尾部处
                    if (CheckSeqBegin(bsrcMTEF, out bseq1, istartData, 3))
                    {
                        //判断当前字符集是否为所需要的字符列的尾部
                        if (CheckSeqbytes(bseq1, out bseq2, nSize))
                        {
                            //将得到的常规上下标记录下来
                            StChar sc = new StChar(type, enc, font, nEMBSize, ch, byteOpt, byteFN, GetCharbyte(bseq1, nSize));
                            lstb.Add(sc);
                            // lenth grows by the size FillCHARbyte will write for sc, so the
                            // caller can skip exactly the collected run.
                            lenth = lenth + GetCharbyteSize(sc);
                            //判断上下标后面是否有需要处理的字符
                            GetCharList(bseq2, lstb, ref lenth);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds replacement character bytes for c in the form the option byte demands; lstbyte
        /// holds the original bytes, whose embellishment tail is reused when present.
        /// </summary>
        private static void GetRplCharbytes(char c, byte[] Encoding, byte option, List<byte> lstbyte, List<byte> lstch)
        {
            byte cchar;
            string sEncoding = "_Default_";
            switch (option)
            {
                case 0x00:
                    // Two-byte forms take c little-endian: 'A' gives 41 00.
                    lstch.Add((byte)((UInt16)c & 0xFF));
                    lstch.Add((byte)(((UInt16)c & 0xFF00) >> 8));
                    break;
                case 0x02:
                    lstch.Add((byte)((UInt16)c & 0xFF));
                    lstch.Add((byte)(((UInt16)c & 0xFF00) >> 8));
                    break;
                case 0x04:
                    cchar = (byte)((UInt16)c & 0xFF);
                    // The ASCII text of the encoding name, including its final zero byte as
                    // collected, picks the table, and null or unknown names use "_Default_"; only
                    // the low byte of c indexes it, giving three bytes here.
                    if (Encoding != null)
                        sEncoding = ASCIIEncoding.ASCII.GetString(Encoding);
                    if (RplENCCHAR8Def.DATA.ContainsKey(sEncoding))
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA[sEncoding])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA[sEncoding])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA[sEncoding])[cchar])[2]);
                    }
                    else
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA["_Default_"])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA["_Default_"])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA["_Default_"])[cchar])[2]);
                    }
                    break;
                case 0x10:
                    cchar = (byte)((UInt16)c & 0xFF);
                    if (Encoding != null)
                        sEncoding = ASCIIEncoding.ASCII.GetString(Encoding);
                    if (RplENCCHAR16Def.DATA.ContainsKey(sEncoding))
                    {
                        // The 16-bit table gives four bytes per character, again indexed by the
                        // low byte of c.
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[2]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[3]);
                    }
                    else
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[2]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[3]);
                    }
                    break;
                case 0x01:
                    lstch.Add((byte)((UInt16)c & 0xFF));
                    lstch.Add((byte)(((UInt16)c & 0xFF00) >> 8));
                    // Embellishment bytes start after the two character bytes; without them a
                    // fixed four-byte tail is added.
                    if (lstbyte.Count > 2)
                    {
                        for (int i = 2; i < lstbyte.Count; i++)
                        {
                            lstch.Add(lstbyte[i]);
                        }
                    }
                    else
                    {
                        lstch.Add(0x06);
                        lstch.Add(0x00);
                        lstch.Add(0x05);
                        lstch.Add(0x00);
                    }
                    break;
                case 0x03:
                    lstch.Add((byte)((UInt16)c & 0xFF));
                    lstch.Add((byte)(((UInt16)c & 0xFF00) >> 8));
                    if (lstbyte.Count > 2)
                    {
                        for (int i = 2; i < lstbyte.Count; i++)
                        {
                            lstch.Add(lstbyte[i]);
                        }
                    }
                    else
                    {
                        lstch.Add(0x06);
                        lstch.Add(0x00);
                        lstch.Add(0x05);
                        lstch.Add(0x00);
                    }
                    break;
                case 0x05:
                    cchar = (byte)((UInt16)c & 0xFF);
                    if (Encoding != null)
                        sEncoding = ASCIIEncoding.ASCII.GetString(Encoding);
                    if (RplENCCHAR8Def.DATA.ContainsKey(sEncoding))
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA[sEncoding])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA[sEncoding])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA[sEncoding])[cchar])[2]);
                    }
                    else
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA["_Default_"])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA["_Default_"])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR8Def.DATA["_Default_"])[cchar])[2]);
                    }
                    // For 0x05 the character part is three bytes, so the copied tail starts at
                    // index 3.
                    if (lstbyte.Count > 3)
                    {
                        for (int i = 3; i < lstbyte.Count; i++)
                        {
                            lstch.Add(lstbyte[i]);
                        }
                    }
                    else
                    {
                        lstch.Add(0x06);
                        lstch.Add(0x00);
                        lstch.Add(0x05);
                        lstch.Add(0x00);
                    }
                    break;
                case 0x11:
                    cchar = (byte)((UInt16)c & 0xFF);
                    if (Encoding != null)
                        sEncoding = ASCIIEncoding.ASCII.GetString(Encoding);
                    if (RplENCCHAR16Def.DATA.ContainsKey(sEncoding))
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[2]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA[sEncoding])[cchar])[3]);
                    }
                    else
                    {
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[0]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[1]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[2]);
                        lstch.Add(((Byte[])((Hashtable)RplENCCHAR16Def.DATA["_Default_"])[cchar])[3]);
                    }
                    // For 0x11 the character part is four bytes, so the copied tail starts at
                    // index 4.
                    if (lstbyte.Count > 4)
                    {
                        for (int i = 4; i < lstbyte.Count; i++)
                        {
                            lstch.Add(lstbyte[i]);
                        }
                    }
                    else
                    {
                        lstch.Add(0x06);
                        lstch.Add(0x00);
                        lstch.Add(0x05);
                        lstch.Add(0x00);
                    }
                    break;
                default:
                    lstch.Add((byte)((UInt16)c & 0xFF));
                    lstch.Add((byte)(((UInt16)c & 0xFF00) >> 8));
                    break;
            }
        }
        /// <summary>
        /// Builds one replacement StChar that keeps the original prefix type, indices, style,
        /// option and typeface, and adds its record size to lenth.
        /// </summary>
        private static void GetRplCharList(char c, List<StChar> lstb, byte[] Encoding,
            ExplictType type,
                        uint enc,
                        uint font,
                        int embsz,
                        List<byte> lstbyte,
                        byte charstyle,
                        byte option,
                        byte fn, ref int lenth, byte[] orgFont = null, List<byte> orgChar = null)
        {
            List<byte> lstch = new List<byte>(); ;
            StChar sCh = null;

            // The fixed-value case applies only when both the font name and the original character
            // bytes equal the arrays below, and only ReplaceA passes them.
            if (orgFont != null && orgChar != null)
            {

                byte[] uprightFunctionBrackets = { 0x40, 0xCB, 0xCE, 0xCC, 0xE5, 0x00 };
                List<byte> ouprightFunctionBrackets = new List<byte> { 0x28, 0x22 };
                if (orgFont.SequenceEqual<byte>(uprightFunctionBrackets) //院顶函数右大括号左右有括号要差一个字
                    && ouprightFunctionBrackets.SequenceEqual<byte>(orgChar))
                {
                     lstch = new List<byte> { 0x3E, 0x00 };
                     sCh = new StChar(type, enc, font, embsz, charstyle, option, fn, lstch);
                     lstb.Add(sCh);
                }
            }
            if (sCh == null)
            {
                GetRplCharbytes(c, Encoding, option, lstbyte, lstch);
                sCh = new StChar(type, enc, font, embsz, charstyle, option, fn, lstch);
                lstb.Add(sCh);
            }
            // lenth uses GetCharbyteSize, which sizes the character from option and embsz rather
            // than from the bytes in lstch.
            lenth = lenth + GetCharbyteSize(sCh);
        }
        /// <summary>
        /// True when both arrays have equal length and equal bytes at every position.
        /// </summary>
        private static bool BEqual(byte[] srcbyte, byte[] desbyte)
        {
            if (srcbyte.Length != desbyte.Length)
            {
                return false;
            }

            if (srcbyte == null || desbyte == null)
            {
                return false;
            }
            for (int i = 0; i < srcbyte.Length; i++)
            {
                if (srcbyte[i] != desbyte[i])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region 第一卷4.2 存储垂直向字体大括号

        /// <summary>
        /// 从公式流中找出都有哪些显式字符，此处必须注意，公式流编码是FONT_STYLE_DEF的下一个字节
        /// </summary>
        /// <param name="bsrcMTEF"></param>
        /// <param name="lstb"></param>
        /// <param name="lenth"></param>
        private static void GetExplictFontCharList(byte[] bsrcMTEF, List<StChar> lstb, ref int lenth)
        {
            //当前记录字符集，
            byte byteOpt = 0;
            byte byteFN = 0;
            int nSize = 0;
            int nEMBSize = 0;

            //去查当前字符集的信息
            byte[] bseq1, bseq2, bseq3;
            // Each record must start at index 0: tag, accepted option and a typeface below 128;
            // the run ends at the first mismatch or when the character reaches the end of the
            // slice.
            if (CheckSeqRecordCHAR(bsrcMTEF, out bseq1)
                && CheckSeqCharOPTIONS(bseq1, out bseq2, ref byteOpt)
                && CheckSeqEXCharTypefaceFONTSTYLEDEF(bseq2, out bseq3, ref byteFN))
            {
                nEMBSize = GetCharEMBELLSize(byteOpt, bseq3);
                nSize = GetCharSize(byteOpt, nEMBSize);

                byte[] bwind;
                if (CheckSeqbytes(bseq3, out bwind, nSize))
                {
                    // Stored as kNone, so the size added to lenth is 3 plus the character size.
                    StChar sc = new StChar(ExplictType.kNone, 0, 0, nEMBSize, 0x00, byteOpt, byteFN, GetCharbyte(bseq3, nSize));
                    lstb.Add(sc);
                    lenth = lenth + GetCharbyteSize(sc);

                    GetExplictFontCharList(bwind, lstb, ref lenth);
                }
            }
        }
        #endregion
        #endregion
    }
}
