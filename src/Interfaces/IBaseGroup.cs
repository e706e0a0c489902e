using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для групп каталогов
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBaseGroup : ILocateableApiObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription
    {
        /// <summary>
        /// A factory rather than a collection: each call builds the item list again.
        /// </summary>
        System.Func<IModelCollection<IModelObject>> WrapperItems { get; }

        /// <summary>
        /// Ссылка на непосредственного родителя группы
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IBaseGroup BaseParentGroup { get; }

        /// <summary>
        /// <inheritdoc cref="IBaseGroup"/>
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup { get; }

        /// <summary>
        /// Получить полный путь до объекта в группах и этот объект
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<IApiObject> GetPath();

        /// <summary>
        /// Создает набор, последовательно наполняя его объектами из текущей группы и всех вложенных групп.<br/>
        /// Цепочка групп и будущая таблица не связаны между собой, поэтому создавая таблицу каждый раз, вы получите разные списки значений.
        /// </summary>
        IAsyncOperation<ITable> CreateTableAsync();
    }
}
