// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.

using Welletec.Polynom.Engine.Core.Entity.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security
{
    public interface IStructureItemWithSecurity : IStructureItem
    {
        IStructureSecurity Security { get; }
        IModelCollection<IStructureItemWithSecurity> ChildrenSecuritableStructureItems { get; }
    }

    public interface ICatalogWithSecurity : IStructureItemWithSecurity
    {
        new ICatalogSecurity Security { get; }
    }

    public interface IGroupWithSecurity : IStructureItemWithSecurity
    {
        new IGroupSecurity Security { get; }
    }

    public interface IStructureSecurity : IModelObject
    {
        IStructureItemWithSecurity StructureItem { get; }
        IModelCollection<IStructureRight> Rights { get; }
        IModelCollection<IStructureConceptSecurity> SecurityConcepts { get; }
        IModelCollection<IStructureSecurity> ChildrenSecurities { get; }
        bool CurrentUserCanEditSecuritySettings { get; }
        IStructureRightStorable AddRight(ISecurityAccessSubject subject);
        void RemoveRight(ISecurityAccessSubject subject);
        IStructureConceptSecurity CreateConceptSecurity(IConcept concept);
        void DeleteConceptSecurity(IConcept concept);
    }

    public interface ICatalogSecurity : IStructureSecurity { }

    public interface IGroupSecurity : IStructureSecurity
    {
        bool CurrentUserCanCreateAndDeleteChildItems { get; }
        new IModelCollection<IGroupRight> Rights { get; }
    }

    // The stored record behind a structure right.
    public interface IStructureRightStorable { }

    public interface IStructureRight : IModelObject
    {
        IStructureSecurity Security { get; }
        ISecurityAccessSubject Subject { get; }
        IStructureRightStorable RealRight { get; }
        bool Read { get; set; }
        bool ReadWrite { get; set; }
        bool CreatingDeleting { get; set; }
        bool CanChangeRead { get; }
        bool CanChangeReadWrite { get; }
        bool CanChangeCreatingDeleting { get; }
        bool IsOverriddenByReferenceAdministratorRight { get; }
    }

    public interface IGroupRight : IStructureRight
    {
        bool IsOverridden { get; set; }
    }

    // The stored record behind a structure security, pointing at the secured item.
    public interface IStructureSecurityStorable
    {
        IStructureItemWithSecurity SecurityObject { get; }
    }

    public interface IStructureConceptSecurity : IModelObject
    {
        IConcept Concept { get; }
        IStructureSecurity StructureSecurity { get; }
        IStructureSecurityStorable StructureSecurityStorable { get; }
        IModelCollection<IStructureConceptRight> Rights { get; }
    }

    public interface IStructureConceptRight : IModelObject
    {
        IStructureConceptSecurity Security { get; }
        ISecurityAccessSubject Subject { get; }
        bool Read { get; set; }
        bool ReadWrite { get; set; }
        bool IsOverridden { get; set; }
        bool CanChangeRead { get; }
        bool CanChangeReadWrite { get; }
        bool IsOverriddenByReferenceAdministratorRight { get; }
    }

    public interface IReferenceSecurity : IModelObject
    {
        IReference Reference { get; }
        IModelCollection<IReferenceRight> Rights { get; }
        bool CurrentUserCanEditReferenceStructure { get; }
        IModelCollection<IStructureSecurity> ChildrenCatalogSecurities { get; }
        IReferenceRight AddRight(IRole role);
        void RemoveRight(ISecurityAccessSubject subject);
        void RecalculateAllRightsWholeHierarchy();
    }

    public interface IReferenceRight : IModelObject
    {
        ISecurityAccessSubject Subject { get; }
    }

    // The rules shared by the rights: who the current user is and whether a subject stands for it, and whether a role
    // administers a reference (which gives it every right below the reference and takes the rights out of editing).
    internal static class RightRules
    {
        public static IUser CurrentUser(CommonModelRegistry registry) =>
            registry.GetObjects<ISecurityManager>().FirstOrDefault()?.CurrentUser;

        public static bool IsOfCurrentUser(CommonModelRegistry registry, ISecurityAccessSubject subject)
        {
            var user = CurrentUser(registry);
            return user != null && (subject == user || subject is IRole role && user.AllRoles.Contains(role));
        }

        public static bool IsReferenceAdministrator(IReference reference, ISecurityAccessSubject subject) =>
            reference.Security.Rights.Any(right => right.Subject == subject);

        public static bool CanCurrentUserEdit(CommonModelRegistry registry, IReference reference)
        {
            var user = CurrentUser(registry);
            return user != null && (user.IsAdministrator || reference.Security.Rights.Any(right => IsOfCurrentUser(registry, right.Subject)));
        }

        // A change of rights is told to the item and to everything below it, whose rights may follow.
        public static void Announce(CommonModelRegistry registry, IStructureItemWithSecurity item)
        {
            registry.SubscriptionsManager.EmitEvent(item.Data, new RightChangedEvent());
            foreach (var child in item.ChildrenSecuritableStructureItems)
            {
                Announce(registry, child);
            }
        }
    }

    // The roles that administer a reference, and the securities of its catalogs.
    public class ReferenceSecurity : ModelObject, IReferenceSecurity, IMadeOnRead
    {
        private readonly ModelCollection<IReferenceRight> _rights;

        public ReferenceSecurity(CommonModelRegistry registry, IReference reference) : base(registry, "ReferenceSecurity")
        {
            Reference = reference;
            _rights = new ModelCollection<IReferenceRight>(SubscriptionsManager);
        }

        public IReference Reference { get; }
        public IModelCollection<IReferenceRight> Rights => _rights;
        public bool CurrentUserCanEditReferenceStructure => RightRules.CanCurrentUserEdit(Registry, Reference);
        public IModelCollection<IStructureSecurity> ChildrenCatalogSecurities =>
            new ModelCollection<IStructureSecurity>(SubscriptionsManager, Reference.Catalogs.OfType<ICatalogWithSecurity>().Select(c => (IStructureSecurity)c.Security));

        public IReferenceRight AddRight(IRole role)
        {
            if (role == null || !role.IsAlive)
            {
                throw new ArgumentException("A live role is needed.", nameof(role));
            }
            if (_rights.Any(right => right.Subject == role))
            {
                throw new WrappersException($"The role '{role.Name}' administers the reference '{Reference.Name}' already.");
            }
            var added = new ReferenceRight(Registry, role);
            _rights.Assign(_rights.Append(added));
            Announce();
            return added;
        }

        public void RemoveRight(ISecurityAccessSubject subject)
        {
            var right = _rights.FirstOrDefault(r => r.Subject == subject)
                ?? throw new WrappersException("The subject does not administer the reference.");
            _rights.Assign(_rights.Where(r => r != right));
            ((ModelObject)right).Delete();
            Announce();
            // The role may have held rights on the definitions through the reference: each one is told so and reported done.
            foreach (var definition in Registry.GetObjects<IModelObject>().Where(o => o is IConcept or ILinkDefinition or IPropertyDefinition or IMeasureEntity))
            {
                SubscriptionsManager.EmitEvent(definition, new RightChangedEvent());
                SubscriptionsManager.EmitEvent(definition, new AsyncOperationItemProcessedEvent());
            }
        }

        // Brings the rights of every catalog and group below in line with the items above them.
        public void RecalculateAllRightsWholeHierarchy()
        {
            var dead = _rights.Where(right => !right.Subject.IsAlive).ToList();
            if (dead.Count > 0)
            {
                _rights.Assign(_rights.Except(dead));
                dead.ForEach(right => ((ModelObject)right).Delete());
            }
            foreach (StructureSecurity security in ChildrenCatalogSecurities)
            {
                security.Recalculate();
            }
            Announce();
            SubscriptionsManager.EmitEvent(this, new AsyncOperationItemProcessedEvent());
        }

        protected override void OnDeleted() => _rights.ToList().ForEach(right => ((ModelObject)right).Delete());

        private void Announce()
        {
            SubscriptionsManager.EmitEvent(Reference.Data, new RightChangedEvent());
            foreach (var catalog in Reference.Catalogs.OfType<IStructureItemWithSecurity>())
            {
                RightRules.Announce(Registry, catalog);
            }
            ReportDone(ChildrenCatalogSecurities);
        }

        // The catalogs and groups below, told of the change, are each reported done.
        private void ReportDone(IEnumerable<IStructureSecurity> securities)
        {
            foreach (var security in securities)
            {
                SubscriptionsManager.EmitEvent(security, new AsyncOperationItemProcessedEvent());
                ReportDone(security.ChildrenSecurities);
            }
        }
    }

    public class ReferenceRight : ModelObject, IReferenceRight
    {
        public ReferenceRight(CommonModelRegistry registry, ISecurityAccessSubject subject) : base(registry, "ReferenceRight")
        {
            Subject = subject;
        }

        public ISecurityAccessSubject Subject { get; }
    }

    // The rights of the subjects on a catalog or group, and the securities of its concepts. A right of a catalog
    // reaches every group below it; a group's right follows the one above it unless it is overridden there.
    public abstract class StructureSecurity : ModelObject, IStructureSecurity, IStructureSecurityStorable, IMadeOnRead
    {
        private readonly ModelCollection<IStructureRight> _rights;
        private readonly ModelCollection<IStructureConceptSecurity> _securityConcepts;

        protected StructureSecurity(CommonModelRegistry registry, string kind, IStructureItemWithSecurity structureItem) : base(registry, kind)
        {
            StructureItem = structureItem;
            _rights = new ModelCollection<IStructureRight>(SubscriptionsManager);
            _securityConcepts = new ModelCollection<IStructureConceptSecurity>(SubscriptionsManager);
        }

        public IStructureItemWithSecurity StructureItem { get; }
        public IStructureItemWithSecurity SecurityObject => StructureItem;
        public IModelCollection<IStructureRight> Rights => _rights;
        public IModelCollection<IStructureConceptSecurity> SecurityConcepts => _securityConcepts;
        public IModelCollection<IStructureSecurity> ChildrenSecurities =>
            new ModelCollection<IStructureSecurity>(SubscriptionsManager, StructureItem.ChildrenSecuritableStructureItems.Select(item => item.Security));
        public bool CurrentUserCanEditSecuritySettings => RightRules.CanCurrentUserEdit(Registry, StructureItem.StructureItemReference);

        // The security of the item above, whose rights those here follow; none for a catalog.
        public abstract StructureSecurity Parent { get; }

        public IStructureRight GetRight(ISecurityAccessSubject subject) => _rights.FirstOrDefault(right => right.Subject == subject);

        public IStructureRightStorable AddRight(ISecurityAccessSubject subject)
        {
            if (subject == null || !subject.IsAlive)
            {
                throw new ArgumentException("A live subject is needed.", nameof(subject));
            }
            if (GetRight(subject) != null)
            {
                throw new WrappersException("The subject has a right on the item already.");
            }
            var right = (StructureRight)Put(subject);
            RightRules.Announce(Registry, StructureItem);
            return right.RealRight;
        }

        public void RemoveRight(ISecurityAccessSubject subject)
        {
            if (GetRight(subject) == null)
            {
                throw new WrappersException("The subject has no right on the item.");
            }
            Drop(subject);
            RightRules.Announce(Registry, StructureItem);
        }

        public IStructureConceptSecurity CreateConceptSecurity(IConcept concept)
        {
            if (concept == null || !concept.IsAlive)
            {
                throw new ArgumentException("A live concept is needed.", nameof(concept));
            }
            if (_securityConcepts.Any(security => security.Concept == concept))
            {
                throw new WrappersException($"The item has a security for the concept '{concept.Name}' already.");
            }
            var conceptSecurity = new StructureConceptSecurity(Registry, this, concept);
            _securityConcepts.Assign(_securityConcepts.Append(conceptSecurity));
            return conceptSecurity;
        }

        public void DeleteConceptSecurity(IConcept concept)
        {
            var conceptSecurity = _securityConcepts.FirstOrDefault(security => security.Concept == concept)
                ?? throw new WrappersException("The item has no security for the concept.");
            _securityConcepts.Assign(_securityConcepts.Where(security => security != conceptSecurity));
            ((ModelObject)conceptSecurity).Delete();
        }

        // The item and those below get a right for each live subject of the item above, and lose the others.
        internal void Recalculate(bool deep = true)
        {
            var subjects = Parent?.Rights.Select(right => right.Subject) ?? _rights.Select(right => right.Subject);
            var wanted = subjects.Where(subject => subject.IsAlive).ToList();
            foreach (var right in _rights.Where(right => !wanted.Contains(right.Subject)).ToList())
            {
                Drop(right.Subject, false);
            }
            foreach (var subject in wanted.Where(subject => GetRight(subject) == null))
            {
                Put(subject, false);
            }
            if (deep)
            {
                foreach (StructureSecurity child in ChildrenSecurities)
                {
                    child.Recalculate();
                }
            }
        }

        protected override void OnDeleted()
        {
            foreach (var item in _rights.Cast<ModelObject>().Concat(_securityConcepts.Cast<ModelObject>()).ToList())
            {
                item.Delete();
            }
        }

        protected abstract StructureRight NewRight(ISecurityAccessSubject subject);
        protected virtual void Assign(IEnumerable<IStructureRight> rights) => _rights.Assign(rights);

        private IStructureRight Put(ISecurityAccessSubject subject, bool deep = true)
        {
            var right = GetRight(subject);
            if (right == null)
            {
                right = NewRight(subject);
                Assign(_rights.Append(right));
                foreach (var conceptSecurity in _securityConcepts.Cast<StructureConceptSecurity>())
                {
                    conceptSecurity.Put(subject);
                }
            }
            if (deep)
            {
                foreach (StructureSecurity child in ChildrenSecurities)
                {
                    child.Put(subject);
                    SubscriptionsManager.EmitEvent(child, new AsyncOperationItemProcessedEvent());
                }
            }
            return right;
        }

        private void Drop(ISecurityAccessSubject subject, bool deep = true)
        {
            var right = GetRight(subject);
            if (right != null)
            {
                Assign(_rights.Where(r => r != right));
                ((ModelObject)right).Delete();
            }
            foreach (var conceptSecurity in _securityConcepts.Cast<StructureConceptSecurity>())
            {
                conceptSecurity.Drop(subject);
            }
            if (deep)
            {
                foreach (StructureSecurity child in ChildrenSecurities)
                {
                    child.Drop(subject);
                    SubscriptionsManager.EmitEvent(child, new AsyncOperationItemProcessedEvent());
                }
            }
        }

    }

    public class CatalogSecurity : StructureSecurity, ICatalogSecurity
    {
        public CatalogSecurity(CommonModelRegistry registry, ICatalogWithSecurity catalog) : base(registry, "CatalogSecurity", catalog) { }

        public override StructureSecurity Parent => null;
        protected override StructureRight NewRight(ISecurityAccessSubject subject) => new StructureRight(Registry, "StructureRight", this, subject);
    }

    public class GroupSecurity : StructureSecurity, IGroupSecurity
    {
        private readonly Func<IStructureItemWithSecurity> _parentItem;
        private readonly ModelCollection<IGroupRight> _groupRights;

        // A new group takes a right for each subject of the item above it.
        public GroupSecurity(CommonModelRegistry registry, IGroupWithSecurity group, Func<IStructureItemWithSecurity> parentItem) : base(registry, "GroupSecurity", group)
        {
            _parentItem = parentItem;
            _groupRights = new ModelCollection<IGroupRight>(SubscriptionsManager);
            Recalculate(false);
        }

        public override StructureSecurity Parent => (StructureSecurity)_parentItem().Security;
        IModelCollection<IGroupRight> IGroupSecurity.Rights => _groupRights;

        public bool CurrentUserCanCreateAndDeleteChildItems =>
            CurrentUserCanEditSecuritySettings
            || Rights.Any(right => right.CreatingDeleting && RightRules.IsOfCurrentUser(Registry, right.Subject));

        protected override StructureRight NewRight(ISecurityAccessSubject subject) => new GroupRight(Registry, this, subject);

        protected override void Assign(IEnumerable<IStructureRight> rights)
        {
            var list = rights.ToList();
            base.Assign(list);
            _groupRights.Assign(list.Cast<IGroupRight>());
        }
    }

    // One subject's level on a catalog: read, then read-write, then creating-deleting; each level holds those below.
    public class StructureRight : ModelObject, IStructureRight, IStructureRightStorable
    {
        protected const int None = 0, ReadLevel = 1, ReadWriteLevel = 2, CreatingDeletingLevel = 3;
        private int _level;

        public StructureRight(CommonModelRegistry registry, string kind, StructureSecurity security, ISecurityAccessSubject subject) : base(registry, kind)
        {
            Security = security;
            Subject = subject;
        }

        public IStructureSecurity Security { get; }
        public ISecurityAccessSubject Subject { get; }
        public IStructureRightStorable RealRight => this;

        public bool IsOverriddenByReferenceAdministratorRight => RightRules.IsReferenceAdministrator(Security.StructureItem.StructureItemReference, Subject);

        // An administrator of the reference has every right.
        public int Level => IsOverriddenByReferenceAdministratorRight ? CreatingDeletingLevel : OwnLevel;
        protected virtual int OwnLevel => _level;

        public bool Read { get => Level >= ReadLevel; set => SetLevel(value ? Math.Max(OwnLevel, ReadLevel) : None); }
        public bool ReadWrite { get => Level >= ReadWriteLevel; set => SetLevel(value ? Math.Max(OwnLevel, ReadWriteLevel) : Math.Min(OwnLevel, ReadLevel)); }
        public bool CreatingDeleting { get => Level >= CreatingDeletingLevel; set => SetLevel(value ? CreatingDeletingLevel : Math.Min(OwnLevel, ReadWriteLevel)); }

        public bool CanChangeRead => CanChange;
        public bool CanChangeReadWrite => CanChange;
        public bool CanChangeCreatingDeleting => CanChange;
        protected virtual bool CanChange => !IsOverriddenByReferenceAdministratorRight && Security.CurrentUserCanEditSecuritySettings;

        private void SetLevel(int level)
        {
            if (!CanChange)
            {
                throw new WrappersException("The right cannot be changed here.");
            }
            _level = level;
            Changed(nameof(Read));
            Changed(nameof(ReadWrite));
            Changed(nameof(CreatingDeleting));
            RightRules.Announce(Registry, Security.StructureItem);
        }

        protected void KeepLevel(int level) => _level = level;
    }

    // A group's right follows the right of the same subject above it until it is overridden here.
    public class GroupRight : StructureRight, IGroupRight
    {
        private bool _isOverridden;

        public GroupRight(CommonModelRegistry registry, GroupSecurity security, ISecurityAccessSubject subject) : base(registry, "GroupRight", security, subject) { }

        public bool IsOverridden
        {
            get => _isOverridden;
            set
            {
                if (value == _isOverridden)
                {
                    return;
                }
                if (!Security.CurrentUserCanEditSecuritySettings)
                {
                    throw new WrappersException("The current user cannot edit the rights of the group.");
                }
                if (value)
                {
                    KeepLevel(OwnLevel);
                }
                _isOverridden = value;
                Changed(nameof(IsOverridden));
                RightRules.Announce(Registry, Security.StructureItem);
            }
        }

        protected override int OwnLevel => _isOverridden ? base.OwnLevel : (((GroupSecurity)Security).Parent.GetRight(Subject) as StructureRight)?.Level ?? None;
        protected override bool CanChange => _isOverridden && base.CanChange;
    }

    // The rights of the subjects on the elements of one concept within a catalog or group.
    public class StructureConceptSecurity : ModelObject, IStructureConceptSecurity
    {
        private readonly ModelCollection<IStructureConceptRight> _rights;

        public StructureConceptSecurity(CommonModelRegistry registry, StructureSecurity structureSecurity, IConcept concept) : base(registry, "StructureConceptSecurity")
        {
            StructureSecurity = structureSecurity;
            Concept = concept;
            _rights = new ModelCollection<IStructureConceptRight>(SubscriptionsManager, structureSecurity.Rights.Select(right => new StructureConceptRight(registry, this, right.Subject)));
        }

        public IConcept Concept { get; }
        public IStructureSecurity StructureSecurity { get; }
        public IStructureSecurityStorable StructureSecurityStorable => (IStructureSecurityStorable)StructureSecurity;
        public IModelCollection<IStructureConceptRight> Rights => _rights;

        internal void Put(ISecurityAccessSubject subject) => _rights.Assign(_rights.Append(new StructureConceptRight(Registry, this, subject)));

        internal void Drop(ISecurityAccessSubject subject)
        {
            var right = _rights.FirstOrDefault(r => r.Subject == subject);
            if (right != null)
            {
                _rights.Assign(_rights.Where(r => r != right));
                ((ModelObject)right).Delete();
            }
        }

        protected override void OnDeleted()
        {
            foreach (var right in _rights.ToList())
            {
                ((ModelObject)right).Delete();
            }
        }

    }

    // A subject's read or read-write on the elements of a concept: it follows the subject's right on the item until
    // it is overridden here.
    public class StructureConceptRight : ModelObject, IStructureConceptRight
    {
        private bool _read;
        private bool _readWrite;
        private bool _isOverridden;

        public StructureConceptRight(CommonModelRegistry registry, StructureConceptSecurity security, ISecurityAccessSubject subject) : base(registry, "StructureConceptRight")
        {
            Security = security;
            Subject = subject;
        }

        public IStructureConceptSecurity Security { get; }
        public ISecurityAccessSubject Subject { get; }
        public bool IsOverriddenByReferenceAdministratorRight => RightRules.IsReferenceAdministrator(Security.StructureSecurity.StructureItem.StructureItemReference, Subject);

        public bool Read
        {
            get => IsOverriddenByReferenceAdministratorRight || (_isOverridden ? _read : ItemRight?.Read == true);
            set => Set(value, Read, () => { _read = value; _readWrite &= value; });
        }

        public bool ReadWrite
        {
            get => IsOverriddenByReferenceAdministratorRight || (_isOverridden ? _readWrite : ItemRight?.ReadWrite == true);
            set => Set(value, ReadWrite, () => { _readWrite = value; _read |= value; });
        }

        public bool IsOverridden
        {
            get => _isOverridden;
            set
            {
                if (value == _isOverridden)
                {
                    return;
                }
                if (!Security.StructureSecurity.CurrentUserCanEditSecuritySettings)
                {
                    throw new WrappersException("The current user cannot edit the rights of the item.");
                }
                if (value)
                {
                    (_read, _readWrite) = (Read, ReadWrite);
                }
                _isOverridden = value;
                Changed(nameof(IsOverridden));
            }
        }

        public bool CanChangeRead => _isOverridden && !IsOverriddenByReferenceAdministratorRight && Security.StructureSecurity.CurrentUserCanEditSecuritySettings;
        public bool CanChangeReadWrite => CanChangeRead;

        private IStructureRight ItemRight => ((StructureSecurity)Security.StructureSecurity).GetRight(Subject);

        // Writing the value it has already changes nothing.
        private void Set(bool value, bool current, Action change, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (value == current)
            {
                return;
            }
            if (!CanChangeRead)
            {
                throw new WrappersException("The concept right cannot be changed here.");
            }
            change();
            Changed(name);
        }
    }
}

