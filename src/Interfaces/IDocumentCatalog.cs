using System;
using Welletec.Polynom.Wrapper.Extensions.Specific;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Documents catalog - documents catalogs contains documents groups.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDocumentCatalog : IMultiCatalog, IFormulaAppointer, IConceptAppointer, IReferenceEntry, IPropertyOwnerScope, IDocumentGroupOwner
	{
		/// <summary>
		/// Gets a wrapper object corresponding to the selected documents catalog.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentCatalog WrapperDocumentCatalog { get; }

		/// <summary>
		/// Create new document group.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="isEntry"></param>
		/// <param name="iconCode"></param>
		/// <param name="id">Database ID.</param>
		/// <param name="storageType">Object's storage type</param>
		/// <returns>Documents group.</returns>
		IDocumentGroup CreateDocumentGroup(string name, bool? isEntry = null, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

// vvvvvv Attention, the code will be regenerated vvvvvv
	}
}
