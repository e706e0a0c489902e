/*
 * Exercises access rights on references, catalogs, groups and concepts, each test in a session
 * opened by FullMdmHost.Open. Rights are added and removed by asynchronous operations, which the
 * Run helpers start, wait on and rethrow from. The tests then read the resulting rights, the
 * rights passed down to child groups and concepts, and the event log records each change writes.
 * They cover how right levels imply each other, how group and concept rights inherit until
 * overridden, and how a reference administrator right overrides catalog rights. Failed additions,
 * change notifications and progress reporting are covered too.
 */
using FullMdm.Example;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class RightsTests
{
    /// <summary>
    /// Runs an operation to its end and hands back its result. Start comes before Wait, and
    /// RethrowException is called before Result is read, so a failed operation surfaces as an
    /// exception; the failure tests below rely on this.
    /// </summary>
    private static T Run<T>(IAsyncOperation<T> operation) where T : class, IApiObject
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
        return operation.Result;
    }

    /// <summary>
    /// Same sequence for operations with no result; the progress test passes it as a delegate next
    /// to Execute.
    /// </summary>
    private static void Run(IAsyncOperation operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
    }

    [Fact]
    public void RolesGetRightsOnCatalogsThatReachTheirGroups()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var designers = host.Session.SecurityManager.CreateRole("Designers");

        // Adding a right on the catalog also gives the existing Bolts group an inherited right for
        // the same role, checked below.
        var right = Run(catalog.Security.AddRightAsync(designers));
        right.ReadWrite = true;

        Assert.Same(designers, right.Subject);
        Assert.Equal(ObjectStorageType.Persistent, right.StorageType);
        Assert.Same(right, Assert.Single(catalog.Security.Rights));
        var groupRight = Assert.Single(bolts.Security.Rights);
        Assert.Same(designers, groupRight.Subject);
        // ReadWrite set on the catalog reaches the group with Read also true, since write implies
        // read, and the group right is not overridden.
        Assert.Equal((true, true, false, false), (groupRight.Read, groupRight.ReadWrite, groupRight.CreatingDeleting, groupRight.IsOverridden));
        Assert.Same(catalog, catalog.Security.StructureItem);
        // The addition writes one record with this prefix, and the removal below writes one of its
        // own.
        Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("AccessControlRightAdded:"));

        // Removing the catalog right also removes the group right inherited from it.
        Run(catalog.Security.RemoveRightAsync(designers));
        Assert.Empty(catalog.Security.Rights);
        Assert.Empty(bolts.Security.Rights);
        Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("AccessControlRightRemoved:"));
    }

    [Fact]
    public void RolesAdministerReferencesUntilTakenBack()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var admins = host.Session.SecurityManager.CreateRole("Part admins");

        // A right on a reference, rather than a catalog, makes the role an administrator of the
        // reference, as the log prefixes below show.
        var right = Run(reference.Security.AddRightAsync(admins));

        Assert.Same(admins, right.Subject);
        Assert.Same(right, Assert.Single(reference.Security.Rights));
        Assert.Same(reference, reference.Security.Reference);
        Assert.True(reference.Security.CurrentUserCanEditReferenceStructure);
        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("ReferenceAssignedRoleAdminAdded:"));

        Run(reference.Security.RemoveRightAsync(admins));
        Assert.Empty(reference.Security.Rights);
        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("ReferenceAssignedRoleAdminRemoved:"));
    }

    [Fact]
    public void RightLevelsHoldTheLevelsBelowThem()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var right = Run(catalog.Security.AddRightAsync(host.Session.SecurityManager.CreateRole("Designers")));

        // Levels are cumulative. Raising CreatingDeleting switches on ReadWrite and Read, lowering
        // ReadWrite clears CreatingDeleting but keeps Read, and clearing Read clears everything.
        right.CreatingDeleting = true;
        Assert.Equal((true, true, true), (right.Read, right.ReadWrite, right.CreatingDeleting));
        right.ReadWrite = false;
        Assert.Equal((true, false, false), (right.Read, right.ReadWrite, right.CreatingDeleting));
        right.ReadWrite = true;
        right.Read = false;
        Assert.Equal((false, false, false), (right.Read, right.ReadWrite, right.CreatingDeleting));
        // Read is already false, so this assignment changes nothing and writes no record: five
        // assignments, four log records.
        right.Read = false;

        Assert.Equal(4, host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("AccessControlRightSetting:").Count());
    }

    [Fact]
    public void AGroupRightFollowsTheOneAboveUntilItIsOverridden()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        // Hex bolts is created after the catalog right exists, yet it still gets an inherited
        // right of its own.
        var right = Run(catalog.Security.AddRightAsync(host.Session.SecurityManager.CreateRole("Designers")));
        var hexBolts = bolts.CreateGroup("Hex bolts");
        right.Read = true;
        var boltsRight = Assert.Single(bolts.Security.Rights);
        var hexRight = Assert.Single(hexBolts.Security.Rights);

        // An inherited right cannot be changed on its own: CanChangeRead is false, and a write
        // throws and is logged once.
        Assert.False(boltsRight.CanChangeRead);
        Assert.Throws<WrappersException>(() => boltsRight.ReadWrite = true);
        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("GroupRoleRightAsigning_Error:"));

        // Overriding detaches Bolts from the catalog, so its own ReadWrite sticks and Hex bolts
        // follows Bolts rather than the catalog. Clearing Read on the catalog then leaves Bolts
        // untouched.
        boltsRight.IsOverridden = true;
        boltsRight.ReadWrite = true;
        right.Read = false;

        Assert.True(boltsRight.CanChangeRead);
        Assert.Equal((true, true), (boltsRight.Read, hexRight.ReadWrite));
        Assert.False(right.Read);
        // Dropping the override puts Bolts back in line with the catalog, whose Read is now false,
        // and Hex bolts follows down the chain.
        boltsRight.IsOverridden = false;
        Assert.False(hexRight.Read);
    }

    [Fact]
    public void AReferenceAdministratorHasEveryRightBelowAndItCannotBeChanged()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var role = host.Session.SecurityManager.CreateRole("Designers");
        var right = Run(catalog.Security.AddRightAsync(role));
        // A newly added right grants nothing until a level is set.
        Assert.False(right.Read);

        // The same role now administers the whole reference, which forces every level on the
        // catalog right and locks it, so setting Read throws.
        Run(reference.Security.AddRightAsync(role));

        Assert.True(right.IsOverriddenByReferenceAdministratorRight);
        Assert.True(right.CreatingDeleting);
        Assert.False(right.CanChangeCreatingDeleting);
        Assert.Throws<WrappersException>(() => right.Read = false);
    }

    [Fact]
    public void ARightIsGivenOnceAndOnlyToARole()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var role = security.CreateRole("Designers");
        Run(catalog.Security.AddRightAsync(role));

        // These operations are only created here; each fails when Run starts it below.
        var again = catalog.Security.AddRightAsync(role);
        var forUser = catalog.Security.AddRightAsync(security.CreateUser("ivanov", "secret", false));
        var removeMissing = catalog.Security.RemoveRightAsync(security.CreateRole("Others"));

        // A second right for the same role fails and leaves the operation in the Error state.
        Assert.Throws<WrappersException>(() => Run(again));
        Assert.Equal(AsyncOperationState.Error, again.OperationState);
        // A user is not a role, and adding a right for one fails with InvalidCastException rather
        // than WrappersException.
        Assert.Throws<InvalidCastException>(() => Run(forUser));
        // Removing a right the role never had fails as well.
        Assert.Throws<WrappersException>(() => Run(removeMissing));
        Run(reference.Security.AddRightAsync(role));
        // A duplicate reference administrator right fails with its own log prefix.
        Assert.Throws<WrappersException>(() => Run(reference.Security.AddRightAsync(role)));
        var log = host.Session.Objects.EventLogRoot;
        // Two catalog additions failed above, yet the test expects a single record with this
        // prefix, and the original right is still the only one.
        Assert.Single(log.FindEventRecordsContainsMessage("AccessControlRightAddingFailed:"));
        Assert.Single(log.FindEventRecordsContainsMessage("AccessControlRightRemovingFailed:"));
        Assert.Single(log.FindEventRecordsContainsMessage("ReferenceAssignedRoleAdminAddingError:"));
        Assert.Single(catalog.Security.Rights);
    }

    [Fact]
    public void ConceptRightsFollowTheItemRightUntilOverridden()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolt = objects.CreateConcept("Bolt", "BOLT");
        var role = host.Session.SecurityManager.CreateRole("Designers");
        var right = Run(catalog.Security.AddRightAsync(role));
        // ReadWrite is set before the concept security exists; the concept right created next
        // follows it.
        right.ReadWrite = true;

        // AddSecurityFor creates concept-level security under the catalog, holding a right for the
        // role that has a catalog right.
        var conceptSecurity = catalog.Security.AddSecurityFor(bolt);
        var conceptRight = Assert.Single(conceptSecurity.Rights);

        Assert.Same(bolt, conceptSecurity.Concept);
        Assert.Same(conceptSecurity, Assert.Single(catalog.Security.SecurityConcepts));
        Assert.Same(role, conceptRight.Subject);
        Assert.Equal((true, true, false), (conceptRight.Read, conceptRight.ReadWrite, conceptRight.CanChangeRead));
        // Like a group right, a concept right is locked while it inherits.
        Assert.Throws<WrappersException>(() => conceptRight.Read = false);

        // Once overridden, the concept right keeps Read but drops ReadWrite, and clearing Read on
        // the catalog no longer reaches it. The override and the single level change each log one
        // record.
        conceptRight.IsOverridden = true;
        conceptRight.ReadWrite = false;
        right.Read = false;
        Assert.Equal((true, false), (conceptRight.Read, conceptRight.ReadWrite));
        Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("AccessControlConceptRightOverridingAllowed:"));
        Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("AccessControlConceptRightSetting:"));

        // Security for a concept can be added only once. After the concept is deleted,
        // AddSecurityFor returns null instead of throwing.
        Assert.Throws<WrappersException>(() => catalog.Security.AddSecurityFor(bolt));
        catalog.Security.RemoveSecurityFor(bolt);
        Assert.Empty(catalog.Security.SecurityConcepts);
        bolt.Delete();
        Assert.Null(catalog.Security.AddSecurityFor(bolt));
    }

    [Fact]
    public void RecalculatingAllRightsBringsAMovedGroupInLineWithItsNewCatalog()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var fasteners = reference.CreateCatalog("Fasteners");
        var tools = reference.CreateCatalog("Tools");
        var bolts = fasteners.CreateGroup("Bolts");
        var designers = host.Session.SecurityManager.CreateRole("Designers");
        var fitters = host.Session.SecurityManager.CreateRole("Fitters");
        Run(fasteners.Security.AddRightAsync(designers)).Read = true;
        Run(tools.Security.AddRightAsync(fitters)).ReadWrite = true;

        // The move keeps the right the group inherited from Fasteners. Only a full recalculation
        // replaces it with the right inherited from Tools, here Fitters with ReadWrite.
        Assert.True(bolts.MoveTo(tools));
        Assert.Same(designers, Assert.Single(bolts.Security.Rights).Subject);
        Run(host.Session.Storage.RecalculateAllRightsAsync());

        var right = Assert.Single(bolts.Security.Rights);
        Assert.Same(fitters, right.Subject);
        Assert.True(right.ReadWrite);
    }

    [Fact]
    public void SecuritiesTellWhenWhatTheCurrentUserMayDoCanHaveChanged()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var role = host.Session.SecurityManager.CreateRole("Designers");
        var right = Run(catalog.Security.AddRightAsync(role));
        var changes = new List<string>();
        // Records the property name of each event on the two securities. Events that are not
        // PropertyEvent add null, so the Distinct check below also shows no other events arrived.
        var subscriber = new Subscriber(host.Registry.SubscriptionsManager) { EventProcessing = (_, _, _, e) => changes.Add((e as PropertyEvent)?.PropertyName) };
        subscriber.SubscribeTo(reference.Security);
        subscriber.SubscribeTo(bolts.Security);

        right.CreatingDeleting = true;
        // Raising the catalog right to CreatingDeleting notifies only the group's
        // create-and-delete flag, and nothing else reaches either subscription.
        Assert.Equal(new[] { nameof(IGroupSecurity.CurrentUserCanCreateAndDeleteChildItems) }, changes.Distinct());
        Assert.True(bolts.Security.CurrentUserCanCreateAndDeleteChildItems);

        changes.Clear();
        // Making the role a reference administrator changes whether the reference structure may be
        // edited, which the reference security reports.
        Run(reference.Security.AddRightAsync(role));
        Assert.Contains(nameof(IReferenceSecurity.CurrentUserCanEditReferenceStructure), changes);
    }

    [Fact]
    public void RightsOperationsEndAtFullPercent()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        catalog.CreateGroup("Bolts").CreateGroup("Hex bolts");
        catalog.CreateGroup("Nuts");
        var role = host.Session.SecurityManager.CreateRole("Designers");

        // Each pass runs a fresh set of operations one way, by Execute or by the Run helper. They
        // run in an order where each removal follows its matching addition.
        foreach (var run in new Action<IAsyncOperation>[] { o => o.Execute(), Run })
        {
            var operations = new IAsyncOperation[]
            {
                catalog.Security.AddRightAsync(role), catalog.Security.RemoveRightAsync(role), reference.Security.AddRightAsync(role),
                reference.Security.RemoveRightAsync(role), host.Session.Storage.RecalculateAllRightsAsync(),
            };
            foreach (var operation in operations)
            {
                run(operation);
            }
            // Every operation, the recalculation over the three groups included, ends with Percent
            // at 100.
            Assert.All(operations, operation => Assert.Equal(100, operation.Percent));
        }

        // An aborted operation stops counting when it ends: a later one over the same items runs whole.
        var aborted = catalog.Security.AddRightAsync(role);
        // Abort comes before Execute; the check that follows is on the removal, not on the aborted
        // operation.
        aborted.Abort();
        aborted.Execute();
        var removal = catalog.Security.RemoveRightAsync(role);
        removal.Execute();
        Assert.Equal(100, removal.Percent);
    }
}
