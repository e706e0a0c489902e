// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable
{
    public interface ITable { }
    public interface ITableCell { }
    public interface ITableCellValue { }
    public interface ITableColumn { }
    public interface ITableRow { }
    public enum OrderType { Asc, Desc, None }
    public class TableCellValue { }
}
