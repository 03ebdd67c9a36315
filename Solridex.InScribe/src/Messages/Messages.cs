namespace Solridex.InScribe.Messages
{
	/// <summary>
	/// Builds the pipe names MessageSender and MessageListener share, by prefixing the caller's id
	/// with a fixed string.
	/// </summary>
	public static class Messages
	{
		private const string INSCRIBE_PREFIX = "com.escription-one.inscribe7";

		public static string GenerateInScribeMessageId(string messageId)
		{
			return INSCRIBE_PREFIX + messageId;
		}
	}
}
