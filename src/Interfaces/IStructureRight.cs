// This file was generated automatically

using System;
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
    /// Интерфейс для работы с правом участника безопасности на структуру объектов.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStructureRight: IApiObject
    {

        /// <summary>
        /// Возвращает участника безопасности, которому назначается право.
        /// </summary>
        ISecurityAccessSubject Subject { get; }
        /// <summary>
        /// Возвращает или устанавливает право читать описание структуры объектов и [свойства имеющиеся у структурированных объектов](xref:Welletec.Polynom.Engine.PropertyValue). Значение None может быть присвоено только если нет других прав на структурированный объект.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool Read { get; set; }
        /// <summary>
        /// Возвращает или устанавливает право редактировать описание структуры объектов и значения [свойств имеющихся у структурированных объектов](xref:Welletec.Polynom.Engine.PropertyValue). Если установлено право на запись описания структуры, то право на изменение описания структуры можно не устанавливать, так как оно вычисляется автоматически.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool ReadWrite { get; set; }
        /// <summary>
        /// Возвращает или устанавливает право на создание и удаление структурированных объектов на основе данной структуры. Если установлено право на чтение описания структуры, то право на создание и удаление структурированных объектов можно не устанавливать, так как оно вычисляется автоматически.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CreatingDeleting { get; set; }
        /// <summary>
        /// Показывает, можно ли изменять право просмотра. Данное свойство сообщает информацию нужную для пользовательского интерфейса и не меняется во время обработки прав.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CanChangeRead { get; }
        /// <summary>
        /// Показывает, можно ли изменять право редактирования. Данное свойство сообщает информацию нужную для пользовательского интерфейса и не меняется во время обработки прав.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CanChangeReadWrite { get; }
        /// <summary>
        /// Показывает, можно ли изменять право на создание и удаление. Данное свойство сообщает информацию нужную для пользовательского интерфейса и не меняется во время обработки прав.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CanChangeCreatingDeleting { get; }
        /// <summary>
        /// Показывает, переопределяется ли право администратора справочника на это право.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsOverriddenByReferenceAdministratorRight { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureRight WrapperStructureRight { get; }
    }
}
