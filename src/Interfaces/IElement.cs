using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Common.Extensions.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using ClassificationItemCopyingOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationItemCopyingOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Element is a structural item and has attributes and properties.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IElement : IGroupPropertyOwner,
								IBaseGroupMember,
								IAbleToHaveUniqueId,
								IAbleToHaveId,
								IAbleToHaveChangeableName,
								IAbleToHaveName,
								IAbleToHaveDescription,
								IDeleteableApiObject,
								IDocumentOwner,
								ISerialNumberOwner,
								IApplicableApiObject,
								ILocateableApiObject,
								IAbleToBeRecent,
								IAbleToBeFavorite,
								ILinkable
	{
		/// <summary>
		/// Group that own the element.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		IGroup? OwnerGroup { get; set; }

		/// <summary>
		/// Viewpoint
		/// </summary>
		IModelCollection<IViewpoint> Viewpoints { get; }

		/// <summary>
		/// Additional locations of the element.
		/// </summary>
		IModelCollection<IStringAttribute> ExtraLocations { get; }

		/// <summary>
		/// Available link definition ends, that could be used for compatibility search.
		/// </summary>
		IModelCollection<ILinkDefinitionEnd> AvailableLinkDefinitionEndsForCompatibilitySearch { get; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected element.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IElement WrapperElement { get; }

		/// <summary>
		/// Copies element into destination group.
		/// </summary>
		/// <param name="destinationGroup">A destination group.</param>
		/// <param name="nameOfTheCopy">Name of the copy.</param>
		/// <param name="options">Options</param>
		/// <returns>Returns a copy if success, otherwise - null.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IElement CopyTo(IGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options = ClassificationItemCopyingOptions.None);

		/// <summary>
		/// Link viewpoint.
		/// </summary>
		/// <param name="viewpoint">Viewpoint.</param>
		void LinkViewpoint(IViewpoint viewpoint);

		/// <summary>
		/// Multiple viewpoint linking.
		/// </summary>
		/// <param name="viewpoints">Viewpoints.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void LinkViewpoints(IEnumerable<IViewpoint> viewpoints);

		/// <summary>
		/// Trying to unlink a viewpoint.
		/// </summary>
		/// <param name="viewpoint">A viewpoint.</param>
		void UnlinkViewpoint(IViewpoint viewpoint);

		/// <summary>
		/// Multiple viewpoint unlinking.
		/// </summary>
		/// <param name="viewpoints">Viewpoints.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void UnlinkViewpoints(IEnumerable<IViewpoint> viewpoints);

		/// <summary>
		/// Simple location of the element.
		/// </summary>
		string GetBOSimpleLocation();

		/// <summary>
		/// Create a new additional location of the element.
		/// </summary>
		/// <param name="extraLocation">The value of the additional location.</param>
		/// <returns>Additional location of the element.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IStringAttribute CreateExtraLocation(string extraLocation);
	}
}
