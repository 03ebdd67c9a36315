/*
 * An access token with its region Uri and an optional expiry time.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class SonioxSpeechToken
	{
		public string Token { get; set; }
		public Uri RegionUrl { get; set; }
		public DateTimeOffset? ExpirationDate { get; set; }
    }
}
