namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using System;
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

	/// <summary>
	/// Определение характеристики типа "Дата".
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDateTimePropertyDefinition : IPropertyDefinition
	{

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyDefinition WrapperDateTimePropertyDefinition { get; }


		/// <summary>
		/// Назначает значение даты источнику характеристики, который характеризует переданного владельца характеристик для переданного контракта понятия.
		/// </summary>
		/// <param name="owner">Владелец характеристик.</param>
		/// <param name="contract">Контракт понятия, к которому относится источник характеристики.</param>
		/// <param name="value">Значение характеристики.</param>
		/// <param name="useTime">Отображать время.</param>
		IDateTimePropertyValue AssignDateTimePropertyValue(IPropertyValueOwner owner, IContract contract, DateTime value, bool useTime = false);


		/// <summary>
		/// Назначает значение даты источнику характеристики, который характеризует переданного владельца характеристик для переданного контракта понятия.
		/// </summary>
		/// <param name="wideOperation">Операция.</param>
		/// <param name="owner">Владелец характеристик.</param>
		/// <param name="contract">Контракт понятия, к которому относится источник характеристики.</param>
		/// <param name="value">Значение характеристики.</param>
		/// <param name="useTime">Отображать время.</param>
		void AssignDateTimePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, DateTime value, bool useTime = false);

		/// <summary>
		/// Устанавливает для источника характеристики значение даты по умолчанию.
		/// </summary>
		/// <param name="owner">Владелец характеристик.</param>
		/// <param name="contract">Контракт понятия, к которому относится источник характеристики.</param>
		/// <param name="data">Данные значения характеристики.</param>
		IDateTimePropertyValue AssignDateTimePropertyValue(IPropertyValueOwner owner, IContract contract, IDateTimePropertyValueData data);

		/// <summary>
		/// Создает данные для конкретного типа значения характеристики.
		/// </summary>
		/// <param name="value">Значение характеристики.</param>
		/// <param name="useTime">Отображать время.</param>
		IDateTimePropertyValueData CreateDateTimePropertyValueData(DateTime value, bool useTime = false);
	}
}
