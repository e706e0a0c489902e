// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search
{
    public interface IComparingCondition { }
    public interface IComparingConditionDefinition { }
    public interface IComparingConditionDefinitionEnd { }
    public interface IComparingConditionDefinitionMetadata { }
    public interface IComparingConditionForElement { }
    public interface IComparingConditionForPropValue { }
    public interface ICompatibilityCondition { }
    public interface ICompatibilityConditionForElement { }
    public interface ICompatibilityConditionForPropValue { }
    public interface IComplexCondition { }
    public interface ICustomCondition { }
    public interface IPropertySource { }
    public interface ISearchConditionTargetQualifier { }
    public interface ISimpleCondition { }
    public interface IStoredCondition { }
}
