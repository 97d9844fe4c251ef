// Stand-in for the Alriren REST API server: the in-memory store, seeded from data.json.
using System.Text.Json;

namespace AlrirenApi;

public class Uzivatel { public uint Id { get; set; } public string Email { get; set; } = ""; public string ZobrazJmeno { get; set; } = ""; public string Heslo { get; set; } = ""; public List<int> Opravneni { get; set; } = new(); public uint? PrimSkupina { get; set; } public string? ObnovovaciToken { get; set; } }
public class LokTyp { public uint Id { get; set; } public uint Poradi { get; set; } public uint Barva { get; set; } public bool UsekMaStaniceni { get; set; } public string Nazev { get; set; } = ""; public string? Popis { get; set; } public List<uint> KriteriaUseku { get; set; } = new(); }
public class Lokalita { public uint Id { get; set; } public byte Stav { get; set; } public long? OsmRel { get; set; } public string Nazev { get; set; } = ""; public string? Popis { get; set; } public double? StaniceniOd { get; set; } public double? StaniceniDo { get; set; } public uint TypId { get; set; } }
public class Objekt { public uint Id { get; set; } public uint Clenitost { get; set; } public double? StaniceniOd { get; set; } public double? StaniceniDo { get; set; } public byte Stav { get; set; } public string Nazev { get; set; } = ""; public uint LokalitaId { get; set; } }
public class Skupina { public uint Id { get; set; } public bool Stav { get; set; } public string Nazev { get; set; } = ""; public bool Automaticka { get; set; } }
public class UsekStrana { public uint Id { get; set; } public uint TypLokalityId { get; set; } public uint Poradi { get; set; } public string Nazev { get; set; } = ""; }
public class RusenaVarianta { public uint KriteriumId { get; set; } public uint VariantaId { get; set; } }
public class Varianta { public uint Id { get; set; } public uint Poradi { get; set; } public uint Rsr { get; set; } public int? MinHod { get; set; } public int? MaxHod { get; set; } public string Odpoved { get; set; } = ""; public string Popis { get; set; } = ""; public List<uint> DokumentIds { get; set; } = new(); public List<uint> RusiKriteria { get; set; } = new(); public List<RusenaVarianta> RusiVarianty { get; set; } = new(); }
public class Kriterium { public uint Id { get; set; } public uint? Okruh { get; set; } public uint Poradi { get; set; } public string Urceni { get; set; } = ""; public string Nazev { get; set; } = ""; public string Popis { get; set; } = ""; public List<Varianta> Varianty { get; set; } = new(); }
public class DokumentTyp { public byte Id { get; set; } public string Zkratka { get; set; } = ""; public string Pripona { get; set; } = ""; public string Content { get; set; } = ""; public string Nazev { get; set; } = ""; }
public class Dokument { public uint Id { get; set; } public string Nazev { get; set; } = ""; public string Soubor { get; set; } = ""; public string Popis { get; set; } = ""; public DokumentTyp Typ { get; set; } = new(); public byte[] Data { get; set; } = Array.Empty<byte>(); }
public class Analyza { public uint Id { get; set; } public string Nazev { get; set; } = ""; public bool Vyluc { get; set; } public bool Presk { get; set; } public bool Pasport { get; set; } public uint LokTypId { get; set; } public List<uint> Kriteria { get; set; } = new(); }
public class Konfigurace { public string Klic { get; set; } = ""; public string Hodnota { get; set; } = ""; }
public class Oblast { public uint Id { get; set; } public string Nazev { get; set; } = ""; public string Popis { get; set; } = ""; public double West { get; set; } public double East { get; set; } public double North { get; set; } public double South { get; set; } }
public class Souradnice { public double Lat { get; set; } public double Lon { get; set; } }
public class SkajonPolygon { public uint Id { get; set; } public List<Souradnice> Coords { get; set; } = new(); }
public class Skajon { public int Id { get; set; } public int VariantaId { get; set; } public string Symbol { get; set; } = ""; public string Legenda { get; set; } = ""; public List<SkajonPolygon> Polygons { get; set; } = new(); }
public class Usek { public uint Id { get; set; } public uint ObjektId { get; set; } public uint StranaId { get; set; } public string Nazev { get; set; } = ""; public string? Popis { get; set; } public double Lon { get; set; } public double Lat { get; set; } public double? StaniceniOd { get; set; } public double? StaniceniDo { get; set; } public bool Oficialni { get; set; } public uint Vyska { get; set; } public uint Delka { get; set; } public uint SkupinaId { get; set; } public List<uint> VybraneVarianty { get; set; } = new(); public uint? Rsr { get; set; } public uint? Rc { get; set; } public DateTime Zmeneno { get; set; } }
public class Foto { public uint Id { get; set; } public uint Poradi { get; set; } public byte[] Data { get; set; } = Array.Empty<byte>(); }
public class Vyhodnoceni { public uint Id { get; set; } public uint UzivatelId { get; set; } public uint UsekId { get; set; } public uint AnalyzaId { get; set; } public DateTime Datum { get; set; } public string Popis { get; set; } = ""; public int Uzamceno { get; set; } public uint? Rsr { get; set; } public uint? Rc { get; set; } public List<uint> Odpovedi { get; set; } = new(); public List<Foto> Fotky { get; set; } = new(); }

