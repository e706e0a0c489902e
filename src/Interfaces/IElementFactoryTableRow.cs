using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Object for Wrapper METATEMPLATE. Used support old 14 version.
	/// </summary>
	/// <remarks>
	/// Has meaning only for Wrapper METATEMPLATE.
	/// </remarks>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IElementFactoryTableRow : IPropertyOwner, IAbsoluteCodeableApiObject, IDeleteableApiObject
	{
		/// <summary>
		/// Element factory table.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		IElementFactoryTable? ElementFactoryTable { get; }

		/// <summary>
		/// Viewpoint factory table.
		/// </summary>
		IModelCollection<IViewpointFactoryTable> ViewpointFactoryTables { get; }

		/// <summary>
		/// Unique identifier.
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		Guid Guid { get; set; }

		/// <summary>
		/// Core properties.
		/// </summary>
		IModelCollection<IProperty> CoreProperties { get; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected element factory table row.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow WrapperElementFactoryTableRow { get; }

		/// <summary>
		/// Create a view point factory table.
		/// </summary>
		/// <returns>View point factory table.</returns>
		IViewpointFactoryTable CreateViewpointFactoryTable();
	}
}
