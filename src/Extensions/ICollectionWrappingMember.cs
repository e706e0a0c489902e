using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions;

/// <summary>
/// A collection member whose items are API objects made by the wrapping factory; callers read its
/// Collection.
/// </summary>
public interface ICollectionWrappingMember<TResult> : IBaseCollectionWrappingMember<TResult>
{
}
