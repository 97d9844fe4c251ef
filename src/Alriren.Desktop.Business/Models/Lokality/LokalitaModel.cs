/*
 * Immutable location record; OsmRel and both Staniceni bounds may be null, and Typ is a nested
 * type record.
 */
namespace Alriren.Desktop.Business.Models.Lokality;

public record LokalitaModel
{
	public uint Id { get; init; }
	public byte Stav { get; init; }
	public long? OsmRel { get; init; }
	public string Nazev { get; init; }
	public string Popis { get; init; }
	public double? StaniceniOd { get; init; }
	public double? StaniceniDo { get; init; }
	public LokTypy.LokTypModel Typ { get; init; }
}
