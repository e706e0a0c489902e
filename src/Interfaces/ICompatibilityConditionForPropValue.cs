/*
 * Specializes the compatibility condition for property values. It also owns a single property
 * value and narrows its comparing conditions to the property-value kind.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface ICompatibilityConditionForPropValue : ICompatibilityCondition, ICondition, IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IPropertyOwnerScope, IAbleToHaveId, ISinglePropertyValueOwner, IPropertyValueOwner
{
    /// <summary>
    /// The new modifier hides the inherited ComparingConditions. Code that holds the object as
    /// ICompatibilityCondition still sees the base collection type, so which collection is used
    /// depends on the static type.
    /// </summary>
    new IModelCollection<IComparingConditionForPropValue> ComparingConditions { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForPropValue WrapperCompatibilityConditionForPropValue { get; }
}
