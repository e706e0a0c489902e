using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using IConceptAppointer = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Переопределение интерфейса регистратора асинхронных операций для присущим ему методам
/// </summary>
public interface IAsyncOperationRegistry
{
	/// <summary>
	/// Создает асинхронную операцию обновления данных хранимых в ТабЧасть
	/// </summary>
	/// <param name="table">ТабЧасть</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateUpdateTableAsyncOperation(ITable table);

	/// <summary>
	/// создает асинхронную операцию получения таблицы данных
	/// </summary>
	/// <param name="baseGroup">группа справочников или каталог</param>
	/// <returns>асинхронная операция получения таблицы данных</returns>
	public IAsyncOperation<ITable> CreateTableAsyncOperation(IBaseGroup baseGroup);

	/// <summary>
	/// создает асинхронную операцию получения таблицы данных
	/// </summary>
	/// <param name="conceptAppointer">присваиватель</param>
	/// <param name="items">функция получения отбираемых объектов</param>
	/// <returns>асинхронная операция получения таблицы данных</returns>
	public IAsyncOperation<ITable> CreateTableAsyncOperation(IConceptAppointer conceptAppointer, Func<IModelCollection<IModelObject>> items);

	/// <summary>
	/// Создает асинхронную операцию присвоения прав каталогу на определенного пользователя или группу пользователей
	/// </summary>
	/// <param name="structureSecurity">Структура прав</param>
	/// <param name="securityAccessSubject">Пользователь, группа пользователей</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation<IStructureRight> CreateAddCatalogRightAsyncOperation(IStructureSecurity structureSecurity, ISecurityAccessSubject securityAccessSubject);

	/// <summary>
	/// Создает асинхронную операцию добавления прав Элементу Справочника
	/// </summary>
	/// <param name="referenceSecurity">Права</param>
	/// <param name="securityAccessSubject">Пользователь или группа пользователей</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation<IReferenceRight> CreateAddReferenceRightAsyncOperation(IReferenceSecurity referenceSecurity, ISecurityAccessSubject securityAccessSubject);

	/// <summary>
	/// Создает асинхронную операцию удаления прав Элемента Справочника
	/// </summary>
	/// <param name="referenceSecurity">Права</param>
	/// <param name="securityAccessSubject">Пользователь или группа пользователей</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation RemoveAddReferenceRightAsyncOperation(IReferenceSecurity referenceSecurity, ISecurityAccessSubject securityAccessSubject);

	/// <summary>
	/// Создает асинхронную операцию удаления прав каталога
	/// </summary>
	/// <param name="catalogSecurity">Права</param>
	/// <param name="securityAccessSubject">Пользователь или группа пользователей</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateRemoveCatalogRightAsyncOperation(ICatalogSecurity catalogSecurity, ISecurityAccessSubject securityAccessSubject);

	/// <summary>
	/// Создает асинхронную операцию изменения категории и единиц измерения у свойства
	/// </summary>
	/// <param name="doublePropertyDefinition">Определение свойства вещественного типа</param>
	/// <param name="measureEntity">Категория</param>
	/// <param name="measureUnit">Единица измерения</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateChangeMeasureEntityOfPropertyDefinitionAsyncOperation(IDoublePropertyDefinition doublePropertyDefinition, IMeasureEntity measureEntity, IMeasureUnit measureUnit);

	/// <summary>
	/// Создает асинхронную операцию вычисления значений свойств для присвоителя формулы
	/// </summary>
	/// <param name="formulaAppointer">Присвоитель формул</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateEvaluateAppointerFormulaAsyncOperation(IFormulaAppointer formulaAppointer);

	/// <summary>
	/// Создает асинхронную операцию вычисления значения формулы
	/// </summary>
	/// <param name="formula">Формула</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateEvaluateFormulaAsyncOperation(IFormula formula);

	/// <summary>
	/// Создает асинхронную операцию полнотекстового индексирования
	/// </summary>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateLoadFullTextIndexAsyncOperation();

	/// <summary>
	/// Создает асинхронную операцию пересчета прав доступа
	/// </summary>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateRecalculateAllRightsAsyncOperation();

	/// <summary>
	/// Создает асинхронную операцию сброса признака уникальности для свойства контрактного источника свойств
	/// </summary>
	/// <param name="contractPropertySource">Контрактный источник свойств</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateResetIsUniquePropertyAsyncOperation(IContractPropertySource contractPropertySource);

	/// <summary>
	/// Создает асинхронную операцию установки по-умолчанию для свойств всех значений контрактного источника свойств
	/// </summary>
	/// <param name="contractPropertySource">Контрактный источник свойств</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateSetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation(IContractPropertySource contractPropertySource);

	/// <summary>
	/// Создает асинхронную операцию сброса признака уникальности для колонки определения свойства типа таблица
	/// </summary>
	/// <param name="tablePropertyDefinitionColumn">Колонка определения свойства типа таблица</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateResetIsUniqueInTablePropertyAsyncOperation(ITablePropertyDefinitionColumn tablePropertyDefinitionColumn);

	/// <summary>
	/// Создает асинхронную операцию задания признака уникальности для колонки определения свойства типа таблица
	/// </summary>
	/// <param name="tablePropertyDefinitionColumn">Колонка определения свойства типа таблица</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateSetIsUniqueInTablePropertyAsyncOperation(ITablePropertyDefinitionColumn tablePropertyDefinitionColumn);

	/// <summary>
	/// Создает асинхронную операцию задания признака уникальности для контрактного источника свойств
	/// </summary>
	/// <param name="contractPropertySource">Контрактный источник свойств</param>
	/// <returns>Асинхронная операция</returns>
	public IAsyncOperation CreateSetIsUniquePropertyAsyncOperation(IContractPropertySource contractPropertySource);
}
