/*
 * Byte-backed record type: Event is 0, Error is 1.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum EventRecordType : byte
{
    Event = 0,
    Error = 1
}
