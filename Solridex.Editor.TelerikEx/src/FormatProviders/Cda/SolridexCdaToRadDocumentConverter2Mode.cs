/*
 * Chooses whether conversion produces a full Document or a TextFragment.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Cda;

public enum SolridexCdaToRadDocumentConverter2Mode
{
    Document,
    TextFragment
}
