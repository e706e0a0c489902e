// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.

namespace Welletec.Polynom.Wrapper.Security
{
    public enum ApplyColor { Always, Never, OnRequest }
    public enum ColorHighlight { Blue, Green, Pink }
    public enum ColorTheme { Dark, Gray, Light }
    public enum GroupDisplayMode { List, Table, Tile }
    public enum UserStatus { Blocked, Dismissed, Normal }
}
