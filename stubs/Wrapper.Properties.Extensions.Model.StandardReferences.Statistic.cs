// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic
{
    // What to count when a group's delete statistic is gathered.
    [Flags]
    public enum GroupDeleteStatisticOptions { None = 0 }
}
