using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Мультигруппа
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IMultiGroup : IBaseGroup, IGroupWithSecurity
    {
        #region Связи

        /// <summary>
        /// Каталогизированные объекты
        /// </summary>
        IModelCollection<IMultiCatalogedItem> MultiCatalogedItems { get; }

        #endregion Связи

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IMultiGroup WrapperMultiGroup { get; }

        #region Методы

        /// <summary>
        /// Удаление каталогизированного объекта из каталога.
        /// </summary>
        /// <param name="multiCatalogedItem">Каталогизированный объект, который нужно удалить из каталога.</param>
        /// <returns>Результат удаления</returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveMultiCatalogedItem(IMultiCatalogedItem multiCatalogedItem);

        #endregion Методы
    }
}
