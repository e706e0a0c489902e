// This file was generated automatically

using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using WrapperEnums = Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс, представляющий объект структуры, которые составляют дерево структурированных элементов каталога. 
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStructureItem: IApiObject
    {
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem { get; }
    }
}
