/*
 * A comparing condition that is also a single property value owner, exposing the owned value as a
 * read-only derived PropertyValue.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IComparingConditionForPropValue : IComparingCondition, IAbleToHaveName, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, ISinglePropertyValueOwner, IPropertyValueOwner
{
    /// <summary>
    /// Has no setter; as a derived attribute it reports the value and is not assigned through this
    /// interface.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    IPropertyValue PropertyValue { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForPropValue WrapperComparingConditionForPropValue { get; }
}
