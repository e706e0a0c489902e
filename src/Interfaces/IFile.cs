using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents a file (image, text or any other).
    /// </summary>
    /// <remarks>Files can be attached to documents, processes or common folder repository. </remarks>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFile : IPropertyOwner, IDisposable, IDeleteableApiObject, IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        /// <summary>
        /// A document to which the file belongs.
        /// </summary>
        [Obsolete("Became obsolete in version 23")]
        IDocument Document { get; }

        /// <summary>
        /// Date and time of file adding to database.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        DateTime CreationDate { get; set; }

        /// <summary>
        /// Date and time of file modification.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        DateTime ModificationDate { get; set; }

        /// <summary>
        /// File size in bytes.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        Int32 Size { get; }

        /// <summary>
        /// Binary file.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        byte[] Body { get; set; }

        /// <summary>
        /// Determines whether the body is empty.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsEmpty { get; }

        /// <summary>
        /// <see cref="IFilesOwner"/> that is owner of file.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        new IFilesOwner FilesOwner { get; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile WrapperFile { get; }
    }
}
