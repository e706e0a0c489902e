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
}
