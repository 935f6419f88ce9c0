/*
 * Declares the enumerations that name the formats and conversion directions the program can choose
 * from: text forms, image files, clipboard sources and file-to-text pairs.
 */
using System.Windows;
using System.Windows.Forms;
using System.IO.Compression;
using System.Drawing.Imaging;
using System.Security;

using Microsoft.Win32;

namespace EquationConverter
{
    /// <summary>
    /// Some members name one format and others a source-to-target pair joined by "to", all within
    /// one ordinal sequence.
    /// </summary>
    public enum TextFileTypeEnum { MML, Base64MTEF, TeX, BothMML,
                                    MMLtoBase64MTEF, Base64MTEFtoTeX,
                                    BothBase64MTEF, EmbeddedObjectToTeX, EmbeddedObjectToBase64MTEF }
    public enum FileTypeEnum { EPS, GIF, WMF,RTF }
    public enum ClipboardToFileTypeEnum { EPS, GIF, WMF, EmbeddedObjectToEPS, EmbeddedObjectToGIF, EmbeddedObjectToWMF}
    public enum ClipboardTextTypeEnum { MML,Base64MTEF,MathTypeEquation }
    public enum FileToTextEnum { WMFtoMML,WMFtoTeX,WMFtoBase64MTEF,GIFtoMML,GIFtoBase64MTEF,
                                    EPStoMML,EPStoBase64MTEF}

}
