// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Common.Identificable.

using Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Engine.Common.Identificable
{
    // An engine object's identity: the type id of its class and its object id within that type.
    public class CoreObjectIdentifier : IEquatable<CoreObjectIdentifier>
    {
        public static readonly CoreObjectIdentifier Empty = new CoreObjectIdentifier(0, 0);

        private CoreObjectIdentifier(short typeId, int objectId)
        {
            TypeId = typeId;
            ObjectId = objectId;
        }

        public short TypeId { get; }
        public int ObjectId { get; }
        public bool IsEmpty => TypeId == 0 && ObjectId == 0;

        public static CoreObjectIdentifier Create(short typeId, int objectId = 0) => new CoreObjectIdentifier(typeId, objectId);

        // No object has the empty identifier.
        public static CoreObjectIdentifier Create(IIdentificable identificable) =>
            identificable == null ? Empty : new CoreObjectIdentifier(identificable.TypeId, identificable.ObjectId);

        public bool Equals(CoreObjectIdentifier other) => other is not null && other.TypeId == TypeId && other.ObjectId == ObjectId;
        public override bool Equals(object obj) => Equals(obj as CoreObjectIdentifier);
        public override int GetHashCode() => HashCode.Combine(TypeId, ObjectId);
        public override string ToString() => $"{TypeId}:{ObjectId}";
    }

    public interface IObjectIdGenerator
    {
        short EnsureTypeId(string typeName);
        int GetNextObjectId(int typeId);
    }

    public enum CoreObjectLoadType { FetchedWithDependenciesGovernProperty }
}
