/*
 * Holds a user name and a Windows authorization flag, both fixed by the constructor.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions;

public class UserFromSqlData
{
    public UserFromSqlData(string name, bool isWindowsAutorization)
    {
        Name = name;
        IsWindowsAutorization = isWindowsAutorization;
    }

    public string Name { get; }
    public bool IsWindowsAutorization { get; }
}
