/*
 * Immutable record that summarizes a Lokalita together with its LokTyp.
 */
namespace Alriren.Desktop.Business.Models.Lokality;

using LokTypy;

public record LokalitaInfo
{
    #region Properties

    public uint Id { get; init; }

    public string Nazev { get; init; } = null!;

    public string? Popis { get; init; }

    public double? StaniceniOd { get; init; }

    public double? StaniceniDo { get; init; }

    public LokTypInfo LokTyp { get; init; } = null!;

    /// <summary>
    /// Computed on each read, and a null bound formats as empty text, so a null StaniceniOd with
    /// 12.5 gives " - 12.5".
    /// </summary>
    public string StaniceniRozsah => $"{StaniceniOd} - {StaniceniDo}";

    #endregion
}
