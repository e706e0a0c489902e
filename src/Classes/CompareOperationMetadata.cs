/*
 * Declares an empty public class that carries no state or behavior.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System.Linq.Expressions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    public class CompareOperationMetadata
    {
    }
}
