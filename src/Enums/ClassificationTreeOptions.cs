using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Bit value 4 is unused: ShowElements is 2 and ShowDocumentCatalog is 8. Default is 2 | 8 | 128 =
/// 138. It leaves ShowDocuments and ShowViewpoints unset, although their comments pair them with
/// the catalog flags.
/// </summary>
[Flags]
public enum ClassificationTreeOptions
{
    #region None

    /// <summary>
    /// Без дополнительных опций.
    /// </summary>
    None = 0,

    #endregion None

    #region Show

    /// <summary>
    /// Отображение только записей каталога, без элементов.
    /// </summary>
    ShowOnlyEntries = 1 << 0,

    /// <summary>
    /// Отображение элементов и записей каталога.
    /// </summary>
    ShowElements = 1 << 1,

    /// <summary>
    /// Отображение каталога документации со связанными документами. Используется с опцией ShowDocuments.
    /// </summary>
    ShowDocumentCatalog = 1 << 3,

    /// <summary>
    /// Отображение документов в каталоге документации. Используется с опцией ShowDocumentCatalog.
    /// </summary>
    ShowDocuments = 1 << 4,

    /// <summary>
    /// Отображение файлов в каталоге документов.
    /// </summary>
    ShowFiles = 1 << 5,

    /// <summary>
    /// Отображение только каталога документации.
    /// </summary>
    ShowOnlyDocumentCatalog = 1 << 6,

    /// <summary>
    /// Отображение каталога видовых решений. Используется с опцией ShowViewpoints.
    /// </summary>
    ShowViewpointCatalog = 1 << 7,

    /// <summary>
    /// Отображение видовых решений. Используется с опцией ShowViewpointCatalog.
    /// </summary>
    ShowViewpoints = 1 << 8,

    #endregion Show

    /// <summary>
    /// Значения опций по умолчанию.
    /// </summary>
    Default = ShowElements | ShowDocumentCatalog | ShowViewpointCatalog
}
