/*
 * Mutable criterion holding its variants and which one is chosen.
 */
namespace Alriren.Desktop.Business.Models.Kriteria;

public class Kriterium
{
    public uint Id{ get; set; }
    public uint? Okruh{ get; set; }
    public uint Aktivni{ get; set; }
    public uint Poradi{ get; set; }
    public string Urceni{ get; set; }
    public string Nazev{ get; set; }
    public string Popis{ get; set; }
	public IEnumerable<Varianta> Varianty { get; set; }
	/// <summary>
	/// Null when no variant has been chosen.
	/// </summary>
	public uint? VybranaVarianta { get; set; }
}
