/*
 * Wraps a word list in a public field that stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class HighlightWords
	{
		public List<string> Words;
	}
}
