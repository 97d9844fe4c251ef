/*
 * Immutable record for an Objekt, holding its stationing range, state byte, Clenitost and the
 * LokalitaModel it belongs to.
 */
namespace Alriren.Desktop.Business.Models.Objekty;

using Lokality;

public record ObjektModel
{
    #region Properties

    public uint Id { get; init; }

    public uint Clenitost { get; init; }

    public double? StaniceniOd { get; init; }

    public double? StaniceniDo { get; init; }

    public byte Stav { get; init; }

    public string Nazev { get; init; }

    public LokalitaModel Lokalita { get; init; } = null!;

    #endregion
}
