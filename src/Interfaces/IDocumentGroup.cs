using System;
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Extensions.Common;
using Welletec.Polynom.Wrapper.Extensions.Specific;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Document group - contains documents and has own properties collection.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDocumentGroup : IMultiGroup, IReferenceEntry, IDeleteableApiObject, IConceptAppointer, IGroupWithSecurity, IFormulaAppointer, IAbleToHaveClassId, IAbleToHaveIcon, IDocumentGroupOwner
	{
		/// <summary>
		/// Parent group.
		/// </summary>
		IDocumentGroup? ParentGroup { get; }

		/// <summary>
		/// Parent catalog.
		/// </summary>
		IDocumentCatalog? ParentCatalog { get; }

		/// <summary>
		/// Documents in the document groups.
		/// </summary>
		IModelCollection<IDocument> Documents { get; }

		/// <summary>
		/// Calculated column values
		/// </summary>
		IReadOnlyList<IStatisticItem> Statistic { get; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected documents group.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup WrapperDocumentGroup { get; }

		/// <summary>
		/// Add a document.
		/// </summary>
		/// <param name="document">A document.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IMultiCatalogedItem AddDocument(IDocument document);

		/// <summary>
		/// Add a document and specify an identifier for the document binding in this group.
		/// </summary>
		/// <param name="document">Document.</param>
		/// <param name="multiCatalogedItemId">An identifier.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IMultiCatalogedItem AddDocument(IDocument document, Guid multiCatalogedItemId);

		/// <summary>
		/// Remove a document.
		/// </summary>
		/// <param name="document">A document.</param>
		/// <returns>Returns <c>true</c>, in case of success, otherwise - <c>false</c>.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		bool RemoveDocument(IDocument document);

		/// <summary>
		/// Copies the document group to another owner.
		/// </summary>
		/// <param name="groupOwner">The destination document group owner.</param>
		/// <param name="nameOfTheCopy">A name of a copy.</param>
		/// <param name="options">Copying options.</param>
		/// <returns>Returns the created document group copy in case of success, otherwise - null.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IDocumentGroup CopyTo(IDocumentGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options = ClassificationCopyingOptions.None);

		/// <summary>
		/// Determines if the document group can be moved to another document group owner.
		/// </summary>
		/// <param name="groupOwner">The destination document group owner.</param>
		/// <returns>True, if the document group can be moved, otherwise False.</returns>
		bool CanMoveTo(IDocumentGroupOwner groupOwner);

		/// <summary>
		/// Moves the document group to another document group owner.
		/// </summary>
		/// <param name="groupOwner">The destination document group owner.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void MoveTo(IDocumentGroupOwner groupOwner);

		/// <summary>
		/// Create a document.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="description">Description.</param>
		/// <param name="designation">Department designation.</param>
		/// <param name="creationDate">Creation date.</param>
		/// <param name="id">Database ID.</param>
		/// <param name="storageType">Object's storage type.</param>
		/// <param name="protection">Protection for new object.</param>
		/// <returns>Document.</returns>
		IDocument CreateDocument(string name, string? description = null, string? designation = null, DateTime? creationDate = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent, Protection protection = Protection.None);

		/// <summary>
		/// Create a documents subgroup.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="isEntry"></param>
		/// <param name="iconCode">Icon code from standard polynom icons catalog.</param>
		/// <param name="id">Database ID.</param>
		/// <param name="storageType">Object's storage type.</param>
		/// <returns>Document.</returns>
		IDocumentGroup CreateDocumentGroup(string name, bool? isEntry = null, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

// vvvvvv Attention, the code will be regenerated vvvvvv
	}
}
