/*
 * Identifies one order by Uri, in the element type of DictationInfo.Orders.
 */
using System;

namespace Solridex.ShadowSync.Model
{
    public class DictationOrderInfo
    {
        public Uri? Id { get; set; }
    }
}
