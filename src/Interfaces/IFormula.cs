using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// A formula.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormula : IDeleteableApiObject, ICodeableApiObject, IBaseGroupMember
    {
        /// <summary>
        /// Body.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        String Body { get; set; }

        /// <summary>
        /// Parameters of the formula.
        /// </summary>
        IModelCollection<IFormulaParameter> Parameters { get; }

        /// <summary>
        /// All the qualifiers that use this formula (excluding auto-assignment).
        /// </summary>
        IModelCollection<IFormulaAppointer> AllAppointers { get; }

        /// <summary>
        /// Group in which the formula is located.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFormulaGroup OwnerGroup { get; set; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormula WrapperFormula { get; }

        /// <summary>
        /// Creates new parameter.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="body">Formulair body.</param>
        /// <param name="id">Optionaly. Identifier of the parameter to be created. If wasn't specified Id will generated automatically.</param>
        /// <param name="storageType">Optionally. Database storage type of the parameter to be created. By default - Persistent.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        IFormulaParameter CreateParameter(string name, string body, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

        /// <summary>
        /// Checks if it is allowed to move the formula to a target formulas group.
        /// </summary>
        /// <param name="destinationGroup">The destination directory.</param>
        /// <returns>Do rights allow to move the object to a target directory.</returns>
        bool CanMoveTo(IFormulaGroup destinationGroup);

        /// <summary>
        /// Executes moving procedure.
        /// </summary>
        /// <param name="destinationGroup">The destination directory.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(IFormulaGroup destinationGroup);

        /// <summary>
        /// Evaluates, the formula (<see cref="Body"/>) and returns the resulting value asynchronously.
        /// </summary>
        /// <returns>The type of value.</returns>
        /// <exception cref="PolynomInternalException">In case when formula evaluator not running or formula body is incorrect.</exception>
        IAsyncOperation EvaluateAsync();

        /// <summary>
        /// Copy formula to formula group with ability to rename a copy.
        /// </summary>
        /// <param name="formulaGroup">Destination formula group.</param>
        /// <param name="nameOfCopy">Name of the copy.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        IFormula CopyTo(IFormulaGroup formulaGroup, string nameOfCopy);

        /// <summary>
        /// Evaluates, the formula (<see cref="Body"/>) and returns the resulting value.
        /// </summary>
        /// <returns>The type of value.</returns>
        /// <exception cref="PolynomInternalException">In case when formula evaluator not running or formula body is incorrect.</exception>
        IPropertyValueData Evaluate(IProperty property);
    }
}
