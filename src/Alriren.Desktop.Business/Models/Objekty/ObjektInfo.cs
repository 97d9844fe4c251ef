/*
 * Immutable record for an Objekt, with an optional stationing range and a derived range label.
 */
namespace Alriren.Desktop.Business.Models.Objekty
{
    public record ObjektInfo
    {
        public uint Id { get; init; }
        public string Nazev { get; init; }
        public double? StaniceniOd { get; init; }
        public double? StaniceniDo { get; init; }
        /// <summary>
        /// A null end prints as empty text, so with both ends null the label is " - ".
        /// </summary>
        public string StaniceniRozsah => $"{StaniceniOd} - {StaniceniDo}";
    }
}
