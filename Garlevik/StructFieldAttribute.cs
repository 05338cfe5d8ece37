using System;

namespace Garlevik
{
    /// <summary>
    /// Marks a property that Util.Read and Util.Write put on the wire, in ascending Order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StructFieldAttribute : Attribute
    {
        public int Order { get; set; }
    }
}
