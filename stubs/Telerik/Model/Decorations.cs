// Stand-in for Telerik's underline decorations (Telerik.Windows.Documents.UI.TextDecorations.
// DecorationProviders): named underline kinds; nothing is drawn.
namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    public interface IUnderlineUIDecorationProvider
    {
    }

    public sealed class UnderlineDecorationProvider : IUnderlineUIDecorationProvider
    {
        internal UnderlineDecorationProvider(string name) => Name = name;

        public string Name { get; }

        public override string ToString() => Name;
    }

    public static class UnderlineTypes
    {
        public static IUnderlineUIDecorationProvider None { get; } = new UnderlineDecorationProvider("None");
        public static IUnderlineUIDecorationProvider Line { get; } = new UnderlineDecorationProvider("Line");
        public static IUnderlineUIDecorationProvider DoubleLine { get; } = new UnderlineDecorationProvider("DoubleLine");
        public static IUnderlineUIDecorationProvider DottedLine { get; } = new UnderlineDecorationProvider("DottedLine");
        public static IUnderlineUIDecorationProvider DashedLine { get; } = new UnderlineDecorationProvider("DashedLine");
        public static IUnderlineUIDecorationProvider Wave { get; } = new UnderlineDecorationProvider("Wave");
    }
}
