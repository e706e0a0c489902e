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
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStructureSecurity: IApiObject
    {
        /// <summary>
        /// Возвращает объект структуры, для которого устанавливаются права.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IStructureItemWithSecurity StructureItem { get; }
        /// <summary>
        /// Кэш прямых прав.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IStructureRight> Rights { get; }
        /// <summary>
        /// Безопасность для аспектов структуры для структурированного объекта.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IStructureConceptSecurity> SecurityConcepts { get; }
        /// <summary>
        /// Показывает, может ли текущий пользователь менять настройки прав.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CurrentUserCanEditSecuritySettings { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureSecurity WrapperStructureSecurity { get; }

        /// <summary>
        /// Добавляет аспект структуры в решетку безопасности объекта.
        /// </summary>
        /// <param name="concept">Аспект структуры объекта, для которого следует задать безопасность.</param>
        /// <returns>Безопасность для заданного аспекта структуры.</returns>
        IStructureConceptSecurity AddSecurityFor(IConcept concept);
        /// <summary>
        /// Удаляет безопасность для указанного аспекта структуры.
        /// </summary>
        /// <param name="concept">Аспект структуры, для которого следует удалить индивидуальную безопасность.</param>
        void RemoveSecurityFor(IConcept concept);
    }
}
