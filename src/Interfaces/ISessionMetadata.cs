/*
 * Gives a session access to property definition metadata: each call takes a PropertyType enum
 * value and returns the matching IPropertyDefinitionMetadata. Otherwise it carries only the usual
 * API object contracts.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ISessionMetadata : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
{
    IPropertyDefinitionMetadata GetPropertyDefinitionMetadata(PropertyType propertyType);
}
