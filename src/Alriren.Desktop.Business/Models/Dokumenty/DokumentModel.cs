/*
 * Immutable document record whose init-only values are fixed when it is created; as a record, two
 * instances are equal when all their property values match.
 */
namespace Alriren.Desktop.Business.Models.Dokumenty;

public record DokumentModel
{
	public uint Id { get; init; }
	public byte Inve { get; init; }
	public byte ProjektId { get; init; }
	public byte Zhot { get; init; }
	/// <summary>
	/// These four values are nullable, unlike the byte fields above, so a document may carry none
	/// of them.
	/// </summary>
	public uint? Rx { get; init; }
	public uint? Ry { get; init; }
	public uint? Nx { get; init; }
	public uint? Ny { get; init; }
	public string Kod { get; init; }
	public uint Rok { get; init; }
	public string Nazev { get; init; }
	public string Soubor { get; init; }
	public string Popis { get; init; }
	public Dokumenty.DokumentTyp DokumentTyp { get; init; }
}
