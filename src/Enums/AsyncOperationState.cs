/*
 * Byte-backed operation states New through Error, numbered 0 to 4.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum AsyncOperationState : byte
{
    New = 0,
    Run = 1,
    Done = 2,
    Abort = 3,
    Error = 4
}
