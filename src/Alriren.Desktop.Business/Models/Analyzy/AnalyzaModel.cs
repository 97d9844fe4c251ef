/*
 * Data classes with no logic. AnalyzaModel carries flags and a LokTyp id, AnalyzaUsekKriteriaModel
 * pairs kriteria with selected variants, and CancellationInfo names one kriterium and one
 * varianta.
 */
namespace Alriren.Desktop.Business.Models.Analyzy
{
    public class AnalyzaModel
    {
        public uint Id { get; set; }
        public string Nazev { get; set; } = default!;
        public bool Vyluc { get; set; }
        public bool Presk { get; set; }
        public uint LokTypId { get; set; }
    }

    public class AnalyzaUsekKriteriaModel
    {
        public IEnumerable<Kriteria.Kriterium> AnalyzaKriteria { get; set; } = default!;
        public IEnumerable<VybraneVariantyModel> VybraneVarianty { get; set; } = default!;
    }

    public class CancellationInfo
    {
        public string KriteriumName { get; set; } = default!;
        public string VariantaName { get; set; } = default!;
    }
}
