namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	///  <summary>
	/// Интерфейс дерева источников характеристик понятий
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IConceptPropertySourceTree : ITree
	{

		/// <summary>
		/// Слой-обертка над моделью Service Layer
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourceTree WrapperConceptPropertySourceTree { get; }

	}
}
