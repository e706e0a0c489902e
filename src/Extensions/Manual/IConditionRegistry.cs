using SpecInterfaces = Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using IContract = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract;
using IPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition;
using ILinkDefinitionEnd = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd;
using ISimpleCondition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ISimpleCondition;
using ISearchConditionTargetQualifier = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISearchConditionTargetQualifier;
using ObjectStorageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     РЕГИСТР УСЛОВИЙ.
/// </summary>
public partial interface IConditionRegistry
{
    /// <summary>
    ///     СОЗДАТЬ ПРОСТОЕ УСЛОВИЕ.
    /// </summary>
    Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISimpleCondition CreateSimpleCondition(IContract contract, IPropertyDefinition definition, int operation, SpecInterfaces::IPropertyValueData data, ILinkDefinitionEnd linkDefinitionEnd = null, int options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient);

    /// <summary>
    ///     СОЗДАТЬ ПРОСТОЕ УСЛОВИЕ.
    /// </summary>
    Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier searchConditionTargetQualifier, int operation, SpecInterfaces::IPropertyValueData data, int options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient);

    /// <summary>
    ///     ПОЛУЧИТЬ ОПЕРАЦИЮ ДЛЯ ОБЕРТКИ.
    /// </summary>
    int GetOperation(ISimpleCondition wrapperSimpleCondition);

    /// <summary>
    ///     УСТАНОВИТЬ ОПЕРАЦИЮ ДЛЯ ОБЕРТКИ.
    /// </summary>
    int SetOperation(ISimpleCondition wrapperSimpleCondition, int value);

    /// <summary>
    ///     ПОЛУЧИТЬ ОПЦИИ ДЛЯ ОБЕРТКИ.
    /// </summary>
    int GetOptions(ISimpleCondition wrapperSimpleCondition);

    /// <summary>
    ///     УСТАНОВИТЬ ОПЦИИ ДЛЯ ОБЕРТКИ.
    /// </summary>
    int SetOptions(ISimpleCondition wrapperSimpleCondition, int value);
}
