// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Statistic.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Statistic
{
    public interface IStatisticItem : IModelObject
    {
        int Count { get; }
        string Message { get; }
    }

    [Flags]
    public enum StatisticOptions
    {
        Items = 1,
        CountOnly = 2,
        Deleting = 4,
        ExcludeInaccessible = 8,
        IncludeDeleted = 16,
        ObjectCount = 32,
        ObjectLinksWithConvertedAttributes = 64,
        Recursively = 128,
        All = Items | ObjectCount | ObjectLinksWithConvertedAttributes | Recursively
    }

    // A statistic made of the items it is given.
    public class CustomStatistic
    {
        public CustomStatistic(IEnumerable<IStatisticItem> items)
        {
            Items = (items ?? Enumerable.Empty<IStatisticItem>()).ToList();
        }

        public IReadOnlyList<IStatisticItem> Items { get; }
    }

    // One line of a statistic: how many objects of one kind.
    public class CountStatisticItem : ModelObject, IStatisticItem, IMadeOnRead
    {
        public CountStatisticItem(CommonModelRegistry registry, int count, string message) : base(registry, "StatisticItem")
        {
            Count = count;
            Message = message;
        }

        public int Count { get; }
        public string Message { get; }

        // The lines that count something.
        public static List<IStatisticItem> Lines(CommonModelRegistry registry, params (int Count, string Message)[] lines) =>
            lines.Where(line => line.Count > 0).Select(line => (IStatisticItem)new CountStatisticItem(registry, line.Count, line.Message)).ToList();
    }
}
