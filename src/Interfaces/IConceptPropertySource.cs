namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using System.Collections.Generic;
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Enums;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс применения источника характеристики понятия в конструкторе понятий.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IConceptPropertySource : IContractPropertySource
	{

		/// <summary>
		/// Флаг, указывающий, что определение характеристики унаследовано.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsInherited { get; }

		/// <summary>
		/// Собственник источника характеристики применения понятия.
		/// </summary>
		[MetaMemberType(MemberTypes.RoleDefault)]
		Interfaces.IConcept Concept { get; }

		/// <summary>
		/// Статистика.
		/// </summary>
		IReadOnlyList<Interfaces.IStatisticItem> Statistic { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource WrapperConceptPropertySource { get; }

		/// <summary>
		/// Задет новое отображаемое имя применения источника характеристики понятия, а также во всех его наследниках.
		/// </summary>
		/// <param name="newDisplayName">Новое отображаемое имя источника характеристики применения понятия.</param>
		void SetDisplayNameIncludingInheritors(string newDisplayName);

		/// <summary>
		/// Публикация события связывания элементов связей
		/// </summary>
		/// <param name="otherEndLinkableItem">Обновляемый конец связи</param>
		/// <param name="thisEndLinkableItem">Текущий конец связи</param>
		void AssignLinkedProperty(ILinkable otherEndLinkableItem, ILinkable thisEndLinkableItem);
	}
}
