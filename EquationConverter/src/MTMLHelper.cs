/*
 * Merges style information from two variant MathML strings into a base MathML string, and
 * separately turns named mstyle elements into mathvariant attributes. GetOtherStyle tags the
 * text-bearing leaf elements of all three documents with a temporary osid attribute, numbered in
 * document order. It compares each base leaf with the same-numbered leaf in each variant, and
 * turns certain marker characters found there into a mathvariant on the base leaf before stripping
 * the tags. Style4SelfDefine works on an XmlDocument instead, using a name-to-variant dictionary
 * that MTEFHelper.GetSelfStyleDic builds from raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;

namespace EquationConverter
{
    class MTMLHelper
    {
        public static void GetOtherStyle(ref string ml, string mlA, string mlB)
        {
            // Nothing is compared when any string is empty or all three are identical, so ml is
            // returned exactly as given.
            if(String.IsNullOrEmpty(ml)||String.IsNullOrEmpty(mlA)||String.IsNullOrEmpty(mlB) || (ml==mlA && ml==mlB))
            {
                return;
            }
            var ns = (XNamespace)"http://www.w3.org/1998/Math/MathML";
            var xBasic = XDocument.Parse(ml, LoadOptions.PreserveWhitespace);
            var xA = XDocument.Parse(mlA, LoadOptions.PreserveWhitespace);
            var xB = XDocument.Parse(mlB, LoadOptions.PreserveWhitespace);
            var basicDic = new Dictionary<string, string>();
            var ADic = new Dictionary<string, string>();
            var BDic = new Dictionary<string, string>();
            // Matching relies on numbering alone: os3 in the base and os3 in a variant refer to
            // the same symbol only when both documents have the same leaf order. For
            // <mi>x</mi><mo>+</mo>, x gets os1 and + gets os2.
            AddOsId(xBasic, basicDic);
            AddOsId(xA, ADic);
            AddOsId(xB, BDic);
            foreach (var kvp in basicDic)
            {
                string me = "";
                string me2 = "";
                // A variant A text of ">" takes precedence: that text is copied into the base
                // leaf, and B's text at the same id, if B has that id, becomes the style marker.
                if (ADic.Keys.Contains(kvp.Key) && ADic[kvp.Key] == ">")
                {
                    me2 = ADic[kvp.Key];
                    me = BDic.Keys.Contains(kvp.Key) ? xB.Descendants().Where(m => m.Attribute("osid")?.Value == kvp.Key)?.FirstOrDefault()?.Value : "";
                }
                else if (ADic.Keys.Contains(kvp.Key) && ADic[kvp.Key] != kvp.Value)
                {
                    // Otherwise the first variant whose text differs from the base supplies the
                    // marker, with A checked before B.
                    me = xA.Descendants().Where(m => m.Attribute("osid")?.Value == kvp.Key)?.FirstOrDefault()?.Value;
                }
                else if (BDic.Keys.Contains(kvp.Key) && BDic[kvp.Key] != kvp.Value)
                {
                    me = xB.Descendants().Where(m => m.Attribute("osid")?.Value == kvp.Key)?.FirstOrDefault()?.Value;
                }
                if (!String.IsNullOrEmpty(me2))
                {
                    xBasic.Descendants().Where(m => m.Attribute("osid")?.Value == kvp.Key).FirstOrDefault().Value = me2;
                }
                if (!String.IsNullOrEmpty(me))
                {
                    var xe = xBasic.Descendants().Where(m => m.Attribute("osid")?.Value == kvp.Key).FirstOrDefault();
                    // Each case group maps a marker to one variant. For example, if the base leaf
                    // is x and A's leaf at that id is B, the base leaf gets mathvariant="bold". A
                    // marker outside the groups leaves the leaf unchanged.
                    switch (me)
                    {
                        case "A":
                        case "1":
                        case "⋪":
                        case "∼":
                        case "Α":
                        case "E":
                        case "5":
                        case "▲":
                        case "⊊":
                        case "⊲":
                        case "Ε":
                            AddOtherStyleMStyle("normal", xe);
                            break;
                        case "B":
                        case "2":
                        case "⋫":
                        case "≃":
                        case "Β":
                        case "F":
                        case "6":
                        case "≤":
                        case "⊋":
                        case "⊳":
                        case "Ζ":
                            AddOtherStyleMStyle("bold", xe);
                            break;
                        case "C":
                        case "3":
                        case "⋬":
                        case "≪":
                        case "Γ":
                        case "G":
                        case "7":
                        case "≥":
                        case "⊈":
                        case "≜":
                        case "Θ":
                            AddOtherStyleMStyle("italic", xe);
                            break;
                        case "D":
                        case "4":
                        case "⋭":
                        case "≫":
                        case "Δ":
                        case "H":
                        case "8":
                        case "▼":
                        case "⊉":
                        case "≙":
                        case "Η":
                            AddOtherStyleMStyle("bold-italic", xe);
                            break;
                        default:
                            break;
                    }
                }
            }
            // The temporary ids are removed before serializing, so the result carries only the
            // base document's own attributes plus any added mathvariant. ToList fixes the set of
            // elements before their attributes are removed.
            foreach (var xe in xBasic.Descendants().Where(m=>m.Attribute("osid")!=null).ToList())
            {
                xe.Attribute("osid").Remove();
            }
            ml = xBasic.ToString();
        }

        /// <summary>
        /// strXd is parsed on every call but reassigned only when data is non-null; with null data
        /// it is left as given.
        /// </summary>
        public static void Style4SelfDefine(byte[] data, ref string strXd)
        {
            var doc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities referenced by strXd are not fetched
            // during LoadXml.
            doc.XmlResolver = null;
            doc.LoadXml(strXd);
            if (data != null)
            {
                var styleD = MTEFHelper.GetSelfStyleDic(data);
                System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("mml", "http://www.w3.org/1998/Math/MathML");
                // Only mstyle elements in the MathML namespace match, through the mml prefix bound
                // above; mstyle elements outside that namespace are skipped.
                foreach (System.Xml.XmlNode xmlNode in doc.DocumentElement.SelectNodes(".//mml:mstyle", nsmgr))
                {
                    // An mstyle whose first descendant mtext mentions FounderFontStyle just loses
                    // its name attribute and gains no mathvariant.
                    if (xmlNode.SelectSingleNode(".//mml:mtext", nsmgr) != null && xmlNode.SelectSingleNode(".//mml:mtext", nsmgr).InnerText.Contains("FounderFontStyle"))
                    {
                        if (xmlNode.Attributes["name"] != null) xmlNode.Attributes.Remove(xmlNode.Attributes["name"]);
                    }
                    else
                    {
                        if (xmlNode.Attributes["name"]?.Value != null)
                        {
                            if (styleD.Count > 0 && styleD.ContainsKey(xmlNode.Attributes["name"].Value))
                            {
                                // The mathvariant attribute is created when missing; a name absent
                                // from the style dictionary is only removed.
                                ((System.Xml.XmlElement)xmlNode).SetAttribute("mathvariant", styleD[xmlNode.Attributes["name"].Value]);
                                xmlNode.Attributes.Remove(xmlNode.Attributes["name"]);
                            }
                            else
                            {
                                xmlNode.Attributes.Remove(xmlNode.Attributes["name"]);
                            }
                        }
                    }
                }
                strXd = doc.OuterXml;
            }
        }

        /// <summary>
        /// Leaves are elements with no child elements and non-empty text, including whitespace-only
        /// text. Ids start at os1 and rise by one, so dictionary keys never collide within one
        /// document.
        /// </summary>
        private static void AddOsId(XDocument xmath, Dictionary<string, string> dc)
        {
            var lstm = xmath.Descendants().Where(m => !String.IsNullOrEmpty(m.Value) && m.Elements().Count() == 0 ).ToList();
            var count = 1;
            foreach (var m in lstm)
            {
                m.Add(new XAttribute("osid", "os" + count.ToString()));
                dc.Add("os" + count.ToString(), m.Value);
                count++;
            }
        }

        /// <summary>
        /// An absent mathvariant is added. An existing one is replaced only when it is one of the
        /// four listed values, so a value such as script is kept.
        /// </summary>
        private static void AddOtherStyleMStyle(string style,XElement xe)
        {
            List<string> styleChange = new List<string>() { "normal", "bold", "italic", "bold-italic" };
            if (xe.Attribute("mathvariant")== null)
            {
                xe.Add(new XAttribute("mathvariant", style));
                return;
            }
            else
            {
                if (styleChange.Contains(xe.Attribute("mathvariant")?.Value))
                {
                    xe.SetAttributeValue("mathvariant", style);
                }
            }
        }
    }
}
