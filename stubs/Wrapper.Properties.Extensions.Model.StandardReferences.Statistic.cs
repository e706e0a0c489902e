// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic
{
    // What to count when a group's delete statistic is gathered.
    [Flags]
    public enum GroupDeleteStatisticOptions { None = 0 }

    // One line of a group's statistic: how many objects of one kind it holds.
    public class StructureStatisticItem : ModelObject, IStatisticItem, IMadeOnRead
    {
        public StructureStatisticItem(CommonModelRegistry registry, int count, string message) : base(registry, "StatisticItem")
        {
            Count = count;
            Message = message;
        }

        public int Count { get; }
        public string Message { get; }

        // A line for each kind the group holds any of.
        public static CustomStatistic Statistic(CommonModelRegistry registry, params (string Kind, int Count)[] counts) =>
            new CustomStatistic(counts.Where(c => c.Count > 0).Select(c => new StructureStatisticItem(registry, c.Count, c.Kind)).ToList());
    }
}
