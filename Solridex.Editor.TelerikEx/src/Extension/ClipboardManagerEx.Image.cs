using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.Extension
{
    public static partial class ClipboardManagerEx
    {
        /// <summary>
        /// The bitmap on the pluggable clipboard as a fragment holding one image, or null when
        /// there is none.
        /// </summary>
        private static DocumentFragment? GetImageFromClipboard()
        {
            if (ClipboardDataObjectInstance?.GetData(DataFormats.Bitmap) is not BitmapSource bitmap)
            {
                return null;
            }

            var paragraph = new Paragraph();
            paragraph.Inlines.Add(new ImageInline(bitmap));
            var section = new Section();
            section.Blocks.Add(paragraph);
            var document = new RadDocument();
            document.Sections.Add(section);
            return new DocumentFragment(document);
        }
    }
}
