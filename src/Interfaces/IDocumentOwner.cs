using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Extensions.Model.Communicators;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Base interface for Elements and Documents.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDocumentOwner : IAbleToHaveId
	{
		/// <summary>
		/// All linked documents, including: documents linked via relations (Object meta-attributes stored as objects of other classes),
		/// and linked directly to the object through the attributes mechanisms.
		/// </summary>
		IModelCollection<IOwnedDocument> AllDocuments { get; }

		/// <summary>
		/// Only the documents linked via relations.
		/// </summary>
		IModelCollection<IDocument> Documents { get; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected document owner.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentOwner WrapperDocumentOwner { get; }

		/// <summary>
		/// Binds a document to self.
		/// </summary>
		/// <param name="document"></param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void LinkDocument(IDocument document);

		/// <summary>
		/// Unbinds a document from self.
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		bool UnlinkDocument(IDocument document);		
	}
}
