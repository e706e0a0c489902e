/*
 * Defines a deletable, identifiable table definition tied to an element factory, which is reached
 * through the Role-marked ElementFactory member. It also raises property-change notifications.
 */
using System.ComponentModel;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpointTableDefinition: 
        IDeleteableApiObject, IAbleToHaveId, IConceptAppointer, INotifyPropertyChanged, IIdentificable
    {
        /// <summary>Получить фабрику элементов.</summary> 
        [MetaMemberType(MemberTypes.Role)]
        IElementFactory ElementFactory { get; }

        /// <summary>
        /// Exposes the matching object from the Properties extension model, in the same way as the
        /// Wrapper members on the sibling interfaces.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition WrapperViewpointTableDefinition { get; }

    }
}
