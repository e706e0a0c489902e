// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.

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
}
