using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Specifies an object which can have attached files (other <see cref="IFilesOwner" /> or <see cref="IFile" /> 
    /// objects).
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFilesOwner : IPropertyOwner
    {
        /// <summary>
        /// Names of all files.
        /// </summary>
        IModelCollection<IFile> Files { get; }

        /// <summary>
        /// Creates a file.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="body">Binary data (file). In <c>null</c> case data will be empty.</param>
        /// <param name="id">Optionaly - Id. If wasn't specified Id will generated automatically.</param>
        IFile CreateFile(string name, byte[] body, Guid? id = null);
        
        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFilesOwner WrapperFilesOwner { get; }
    }
}
