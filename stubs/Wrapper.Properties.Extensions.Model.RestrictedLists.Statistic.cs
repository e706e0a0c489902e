// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.Statistic.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.Statistic
{
    // One line of a restricted list's statistic: how many objects of one kind.
    public class RestrictedListStatisticItem : ModelObject, IStatisticItem, IMadeOnRead
    {
        public RestrictedListStatisticItem(CommonModelRegistry registry, int count, string message) : base(registry, "StatisticItem")
        {
            Count = count;
            Message = message;
        }

        public int Count { get; }
        public string Message { get; }
    }
}
