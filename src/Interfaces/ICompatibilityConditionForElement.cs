/*
 * Specializes the compatibility condition for one element, held as a role that can be set as well
 * as read.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface ICompatibilityConditionForElement : ICompatibilityCondition, ICondition, IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IPropertyOwnerScope, IAbleToHaveId
{
    /// <summary>
    /// The only settable role among the compatibility condition interfaces shown; the inherited
    /// LinkDefinitionEnd has no setter.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IElement Element { get; set; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForElement WrapperCompatibilityConditionForElement { get; }
}
