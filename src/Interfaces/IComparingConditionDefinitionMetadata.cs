/*
 * Holds the list of compare-operation metadata for a comparing condition definition. Unlike its
 * sibling interfaces, it carries no generation attribute and no base interfaces.
 */
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

public interface IComparingConditionDefinitionMetadata
{
    IList<ICompareOperationMetadata> CompareOperationsMetadata { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinitionMetadata WrapperComparingConditionDefinitionMetadata { get; }
}
