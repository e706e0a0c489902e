/*
 * Exposes an inner notification system object through the FullMdm interface. The mail system role
 * is passed through the shared factory and cast, giving null for a result of another type. The
 * notification type flags are converted between the inner and FullMdm enums on every read and
 * write. The constructor stores the inner object, subscribes at low priority to its deletion, and
 * sets the identifier when ObjectType has a member named after the class.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Common.Subscriptions;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Common.Interfaces;
using Welletec.Polynom.Common.Tools;
using Welletec.Polynom.Engine.Public.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;
using wrapper = Wrapper.Properties.Extensions.Model.Notifications.INotificationSystem;
using INotificationSystem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.INotificationSystem;
using IMailNotificationSystem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMailNotificationSystem;



/// <summary>
/// Система уведомлений
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class NotificationSystem : ApiObject, INotificationSystem
   {
   /// <summary>
   /// Shared factory used to turn the inner mail system object into its FullMdm form.
   /// </summary>
   private readonly IFullMdmFactory _factory;


   public NotificationSystem(wrapper wrapperNotificationSystem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
      {
      // Must be set before the subscription and identifier lines, which read it.
      WrapperNotificationSystem = wrapperNotificationSystem;
      _factory = factory;
      // Only the deletion of the inner object is subscribed, at low priority.
      MainPropertySubscriber.SubscribeTo(WrapperNotificationSystem, new SubscriptionInfo(Polynom.Common.Subscriptions.SubscriptionPriority.Low), Polynom.Common.Subscriptions.SubscriptionMode.ObjectDeleted);

      // If ObjectType has no member with this name, Identifier stays unset without error.
      if(Enum.TryParse("NotificationSystem", out ObjectType ownerObjType))
         Identifier = new ApiObjectIdentifier(ownerObjType, WrapperNotificationSystem.ObjectId);
      }


   /// <summary>
   /// Почтовая система
   /// EMailSystem
   /// </summary>
   [MetaMemberType(MemberTypes.Attribute)]
   public IMailNotificationSystem? MailNotificationSystem
      {
      get
         {

         // Built through the factory on each read; a result that is not an IMailNotificationSystem
         // becomes null.
         return  _factory.Create(WrapperNotificationSystem.MailNotificationSystem) as IMailNotificationSystem;
         }
      }

   /// <summary>
   /// Типы зарегистрированных оповещателей
   /// </summary>
   [MetaMemberType(MemberTypes.Attribute)]
   public NotificationTypes NotificationTypes
      {
      get
         {

         // Converted from the inner enum on every read, so no copy is kept here.
         return WrapperNotificationSystem.NotificationTypes.ToNotificationTypes();
         }
      set
         {
         // Converted back to the inner enum and written straight to the inner object.
         WrapperNotificationSystem.NotificationTypes = value.FromNotificationTypes();
         }
      }

   #region Wrappers

   /// <summary>
   /// Обертка объекта, хранимая внутри мета-обертки
   /// </summary>
   public wrapper WrapperNotificationSystem { get; }


   /// <summary>
   /// Хранилище объекта
   /// JSON, Patent
   /// </summary>
   public override ObjectStorageType WrapperStorageType => WrapperNotificationSystem.StorageType.ToObjectStorageType();

   /// <summary>
   /// Есть ли права на запись объекта
   /// </summary>
   public override bool WrapperWriteAccess => WrapperNotificationSystem.WriteAccess;


   #endregion

   public override bool WrapperIsAlive()
      {
      // False for a null inner object as well as for a dead one.
      return WrapperNotificationSystem?.IsAlive == true;
      }

   public override void WrapperSignAllDerived()
      {
      // Base signing happens first, then the inner object's, skipped when it is null.
      base.WrapperSignAllDerived();
      WrapperNotificationSystem?.SignAllDerived();
      }
   }
