/*
 * Marks a type with generation options; the constructor stores nothing, so the argument exists
 * only in attribute metadata.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Параметры генерации типа.
    /// </summary>
    public class GenerationOptionsAttribute : Attribute
    {
        public GenerationOptionsAttribute(GenerationOptions generationOptions)
        {
        }
    }
}
