using Welletec.Polynom.Common.Values;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Значение.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertyValue : IApiObject, Extensions.SpecInterfaces.IPropertyValueData, IAbstractValue, System.IEquatable<IPropertyValue>
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Derived)]
        System.Guid Id { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue { get; }

        /// <summary>
        /// Converts to IPropertyValueData.
        /// <group>Свойства</group>
        /// </summary>
        Extensions.SpecInterfaces.IPropertyValueData ToValueData();
    }
}
