namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.Common.Extensions.Model;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс аппликатора понятия.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IConceptAppointer : IAbleToHaveId
	{

		/// <summary>
		/// Применения.
		/// </summary>
		IModelCollection<Interfaces.IAppointedConcept> AppointedConcepts { get; }

		/// <summary>
		/// Все применения.
		/// </summary>
		new IModelCollection<Interfaces.IAppointedConcept> AllAppointedConcepts { get; }

		/// <summary>
		/// Действующие применения.
		/// </summary>
		IModelCollection<Interfaces.IAppointedConcept> EffectiveAppointedConcepts { get; }

		/// <summary>
		/// Критериальные понятия.
		/// </summary>
		IModelCollection<Interfaces.IConcept> Concepts { get; }

		/// <summary>
		/// Родительский аппликатор.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		Interfaces.IConceptAppointer SuperAppointer { get; }

		/// <summary>
		/// Подвидовые аппликаторы.
		/// </summary>
		IModelCollection<Interfaces.IConceptAppointer> SubAppointers { get; }

		/// <summary>
		/// Флаг, показывающий, что действие текущего аппликатора является отменяющим, т.е. указанные вложенные аппликаторы и указанные применения не учитываются при определении статусов понятий портфеля.
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		bool IsReverseOrder { get; set; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer { get; }

		/// <summary>
		/// Добавляет переданное понятие в список применений аппликатора. Возвращает созданное применение.
		/// </summary>
		/// <param name="concept">Новое применение.</param>
		/// <returns>Созданное применение.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		IAppointedConcept AddAppointedConcept(Interfaces.IConcept concept);

		/// <summary>
		/// Удаляет переданное применение из списка применений аппликатора.
		/// </summary>
		/// <param name="concept">Удаляемое применение.</param>
		/// <returns>Флаг, показывающий результат выполнения операции удаления применения.</returns>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		bool RemoveAppointedConcept(Interfaces.IConcept concept);

		/// <summary>
		/// Возвращает применение по переданному понятию.
		/// </summary>
		/// <param name="concept">Понятие-источник для соответствующего применения.</param>
		/// <returns>Применение, ассоциированное с указанным понятием.</returns>
		IAppointedConcept GetAppointedConcept(Interfaces.IConcept concept);

		/// <summary>
		/// Возвращает наложенное применение по его базовому примененению.
		/// </summary>
		/// <param name="appointedConcept">Применение-источник для соответствующего наложенного применения.</param>
		/// <returns>Наложенное применение, ассоциированное с указанным применением.</returns>
		IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept);
	}
}
