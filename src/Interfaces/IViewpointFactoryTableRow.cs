/*
 * Defines one row of a viewpoint factory table as a deletable, identifiable owner of properties
 * and property values. IViewpointFactoryTable creates these rows through
 * CreateViewpointFactoryTableRow and lists them in ViewpointFactoryTableRows.
 */
using System.ComponentModel;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// The Role-marked member below leads from the row back to its owning table.
    /// </summary>
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpointFactoryTableRow: 
        IDeleteableApiObject, IPropertyOwner, IPropertyValueOwner, IAbleToHaveId, INotifyPropertyChanged, IIdentificable
    {
        /// <summary>Получить таблицу видовых точек.</summary> 
        [MetaMemberType(MemberTypes.Role)]
        IViewpointFactoryTable ViewpointFactoryTable { get; }

        /// <summary>Получить объект из Wrapper.Properties.Extensions.Model для расширения логики.</summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow WrapperViewpointFactoryTableRow { get; }

    }
}
