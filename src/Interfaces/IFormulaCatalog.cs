using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// A formulas catalog.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaCatalog : IBaseCatalog, IFormulaGroupOwner
    {
        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaCatalog WrapperFormulaCatalog { get; }

        /// <summary>
        /// Creates a formula group.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="id">Optionaly. Identifier of the group to be created. If wasn't specified Id will generated automatically.</param>
        /// <param name="storageType">Optionally. Database storage type of the group to be created. By default - Persistent.</param>
        IFormulaGroup CreateFormulaGroup(String name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);
    }
}
