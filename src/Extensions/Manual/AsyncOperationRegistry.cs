/*
 * Factory for asynchronous operations. Each method builds one concrete operation from its
 * arguments plus the registry's subscriptions manager, its id mapper and the registry itself.
 * Operations built on AsyncOperation get an id and register with the operation manager in their
 * constructor, so calling a method here registers a new operation. None of these methods calls
 * Start; the caller starts the returned operation.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Operations;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public class AsyncOperationRegistry : IAsyncOperationRegistry
{
    /// <summary>
    /// Supplies the shared services that every operation built here receives.
    /// </summary>
    private readonly IFullMdmRegistry _registry;
    public AsyncOperationRegistry(IFullMdmRegistry registry)
    {
        _registry = registry;
    }

    /// <summary>
    /// The update operation sets the table as its Result at construction, so Result is available
    /// before Start.
    /// </summary>
    public IAsyncOperation CreateUpdateTableAsyncOperation(ITable table)
       => new UpdateTableAsyncOperation(table, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation<ITable> CreateTableAsyncOperation(IBaseGroup baseGroup)
    {
        // The cast throws InvalidCastException if the group's WrapperBaseGroup is not an
        // IConceptAppointer.
        var appointer = (Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer)baseGroup.WrapperBaseGroup;
        // WrapperItems is passed on without being called, so the row source reads the items only
        // when it invokes the delegate.
        return CreateTableAsyncOperation(appointer, baseGroup.WrapperItems);
    }

    public IAsyncOperation<ITable> CreateTableAsyncOperation(Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer conceptAppointer,
            Func<Common.Extensions.Model.IModelCollection<Common.Extensions.Model.IModelObject>> items)
    {
        // The row source and the column source get the same appointer. This same row source
        // instance is also handed to the operation below, along with the table built on it.
        var ownerRowSource = new Properties.Extensions.Model.Ownership.OwnersTable.RowSource.OwnersTableMemberRowSource(_registry.SubscriptionsManager, conceptAppointer, items);
        var ownerColumnSource = new Properties.Extensions.Model.Ownership.OwnersTable.ColumnSource.OwnersTableBaseGroupColumnSource(_registry.SubscriptionsManager, conceptAppointer, Properties.Extensions.Model.Ownership.OwnersTable.TableOptions.None);
        // CheckProtectionCallbackFunc is invoked here, once, and its return value goes to the core
        // table.
        var tableCore = new Properties.Extensions.Model.Ownership.OwnersTable.Table(_registry.PropertiesModelRegistry, _registry.SubscriptionsManager,
                ownerRowSource, ownerColumnSource, _registry.Factory.CheckProtectionCallbackFunc.Invoke());
        // The factory wraps the core table before the operation receives it as its table.
        return new CreateTableAsyncOperation(_registry.Factory.CreateTable(tableCore), ownerRowSource,
            _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);
    }

    public IAsyncOperation<IStructureRight> CreateAddCatalogRightAsyncOperation(IStructureSecurity structureSecurity, ISecurityAccessSubject securityAccessSubject)
        => new AddCatalogRightAsyncOperation(structureSecurity, securityAccessSubject, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation<IReferenceRight> CreateAddReferenceRightAsyncOperation(IReferenceSecurity referenceSecurity, ISecurityAccessSubject securityAccessSubject)
       => new AddReferenceRightAsyncOperation(referenceSecurity, securityAccessSubject, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation RemoveAddReferenceRightAsyncOperation(IReferenceSecurity referenceSecurity, ISecurityAccessSubject securityAccessSubject)
       => new RemoveReferenceRightAsyncOperation(referenceSecurity, securityAccessSubject, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateRemoveCatalogRightAsyncOperation(ICatalogSecurity catalogSecurity, ISecurityAccessSubject securityAccessSubject)
        => new RemoveCatalogRightAsyncOperation(catalogSecurity, securityAccessSubject, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateChangeMeasureEntityOfPropertyDefinitionAsyncOperation(IDoublePropertyDefinition doublePropertyDefinition, IMeasureEntity measureEntity, IMeasureUnit measureUnit)
        => new ChangeMeasureEntityOfPropertyDefinitionAsyncOperation(doublePropertyDefinition, measureEntity, measureUnit, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateEvaluateAppointerFormulaAsyncOperation(IFormulaAppointer formulaAppointer)
       => new EvaluateAppointerFormulaAsyncOperation(formulaAppointer, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateEvaluateFormulaAsyncOperation(IFormula formula)
       => new EvaluateFormulaAsyncOperation(formula, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateLoadFullTextIndexAsyncOperation()
        => new LoadFullTextIndexAsyncOperation(_registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    /// <summary>
    /// Like the full-text index load, this operation takes no subject and needs only the registry's
    /// shared services.
    /// </summary>
    public IAsyncOperation CreateRecalculateAllRightsAsyncOperation()
       => new RecalculateAllRightsAsyncOperation(_registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    /// <summary>
    /// This is the reset counterpart of CreateSetIsUniquePropertyAsyncOperation and is built from
    /// the same kind of source.
    /// </summary>
    public IAsyncOperation CreateResetIsUniquePropertyAsyncOperation(IContractPropertySource contractPropertySource)
        => new ResetIsUniquePropertyAsyncOperation(contractPropertySource, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateSetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation(IContractPropertySource contractPropertySource)
        => new SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation(contractPropertySource, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    /// <summary>
    /// Setting and resetting uniqueness within a table use separate operation types for the same
    /// column interface.
    /// </summary>
    public IAsyncOperation CreateResetIsUniqueInTablePropertyAsyncOperation(ITablePropertyDefinitionColumn tablePropertyDefinitionColumn)
        => new ResetIsUniqueInTablePropertyAsyncOperation(tablePropertyDefinitionColumn, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    public IAsyncOperation CreateSetIsUniqueInTablePropertyAsyncOperation(ITablePropertyDefinitionColumn tablePropertyDefinitionColumn)
        => new SetIsUniqueInTablePropertyAsyncOperation(tablePropertyDefinitionColumn, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

    /// <summary>
    /// The constructor of the operation built here also prepares a reset of in-table uniqueness
    /// when the source is a column that is already unique in its table.
    /// </summary>
    public IAsyncOperation CreateSetIsUniquePropertyAsyncOperation(IContractPropertySource contractPropertySource)
        => new SetIsUniquePropertyAsyncOperation(contractPropertySource, _registry.SubscriptionsManager, _registry.ObjectIdMapper, _registry);

}
