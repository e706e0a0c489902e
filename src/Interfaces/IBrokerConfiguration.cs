/*
 * Describes a broker connection as a generated API entity. Host, port, login, password and queue
 * name are read-write members, each tagged as a meta attribute. The settings object of the same
 * name from the security extensions model is reachable through a read-only wrapper property.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IBrokerConfiguration : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    [MetaMemberType(MemberTypes.Attribute)]
    string Host { get; set; }

    [MetaMemberType(MemberTypes.Attribute)]
    string Login { get; set; }

    [MetaMemberType(MemberTypes.Attribute)]
    string Password { get; set; }

    [MetaMemberType(MemberTypes.Attribute)]
    int Port { get; set; }

    [MetaMemberType(MemberTypes.Attribute)]
    string QueueName { get; set; }

    /// <summary>
    /// Read-only, unlike the five settings above; it returns the security-model interface of the
    /// same name, not this one.
    /// </summary>
    Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IBrokerConfiguration WrapperBrokerConfiguration { get; }
}
