namespace Alriren.Desktop.Business.Models.Kriteria;

public record KriteriumModel
{
	private readonly uint id;
	private readonly byte? okruh;
	private readonly uint poradi;
	private readonly string urceni;
	private readonly string nazev;
	private readonly string popis;
	private readonly IEnumerable<VariantaModel> varianty;

	public uint Id { get => id; init { id = value;} }
	public byte? Okruh { get => okruh; init { okruh = value;} }
	public uint Poradi { get => poradi; init { poradi = value; } }
	public string Urceni { get => urceni; init { urceni = value; } }
	public string Nazev { get => nazev; init { nazev = value; } }
	public string Popis { get => popis; init { popis = value; } }
	public IEnumerable<VariantaModel> Varianty { get => varianty; init { varianty = value; } }
}
