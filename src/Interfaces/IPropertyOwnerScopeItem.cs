namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// <docTemplate>
    /// <legend>Member {Subject} link to object matching the query</legend>
    /// <para>
    /// Used when the <xRef objName="Scope" className="PropertyOwnerScope" InContextOf="IPropertyOwnerScope" />
    /// returns the enumerable results.
    /// </para>
    /// </docTemplate>
    /// <group>Properties</group>
    /// </summary>
    /// <summary>
    /// Структура, связывающая объект из выборки и его свойства в выборке
    /// </summary>
    /// <group>Свойства</group>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertyOwnerScopeItem : IApiObject
    {
        /// <summary>
        /// Объект из выборки.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IPropertyOwner PropertyOwner { get; }

        /// <summary>
        /// Свойства из выборки
        /// </summary>
        Common.Extensions.Model.IModelCollection<IProperty> Properties { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScopeItem WrapperPropertyOwnerScopeItem { get; }
    }
}
