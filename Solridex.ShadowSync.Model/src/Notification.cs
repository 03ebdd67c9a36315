/*
 * A message string with Uris for the place it came from and its type.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Notification
	{
		public Uri Source { get; set; }
		public Uri Type { get; set; }
		public string Message { get; set; }
	}
}
