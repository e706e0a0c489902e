/*
 * Specializes IComparingCondition for elements, adding only a wrapper property for the Search
 * model's type of the same name.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IComparingConditionForElement : IComparingCondition, IAbleToHaveName, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    /// The sole addition to the inherited comparing condition members.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForElement WrapperComparingConditionForElement { get; }
}
