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
    /// Интерфейс для работы с правом участника безопасности на структуру объектов в рамках только одного аспекта структуры.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStructureConceptRight: IApiObject
    {
        /// <summary>
        /// Возвращает или устанавливает право читать описание структуры объектов в рамках одного аспекта структуры. Значение None может быть присвоено только если нет других прав на структуру.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool Read { get; set; }
        /// <summary>
        /// Возвращает или устанавливает право редактировать описание структуры объектов в рамках одного аспекта структуры. Если установлено [право на запись описания структуры](xref:Welletec.Polynom.Engine.StructureSecurity.Read), то [право на изменение описания структуры](xref:Welletec.Polynom.Engine.StructureSecurity.ReadWrite) можно не устанавливать, так как оно вычисляется автоматически.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool ReadWrite { get; set; }
        /// <summary>
        /// Показывает, можно ли редактировать свойства [IsOverridden](xref:Welletec.Polynom.Engine.StructureConceptRight.IsOverridden) и [Read](xref:Welletec.Polynom.Engine.StructureConceptRight.Read). Не меняется в процессе обработки прав.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CanChangeRead { get; }
        /// <summary>
        /// Показывает, можно ли редактировать свойства [ReadWrite](xref:Welletec.Polynom.Engine.StructureConceptRight.ReadWrite) и [IsOverridden](xref:Welletec.Polynom.Engine.StructureConceptRight.IsOverridden). Не меняется в процессе обработки прав.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CanChangeReadWrite { get; }
        /// <summary>
        /// Показывает, что механизм прав для данного объекта отключен. Если эта переменная установлена, и значение переменной [State](xref:Welletec.Polynom.Engine.StructureConceptRight.State) равно StateUpdated и [FullState](xref:Welletec.Polynom.Engine.StructureConceptRight.FullState) равно FullyUpdated, то механизм прав по отношению к данному объекту отключен.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool IsOverridden { get; set; }
        /// <summary>
        /// Возвращает участника безопасности, которому назначается право.
        /// </summary>
        ISecurityAccessSubject Subject { get; }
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
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight WrapperStructureConceptRight { get; }
    }
}
