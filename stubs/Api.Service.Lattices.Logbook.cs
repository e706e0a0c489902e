// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Api.Service.Lattices.Logbook.
// src imports it and takes nothing from it; a namespace with no type is not seen from another
// assembly, so it holds one internal marker.

namespace Welletec.Polynom.Api.Service.Lattices.Logbook { internal static class NamespaceMarker { } }
