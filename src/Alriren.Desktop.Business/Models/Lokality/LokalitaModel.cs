namespace Alriren.Desktop.Business.Models.Lokality;

public record LokalitaModel
{
	private readonly uint id;
	private readonly byte stav;
	private readonly long? osmRel;
	private readonly string nazev;
	private readonly string popis;
	private readonly double? staniceniOd;
	private readonly double? staniceniDo;
	private readonly LokTypy.LokTypModel typ;

	public uint Id { get => id; init { id = value;} }
	public byte Stav { get => stav; init { stav = value; } }
	public long? OsmRel { get => osmRel; init { osmRel = value; } }
	public string Nazev { get => nazev; init { nazev = value; } }
	public string Popis { get => popis; init { popis = value; } }
	public double? StaniceniOd { get => staniceniOd; init { staniceniOd = value;  } }
	public double? StaniceniDo { get => staniceniDo; init { staniceniDo = value;  } }
	public LokTypy.LokTypModel Typ { get => typ; init { typ = value;  } }
}
