using System;
using System.ComponentModel;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Factory table of viewpoint rows, tied to one element factory table row as a role member.
    /// GroupName is a settable attribute naming the formula parameter group that holds the table's
    /// fields. Rows are made only through CreateViewpointFactoryTableRow, and the new row is
    /// returned to the caller.
    /// </summary>
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpointFactoryTable: 
        IDeleteableApiObject, IConceptAppointer, IAbleToHaveId, INotifyPropertyChanged, IIdentificable
    {
        /// <summary>
        /// Получить или задать имя группы параметров формулы, в которую входят поля, указанные в таблице.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string GroupName { get; set; }

        /// <summary>Получить строку таблицы на фабрике элементов.</summary> 
        [MetaMemberType(MemberTypes.Role)]
        IElementFactoryTableRow ElementFactoryTableRow { get; }

        /// <summary>Получить коллекцию строк таблицы видовой точки.</summary> 
        IModelCollection<IViewpointFactoryTableRow> ViewpointFactoryTableRows { get; }

        /// <summary>Получить объект из Wrapper.Properties.Extensions.Model для расширения логики.</summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable WrapperViewpointFactoryTable { get; }

        /// <summary>/// Создать строку таблицы видовой точки.
        /// </summary>
        IViewpointFactoryTableRow CreateViewpointFactoryTableRow();
    }
}
