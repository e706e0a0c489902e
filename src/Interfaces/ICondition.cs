namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс произвольного условия таблицы расчетного поиска.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface ICondition : IDeleteableApiObject, IPropertyOwnerScope, IAbleToHaveId
	{

		/// <summary>
		/// Признак того, что условие активно.
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		bool Enabled { get; set; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICustomCondition WrapperCondition { get; }

	}
}
