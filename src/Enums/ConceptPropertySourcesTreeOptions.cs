using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Default equals None, so no show flag and no list view is set. AsListView, 4, is a separate bit
/// and combines with either show flag, 1 or 2.
/// </summary>
[Flags]
public enum ConceptPropertySourcesTreeOptions
{
    #region None

    /// <summary>
    /// Без дополнительных опций.
    /// </summary>
    None = 0,

    #endregion None

    #region Show

    /// <summary>
    /// Отображать дочерние концепции.
    /// </summary>
    ShowInheritedConceptPropertySources = 1 << 0,

    /// <summary>
    /// Отображать контракты вложенных деревьев.
    /// </summary>
    ShowNestedContractPropertySources = 1 << 1,

    #endregion Show

    #region View

    /// <summary>
    /// В виде списка.
    /// </summary>
    AsListView = 1 << 2,

    #endregion View

    /// <summary>
    /// Значения опций по умолчанию.
    /// </summary>
    Default = None
}
