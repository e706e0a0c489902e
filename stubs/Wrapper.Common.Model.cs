// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Model.

using Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Wrapper.Common.Model
{
    /// <summary>
    /// The class id and object id of a model object.
    /// </summary>
    public class Identifier
    {
        public Identifier(short typeId, int objectId)
        {
            TypeId = typeId;
            ObjectId = objectId;
        }

        public short TypeId { get; }
        public int ObjectId { get; }
    }
}
