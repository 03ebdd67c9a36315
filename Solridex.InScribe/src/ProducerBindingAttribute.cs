using System;

namespace Solridex.InScribe
{
    /// <summary>
    /// Names the subsystem and member that produce a command handler's parameter (the flow the
    /// command binding passes in at that position).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ProducerBindingAttribute : Attribute
    {
        public ProducerBindingAttribute(Type producerType, string memberName)
        {
            ProducerType = producerType;
            MemberName = memberName;
        }

        public Type ProducerType { get; }

        public string MemberName { get; }
    }
}
