namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Квалификатор свойства.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertyQualifier : IAbleToHaveId
    {
        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier { get; }
    }
}
