// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions
{
    public interface IPermission : IModelObject, ICodeableApiObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IDeleteable
    {
        bool CurrentUserHasPermission { get; }
        IModelCollection<IPermissionItem> PermissionItems { get; }
    }

    public interface IPermissionItem : IModelObject
    {
        IRole Role { get; }
        IPermission Permission { get; }
        bool Value { get; set; }
    }
}
