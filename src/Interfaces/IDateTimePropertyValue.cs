namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

	/// <summary>
	/// Значение характеристики типа "Дата".
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDateTimePropertyValue : IPropertyValue, IDateTimePropertyValueData
	{

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyValue WrapperDateTimePropertyValue { get; }

	}
}
