// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing.

using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing
{
    public interface IConceptPropertySource : IContractPropertySource
    {
        IConcept Concept { get; }
        bool IsInherited { get; }
        void SetDisplayNameIncludingInheritors(string newDisplayName);
        CustomStatistic GetStatistic(StatisticOptions options, ConceptPropertySourceDeleteStatisticOptions deleteOptions, IPropertiesModelRegistry propertiesModelRegistry);
    }

    // A property source as a concept sees it; it is inherited when the source belongs to a super-concept.
    public class ConceptPropertySource : ContractPropertySource, IConceptPropertySource
    {
        public ConceptPropertySource(Concept concept, IPropertySource propertySource) : base(concept, propertySource, "ConceptPropertySource")
        {
            Concept = concept;
        }

        public IConcept Concept { get; }
        public bool IsInherited => PropertySource.OwnerContract != Concept;

        // The same display name for this concept and every sub-concept that sees the source.
        public void SetDisplayNameIncludingInheritors(string newDisplayName)
        {
            foreach (var concept in Concept.AllSubConcepts.Prepend(Concept))
            {
                concept.GetConceptPropertySource(PropertySource)?.SetDisplayName(newDisplayName);
            }
        }

        // The owners that hold a value through the source and the formulas appointed to it; recursively, through the sources
        // that the sub-concepts see of it too.
        public CustomStatistic GetStatistic(StatisticOptions options, ConceptPropertySourceDeleteStatisticOptions deleteOptions, IPropertiesModelRegistry propertiesModelRegistry)
        {
            var concepts = options.HasFlag(StatisticOptions.Recursively) ? Concept.AllSubConcepts.Prepend(Concept) : new[] { Concept };
            var sources = concepts.Select(concept => concept.GetConceptPropertySource(PropertySource)).OfType<ContractPropertySource>().ToList();
            return new CustomStatistic(CountStatisticItem.Lines(Registry, (sources.Sum(source => source.Holders().Count), "Values"),
                (Registry.GetObjects<Formulas.AppointedFormula>().Count(a => a.IsAlive && sources.Contains(a.FormulaTargetQualifier)), "Appointed formulas")));
        }
    }

    public enum ConceptPropertySourceDeleteStatisticOptions { None, All }
}
