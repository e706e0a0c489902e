using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Default is None, so AsListView, 1, is off unless set explicitly.
/// </summary>
[Flags]
public enum ElementLinksTreeOptions
{
    #region None

    /// <summary>
    /// Без дополнительных опций.
    /// </summary>
    None = 0,

    #endregion None
    #region View

    /// <summary>
    /// В виде списка.
    /// </summary>
    AsListView = 1 << 0,

    #endregion View

    /// <summary>
    /// Значения опций по умолчанию.
    /// </summary>
    Default = None
}
