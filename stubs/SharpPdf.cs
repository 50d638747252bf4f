// Stand-in for the sharpPDF library's font enumeration: src only declares a field of this type
// (and imports the sharpPDF namespaces), naming no member.
namespace sharpPDF.Enumerators
{
    public enum predefinedFont { }
}
