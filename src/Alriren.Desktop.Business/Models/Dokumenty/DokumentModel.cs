namespace Alriren.Desktop.Business.Models.Dokumenty;

public record DokumentModel
{
	private readonly uint id;
	private readonly byte inve;
	private readonly byte projektId;
	private readonly byte zhot;
	private readonly uint? rx;
	private readonly uint? ry;
	private readonly uint? nx;
	private readonly uint? ny;
	private readonly string kod;
	private readonly uint rok;
	private readonly string nazev;
	private readonly string soubor;
	private readonly string popis;
	private readonly Dokumenty.DokumentTyp dokumentTyp;

	public uint Id { get => id; init { id = value;} }
	public byte Inve { get => inve; init { inve = value; } }
	public byte ProjektId { get => projektId; init { projektId = value; } }
	public byte Zhot { get => zhot; init { zhot = value; } }
	public uint? Rx { get => rx; init { rx = value; } }
	public uint? Ry { get => ry; init { ry = value; } }
	public uint? Nx { get => nx; init { nx = value; } }
	public uint? Ny { get => ny; init { ny = value; } }
	public string Kod { get => kod; init { kod = value; } }
	public uint Rok { get => rok; init { rok = value;  } }
	public string Nazev { get => nazev; init { nazev = value; } }
	public string Soubor { get => soubor; init { soubor = value; } }
	public string Popis { get => popis; init { popis = value; } }
	public Dokumenty.DokumentTyp DokumentTyp { get => dokumentTyp; init { dokumentTyp = value;  } }
}
