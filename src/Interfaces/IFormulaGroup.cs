using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// A formulas group.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaGroup : IBaseGroup, IFormulaGroupOwner
    {
        /// <summary>
        /// <see cref="IFormulaGroup" /> that is parent group.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFormulaGroup ParentGroup { get; }

        /// <summary>
        /// Sets to move a directory to another directory.
        /// </summary>
        /// <param name="destinationGroupOwner">Destination directory.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(IFormulaGroupOwner destinationGroupOwner);

        /// <summary>
        /// Determines that user has rights to move the directory to another directory.
        /// </summary>
        /// <param name="destinationGroupOwner">Destination directory.</param>
        /// <returns>Returns <value>true</value> when move is allowed otherwise returns <value>false</value>.</returns>
        bool CanMoveTo(IFormulaGroupOwner destinationGroupOwner);

        /// <summary>
        /// Wrapper for generated layer.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroup WrapperFormulaGroup { get; }

        /// <summary>
        /// Returns all the formulas.
        /// </summary>
        IModelCollection<IFormula> Formulas { get; }

        /// <overloads>Creates a formula in the group.</overloads>
        /// <summary>
        /// Creates a formula in the group.
        /// </summary>
        /// <param name="id">Optionaly. Identifier of the formula to be created. If wasn't specified Id will generated automatically.</param>
        /// <param name="storageType">Optionally. Database storage type of the formula to be created. By default - Persistent.</param>
        IFormula CreateFormula(String name, String body, String code = null, String description = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

        /// <summary>
        /// Creates a group.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="id">Optionaly. Identifier of the group to be created. If wasn't specified Id will generated automatically.</param>
        /// <param name="storageType">Optionally. Database storage type of the group to be created. By default - Persistent.</param>
        IFormulaGroup CreateFormulaGroup(String name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);
    }
}
