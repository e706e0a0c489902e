using System.Globalization;
using FullMdm.Example;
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
}
