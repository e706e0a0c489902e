namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using System;
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Интерфейс патча
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDataPatch : IAbleToHaveName
	{

		/// <summary>
		/// Дата создания
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		DateTime DateOfCreation { get; }

		/// <summary>
		/// Дата применения
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		DateTime DateOfApplied { get; }

		/// <summary>
		/// Версия продукта
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		string ProductVersion { get; }

		/// <summary>
		/// Статус применения
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		bool Applied { get; }

		/// <summary>
		/// Слой-обертка над моделью Service Layer
		/// </summary>
		new Welletec.Polynom.Wrapper.Storage.Extensions.Model.IDataPatch WrapperDataPatch { get; }

		/// <summary>
		/// Применение патча
		/// </summary>
		void Apply();
	}
}
