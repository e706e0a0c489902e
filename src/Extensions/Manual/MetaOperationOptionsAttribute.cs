/*
 * Attribute taking operation options; its constructor stores nothing from the argument.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class MetaOperationOptionsAttribute : Attribute
    {
        public MetaOperationOptionsAttribute(OperationOptions memberTypes)
        {
        }
    }
}
