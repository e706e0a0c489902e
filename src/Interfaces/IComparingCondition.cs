/*
 * Declares a named comparing condition that links to its definition and to one end of that
 * definition, and carries enabled and mandatory flags.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IComparingCondition : IAbleToHaveName, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    [MetaMemberType(MemberTypes.Role)]
    IComparingConditionDefinition ComparingConditionDefinition { get; }

    [MetaMemberType(MemberTypes.Role)]
    IComparingConditionDefinitionEnd ComparingConditionDefinitionEnd { get; }

    /// <summary>
    /// Although tagged as derived, it has a setter, unlike IsMandatory below. Enabling can
    /// therefore be changed through this interface, while mandatoriness can only be read.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsEnabled { get; set; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsMandatory { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingCondition WrapperComparingCondition { get; }
}
