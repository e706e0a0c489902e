namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.Common.Extensions.Model;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс применения источника характеристики контракта понятия.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IContractPropertySource : ISinglePropertyValueOwner, IPropertyQualifier, IAbsoluteCodeableApiObject, IFormulaTargetQualifier, ISearchConditionTargetQualifier
	{

		/// <summary>
		/// Флаг обязательности.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsMandatory { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsMandatoryEnabled { get; }

		/// <summary>
		/// Флаг, указывающий на необходимость скрытия атрибута при отображении паспорта элемента (не отображается в алгоритмах паспортизации). 
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsHidden { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsHiddenEnabled { get; }

		/// <summary>
		/// Признак особой характеристики. Используется очувствительными атрибутами, например, атрибутом "Достоверность" у нормативных баз.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsSpecial { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsSpecialEnabled { get; }

		/// <summary>
		/// Флаг уникальности значения атрибута.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsUnique { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsUniqueEnabled { get; }

		/// <summary>
		/// Флаг, указывающий на возможность строить по атрибуту индекс  (используется для управления режимом хранения на физическом уровне). 
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsIndexable { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsIndexableEnabled { get; }

		/// <summary>
		/// Динамическое добавление (только для атрибутов, прилагаемых ко связям).
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsDynamic { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsDynamicEnabled { get; }

		/// <summary>
		/// Выводить в списке выбора значений из справочников.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsDisplayedForSelection { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsDisplayedForSelectionEnabled { get; }

		/// <summary>
		/// Использует только в справочниках. Устанавливается только для длины атрибута "Код" в справочниках классификации объектов проектирования и НСИ. Означает, что код, вводимый в форме ввода значения, должен автоматически дополняться до длины, указанной в атрибуте, необходимым количеством ведущих нулей. Кроме того, при этом сама длина должна всегда составлять 20% от введенного значения длины кода (т. е. вводим длину кода 8, длина кода устанавливается 10). Признак используется в схемах алгоритма автоматической сборки сводных строк по НСИ.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsSetBeforeApplying { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsSetBeforeApplyingEnabled { get; }

		/// <summary>
		/// Значение используется в модели семейств.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsUsedInModelFamiliesDefault { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsUsedInModelFamiliesDefaultEnabled { get; }

		/// <summary>
		/// В случае установки данного флага активность элементов данного атрибута будет подавлена.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsReadOnlyEnabled { get; }

		/// <summary>
		/// Публичный.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
		bool IsPublic { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsPublicEnabled { get; }

		/// <summary>
		/// Позиция для таблиц алгоритмов добавления/обновления группой элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		int Position { get; set; }

		/// <summary>
		/// Заполнить при создании значением по умолчанию.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsDefaultIfEmpty { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsDefaultIfEmptyEnabled { get; }

		/// <summary>
		/// Единица измерения по умолчанию. Устанавливается для всех экземпляров данного атрибутного паспорта в REVIT. В приложении его можно переопределить на группу экземпляров и один экземпляр.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		Interfaces.IMeasureUnit DefaultMeasureUnit { get; set; }

		/// <summary>
		/// Значение по умолчанию.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		Interfaces.IPropertyValue DefaultPropertyValue { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool IsDefaultEnabled { get; }

		/// <summary>
		/// Источник характеристики, характеризуемый контейнером.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		Interfaces.IPropertySource PropertySource { get; }

		/// <summary>
		/// Содержит ли в себе имя применения источника характеристики значение, установленное пользователем.
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		bool IsNameManuallySet { get; set; }

		/// <summary>
		/// Все формулы.
		/// </summary>
		IModelCollection<Interfaces.IFormula> AllFormulas { get; }

		/// <summary>
		/// Конструкции связанных паспортов-контейнеров.
		/// </summary>
		IModelCollection<Interfaces.INestedContractPropertySourceWrapper> NestedContractPropertySourceWrappers { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractPropertySource WrapperContractPropertySource { get; }

		/// <summary>
		/// Выполняет установку ЕИ по умолчанию для всех характеристик данного применения характеризуемого при таком условии, что в алгоритме можно установить одно и то же значение ЕИ сразу для всех характеристик.
		/// </summary>
		IAsyncOperation SetDefaultMeasureUnitForAllValues();

		/// <summary>
		/// Устанавлевает новое отображаемое имя контейнера.
		/// </summary>
		/// <param name="newDisplayName">Новое имя.</param>
		void SetDisplayName(string newDisplayName);

		/// <summary>
		/// Задает источнику характеристики параметр уникальности, используя асинхронный режим.
		/// </summary>
		IAsyncOperation SetIsUniqueAsync();

		/// <summary>
		/// Сбрасывает уникальность, используя асинхронный режим.
		/// </summary>
		IAsyncOperation ResetIsUniqueAsync();

		/// <summary>
		/// Устанавливает формулу для переданного владельца.
		/// </summary>
		/// <param name="propertyOwner">Владелец характеристик.</param>
		/// <param name="formula">Формула.</param>
		void SetFormula(IPropertyOwner propertyOwner, IFormula formula);

		/// <summary>
		/// Возвращает автогенерированное значение имени контейнера, которое будет сформировано, если очистить поле <see cref="IsNameManuallySet"/>. 
		/// </summary>
		string GetAutoGeneratedNamePreview();
	}
}
