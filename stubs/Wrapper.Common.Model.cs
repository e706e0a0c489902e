// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Model.

using Welletec.Polynom.Engine.Common.Identificable;

namespace Welletec.Polynom.Wrapper.Common.Model
{
    // The class id and object id of a model object; it reads as the engine's object identifier.
    public class Identifier
    {
        public Identifier(short typeId, int objectId)
        {
            TypeId = typeId;
            ObjectId = objectId;
        }

        public short TypeId { get; }
        public int ObjectId { get; }

        public static implicit operator CoreObjectIdentifier(Identifier identifier)
            => identifier == null ? null : CoreObjectIdentifier.Create(identifier.TypeId, identifier.ObjectId);
    }
}
