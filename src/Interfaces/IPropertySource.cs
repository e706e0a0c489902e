namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// <docTemplate>
    /// <legend>Member {Subject} is <xRef objName="Concept" className="PropertySource">property contract definition source</xRef></legend>
    /// <para>
    /// Represents the property of one of the contracts,
    /// that is defined by the <xRef fieldName="Definition" />.
    /// </para>
    /// </docTemplate>
    /// <group>Properties</group>
    /// </summary>
    /// <summary>
    /// Источник описания свойства для конкретного контракта
    /// </summary>
    /// <group>Свойства</group>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertySource : IAbsoluteCodeableApiObject, IAbleToHaveId
    {
        /// <summary>
        /// Источник описания свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IPropertyDefinition Definition { get; }

        /// <summary>
        /// Контракт определения контрактного свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IContract OwnerContract { get; }

        /// <summary>
        /// Ссылка на конец описания связи.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        ILinkDefinitionEnd LinkDefinitionEnd { get; }

        /// <summary>
        /// Источник описания связанного свойства.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IConceptPropertySource LinkedConceptPropertySource { get; }

        /// <summary>
        /// Получает признак того, является ли этот источник описания свойств контракта связанным с другим источником.
        /// </summary>
        bool IsLinked { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Search.IPropertySource WrapperPropertySource { get; }

        #region Operations

        /// <summary>
        /// Получить описание.
        /// </summary>
        /// <group>Свойства</group>
        IPropertyDefinition GetPropertyDefinition();

        /// <summary>
        /// Gets the contract property source corresponding to the passed contract.
        /// <group>Свойства</group>
        /// </summary>
        IContractPropertySource GetContractPropertySource(IContract contract);

        /// <summary>
        /// Обновляет конец описания связи и источник описания связанного свойства.
        /// <group>Концепты </group>
        /// </summary>
        /// <param name="linkDefinitionEnd">Конец описания связи</param>
        /// <param name="linkedConceptPropertySource">Источник описания связанного свойства</param>
        void Update(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource);

        /// <summary>
        /// Обновляет конец описания связи и описание свойства.
        /// <group>Концепты </group>
        /// </summary>
        /// <param name="linkDefinitionEnd">Конец описания связи</param>
        /// <param name="propertyDefinition">Описание свойства</param>
        void Update(ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition propertyDefinition);


        /// <summary>
        /// Обновляет описание свойства.
        /// <group>Концепты </group>
        /// </summary>
        /// <param name="propertyDefinition">Описание свойства</param>
        void Update(IPropertyDefinition propertyDefinition);

        #endregion
    }
}
