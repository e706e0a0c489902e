namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Элемент справочника.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IReferenceEntry : IApiObject
    {
        /// <summary>
        /// Признак элемента.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
        bool IsEntry { get; set; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry WrapperReferenceEntry { get; }
    }
}
