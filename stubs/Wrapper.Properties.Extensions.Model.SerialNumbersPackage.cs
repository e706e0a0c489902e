// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage
{
    // Which of the four serial numbers (vault, reference, catalog, group) to set.
    [Flags]
    public enum SerialNumberFlags { None = 0, ModVault = 1, ModReference = 2, ModCatalog = 4, ModGroup = 8 }

    public interface ISerialNumberOwner : IModelObject
    {
        ISerialNumbers SerialNumbers { get; }
        void SetSerialNumber(SerialNumberFlags flag, int value);
        void SetSerialNumbers(SerialNumberFlags flags);
        void DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber);
    }

    public interface ISerialNumbers : IModelObject
    {
        ISerialNumberOwner SerialNumberOwner { get; }
        int VaultNumber { get; }
        int ReferenceNumber { get; }
        int CatalogNumber { get; }
        int GroupNumber { get; }
    }

    // The four serial numbers of an owner (element, document, viewpoint), kept for it in the store.
    public class OwnerSerialNumbers : ModelObject, ISerialNumbers
    {
        private static readonly ConditionalWeakTable<ISerialNumberOwner, OwnerSerialNumbers> Numbers = new ConditionalWeakTable<ISerialNumberOwner, OwnerSerialNumbers>();
        private static readonly SerialNumberFlags[] Flags = { SerialNumberFlags.ModVault, SerialNumberFlags.ModReference, SerialNumberFlags.ModCatalog, SerialNumberFlags.ModGroup };
        private readonly Func<SerialNumberFlags, object> _scope;
        private readonly Dictionary<SerialNumberFlags, int> _numbers = new Dictionary<SerialNumberFlags, int>();

        private OwnerSerialNumbers(ModelObject owner, Func<SerialNumberFlags, object> scope) : base(owner.Registry, "SerialNumbers")
        {
            SerialNumberOwner = (ISerialNumberOwner)owner;
            _scope = scope;
        }

        // The numbers count within the owner group's reference, catalog and the group itself (the vault: the whole store).
        public static OwnerSerialNumbers Of(ISerialNumberOwner owner, Func<(object Reference, object Catalog, object Group)> ownerGroup) =>
            Numbers.GetValue(owner, o => new OwnerSerialNumbers((ModelObject)o, flag => flag switch
            {
                SerialNumberFlags.ModReference => ownerGroup().Reference,
                SerialNumberFlags.ModCatalog => ownerGroup().Catalog,
                SerialNumberFlags.ModGroup => ownerGroup().Group,
                _ => null
            }));

        public ISerialNumberOwner SerialNumberOwner { get; }
        public int VaultNumber => Get(SerialNumberFlags.ModVault);
        public int ReferenceNumber => Get(SerialNumberFlags.ModReference);
        public int CatalogNumber => Get(SerialNumberFlags.ModCatalog);
        public int GroupNumber => Get(SerialNumberFlags.ModGroup);

        // Whether any number was given to the owner.
        internal bool IsSet => _numbers.Count > 0;

        private int Get(SerialNumberFlags flag) => _numbers.TryGetValue(flag, out var number) ? number : 0;

        // Every number that the flags name takes the value.
        public void Set(SerialNumberFlags flags, int value)
        {
            foreach (var flag in Flags.Where(f => flags.HasFlag(f)))
            {
                _numbers[flag] = value;
                Changed(flag.ToString().Substring(3) + "Number");
            }
        }

        // Every number that the flags name becomes one more than the highest of that number among the live owners of its scope.
        public void SetNext(SerialNumberFlags flags)
        {
            foreach (var flag in Flags.Where(f => flags.HasFlag(f)))
            {
                var scope = _scope(flag);
                var highest = Registry.GetObjects<OwnerSerialNumbers>()
                    .Where(n => n != this && n.SerialNumberOwner.IsAlive && Equals(n._scope(flag), scope))
                    .Select(n => n.Get(flag)).DefaultIfEmpty(0).Max();
                Set(flag, highest + 1);
            }
        }

        public void SetAll(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber)
        {
            Set(SerialNumberFlags.ModVault, vaultNumber);
            Set(SerialNumberFlags.ModReference, referenceNumber);
            Set(SerialNumberFlags.ModCatalog, catalogNumber);
            Set(SerialNumberFlags.ModGroup, groupNumber);
        }
    }
}
