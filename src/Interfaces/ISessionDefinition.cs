/*
 * Holds plain settings for opening a session: storage id, display and service names, connection
 * data and raw custom configuration bytes. Clone returns another ISessionDefinition instance.
 * Unlike the other interfaces here, it extends none of the API object contracts.
 */
using System;
using Welletec.Polynom.Tools.Config;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    public interface ISessionDefinition
    {
        Guid StorageId { get; set; }
        string DisplayName { get; set; }
        string ServiceName { get; set; }

        ConnectionDto Connection { get; set; }
        byte[] CustomConfiguration { get; set; }

        ISessionDefinition Clone();
    }
}
