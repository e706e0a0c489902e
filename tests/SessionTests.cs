/*
 * Checks a freshly opened host's session. The exclusive flag shows up in the registry's object
 * space. The language follows the registry's current culture. The event log holds one record group
 * for the session, which reads Opened and turns Closed when the host is disposed.
 */
using System.Globalization;
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class SessionTests
{
    [Fact]
    public void SessionIsActiveAndSwitchesExclusiveModeAndLanguage()
    {
        using var host = FullMdmHost.Open();
        var session = host.Session;

        Assert.True(session.IsActive);
        session.IsExclusive = true;
        Assert.True(session.IsExclusive);
        Assert.True(host.Registry.ObjectSpace.IsExclusiveMode);
        session.IsExclusive = false;
        Assert.False(session.IsExclusive);

        host.Registry.CurrentCultureInfo = new CultureInfo("de-DE");
        Assert.Equal("de-DE", session.Language);
    }

    [Fact]
    public void TheSessionAndItsExclusiveSwitchesAreLogged()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;

        // A fresh host is expected to hold a single child in the log root, and it is this
        // session's group.
        var session = Assert.IsAssignableFrom<ISessionRecordsGroup>(Assert.Single(log.Children));
        Assert.Equal(SessionRecordsGroupResult.Opened, session.SessionResult);
        Assert.Equal(Environment.MachineName, session.MachineName);
        Assert.Equal("Example", session.ModuleName);
        host.Session.IsExclusive = true;
        host.Session.IsExclusive = false;

        Assert.Contains(session.EventRecords, r => r.Message.Contains("ExclusiveStateSet"));
        Assert.Contains(session.EventRecords, r => r.Message.Contains("ExclusiveStateReset"));
        // The host is disposed explicitly so the Closed result can be read here; the using
        // declaration disposes it again at scope end.
        host.Dispose();
        Assert.Equal(SessionRecordsGroupResult.Closed, session.SessionResult);
    }
}
