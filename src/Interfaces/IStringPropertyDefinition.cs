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
    /// Интерфейс описания свойства, который представляет строковое значение.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStringPropertyDefinition: IPropertyDefinition
    {
        /// <summary>
        /// Создает структуру данных значения строкового свойства.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        IStringPropertyValueData CreateStringPropertyValueData(string value);
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition WrapperStringPropertyDefinition { get; }

        /// <summary>
        /// Присваивает значение свойству в соответствии с указанным представителем и описанием.
        /// </summary>
        IStringPropertyValue AssignStringPropertyValue(IPropertyValueOwner owner, IContract contract, string value);
        /// <summary>
        /// Присваивает значение свойству в соответствии с указанным представителем и описанием с использованием широкого оператора.
        /// </summary>
        void AssignStringPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, string value);
        /// <summary>
        /// Присваивает значение свойству в соответствии с указанным представителем и описанием.
        /// </summary>
        IStringPropertyValue AssignStringPropertyValue(IPropertyValueOwner owner, IContract contract, IStringPropertyValueData data);
    }
}
