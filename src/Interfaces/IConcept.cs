namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using System;
	using System.Collections.Generic;
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.Common.Extensions.Model;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
	using Welletec.Polynom.Wrapper.FullMdm.Enums;

	/// <summary>
	/// Интерфейс понятия
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IConcept : IContract, ILinkScope, IPropertyOwnerScope, IDeleteableApiObject, IAbleToHaveChangeableName, IAbleToHaveDescription
	{

		/// <summary>
		/// Источники характеристик понятия.
		/// </summary>
		new IModelCollection<Interfaces.IPropertySource> PropertySources { get; }

		/// <summary>
		/// Аппликаторы понятия
		/// </summary>
		IModelCollection<Interfaces.IConceptAppointer> Appointers { get; }

		/// <summary>
		/// Родительское понятие
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		Interfaces.IConcept SuperConcept { get; }

		/// <summary>
		/// Дочерние понятия
		/// </summary>
		IModelCollection<Interfaces.IConcept> SubConcepts { get; }

		/// <summary>
		/// Источники характеристик применений понятия.
		/// </summary>
		IModelCollection<Interfaces.IConceptPropertySource> ConceptPropertySources { get; }

		/// <summary>
		/// Статистика в разбивке по применениям
		/// </summary>
		IReadOnlyList<Interfaces.IStatisticItem> Statistic { get; }

		/// <summary>
		/// Все родительские понятия
		/// </summary>
		IModelCollection<Interfaces.IConcept> AllSuperConcepts { get; }

		/// <summary>
		/// Все дочерние понятия
		/// </summary>
		IModelCollection<Interfaces.IConcept> AllSubConcepts { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept WrapperConcept { get; }

		/// <summary>
		/// Возвращает применение характеристики понятия, которое характеризуемое переданным источником характеристики.
		/// </summary>
		/// <param name="propertySource">Источник характеристики для поиска применния характеристики понятия.</param>
		IConceptPropertySource GetConceptPropertySource(IPropertySource propertySource);

		/// <summary>
		/// Возвращает применение характеристики понятия, которое характеризуемое источником характеристики с переданным определением характеристики.
		/// </summary>
		/// <param name="propertyDefinition">Определение характеристики для поиска применния характеристики понятия.</param>
		IConceptPropertySource GetConceptPropertySource(IPropertyDefinition propertyDefinition);

		/// <summary>
		/// Возвращает применение характеристики понятия, которое характеризуемое источником характеристики с переданным кодом определения характеристики.
		/// </summary>
		/// <param name="propDefCode">Код Определения характеристики для поиска применния характеристики понятия.</param>
		IConceptPropertySource GetConceptPropertySource(string propDefCode);

		/// <summary>
		/// Возвращает флаг, показывающий, является ли текущее понятие подвидом переданного.
		/// </summary>
		/// <param name="otherConcept">Понятие - вероятный вид, подвидом которого является текущее понятие.</param>
		/// <returns> Флаг, показывающий, является ли текущее понятие подвидом переданного.</returns>
		bool IsKindOf(Interfaces.IConcept otherConcept);

		/// <summary>
		/// Возвращает аппликатор понятия переданной группы. 
		/// </summary>
		/// <param name="group">Группа аппликаторов.</param>
		/// <returns>Аппликатор понятия из переданной группы.</returns>
		/// <remarks>Группа аппликаторов рассматривается как ячейка портфеля, а аппликатор - как контейнер, содержащий в себе соответствующую группу, в который аппликатора отнесен текущий элемент.</remarks>
		IAppointedConcept GetAppointedConcept(IGroup group);

		/// <summary>
		/// Создает подвидовое понятие.
		/// </summary>
		/// <param name="name">Имя нового подвидового понятия.</param>
		/// <param name="code">Код нового подвидового понятия</param>
		/// <param name="description">Описание нового подвидового понятия.</param>
		/// <param name="id">Уникальный идентификатор нового подвидового понятия.</param>
		/// <param name="storageType">Тип хранения нового подвидового понятия.</param>
		/// <returns>Новое подвидовое понятие.</returns>
		IConcept CreateSubConcept(string name, string code = null, string description = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);
	}
}
