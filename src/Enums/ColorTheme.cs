/*
 * Three color themes numbered 0 to 2; the default value is Light.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;


public enum ColorTheme
{
    Light = 0,
    Gray = 1,
    Dark = 2
}
