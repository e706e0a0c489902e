using Welletec.Polynom.Common.Cache;
using System;
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Служебные функции FullMdm.
    /// </summary>
    public static class FullMdmCommonFunctions
    {
        /// <summary>получить из кэша объект Api (модели или расширения), если он там есть иначе пусто</summary>
        public static TFullMdmModel Get<TFullMdmModel>(ApiObjectIdentifier identifier, IObjectCache<ApiObjectIdentifier, IApiObject> cache)
            where TFullMdmModel : IApiObject
        {
            // A miss returns default for TFullMdmModel, which is null for reference types and
            // interfaces.
            if (!cache.TryGet(identifier, out var item))
            {
                return default;
            }
            // An entry that is no longer alive is evicted on read, so a dead wrapper is never
            // handed out and the next Add builds a fresh one.
            if (item is IApiObject objectModel && !objectModel.IsAlive())
            {
                // The key removed is the object's own Identifier, not the lookup key.
                cache.Remove(objectModel.Identifier, false);
                return default;
            }
            // The cast throws InvalidCastException if the cached object is not a TFullMdmModel.
            return (TFullMdmModel)item;
        }

        /// <summary>положить в кэш объект Api (модели или расширения), если его там и нет иначе то, что там и лежит</summary>
        public static TFullMdm Add<TFullMdm>(ApiObjectIdentifier identifier, Func<TFullMdm> creationFunc, IObjectCache<ApiObjectIdentifier, IApiObject> cache)
            where TFullMdm : IApiObject
        {
            // If an entry already exists, creationFunc is not called and the cached object is
            // returned, cast to TFullMdm.
            return (TFullMdm)cache.GetOrCreate(identifier, () => (IApiObject)creationFunc());
        }
    }
}
