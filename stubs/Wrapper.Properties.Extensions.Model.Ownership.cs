// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership
{
    public interface IPropertyValueOwnerData
    {
        CoreObjectIdentifier Identifier { get; }
    }

    public interface IPropertyValueOwner : IModelObject
    {
        IPropertyValueOwnerData Data { get; }
    }

    public interface ISinglePropertyValueOwner : IPropertyValueOwner
    {
        IPropertyDefinition GetPropertyDefinition();
    }

    public interface IPropertyOwner : IPropertyValueOwner
    {
        ObjectState ObjectState { get; }
        IModelCollection<IContract> RealizedContracts { get; }
        IModelCollection<IContract> AllContracts { get; }
        IModelCollection<IConcept> InheritedConcepts { get; }
        IModelCollection<IConcept> AutoAppointedConcepts { get; }
        IModelCollection<IProperty> Properties { get; }
        IProperty TileImage { get; }
        IModelCollection<IOwnerScope> Scopes { get; }
        IModelCollection<IOwnerFormula> OwnerFormulaData { get; }
        bool CanRealizeContract(IContract contract);
        bool CanDerealizeContract(IContract contract);
        bool Realizes(IContract contract);
        IContractRealization RealizeContract(IContract contract);
        bool DerealizeContract(IContract contract);
        IContractRealization GetContractRealization(IContract contract);
        IOwnerProperties GetOwnerProperties(bool ignoreEvents);
        IOwnerProperties GetOwnerProperties(OwnerPropertiesOptions options, bool ignoreEvents);
        List<IProperty> GetProperties(OwnerPropertiesOptions options);
        IProperty GetProperty(string propDefCode, IContract contract, bool ignoreEvents);
        IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents);
        IPropertyValue GetPropertyValue(string propDefCode);
        void AddDynamicProperty(IContractPropertySource contractPropertySource);
        byte GetProtection();
    }

    public interface IPropertyQualifier : IAbleToHaveId
    {
        IContract Contract { get; }
        string DisplayName { get; }
        IPropertyDefinition GetPropDef();
    }

    public interface IPropertyValue : IModelObject, IAbleToHaveId
    {
        IPropertyDefinition Definition { get; }
        int Hash { get; }
        Guid GetSignature();
        PropertyValueProxy ToProxy();
    }

    public interface IAssignedPropValue
    {
        IPropertyValue PropertyValue { get; }
    }
}
