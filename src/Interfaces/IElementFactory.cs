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
	public interface IElementFactory : IDeleteableApiObject, ICodeableApiObject, IAbsoluteCodeableApiObject
	{
		/// <summary>
		/// Group.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		IGroup? Group { get; }

		/// <summary>
		/// Element factory tables.
		/// </summary>
		IModelCollection<IElementFactoryTable> ElementFactoryTables { get; }

		/// <summary>
		/// Default viewpoint table definition.
		/// </summary>
		IModelCollection<IViewpointTableDefinition> TemplateViewpointTableDefinitions { get; }

		/// <summary>
		/// Contract property sources are bound to location limitation.
		/// </summary>
		IModelCollection<IContractPropertySource> LocationContractPropertySources { get; }

		/// <summary>
		/// Gets a wrapper object corresponding to the selected element factory.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactory WrapperElementFactory { get; }

		/// <summary>
		/// Create a element factory table.
		/// </summary>
		/// <param name="nameTable">Table name.</param>
		/// <returns>Element factory table.</returns>
		IElementFactoryTable CreateElementFactoryTable(string nameTable);

		/// <summary>
		/// Create a template viewpoint table definition.
		/// </summary>
		/// <returns>More information about the viewpoint table definition</returns>
		IViewpointTableDefinition CreateTemplateViewpointTableDefinition();

		/// <summary>
		/// Add a contract property source that is bound to location limitation.
		/// </summary>
		/// <param name="cps">Contract property source.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void AddLocationContractPropertySource(IContractPropertySource cps);

		/// <summary>
		/// Remove a contract property source that is bound to location limitation.
		/// </summary>
		/// <param name="cps">Contract property source.</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void RemoveLocationContractPropertySource(IContractPropertySource cps);
	}
}
