// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Model.

using Welletec.Polynom.Engine.Common.Identificable;

namespace Welletec.Polynom.Wrapper.Common.Model
{
    // The class id and object id of a model object; it reads as the engine's object identifier.
    public class Identifier : IEquatable<Identifier>, IComparable<Identifier>, IComparable
    {
        public Identifier(short typeId, int objectId)
        {
            TypeId = typeId;
            ObjectId = objectId;
        }

        public short TypeId { get; }
        public int ObjectId { get; }

        public bool Equals(Identifier other) => other is not null && other.TypeId == TypeId && other.ObjectId == ObjectId;
        public override bool Equals(object obj) => Equals(obj as Identifier);
        public override int GetHashCode() => HashCode.Combine(TypeId, ObjectId);
        public override string ToString() => $"{TypeId}:{ObjectId}";

        // Ordered by type id, then by object id.
        public int CompareTo(Identifier other)
        {
            if (other is null)
            {
                return 1;
            }

            var byType = TypeId.CompareTo(other.TypeId);
            return byType != 0 ? byType : ObjectId.CompareTo(other.ObjectId);
        }

        int IComparable.CompareTo(object obj) => CompareTo(obj as Identifier);

        public static implicit operator CoreObjectIdentifier(Identifier identifier)
            => identifier == null ? null : CoreObjectIdentifier.Create(identifier.TypeId, identifier.ObjectId);
    }
}
