/*
 * Composes conditions: a collection of child ICondition objects joined by an IntersectionType.
 * AddCondition and RemoveCondition carry the Unsafe option. Two factory overloads build simple
 * conditions from a property value data payload and an integer operation.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IComplexCondition : ICondition, IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IPropertyOwnerScope, IAbleToHaveId
{
    [MetaMemberType(MemberTypes.Attribute)]
    Welletec.Polynom.Wrapper.FullMdm.Enums.IntersectionType IntersectionType { get; set; }

    IModelCollection<ICondition> Conditions { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComplexCondition WrapperComplexCondition { get; }

    /// <summary>
    /// Returns nothing, while RemoveCondition reports a bool.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void AddCondition(ICondition condition);

    [MetaOperationOptions(OperationOptions.Unsafe)]
    bool RemoveCondition(ICondition condition);

    /// <summary>
    /// Defaults differ from ICatalog.CreateGroup: storage here defaults to Transient, not
    /// Persistent, and the id defaults to null, the options to zero and the link end to null.
    /// </summary>
    ISimpleCondition CreateSimpleCondition(IContract contract, IPropertyDefinition definition, int operation, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData data, ILinkDefinitionEnd linkDefinitionEnd = null, int options = 0, Guid? id = default, ObjectStorageType storageType = ObjectStorageType.Transient);

    /// <summary>
    /// Takes a search condition target qualifier in place of the contract, definition and link end
    /// of the overload above; the other defaults are the same.
    /// </summary>
    ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier searchConditionTargetQualifier, int operation, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData data, int options = 0, Guid? id = default, ObjectStorageType storageType = ObjectStorageType.Transient);
}
