// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas
{
    public interface IFormula : IModelObject, IIdentificable, IStoreable, IAbleToDie, IBaseGroupMember, ICodeableApiObject, IAbleToHaveId,
        IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        string Body { get; set; }
        IBaseGroup OwnerBaseGroup { get; set; }
        IFormulaGroup OwnerGroup { get; set; }
        IModelCollection<IFormulaParameter> Parameters { get; }
        IModelCollection<IFormulaAppointer> AllAppointers { get; }
        IModelCollection<IOwnerFormula> InOwnerFormulas { get; }
        IPropertyValueProxy Evaluate(IProperty property);
        IFormula CopyTo(IFormulaGroup formulaGroup, string nameOfCopy);
        bool CanMoveTo(IFormulaGroup destinationGroup);
        void MoveTo(IFormulaGroup destinationGroup);
    }

    public interface IFormulaParameter : IModelObject, IIdentificable, IStoreable, IAbleToDie, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveName
    {
        string Body { get; set; }
        int Position { get; set; }
        IFormula Formula { get; }
    }

    public interface IFormulaGroupOwner
    {
        IModelCollection<IFormulaGroup> FormulaGroups { get; }
        IFormulaGroup CreateFormulaGroup(string name);
        IFormulaGroup CreateFormulaGroup(Guid id, string name);
    }

    public interface IFormulaCatalog : IModelObject, IIdentificable, IStoreable, IAbleToDie, IFormulaGroupOwner, IBaseCatalog, IBaseGroupOwner,
        IAbleToHaveId, IAbleToHaveName
    {
    }

    public interface IFormulaGroup : IModelObject, IIdentificable, IStoreable, IAbleToDie, IFormulaGroupOwner, IBaseGroup, IBaseGroupOwner,
        IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        IModelCollection<IFormula> Formulas { get; }
        IFormulaGroup ParentGroup { get; }
        IBaseGroup BaseParentGroup { get; }
        IFormulaCatalog Catalog { get; }
        bool CanMoveTo(IBaseGroup destinationGroup);
        void MoveTo(IBaseGroup destinationGroup);
    }

    public interface IFormulaTargetQualifier
    {
        string DisplayName { get; }
        IContract Contract { get; }
    }

    public interface IFormulaAppointer
    {
        IModelCollection<IAppointedFormula> AppointedFormulas { get; }
        IModelCollection<IAppointedFormula> AllAppointedFormulas { get; }
        IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula);
        bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula);
        IEnumerable<IFormulaAppointer> SubFormulaAppointers { get; }
        IEnumerable<IPropertyOwner> GetFormulaAppointedOwners();
    }

    public interface IAppointedFormula : IModelObject, IIdentificable, IStoreable, IAbleToDie, IDeleteable
    {
        IFormula Formula { get; }
        IFormulaAppointer FormulaAppointer { get; }
        IFormulaTargetQualifier FormulaTargetQualifier { get; }
        void SetFormula(IFormula formula);
    }

    public interface IOwnerFormula
    {
        IPropertyOwner FormulaOwner { get; }
    }

    public interface IEvaluationPropertyInfo : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IFormula Formula { get; set; }
        IAppointedFormula AppointedFormula { get; }
        IPropertyOwner PropertyOwner { get; }
        IContractPropertySource ContractPropertySource { get; }
        bool UsePropertyValue { get; set; }
        void Evaluate(ICheckProtectionCallback checkProtectionCallback);
    }

    public interface ILinkedPropertyInfo : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        ILinkable LinkableItem { get; set; }
    }
}
