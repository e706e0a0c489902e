// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Statistic.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Statistic
{
    public interface IStatisticItem { }
    public enum StatisticOptions { All, CountOnly, Deleting, ExcludeInaccessible, IncludeDeleted, Items, ObjectCount, ObjectLinksWithConvertedAttributes, Recursively }
}
