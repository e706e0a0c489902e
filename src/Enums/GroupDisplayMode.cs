/*
 * Display modes start at 1, so default(GroupDisplayMode), zero, names no member.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum GroupDisplayMode : int
{
	List = 1,
	Table = 2,
	Tile = 3,
}
