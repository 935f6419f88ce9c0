// Stand-in for Word (Microsoft.Office.Interop.Word): a document's custom XML parts kept in its .docx.
using System.IO;
using System.Linq;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        /// <summary>Reads the custom XML parts of the .docx when it is opened.</summary>
        internal void LoadXmlParts(string path)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Open(path, false))
            {
                foreach (CustomXmlPart part in package.MainDocumentPart.CustomXmlParts)
                {
                    using (var reader = new StreamReader(part.GetStream()))
                    {
                        try { XmlParts.Add(new CustomXMLPart(this, reader.ReadToEnd())); } catch (XmlException) { }
                    }
                }
            }
        }

        /// <summary>Writes the document's custom XML parts into the .docx being saved.</summary>
        internal void SaveXmlParts(MainDocumentPart main)
        {
            main.DeleteParts(main.CustomXmlParts.ToList());
            foreach (CustomXMLPart part in XmlParts)
            {
                CustomXmlPart added = main.AddCustomXmlPart(CustomXmlPartType.CustomXml);
                using (var writer = new StreamWriter(added.GetStream(FileMode.Create)))
                    writer.Write(part.XML);
            }
        }
    }
}
