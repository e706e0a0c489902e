/*
 * Tests transactions on the session's object model. Each test opens its own host, starts
 * transactions on `host.Session.Objects`, changes objects, then commits or rolls back and checks
 * what is left. Transactions nest, and only the innermost, active one can be ended. A rollback of
 * the outer transaction undoes what an inner commit kept. Further tests cover `CheckModified`, the
 * creator, editor and date stamps a commit writes, importer mode, and the serial numbers a commit
 * gives new elements.
 */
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
        // `using` disposes the host when the test ends, so nothing opened here is shared with
        // other tests.
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var transaction = objects.StartTransaction();
        // `StartTransaction` makes the new transaction the active one. After it is rolled back,
        // `GetActiveTransaction` returns null.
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
        // While `inner` is open, `outer` is not the active transaction, so ending it throws
        // `WrappersException`. The inner one has to be ended first.
        Assert.Throws<WrappersException>(() => outer.Rollback());
        inner.Rollback();
        outer.Rollback();
        // Once `outer` has been rolled back it is no longer active, so ending it a second time
        // throws as well.
        Assert.Throws<WrappersException>(() => outer.Rollback());
    }

    [Fact]
    public void RollbackTakesBackWhatTheTransactionChangedAndAnInnerCommitDoesNot()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        // The group is made before any transaction starts, so the rollback below leaves it in
        // place and only undoes its rename and new definition.
        var group = objects.PropDefCatalog.CreatePropDefGroup("Kept");

        var outer = objects.StartTransaction();
        var inner = objects.StartTransaction();
        var label = group.CreateStringPropertyDefinition("Label", "LBL");
        // An inner commit does not make changes final. The definition made here is still taken
        // back when `outer` rolls back, as the four asserts below show.
        inner.Commit();
        group.Name = "Renamed";
        outer.Rollback();

        Assert.Equal("Kept", group.Name);
        Assert.False(label.IsAlive());
        Assert.Empty(group.PropertyDefinitions);
        Assert.DoesNotContain(objects.AllPropertyDefinitions, d => d.Code == "LBL");
    }

    [Fact]
    public void RollbackTakesBackNamesAndObjectsMadeOrDeletedInTheTransaction()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var security = host.Session.SecurityManager;
        // Everything created before `StartTransaction` is expected to survive the rollback. Only
        // what changes between start and rollback is undone.
        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var group = catalog.CreateGroup("Bolts");
        var kept = group.CreateElement("M8x40");
        var user = security.CreateUser("ivanov", "pw", false, email: "old@mail");

        var transaction = objects.StartTransaction();
        reference.Name = "Renamed";
        reference.Description = "Changed";
        var nuts = reference.CreateCatalog("Nuts");
        var element = group.CreateElement("M8x50");
        kept.Delete();
        var role = security.CreateRole("Temporary");
        user.Email = "new@mail";
        transaction.Rollback();

        Assert.Equal("Parts", reference.Name);
        Assert.Null(reference.Description);
        Assert.False(nuts.IsAlive());
        Assert.False(element.IsAlive());
        // `Assert.Single` returns the one catalog left, and `Assert.Same` checks that it is the
        // original "Fasteners", so "Nuts" is gone.
        Assert.Same(catalog, Assert.Single(reference.Catalogs));
        Assert.True(kept.IsAlive());
        Assert.Same(kept, Assert.Single(group.Elements));
        Assert.Equal("M8x40", kept.Name);
        Assert.False(role.IsAlive());
        Assert.DoesNotContain(role, security.AllRoles);
        Assert.Equal("old@mail", user.Email);

        // A security first read in a rolled-back transaction lives on as the item's own; a right added through it is taken back.
        var designers = security.CreateRole("Designers");
        var screws = reference.CreateCatalog("Screws");
        transaction = objects.StartTransaction();
        // The security is read for the first time inside the transaction. The rollback does not
        // kill it, and the right added after the rollback is kept.
        var catalogSecurity = catalog.Security;
        transaction.Rollback();
        catalogSecurity.AddRightAsync(designers).Execute();
        Assert.Single(catalog.Security.Rights);
        // The group was never given a right of its own, yet it reports one right once the catalog
        // has one.
        Assert.Single(group.Security.Rights);
        transaction = objects.StartTransaction();
        var screwsSecurity = screws.Security;
        // Here the right is added inside the transaction. The rollback removes the right but keeps
        // the same security instance on `screws`.
        screwsSecurity.AddRightAsync(designers).Execute();
        transaction.Rollback();
        Assert.Same(screwsSecurity, screws.Security);
        Assert.Empty(screws.Security.Rights);
    }

    [Fact]
    public void CheckModifiedTellsOfChangesUntilTheOuterCommitOrRollback()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        var outer = objects.StartTransaction();
        // The discarded tuple only reads properties, statistics and security. `CheckModified`
        // stays false, so reads alone do not count as changes.
        _ = (group.Properties.Count, group.Statistic, group.Security);
        Assert.False(objects.CheckModified());
        var inner = objects.StartTransaction();
        group.CreateElement("M8x40");
        inner.Commit();
        // The inner commit leaves its change pending in `outer`, so the model still reports
        // modified until `outer` is committed.
        Assert.True(objects.CheckModified());
        outer.Commit();
        Assert.False(objects.CheckModified());

        var transaction = objects.StartTransaction();
        group.Name = "Screws";
        Assert.True(objects.CheckModified());
        transaction.Rollback();
        Assert.False(objects.CheckModified());
    }

    /// <summary>
    /// Reads a string property by code. The `?.` yields null when no value is set, and the cast
    /// assumes the value is a string.
    /// </summary>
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
        // The creator stamp does not exist before the commit. The commit writes Creator, Editor
        // and both dates.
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
        // The assert uses `>=` rather than `>` because two commits close together may get the same
        // timestamp.
        Assert.True(((IDateTimePropertyValueData)element.GetPropertyValue("DateOfLastChange")).Value >= lastChange);

        transaction = objects.StartTransaction();
        // When the editor is assigned inside the transaction itself, the commit keeps the assigned
        // value instead of stamping the current user.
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
        // A group gets a Creator when committed but never an Editor.
        Assert.Null(group.GetPropertyValue("Editor"));

        // With `IsImporter` set on the transaction manager, the next commit writes only
        // `DateOfLastChange`, with no Creator or Editor.
        host.TransactionManager.Manager.IsImporter = true;
        transaction = objects.StartTransaction();
        var element = group.CreateElement("M8x40");
        transaction.Commit();

        Assert.Null(element.GetPropertyValue("Creator"));
        Assert.Null(element.GetPropertyValue("Editor"));
        Assert.NotNull(element.GetPropertyValue("DateOfLastChange"));
    }

    [Fact]
    public void CommitNumbersTheElementsMadeInItUnlessTheirNumbersWereSetByHand()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        var transaction = objects.StartTransaction();
        var first = group.CreateElement("M8x40");
        var second = group.CreateElement("M8x50");
        var manual = group.CreateElement("M8x60");
        // Serial numbers set by hand before the commit are kept. The two other elements are
        // numbered by the commit with non-zero, distinct group numbers.
        manual.DirectSetSerialNumbers(7, 7, 7, 7);
        transaction.Commit();

        Assert.NotEqual(0, first.SerialNumbers.GroupNumber);
        Assert.NotEqual(first.SerialNumbers.GroupNumber, second.SerialNumbers.GroupNumber);
        Assert.Equal((7, 7), (manual.SerialNumbers.VaultNumber, manual.SerialNumbers.GroupNumber));
    }
}
