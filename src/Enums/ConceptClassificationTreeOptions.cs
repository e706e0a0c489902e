using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

// The CA1008 suppression stays in effect for the rest of the file, as no restore follows. Default
// equals ShowNameAndDescription, value 1.
[Flags]
#pragma warning disable CA1008
public enum ConceptClassificationTreeOptions
{
    #region None

    /// <summary>
    /// Без дополнительных опций.
    /// </summary>
    None = 0,

    #endregion None

    #region Show

    /// <summary>
    /// Отображение названия и описания групп и элементов.
    /// </summary>
    ShowNameAndDescription = 1 << 0,
    #endregion Show

    /// <summary>
    /// Значения опций по умолчанию.
    /// </summary>
    Default = ShowNameAndDescription
}
