/*
 * Holds counting settings and totals: two method flags, a character-count type Uri, characters per
 * unit, and line and character counts split into total, standard and QT.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionCounts
	{
		public bool? UseAAMT { get; set; }
		public bool? UseQT { get; set; }
		public Uri CharacterCountType { get; set; }
		/// <summary>
		/// A null value or a value of 0 here must be handled by whoever divides counts by it.
		/// </summary>
		public int? CharactersPerUnit { get; set; }
		public int? TotalLineCount { get; set; }
		public int? TotalCharacterCount { get; set; }
		public int? StandardLineCount { get; set; }
		public int? StandardCharacterCount { get; set; }
		/// <summary>
		/// The QT counts are kept apart from the standard counts, and their sum is not checked
		/// against the totals.
		/// </summary>
		public int? QTLineCount { get; set; }
		public int? QTCharacterCount { get; set; }
    }
}
