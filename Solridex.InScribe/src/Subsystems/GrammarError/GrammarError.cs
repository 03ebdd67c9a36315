namespace Solridex.InScribe.Subsystems.GrammarError
{
    /// <summary>
    /// One finding of the grammar check: the paragraph checked, where in it the finding lies and
    /// what the engine says of it. Two findings are the same when all four agree.
    /// </summary>
    public record GrammarError(string Paragraph, int Offset, int Length, string Message);
}
