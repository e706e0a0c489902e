/*
 * Attribute taking member types; its constructor stores nothing from the argument.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class MetaMemberTypeAttribute : Attribute
    {
        public MetaMemberTypeAttribute(MemberTypes memberTypes)
        {
        }
    }
}
