using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Владелец групп определений свойств 
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPropDefGroupOwner : IBaseGroupOwner
    {
        #region Связи

        /// <summary>
        /// Группы определений свойств
        /// </summary>
        IModelCollection<IPropDefGroup> PropDefGroups { get; }
        #endregion

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IPropDefGroupOwner WrapperPropDefGroupOwner { get; }
    }
}
