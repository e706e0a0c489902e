// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories
{
    public interface IElementFactory : IModelObject, IIdentificable, IStoreable, IAbleToDie, ICodeableApiObject, IAbsoluteCodeableApiObject, IDeleteable
    {
        IGroup Group { get; }
        IModelCollection<IElementFactoryTable> ElementFactoryTables { get; }
        IModelCollection<IViewpointTableDefinition> TemplateViewpointTableDefinitions { get; }
        IModelCollection<IContractPropertySource> LocationContractPropertySources { get; }
        void AddLocationContractPropertySource(IContractPropertySource contractPropertySource);
        void RemoveLocationContractPropertySource(IContractPropertySource contractPropertySource);
        IElementFactoryTable CreateElementFactoryTable();
        IViewpointTableDefinition CreateTemplateViewpointTableDefinition();
    }

    public interface IElementFactoryTable : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IStructureItemWithTableSettings,
        IPropertyOwnerScope, IAbsoluteCodeableApiObject, IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveName
    {
        IElementFactory ElementFactory { get; }
        string Prefix { get; set; }
        IModelCollection<IElementFactoryTableRow> ElementFactoryTableRows { get; }
        IModelCollection<IContract> CoreContracts { get; }
        IModelCollection<IContractPropertySource> CoreContractPropertySources { get; }
        IModelCollection<IUser> UsersWithOwnTableSettings { get; }
        void AddCoreContractPropertySource(IContractPropertySource contractPropertySource);
        void RemoveCoreContractPropertySource(IContractPropertySource contractPropertySource);
        IElementFactoryTableRow CreateElementFactoryTableRow();
    }

    public interface IElementFactoryTableRow : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwner, IPropertyValueOwner,
        IAbsoluteCodeableApiObject, IAbleToHaveId, IDeleteable
    {
        Guid Guid { get; set; }
        IElementFactoryTable ElementFactoryTable { get; }
        IModelCollection<IProperty> CoreProperties { get; }
        IModelCollection<IViewpointFactoryTable> ViewpointFactoryTables { get; }
        IViewpointFactoryTable CreateViewpointFactoryTable();
    }

    public interface IViewpointFactoryTable : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IAbleToHaveId, IDeleteable
    {
        string GroupName { get; set; }
        IElementFactoryTableRow ElementFactoryTableRow { get; }
        IModelCollection<IViewpointFactoryTableRow> ViewpointFactoryTableRows { get; }
        IViewpointFactoryTableRow CreateViewpointFactoryTableRow();
    }

    public interface IViewpointFactoryTableRow : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwner, IPropertyValueOwner, IAbleToHaveId, IDeleteable
    {
        IViewpointFactoryTable ViewpointFactoryTable { get; }
    }

    public interface IViewpointTableDefinition : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IAbleToHaveId, IDeleteable
    {
        IElementFactory ElementFactory { get; }
        bool IsReverseOrder { get; set; }
    }
}
