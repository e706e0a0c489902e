namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	using Welletec.Polynom.Common.Subscriptions;
	using Welletec.Polynom.Engine.Common.Interfaces;
	using Welletec.Polynom.Wrapper.Common.Extensions.Model;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

	/// <summary>
	/// Базовый интерфейс, к которым применим принцип удаления из контейнеров.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDeleteableApiObject : IApiObject
	{

		/// <summary>
		/// Слой-обертка над моделью Service Layer.
		/// </summary>
		new IDeleteable WrapperDeleteableApiObject { get; }

		/// <summary>
		/// Удаляет текущий объект из его контейнера.
		/// </summary>
		void Delete();
	}
}
