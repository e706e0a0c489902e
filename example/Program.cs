/*
 * Opens a host, switches the session's exclusive mode on and off, then in one transaction creates
 * a concept under the known element concept plus a sub-concept, and reads the sub-concept back by
 * its absolute code; the host is disposed when the top-level statements end.
 */
using FullMdm.Example;

using var host = FullMdmHost.Open();
var session = host.Session;
Console.WriteLine($"Session active: {session.IsActive}");
Console.WriteLine($"Language: {session.Language}");
session.IsExclusive = true;
Console.WriteLine($"Exclusive: {session.IsExclusive}");
// Exclusive mode is cleared again before the transaction starts.
session.IsExclusive = false;

// A concept under a known one, created and read back in a transaction.
var objects = session.Objects;
var elementConcept = objects.GetKnownConcept(Welletec.Polynom.Wrapper.FullMdm.Enums.KnownConceptKind.Element);
Console.WriteLine($"Known concept: {elementConcept.Name} ({elementConcept.StorageType})");
var transaction = objects.StartTransaction();
var pump = objects.CreateConcept("Pump", "PUMP", elementConcept, "Any pump");
var vanePump = pump.CreateSubConcept("Vane pump", "VANE");
transaction.Commit();
var readBack = objects.Get<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept>(vanePump.AbsoluteCode);
Console.WriteLine($"Concept: {readBack.Name} ({readBack.AbsoluteCode}), under {readBack.SuperConcept.Name}, kind of {elementConcept.Name}: {readBack.IsKindOf(elementConcept)}");
