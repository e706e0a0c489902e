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

    // A permission with one item per role and a default item (no role) that grants it to everyone.
    public class Permission : NamedSecurityObject, IPermission
    {
        public Permission(CommonModelRegistry registry, SecurityManager manager, Guid id, string name, string code) : base(registry, manager, "Permission", id, name)
        {
            Code = code;
            PermissionItems = NewCollection<IPermissionItem>();
        }

        public IModelCollection<IPermissionItem> PermissionItems { get; }

        public bool CurrentUserHasPermission
        {
            get
            {
                var user = Manager.CurrentUser;
                if (user == null)
                {
                    return false;
                }
                return user.IsAdministrator || PermissionItems.Any(i => i.Value && (i.Role == null || user.AllRoles.Contains(i.Role)));
            }
        }

        // One item for the default and one for each role; items of roles gone die with them.
        public void SyncItems(IEnumerable<IRole> roles)
        {
            if (!IsAlive)
            {
                return;
            }
            var items = PermissionItems.Where(i => i.Role == null || i.Role.IsAlive).ToList();
            foreach (var gone in PermissionItems.Except(items).ToList())
            {
                ((ModelObject)gone).Delete();
            }
            if (!items.Any(i => i.Role == null))
            {
                items.Insert(0, new PermissionItem(Registry, this, null));
            }
            items.AddRange(roles.Where(r => items.All(i => i.Role != r)).Select(r => new PermissionItem(Registry, this, r)));
            SecurityCollections.Update(PermissionItems, items);
        }

        protected override void OnDeleted()
        {
            foreach (var item in PermissionItems.ToList())
            {
                ((ModelObject)item).Delete();
            }
        }
    }

    public class PermissionItem : ModelObject, IPermissionItem
    {
        private bool _value;

        public PermissionItem(CommonModelRegistry registry, IPermission permission, IRole role) : base(registry, "PermissionItem")
        {
            Permission = permission;
            Role = role;
        }

        public IRole Role { get; }
        public IPermission Permission { get; }
        public bool Value { get => _value; set { _value = value; Changed(nameof(Value)); } }
    }
}
