using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Document is a structural item, that contains elements and has properties.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDocument : IGroupPropertyOwner,
								 IBaseGroupMember,
								 IAbleToHaveUniqueId,
								 IAbleToHaveId,
								 IAbleToHaveChangeableName,
								 IAbleToHaveName,
								 IAbleToHaveDescription,
								 IDeleteableApiObject,
								 ILocateableApiObject,
								 ISerialNumberOwner,
								 IApplicableApiObject,
								 IAbleToBeFavorite,
								 IFilesOwner
	{
		/// <summary>
		/// Document department designation.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		string? Designation { get; set; }

		/// <summary>
		/// Document creation date in UTC time zone
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		DateTime CreationDate { get; set; }

		/// <summary>
		/// Elements (documents inherits from elements).
		/// </summary>
		IModelCollection<IElement> Elements { get; }

		/// <summary>
		/// Document owners.
		/// </summary>
		IModelCollection<IDocumentOwner> DocumentOwners { get; }

// vvvvvv Attention, the code will be regenerated vvvvvv

		/// <summary>
		/// Group that own the element.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		IDocumentGroup? OwnerGroup { get; set; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected document.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument WrapperDocument { get; }

		/// <summary>
		/// Copies document to another documents group.
		/// </summary>
		/// <param name="destinationGroup">A documents group.</param>
		/// <param name="nameOfTheCopy">A name of a copy.</param>
		/// <param name="options">A copying options.</param>
		/// <returns>Returns the copy, if the operation succeeded, otherwise - null.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IDocument CopyTo(IDocumentGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options = ClassificationItemCopyingOptions.None);

		/// <summary>
		/// Binds a document owner to self.
		/// </summary>
		/// <param name="documentOwner"></param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void LinkDocumentOwner(IDocumentOwner documentOwner);

		/// <summary>
		/// Unbinds a document owner from self.
		/// </summary>
		/// <param name="documentOwner"></param>
		/// <returns></returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		bool UnlinkDocumentOwner(IDocumentOwner documentOwner);		
	}
}
