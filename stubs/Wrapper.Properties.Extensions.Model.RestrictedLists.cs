// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists
{
    public interface IRestrictedList : IModelObject, IIdentificable, IStoreable, IAbleToDie, ICodeableApiObject, IDeleteable,
        IAbleToHaveDescription, IAbleToHaveChangeableName, IAbleToHaveName
    {
        bool IsMandatory { get; set; }
        IModelCollection<IGroupPropertyOwner> Owners { get; }
        IModelCollection<IRestrictedListRoleItem> RestrictedListRoleItems { get; }
        void AddOwner(IGroupPropertyOwner owner);
        void RemoveOwner(IGroupPropertyOwner owner);
        IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator);
    }

    public interface IRestrictedListGroupPropertyOwnerItem : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IGroupPropertyOwner GroupPropertyOwner { get; }
        IRestrictedList RestrictedList { get; }
        bool Value { get; set; }
    }

    public interface IRestrictedListRoleItem : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IRole Role { get; }
        IRestrictedList RestrictedList { get; }
        bool Value { get; set; }
    }
}
