namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope whose content is computed when read.
    /// </summary>
    public interface IDynamicPropertyOwnerScope : IPropertyOwnerScope
    {
    }
}
