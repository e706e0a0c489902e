using System;

using Welletec.Polynom.Common.Subscriptions;

using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using ObjectState = Welletec.Polynom.Engine.Common.Interfaces.ObjectState;


namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
	/// <summary>
	/// Session facade: its members pass through to the registry, so several sessions on one
	/// registry share exclusivity, culture and storage.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class Session : ApiObject, ISession
	{
		private bool _disposed;
		public Session(IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, ApiObjectIdentifier identifier, System.Guid id) : base(subscriptionsManager, objectIdMapper, registry)
		{
			Identifier = identifier;
			Id = id;
		}

		public Guid Id { get; }

		/// <summary>
		/// The session wraps no engine object, so there is no common-model view of its Id.
		/// </summary>
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => null;

		#region DevelopmentEd
		/// <summary>
		/// Признак работы в эксклюзивном режиме
		/// </summary>
		public bool IsExclusive
		{
			// Setting this changes the registry-wide flag, not a per-session value.
			get { return Registry.IsExclusive; }
			set { Registry.IsExclusive = value; }
		}

		/// <summary>
		/// Признак корректного состояния сессии
		/// </summary>
		[GenerationOptions(GenerationOptions.UseServerRealization)]
		[MetaMemberType(MemberTypes.Role)]
		public bool IsActive => ObjectState == ObjectState.Active;

		/// <summary>
		/// Управление объектами сессии
		/// </summary>
		public ISessionObjects Objects => Registry.SessionObjects;

		/// <summary>
		/// Менеджер безопасности
		/// </summary>
		public ISecurityManager SecurityManager => Registry.SecurityManager;

      	/// <summary>
		/// Информация о хранилищах сессии
		/// </summary>
		public IStorage Storage => Registry.Storage;

		/// <summary>
		/// Полнотекстовый индекс
		/// </summary>
		public IFullTextIndex FullTextIndex => Registry.FullTextIndex;

		/// <summary>
		/// Текущий язык пользователя, отображаемый пользователю в интерфейсе.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		[GenerationOptions(GenerationOptions.UseServerRealization)]
		public string Language
        {
            get
            {
				// Falls back from the registry culture to the process default culture, then to an
				// empty string, so the getter never returns null.
				return Registry.CurrentCultureInfo?.Name
					?? System.Globalization.CultureInfo.DefaultThreadCurrentCulture?.Name
					?? string.Empty;
			}
            set
            {
				// Throws CultureNotFoundException for an unknown culture name; an empty string
				// selects the invariant culture. The previous culture stays when it throws.
				Registry.CurrentCultureInfo = new System.Globalization.CultureInfo(value);
			}
        }

        public IAsyncOperation LoadFullTextIndexAsync()
        {
			// Returns an operation object; loading is driven by that operation, not finished on
			// return.
			return Registry.AsyncOperationRegistry.CreateLoadFullTextIndexAsyncOperation();
		}

		public event EventHandler Closed;

		public event EventHandler Faulted;
		#endregion DevelopmentEd
		#region writable
		#endregion writable

		#region IDisposable implementation
		/// <summary>
		/// Dispose only sets the flag; a second call returns at once and does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
				return;

			_disposed = true;
		}
		#endregion IDisposable implementation
	}
}
