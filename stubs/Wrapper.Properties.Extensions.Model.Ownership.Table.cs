// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table
{
    public interface IHierarchicalTableSettings { }
    public interface IStructureItemWithTableSettings { }
    public interface ITableColumnDefinition { }
    public interface ITableSettingsBase { }
    public interface IUserTableSettings { }
}
