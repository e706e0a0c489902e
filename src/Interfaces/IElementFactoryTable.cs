using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Extensions.Specific;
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
	public interface IElementFactoryTable : IConceptAppointer, IDeleteableApiObject, IPropertyOwnerScope, IAbsoluteCodeableApiObject, IStructureItemWithTableSettings
	{
		/// <summary>
		/// Items.
		/// </summary>
		Func<IModelCollection<IModelObject>> WrapperItems { get; }

		/// <summary>
		/// Element factory.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		IElementFactory? ElementFactory { get; }

		/// <summary>
		/// Element factory rows.
		/// </summary>
		IModelCollection<IElementFactoryTableRow> ElementFactoryTableRows { get; }

		/// <summary>
		/// Core contract property source.
		/// </summary>
		IModelCollection<IContractPropertySource> CoreContractPropertySources { get; }

		/// <summary>
		/// Export contract.
		/// </summary>
		IModelCollection<IContract> CoreContracts { get; }

		/// <summary>
		/// Prefix.
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		string? Prefix { get; set; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected element factory table.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTable WrapperElementFactoryTable { get; }

		/// <summary>
		/// Create a row for a element factory table.
		/// </summary>
		/// <returns>Element factory row.</returns>
		IElementFactoryTableRow CreateElementFactoryTableRow();

		/// <summary>
		/// Add a core contract property source.
		/// </summary>
		/// <param name="cps">Contract property source.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void AddCoreContractPropertySource(IContractPropertySource cps);

		/// <summary>
		/// Remove a core contract property source.
		/// </summary>
		/// <param name="cps">Contract property source.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void RemoveCoreContractPropertySource(IContractPropertySource cps);

		/// <summary>
		/// Asynchronously creates an element table based on an element factory.
		/// </summary>
		IAsyncOperation<ITable?> CreateTableAsync();
	}
}
