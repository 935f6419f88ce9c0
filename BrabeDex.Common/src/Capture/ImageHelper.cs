/*
 * Every file conversion goes through Convert, which loads the source, asks the caller's function
 * for a scale factor based on the loaded image, and passes it to Save. Save redraws the image onto
 * a new white bitmap of the scaled size and writes it in the requested format. Failures in Convert
 * are logged and returned as false. The clipboard path calls Save directly, so its exceptions
 * reach the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Founder.Proofread.Log;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common.Capture
{
    /// <summary>
    /// 图片格式转换（转为jpg/png，白底）与经剪贴板截取Word图片
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// 按比例缩小到高不超过maxPixel后保存
        /// </summary>
        public static bool ZoomImageFile(string src, string dst, int maxPixel, ImageFormat format)
        {
            // Only shrinks: an 800x600 image with maxPixel 300 gets scale 0.5 and is saved as
            // 400x300, while a 200-pixel-high image keeps scale 1.
            return Convert(src, dst, format, image => image.Height > maxPixel ? (float)maxPixel / image.Height : 1f);
        }

        /// <summary>
        /// 图元文件按scale放大后转jpg
        /// </summary>
        public static bool EmfAndWmfToJpeg(string src, string dst, float scale)
        {
            return Convert(src, dst, ImageFormat.Jpeg, image => scale);
        }

        public static bool EmfAndWmfToPng(string src, string dst, float scale)
        {
            return Convert(src, dst, ImageFormat.Png, image => scale);
        }

        public static bool PngToJpeg(string src, string dst)
        {
            return Convert(src, dst, ImageFormat.Jpeg, image => 1f);
        }

        public static bool ConvertTiff2Jpeg(string src, string dst)
        {
            return Convert(src, dst, ImageFormat.Jpeg, image => 1f);
        }

        public static bool ImageToJpeg(string src, string dst)
        {
            return Convert(src, dst, ImageFormat.Jpeg, image => 1f);
        }

        /// <summary>
        /// 把嵌入图片作为图片复制到剪贴板，再从剪贴板存为jpg
        /// </summary>
        public static bool SaveWordShapeToJpgWithClipboard(ref Word.InlineShape inlineShape, string jpgPath)
        {
            // Replaces whatever the clipboard held; if the clipboard then gives no image, the
            // method returns false without saving.
            inlineShape.Range.CopyAsPicture();
            using (Image image = Clipboard.GetImage())
                return image != null && Save(image, jpgPath, ImageFormat.Jpeg, 1f);
        }

        public static byte[] ImageToBytes(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Always encodes PNG, whatever the source image format was.
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private static bool Convert(string src, string dst, ImageFormat format, Func<Image, float> scale)
        {
            try
            {
                // 经托管的文件读取载入（路径按托管规则解析）
                using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(src))))
                    return Save(image, dst, format, scale(image));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        // 画到白底上（透明处为白），只取第一帧
        private static bool Save(Image image, string dst, ImageFormat format, float scale)
        {
            // Clamped to at least 1, because a scale that rounds a side down to 0 would make the
            // Bitmap constructor throw.
            int width = Math.Max(1, (int)(image.Width * scale));
            int height = Math.Max(1, (int)(image.Height * scale));
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, 0, 0, width, height);
                }
                bitmap.Save(dst, format);
            }
            return true;
        }
    }
}