public class Store
{
    public List<Uzivatel> Uzivatele { get; set; } = new();
    public List<LokTyp> LokTypy { get; set; } = new();
    public List<Lokalita> Lokality { get; set; } = new();
    public List<Objekt> Objekty { get; set; } = new();
    public List<Skupina> Skupiny { get; set; } = new();
    public List<UsekStrana> UsekStrany { get; set; } = new();
    public List<Kriterium> Kriteria { get; set; } = new();
    public List<Dokument> Dokumenty { get; set; } = new();
    public List<Analyza> Analyzy { get; set; } = new();
    public List<Konfigurace> Konfigurace { get; set; } = new();
    public List<Oblast> Oblasti { get; set; } = new();
    public List<Skajon> Skajony { get; set; } = new();
    public List<Usek> Useky { get; set; } = new();
    public List<Vyhodnoceni> Vyhodnoceni { get; set; } = new();

    private uint _lastId = 1000;

    public uint NextId() => Interlocked.Increment(ref _lastId);

    public static Store Load()
    {
        using var stream = typeof(Store).Assembly.GetManifestResourceStream("data.json")!;
        return JsonSerializer.Deserialize<Store>(stream, new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
    }

    public Kriterium KriteriumOfVarianta(uint variantaId) => Kriteria.First(k => k.Varianty.Any(v => v.Id == variantaId));

    public Varianta Varianta(uint variantaId) => Kriteria.SelectMany(k => k.Varianty).First(v => v.Id == variantaId);

    public object UsekModel(Usek u)
    {
        var objekt = Objekty.First(o => o.Id == u.ObjektId);
        var lokalita = Lokality.First(l => l.Id == objekt.LokalitaId);
        var typ = LokTypy.First(t => t.Id == lokalita.TypId);
        return new
        {
            u.Id, u.StaniceniOd, u.StaniceniDo, u.Oficialni, Dostupny = true, u.Popis, u.Rsr, u.Rc, u.Nazev, u.Lon, u.Lat,
            Objekt = objekt.Nazev, Lokalita = lokalita.Nazev, LokTypId = typ.Id, LokTypNazev = typ.Nazev,
            ObjektId = objekt.Id, LokalitaId = lokalita.Id, typ.Barva, u.SkupinaId
        };
    }

    public object LokalitaModel(Lokalita l) => new { l.Id, l.Stav, l.OsmRel, l.Nazev, l.Popis, l.StaniceniOd, l.StaniceniDo, Typ = LokTypy.First(t => t.Id == l.TypId) };

    public object UzivatelModel(uint id)
    {
        var u = Uzivatele.First(x => x.Id == id);
        return new { u.Id, u.Email, u.ZobrazJmeno, u.PrimSkupina, Parametry = (string?)null };
    }

    public object VyhodnoceniModel(Vyhodnoceni v) => new { v.Id, Uzivatel = UzivatelModel(v.UzivatelId), v.UsekId, v.AnalyzaId, v.Datum, v.Rsr, v.Rc, v.Popis, v.Uzamceno };

    /// <summary>Distance of two points in metres (equirectangular approximation).</summary>
    public static double Distance(double lat1, double lon1, double lat2, double lon2)
    {
        var x = (lon2 - lon1) * Math.PI / 180 * Math.Cos((lat1 + lat2) / 2 * Math.PI / 180);
        var y = (lat2 - lat1) * Math.PI / 180;
        return Math.Sqrt(x * x + y * y) * 6371000;
    }

    /// <summary>Ray casting: does the polygon hold the point?</summary>
    public static bool Contains(List<Souradnice> polygon, double lat, double lon)
    {
        var inside = false;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
        {
            var (a, b) = (polygon[i], polygon[j]);
            if ((a.Lat > lat) != (b.Lat > lat) && lon < (b.Lon - a.Lon) * (lat - a.Lat) / (b.Lat - a.Lat) + a.Lon)
                inside = !inside;
        }
        return inside;
    }
}
