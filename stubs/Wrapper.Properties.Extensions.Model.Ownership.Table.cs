// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table
{
    public interface IStructureItemWithTableSettings : IModelObject
    {
        IHierarchicalTableSettings TableSettings { get; }
        bool TableSettingsAreOverriddenForCurrentUser { get; set; }
        IUserTableSettings TableSettingsForCurrentUser { get; }
        IModelCollection<IUser> UsersWithOwnTableSettings { get; }
        IUserTableSettings GetRoleUser(IUser user);
        IUserTableSettings EnsureRoleUser(IUser user);
    }

    public interface ITableSettingsBase : IModelObject
    {
        IModelCollection<ITableColumnDefinition> TableColumnDefinitions { get; }
        ITableColumnDefinition AddTableColumnDefinition(IPropertyQualifier propertyQualifier);
        void RemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition);
        bool CanRemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition);
        int GetTableColumnDefinitionPosition(ITableColumnDefinition tableColumnDefinition);
        void MoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition, int newPosition);
    }

    public interface IHierarchicalTableSettings : ITableSettingsBase
    {
        IStructureItemWithTableSettings StructureItem { get; }
        IStructureItemWithTableSettings InheritedFrom { get; }
        bool IsOverridden { get; set; }
        bool Inherit { get; set; }
    }

    public interface IUserTableSettings : ITableSettingsBase
    {
        IStructureItemWithTableSettings StructureItem { get; }
    }

    public interface ITableColumnDefinition : IModelObject, IAbleToHaveId
    {
        IPropertyQualifier PropertyQualifier { get; }
        IMeasureUnit MeasureUnit { get; set; }
        int Width { get; set; }
    }
}
