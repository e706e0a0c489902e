// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing.

using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing
{
    public interface IConceptPropertySource : IContractPropertySource
    {
        IConcept Concept { get; }
        bool IsInherited { get; }
        void SetDisplayNameIncludingInheritors(string newDisplayName);
        CustomStatistic GetStatistic(StatisticOptions options, ConceptPropertySourceDeleteStatisticOptions deleteOptions, IPropertiesModelRegistry propertiesModelRegistry);
    }

    public enum ConceptPropertySourceDeleteStatisticOptions { None, All }
}
