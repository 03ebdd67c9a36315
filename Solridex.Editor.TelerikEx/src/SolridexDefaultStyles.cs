using System.Windows;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Solridex.Editor.TelerikEx;

/// <summary>
/// The named styles Solridex documents use: the Normal paragraph style and one bold title style
/// per CDA section level.
/// </summary>
public static class SolridexDefaultStyles
{
    private const string CdaTitleStylePrefix = "SolridexCdaTitle";

    /// <summary>Levels deeper than this share the last level's style.</summary>
    public const int MaxCdaTitleLevel = 5;

    public static string GetCdaTitleStyleName(int sectionLevel)
    {
        return CdaTitleStylePrefix + Math.Clamp(sectionLevel, 0, MaxCdaTitleLevel);
    }

    /// <summary>
    /// Adds the Normal style and the CDA title styles the document does not have yet, and makes
    /// Normal the document's style name.
    /// </summary>
    public static void SetSolridexNormalStyles(RadDocument document)
    {
        if (document.StyleRepository[RadDocumentDefaultStyles.NormalStyleName] == null)
        {
            document.StyleRepository.Add(new StyleDefinition(RadDocumentDefaultStyles.NormalStyleName, StyleType.Paragraph) { DisplayName = "Normal" });
        }

        for (int level = 0; level <= MaxCdaTitleLevel; level++)
        {
            var name = GetCdaTitleStyleName(level);
            if (document.StyleRepository[name] == null)
            {
                var style = new StyleDefinition(name, StyleType.Paragraph)
                {
                    DisplayName = $"Section Title {level}",
                    BasedOn = document.StyleRepository[RadDocumentDefaultStyles.NormalStyleName]
                };
                style.SpanProperties.FontWeight = FontWeights.Bold;
                document.StyleRepository.Add(style);
            }
        }

        document.StyleName = RadDocumentDefaultStyles.NormalStyleName;
    }
}
