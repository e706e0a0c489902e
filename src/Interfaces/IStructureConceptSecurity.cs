// This file was generated automatically

using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Reflection;
using WrapperEnums = Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using MemberTypes = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для работы с правами участников безопасности на структуру объектов в рамках только одного аспекта структуры.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStructureConceptSecurity: IApiObject
    {
        /// <summary>
        /// Множество прав участников безопасности на структуру в рамках одного аспекта структуры.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IStructureConceptRight> Rights { get; }
        /// <summary>
        /// Возвращает аспект структуры, в котором задаются права.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IConcept Concept { get; }
        /// <summary>
        /// Возвращает безопасность структурированного объекта, управляемого в указанном аспекте структуры, в котором задаются права.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IStructureSecurity StructureSecurity { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity WrapperStructureConceptSecurity { get; }
    }
}
