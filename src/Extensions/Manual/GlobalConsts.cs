/*
 * Shared string constants: a name and two delimiters, as static readonly fields, so they are not
 * compile-time constants.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    internal static class GlobalConsts
    {
        public static readonly string BoSimple = "BOSimple";
        public static readonly string BoSimpleLocationDelimiter = "***";
        public static readonly string AdditionLocationsDelimiter = "_|_";
    }
}
