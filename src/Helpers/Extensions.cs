/*
 * Treats a nullable Guid as an id only when present and not Guid.Empty.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Helpers
{
    using System;

    internal static class Extensions
    {
        public static bool HasId(this Guid? id)
        {
            return id.HasValue && id.Value != Guid.Empty;
        }
    }
}
