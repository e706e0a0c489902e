/*
 * A deletable condition that is also a property owner scope. It is tied to one link definition end
 * and holds a collection of comparing conditions.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface ICompatibilityCondition : ICondition, IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IPropertyOwnerScope, IAbleToHaveId
{
    [MetaMemberType(MemberTypes.Role)]
    ILinkDefinitionEnd LinkDefinitionEnd { get; }

    /// <summary>
    /// A model collection of the base comparing condition type; the property-value variant
    /// redeclares it with a narrower item type.
    /// </summary>
    IModelCollection<IComparingCondition> ComparingConditions { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityCondition WrapperCompatibilityCondition { get; }
}
