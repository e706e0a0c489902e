using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Default equals ShowFavorites, value 1, unlike ElementLinksTreeOptions, whose Default is None.
/// </summary>
[Flags]
public enum FavoritesTreeOptions
{
    #region None

    /// <summary>
    /// Без дополнительных опций.
    /// </summary>
    None = 0,

    #endregion None

    #region Show

    /// <summary>
    /// Отображение понравившихся групп/номенклатуры.
    /// </summary>
    ShowFavorites = 1 << 0,

    #endregion Show

    /// <summary>
    /// Значения опций по умолчанию.
    /// </summary>
    Default = ShowFavorites
}
