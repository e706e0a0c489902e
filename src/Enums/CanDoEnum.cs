/*
 * Byte-backed three-way answer: Yes is 0, No 1, AskUser 2.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum CanDoEnum : byte
{
    Yes = 0,
    No = 1,
    AskUser = 2
}
