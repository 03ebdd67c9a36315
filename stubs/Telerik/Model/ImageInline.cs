// Stand-in for Telerik's image inline (Telerik.Windows.Documents.Model.ImageInline): an inline
// that holds a picture and its size in the document.
using System.Windows.Media;

namespace Telerik.Windows.Documents.Model
{
    public class ImageInline : Inline
    {
        public ImageInline() { }

        public ImageInline(ImageSource imageSource)
        {
            ImageSource = imageSource;
            Width = imageSource?.Width ?? 0;
            Height = imageSource?.Height ?? 0;
        }

        public ImageSource ImageSource { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            var image = (ImageInline)fromElement;
            ImageSource = image.ImageSource;
            Width = image.Width;
            Height = image.Height;
        }
    }
}
