using FullMdm.Example;

using var host = FullMdmHost.Open();
var session = host.Session;
Console.WriteLine($"Session active: {session.IsActive}");
Console.WriteLine($"Language: {session.Language}");
session.IsExclusive = true;
Console.WriteLine($"Exclusive: {session.IsExclusive}");
session.IsExclusive = false;
