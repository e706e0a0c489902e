// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.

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
}
