/*
 * Gives a structure item with an id access to its catalog security object. The
 * catalog-with-security type of the same name from the Properties catalogization security model is
 * reached through a wrapper property.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface ICatalogWithSecurity : IStructureItemWithSecurity, IAbleToHaveId, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    /// Read-only; returns ICatalogSecurity from this namespace, not the wrapper model type.
    /// </summary>
    ICatalogSecurity Security { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogWithSecurity WrapperCatalogWithSecurity { get; }
}
