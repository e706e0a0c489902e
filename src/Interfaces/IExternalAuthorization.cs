using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Parameters of access to an external authorization server.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IExternalAuthorization : IApiObject
    {
        /// <summary>
        /// Indicates whether this source of external authorization is used.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool Usage { get; set; }

        /// <summary>
        /// Time of last actual data modification.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        DateTime LastTimestamp { get; }

        /// <summary>
        /// Synchronization process state. <value>true</value> - synchronization process is in progress, <value>false</value> - synchronization process is finished.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool SyncProcessState { get; }

        /// <summary>
        /// Broker service.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IBrokerConfiguration BrokerConfiguration { get; }

        /// <summary>
        /// Gets and sets url.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        String Url { get; set; }

        /// <summary>
        /// Underlying wrapper object that backs this interface; every member above reads or writes
        /// through it, so it must not be null. The settings it carries (usage flag, server address,
        /// broker configuration) describe one external sign-in source, and the timestamp and
        /// synchronization state are read-only here.
        /// </summary>
        Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IExternalAuthorization WrapperExternalAuthorization { get; }
    }
}
