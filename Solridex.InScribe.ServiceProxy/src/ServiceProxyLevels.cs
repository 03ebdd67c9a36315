namespace Solridex.InScribe.ServiceProxy
{
    /// <summary>
    /// The levels a company-client relationship reports status at; a relationship holds a set of
    /// them in StatusLevels.
    /// </summary>
    [System.Flags]
    public enum ClientStatusLevel
    {
        Client = 1
    }

    /// <summary>
    /// QA levels by number, as QALevelStatusUri maps them (ClientQA is -1).
    /// </summary>
    public enum QualityAssuranceLevel
    {
        Client = -1
    }
}
