// Stand-in for Telerik's unit conversions (Telerik.Windows.Documents.Media.Unit): device
// independent pixels (1/96 inch) to and from points, inches, centimetres, millimetres and picas.
namespace Telerik.Windows.Documents.Media
{
    public static class Unit
    {
        private const double DipPerInch = 96d;

        public static double DipToPoint(double dip) => dip * 72d / DipPerInch;
        public static double PointToDip(double point) => point * DipPerInch / 72d;
        public static double InchToDip(double inch) => inch * DipPerInch;
        public static double CmToDip(double cm) => cm * DipPerInch / 2.54;
        public static double MmToDip(double mm) => mm * DipPerInch / 25.4;
        public static double PicaToDip(double pica) => pica * DipPerInch / 6d;
    }
}

namespace Telerik.Windows.Documents.Model
{
    /// <summary>The same conversions, under the document model's namespace.</summary>
    public static class Unit
    {
        public static double DipToPoint(double dip) => Media.Unit.DipToPoint(dip);
        public static double PointToDip(double point) => Media.Unit.PointToDip(point);
        public static double InchToDip(double inch) => Media.Unit.InchToDip(inch);
        public static double CmToDip(double cm) => Media.Unit.CmToDip(cm);
        public static double MmToDip(double mm) => Media.Unit.MmToDip(mm);
        public static double PicaToDip(double pica) => Media.Unit.PicaToDip(pica);
    }
}
