// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.

using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties
{
    public interface ITablePropertyDefinition : IPropertyDefinition, IContract
    {
        IModelCollection<ITablePropertyDefinitionColumn> Columns { get; }
        ITablePropertyDefinitionColumn GetTablePropertyDefinitionColumn(IPropertySource propertySource);
        ITablePropertyValue EnsurePropertyValue(IContract contract, IPropertyOwner owner);
        bool RemovePropertyValue(IContract contract, IPropertyOwner owner);
    }

    public interface ITablePropertyDefinitionColumn : IContractPropertySource
    {
        ITablePropertyDefinition TablePropertyDefinition { get; }
        bool IsUniqueInTable { get; set; }
        ISetIsUniquePropertyAsyncOperation CreateSetIsUniqueInTableAsyncOperation();
        IResetIsUniquePropertyAsyncOperation CreateResetIsUniqueInTableAsyncOperation();
    }

    public interface ITablePropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IFormulaAppointer
    {
        IPropertyOwner Owner { get; }
        IPropertyQualifier Qualifier { get; }
        IModelCollection<ITablePropertyValueColumn> Columns { get; }
        IModelCollection<ITablePropertyRow> Rows { get; }
        IAbstractValue[][] Value { get; }
        ITablePropertyRow AddRow();
        byte[] ToBytes();
    }

    public interface ITablePropertyValueColumn : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        ITablePropertyValue OwnerValue { get; }
        ITablePropertyDefinitionColumn TablePropertyDefinitionColumn { get; }
        IFormula Formula { get; set; }
        bool IsFormulaOverriddenByNull { get; set; }
        IMeasureUnit MeasureUnit { get; set; }
        int Width { get; set; }
    }

    public interface ITablePropertyRow : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IDeleteable, IPropertyOwner, IPropertyValueOwner
    {
        IPropertyOwner Owner { get; }
        ITablePropertyValue OwningValue { get; }
        int Position { get; set; }
    }
}
