/*
 * Presents one statistic entry, a count with its message, as a read-only API object. Both values
 * and the write-access flag are read from the wrapped statistic item on every access. The
 * constructor stores the wrapped item and, when ObjectType has a member named StatisticItem,
 * builds the identifier from the item's ObjectId.
 */
using WrapperFullMdm = Welletec.Polynom.Wrapper.FullMdm;
using WrapperCommon = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrapperStatistic = Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using EngineCommon = Welletec.Polynom.Engine.Common.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Extensions;
    using Extensions.Manual;
    using FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class StatisticItem : ApiObject, WrapperFullMdm.Interfaces.IStatisticItem
    {
        private readonly IFullMdmFactory _factory;

        public StatisticItem(WrapperStatistic.IStatisticItem wrapperStatisticItem,
            IFullMdmFactory factory,
            FullMdm.Extensions.Manual.IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperStatisticItem = wrapperStatisticItem;
            _factory = factory;

            // TryParse fails quietly when no matching enum member exists, leaving Identifier
            // unassigned by this constructor.
            if (Enum.TryParse<WrapperFullMdm.Enums.ObjectType>(nameof(StatisticItem), out var thisType))
            {
                Identifier = new ApiObjectIdentifier(thisType, WrapperStatisticItem.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public int Count => WrapperStatisticItem.Count;

        [MetaMemberType(MemberTypes.Attribute)]
        public string Message => WrapperStatisticItem.Message;
        public WrapperStatistic.IStatisticItem WrapperStatisticItem { get; }

        public override bool WrapperWriteAccess => WrapperStatisticItem.WriteAccess;
    }
}
