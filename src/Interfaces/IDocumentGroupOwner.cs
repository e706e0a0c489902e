using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Interface for those objects that have access to a list of document groups - documents catalog and document group.
	/// </summary>
	/// <remarks>
	/// This interface is used only as a base interface for other interfaces.
	/// </remarks>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDocumentGroupOwner : IBaseGroupOwner
	{
		/// <summary>
		/// Document groups.
		/// </summary>
		IModelCollection<IDocumentGroup> DocumentGroups { get; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected document group owner.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroupOwner WrapperDocumentGroupOwner { get; }
	}
}
