namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using System;
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.Common.Extensions.Model;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
	using Welletec.Polynom.Wrapper.FullMdm.Enums;

	/// <summary>
	/// Интерфейс контракта понятия
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IContract : IAbsoluteCodeableApiObject, ICodeableApiObject
	{

		/// <summary>
		/// Все источники характеристик.
		/// </summary>
		IModelCollection<Interfaces.IPropertySource> AllPropertySources { get; }

		/// <summary>
		/// Источники характеристик контракта понятия.
		/// </summary>
		IModelCollection<Interfaces.IContractPropertySource> ContractPropertySources { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract WrapperContract { get; }

		/// <summary>
		/// Возвращает флаг, указывающий, что экземпляру данного класса можно назначить характеристику, которая характеризуется переданныи определением характеристики.
		/// </summary>
		/// <param name="definition"> Определения характеристики.</param>
		bool CanCreatePropertySource(IPropertyDefinition definition);

		/// <summary>
		/// Возвращает флаг, указывающий, что данному контракту можно назначить характеристику, которая характеризует вложенное понятие, характеризуемое переданным источником характеристики паспорта.
		/// </summary>
		/// <param name="linkDefinitionEnd"> Конец связи, указывающий на вложенное понятие.</param>
		/// <param name="linkedConceptPropertySource">Характеризующий паспорт-контейнер применения понятия.</param>
		bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource);

		/// <summary>
		/// Возвращает флаг, указывающий, что данному контракту можно назначить характеристику, описываемую переданным определением, и вложенное понятие, характеризуемое переданным источником характеристики паспорта.
		/// </summary>
		/// <param name="definition"> Определение характеристики, которая может описывать назначаемую характеристику.</param>
		/// <param name="linkDefinitionEnd"> Роль понятия, характеризуемого источником характеристики.</param>
		bool CanCreatePropertySource(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd);

		/// <summary>
		/// Создает источник характеристики контракта понятия.
		/// </summary>
		/// <param name="definition">Определение характеристики.</param>
		/// <param name="id">Уникальный идентификатор.</param>
		/// <param name="storageType">Тип хранения.</param>
		IPropertySource CreatePropertySource(IPropertyDefinition definition, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

		/// <summary>
		/// Создает источник связанной характеристики контракта понятия.
		/// </summary>
		/// <param name="definition">Определение характеристики.</param>
		/// <param name="linkDefinitionEnd"> Конец связи, указывающий на вложенное понятие.</param>
		/// <param name="id">Уникальный идентификатор.</param>
		/// <param name="storageType">Тип хранения.</param>
		IPropertySource CreatePropertySource(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

		/// <summary>
		/// Создает связанную характеристику, описываемую переданным определением, и характеризуемую вложенным понятием, характеризуемым переданным источником характеристики паспорта.
		/// </summary>
		/// <param name="linkDefinitionEnd"> Конец связи, указывающий на вложенное понятие.</param>
		/// <param name="linkedConceptPropertySource">Характеризующий паспорт-контейнер применения понятия.</param>
		/// <param name="id">Уникальный идентификатор.</param>
		/// <param name="storageType">Тип хранения.</param>
		IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

		/// <summary>
		/// Удаляет источник характеристики из элемента.
		/// </summary>
		/// <param name="propertySource">Источник характеристики.</param>
		/// <returns>Флаг, показывающий результат выполнения операции удаления источника характеристики.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		bool DeletePropertySource(IPropertySource propertySource);

		/// <summary>
		/// Возвращает источник характеристики по переданному коду определения.
		/// </summary>
		/// <param name="propDefCode">Код определения характеристики.</param>
		/// <returns>Источник характеристики.</returns>
		IPropertySource GetPropertySource(string propDefCode);

		/// <summary>
		/// Возвращает информацию о прямом или унаследованном контракте владельца характеристик.
		/// </summary>
		/// <param name="propertyOwner">Владелец характеристик.</param>
		/// <returns>Информация о контракте.</returns>
		IContractRealization GetContractRealization(IPropertyOwner propertyOwner);

		/// <summary>
		/// Возвращает паспорт-контейнер, характеризуемый переданным источником характеристик паспорта.
		/// </summary>
		/// <param name="propertySource">Источник характеристики-паспорта для поиска паспорта-контейнера.</param>
		/// <returns>Паспорт-контейнер.</returns>
		IContractPropertySource GetContractPropertySource(IPropertySource propertySource);
	}
}
