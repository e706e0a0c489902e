// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Tools.

namespace Welletec.Polynom.Tools
{
    // Reads the object identifiers written in the old location formats.
    public static class GuidParse
    {
        // A unireference identifier: the 16 bytes of the Guid in 22 characters of base64
        // (the two padding characters left out; '-' and '_' stand for '+' and '/').
        public static Guid ConvertUnireferenceGuid(string value)
        {
            var text = value.Trim().Replace('-', '+').Replace('_', '/');
            var bytes = Convert.FromBase64String(text + "==");
            return new Guid(bytes);
        }

        // A materials identifier: 'V' followed by the 32 hexadecimal digits of the Guid.
        public static Guid ConvertMaterialsGuid(string value)
        {
            return Guid.ParseExact(value.Substring(1), "N");
        }

        // A part-library location: "PART:" or "SHORTLOC:" followed by the identifier, either as a
        // Guid or as a 22-character unireference identifier; a location that carries neither
        // gives an empty Guid.
        public static Guid ConvertPartLibGuid(string location)
        {
            var text = location.Substring(location.IndexOf(':') + 1);
            var end = text.IndexOfAny(new[] { '[', ';', ' ' });
            if (end >= 0)
                text = text.Substring(0, end);
            if (Guid.TryParse(text, out var guid))
                return guid;
            if (text.Length == 22)
                return ConvertUnireferenceGuid(text);
            return Guid.Empty;
        }
    }
}
