// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.

using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.Security
{
    public enum ApplyColor { Always, Never, OnRequest }
    public enum ColorHighlight { Blue, Green, Pink }
    public enum ColorTheme { Dark, Gray, Light }
    public enum GroupDisplayMode { List, Table, Tile }
    public enum UserStatus { Blocked, Dismissed, Normal }

    // The runtime class of each model object kind; the class of a kind is named like the kind.
    public static class BrokerConfigurationData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("BrokerConfiguration");
    }

    public static class DepartmentData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Department");
    }

    public static class ExternalAuthorizationData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("ExternalAuthorization");
    }

    public static class PermissionData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Permission");
    }

    public static class PositionData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Position");
    }

    public static class RabbitMqConfigurationData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("RabbitMqConfiguration");
    }

    public static class RoleData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Role");
    }

    public static class SslConfigurationData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("SslConfiguration");
    }

    public static class UserData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("User");
    }

    public static class UserOptionsData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("UserOptions");
    }

    // The runtime view of the objects that can be recent: elements and multi-cataloged items.
    public interface IAbleToBeRecentDataProxy
    {
        public static IRunTimeClass RunTimeInterface()
        {
            var runTimeInterface = Engine.Runtimemodel.Entity.RunTimeClass.Ensure("IAbleToBeRecent");
            runTimeInterface.AddImplementor(Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Element"));
            runTimeInterface.AddImplementor(Engine.Runtimemodel.Entity.RunTimeClass.Ensure("MultiCatalogedItem"));
            return runTimeInterface;
        }
    }
}
