/*
 * Attribute that takes a Type argument and discards it, so it only marks declarations.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class DontGenerateBaseTypeAttribute : Attribute
    {
        public DontGenerateBaseTypeAttribute(Type type)
        {
        }
    }
}
