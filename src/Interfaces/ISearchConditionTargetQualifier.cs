/*
 * Adds nothing to the shared API object contracts except the wrapper layer's search condition
 * target qualifier, so code holding one can identify it, observe its changes and reach the wrapper
 * object beneath it.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISearchConditionTargetQualifier : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ISearchConditionTargetQualifier WrapperSearchConditionTargetQualifier { get; }
    }
}
