namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс дерева классификации понятий
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IConceptClassificationTree : ITree
	{

		/// <summary>
		/// Опции
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		Enums.ConceptClassificationTreeOptions Options { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTree WrapperConceptClassificationTree { get; }

	}
}
