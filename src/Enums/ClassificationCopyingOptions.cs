/*
 * Flags for classification copying; each member is one bit from 1 to 256, so members combine with
 * bitwise OR and None means no bits.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum ClassificationCopyingOptions
{
    None = 0 << 0,
    Elements = 1 << 0,
    Documents = 1 << 1,
    Structure = 1 << 2,
    AppointedConcepts = 1 << 3,
    GroupDocuments = 1 << 4,
    OwnProperties = 1 << 5,
    DocumentCatalog = 1 << 6,
    ViewpointCatalog = 1 << 7,
    ClassId = 1 << 8
}
