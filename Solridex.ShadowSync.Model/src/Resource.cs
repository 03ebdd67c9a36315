/*
 * A named resource with a Uri id and a code.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Resource
	{
		public Uri Id { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
	}
}
