/*
 * Immutable criterion record; unlike Kriterium it has no Aktivni or chosen-variant field, and
 * Okruh is a nullable byte.
 */
namespace Alriren.Desktop.Business.Models.Kriteria;

public record KriteriumModel
{
	public uint Id { get; init; }
	public byte? Okruh { get; init; }
	public uint Poradi { get; init; }
	public string Urceni { get; init; }
	public string Nazev { get; init; }
	public string Popis { get; init; }
	public IEnumerable<VariantaModel> Varianty { get; init; }
}
