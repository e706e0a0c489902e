using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class FullTextTests
{
    [Fact]
    public void IndexAnswersOnlyOnceLoaded()
    {
        using var host = FullMdmHost.Open();
        host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");

        Assert.False(host.Session.FullTextIndex.CheckIsLoaded());
        Assert.Null(host.Session.FullTextIndex.Search("M8x40"));
        Assert.Null(host.Session.Objects.Search("M8x40"));

        host.Session.LoadFullTextIndexAsync().Execute();

        Assert.True(host.Session.FullTextIndex.CheckIsLoaded());
        var scope = host.Session.FullTextIndex.Search("M8x40");
        Assert.IsAssignableFrom<IFullTextSearchScope>(scope);
        Assert.Empty(scope.GetEnumerable<IElement>());
    }

    [Fact(Skip = "Needs property definitions and values")]
    public void IndexFindsOwnersByTheWordsOfTheirIndexableValues()
    {
    }
}
