using FullMdm.Example;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class TransactionsTests
{
    [Fact]
    public void TransactionStartsAndRollsBack()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var transaction = objects.StartTransaction();
        Assert.Equal(transaction, objects.GetActiveTransaction());
        transaction.Rollback();
        Assert.Null(objects.GetActiveTransaction());
    }

    [Fact]
    public void OnlyTheActiveTransactionCanBeEnded()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var outer = objects.StartTransaction();
        var inner = objects.StartTransaction();
        Assert.Throws<WrappersException>(() => outer.Rollback());
        inner.Rollback();
        outer.Rollback();
        Assert.Throws<WrappersException>(() => outer.Rollback());
    }

    [Fact]
    public void RollbackTakesBackWhatTheTransactionChangedAndAnInnerCommitDoesNot()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Kept");

        var outer = objects.StartTransaction();
        var inner = objects.StartTransaction();
        var label = group.CreateStringPropertyDefinition("Label", "LBL");
        inner.Commit();
        group.Name = "Renamed";
        outer.Rollback();

        Assert.Equal("Kept", group.Name);
        Assert.False(label.IsAlive());
        Assert.Empty(group.PropertyDefinitions);
        Assert.DoesNotContain(objects.AllPropertyDefinitions, d => d.Code == "LBL");
    }

    private static string Text(IPropertyOwner owner, string code) => ((IStringPropertyValueData)owner.GetPropertyValue(code))?.Value;

    [Fact]
    public void CommitStampsCreatorAndCreationDateOfANewElementAndEditorOfAChangedOne()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var user = host.Session.SecurityManager.CurrentUser.DisplayName;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var editor = objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Editor);
        var elementConcept = objects.GetKnownConcept(KnownConceptKind.Element);

        var transaction = objects.StartTransaction();
        var element = group.CreateElement("M8x40");
        Assert.Null(element.GetPropertyValue("Creator"));
        transaction.Commit();

        Assert.Equal(user, Text(element, "Creator"));
        Assert.Equal(user, Text(element, "Editor"));
        Assert.NotNull(element.GetPropertyValue("DateOfCreation"));
        var lastChange = ((IDateTimePropertyValueData)element.GetPropertyValue("DateOfLastChange")).Value;

        element.AssignPropertyValue(editor, elementConcept, ((IStringPropertyDefinition)editor).CreateStringPropertyValueData("Someone"));
        transaction = objects.StartTransaction();
        element.Name = "M8x50";
        transaction.Commit();
        Assert.Equal(user, Text(element, "Editor"));
        Assert.True(((IDateTimePropertyValueData)element.GetPropertyValue("DateOfLastChange")).Value >= lastChange);

        transaction = objects.StartTransaction();
        element.AssignPropertyValue(editor, elementConcept, ((IStringPropertyDefinition)editor).CreateStringPropertyValueData("Someone"));
        transaction.Commit();
        Assert.Equal("Someone", Text(element, "Editor"));
    }

    [Fact]
    public void ImporterRunStampsOnlyTheChangeDateAndAGroupGetsNoEditor()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");

        var transaction = objects.StartTransaction();
        var group = catalog.CreateGroup("Bolts");
        transaction.Commit();
        Assert.NotNull(Text(group, "Creator"));
        Assert.Null(group.GetPropertyValue("Editor"));

        host.TransactionManager.Manager.IsImporter = true;
        transaction = objects.StartTransaction();
        var element = group.CreateElement("M8x40");
        transaction.Commit();

        Assert.Null(element.GetPropertyValue("Creator"));
        Assert.Null(element.GetPropertyValue("Editor"));
        Assert.NotNull(element.GetPropertyValue("DateOfLastChange"));
    }
}
