namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс контракта понятия (прямого или наследованного).
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IContractRealization : IApiObject
	{

		/// <summary>
		/// Собственные значения характеристик.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool OwnPropertyValues { get; set; }

		/// <summary>
		/// Флаг возможности задания значения атрибута для "дочерних" элементов.
		/// </summary>
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		bool OwnPropertyValuesEnabled { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractRealization WrapperContractRealization { get; }

	}
}
