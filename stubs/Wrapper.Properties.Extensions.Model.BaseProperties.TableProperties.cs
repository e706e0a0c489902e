// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties
{
    public interface ITablePropertyDefinition { }
    public interface ITablePropertyDefinitionColumn { }
    public interface ITablePropertyRow { }
    public interface ITablePropertyValue { }
    public interface ITablePropertyValueColumn { }
}
