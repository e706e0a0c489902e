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
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;
using wrapper = Wrapper.Common.Extensions.Model.Numerators.INumerator;
using INumerator = Welletec.Polynom.Wrapper.FullMdm.Interfaces.INumerator;
using INumeratorOwner = Welletec.Polynom.Wrapper.FullMdm.Interfaces.INumeratorOwner;



/// <summary>
/// Нумератор
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class Numerator : ApiObject, INumerator
   {
   /// <summary>
   /// Used only to wrap the owner object.
   /// </summary>
   private readonly IFullMdmFactory _factory;


   public Numerator(wrapper wrapperNumerator, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
      {
      WrapperNumerator = wrapperNumerator;
      _factory = factory;
      // Only deletion of the inner numerator is reported. Changes to the counter raise no events
      // here.
      MainPropertySubscriber.SubscribeTo(WrapperNumerator, new SubscriptionInfo(Polynom.Common.Subscriptions.SubscriptionPriority.Low), Polynom.Common.Subscriptions.SubscriptionMode.ObjectDeleted);

      // If "Numerator" is not an ObjectType member, Identifier keeps its base value.
      if(Enum.TryParse("Numerator", out ObjectType ownerObjType))
         Identifier = new ApiObjectIdentifier(ownerObjType, WrapperNumerator.ObjectId);
      }


   /// <summary>
   /// Объект, к которому привязан нумератор
   /// </summary>
   [MetaMemberType(MemberTypes.Role)]
   public INumeratorOwner? Owner
      {
      get
         {

         return  _factory.Create(WrapperNumerator.Owner) as INumeratorOwner;
         }
      }

   /// <summary>
   /// Текущее значение
   /// Если свойство CounterStartNumber задано, то после назначения в Counter числа, меньшего, чем номер, содержащийся в свойстве CounterStartNumber, 
   /// номер, который будет возвращен после выполнения метода GetNextNumber(), будет переопределен на номер, указанный в свойстве CounterStartNumber.
   /// </summary>
   [MetaMemberType(MemberTypes.Attribute)]
   public ulong Counter
      {
      get
         {

         // Read-only in this API. Outside the inner wrapper, the counter moves only through
         // ResetCounter.
         return WrapperNumerator.Counter;
         }
      }

   /// <summary>
   /// Стартовый номер нумератора.
   /// Присвоение этому свойству значения больше 0 переводит нумератор в режим последовательного выполнения.
   /// </summary>
   [MetaMemberType(MemberTypes.Attribute)]
   public ulong CounterStartNumber
      {
      get
         {
         // Stored as ulong, so negative start numbers cannot be set. Per the summary, any value
         // above 0 switches the numerator to sequential mode.
         return WrapperNumerator.CounterStartNumber;
         }
      set
         {
         WrapperNumerator.CounterStartNumber = value;
         }
      }

   /// <summary>
   /// Шаблон номера/кода
   /// </summary>
   [MetaMemberType(MemberTypes.Attribute)]
   public string NumberTemplate
      {
      get
         {
         return WrapperNumerator.NumberTemplate;
         }
      set
         {
         // Passed on as given, with no check here. Any validation of the template text is left to
         // the inner wrapper.
         WrapperNumerator.NumberTemplate = value;
         }
      }

   #region Wrappers

   /// <summary>
   /// Обертка объекта, хранимая внутри мета-обертки
   /// </summary>
   public wrapper WrapperNumerator { get; }


   /// <summary>
   /// Хранилище объекта
   /// JSON, Patent
   /// </summary>
   public override ObjectStorageType WrapperStorageType => WrapperNumerator.StorageType.ToObjectStorageType();

   /// <summary>
   /// Есть ли права на запись объекта
   /// </summary>
   public override bool WrapperWriteAccess => WrapperNumerator.WriteAccess;


   #endregion


   #region Methods

    /// <summary>
    /// Marked unsafe because resetting can hand out numbers again that were already issued.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]

   /// <summary>
   /// Сбросить значение счетчика на эталонное (на CounterStartNumber).
   /// </summary>
   public void ResetCounter()
      {
      // Per the summary, the counter goes back to CounterStartNumber.
      WrapperNumerator.ResetCounter();

      }

   #endregion

   public override bool WrapperIsAlive()
      {
      // A null wrapper is reported as not alive.
      return WrapperNumerator?.IsAlive == true;
      }

   public override void WrapperSignAllDerived()
      {
      base.WrapperSignAllDerived();
      WrapperNumerator?.SignAllDerived();
      }
   }
