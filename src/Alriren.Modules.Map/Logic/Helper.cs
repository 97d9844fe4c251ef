using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.RusiKriteriaVarianty;
using System.Diagnostics;

namespace Alriren.Modules.Map.Logic;

/// <summary>
/// Pomocné funkce: závislosti mezi odpověďmi na kritéria a otevření PDF
/// </summary>
public static class Helper
{
    #region [Kontrola závislostí]

    /// <summary>
    /// Aktualizace seznamů CancelledBy (čím je kritérium či varianta zrušena)
    /// </summary>
    public static void ProcessCancelations(this List<AnalysisKriteriumInfo> kriteria, string kriteriumName, string variantaName,  RusiKriteriaVariantyModel cancel)
    {
        // Zrušení kritérií
        foreach (var c in cancel.RusiKriteria)
        {
            // Single throws if a cancelled id is missing or occurs more than once among the
            // criteria.
            var kr = kriteria.Single(q => q.Id == c);
            kr.CancelledBy.Add(new CancellationInfo { VariantaName = variantaName, KriteriumName = kriteriumName });
        }

        // Zrušení variant
        foreach (var c in cancel.RusiVarianty)
        {
            // Both the criterion and its variant must exist exactly once, or Single throws.
            var kr = kriteria.Single(q => q.Id == c.KriteriumId);
            var va = kr.VariantInfos.Single(a => a.Id == c.VariantaId);
            va.CancelledBy.Add(new CancellationInfo { VariantaName = variantaName, KriteriumName = kriteriumName });
        }
    }

    /// <summary>
    /// Odvolání zrušení, která způsobila dřívější odpověď na kritérium
    /// </summary>
    /// <returns>odvolaná zrušení s jejich seznamy, aby je šlo vrátit</returns>
    public static List<(ICollection<CancellationInfo> CancelledBy, CancellationInfo Cancellation)> WithdrawCancelations(this List<AnalysisKriteriumInfo> kriteria, string kriteriumName)
    {
        // Each removed entry is kept together with the list it came from, so the caller can put it
        // back into that same list.
        var withdrawn = new List<(ICollection<CancellationInfo> CancelledBy, CancellationInfo Cancellation)>();
        foreach (var kr in kriteria)
        {
            RemoveCancelations(kr.CancelledBy, kriteriumName, withdrawn);
            foreach (var va in kr.VariantInfos)
            {
                RemoveCancelations(va.CancelledBy, kriteriumName, withdrawn);
            }
        }
        return withdrawn;
    }

    private static void RemoveCancelations(ICollection<CancellationInfo> cancelledBy, string kriteriumName, List<(ICollection<CancellationInfo> CancelledBy, CancellationInfo Cancellation)> withdrawn)
    {
        // Matches are copied first, because removing from the collection while enumerating it
        // would throw.
        foreach (var c in cancelledBy.Where(c => c.KriteriumName == kriteriumName).ToList())
        {
            cancelledBy.Remove(c);
            withdrawn.Add((cancelledBy, c));
        }
    }

    /// <summary>
    /// Každé kritérium, které není zrušené ani pevně dané úsekem, má vybranou nezrušenou variantu
    /// </summary>
    public static bool AreAllAnswered(this IEnumerable<AnalysisKriteriumInfo> kriteria)
    {
        // An empty sequence counts as answered. A criterion with no variants fails unless it is
        // cancelled or permanent.
        return kriteria.Where(k => !k.IsCanceled && !k.IsAnswerPermanent).All(k => k.VariantInfos.Any(v => v.IsSelected && !v.IsCanceled));
    }
    #endregion


    /// <summary>
    /// Otevření PDF v externím prohlížeči
    /// </summary>
    public static void ShowPdf(byte[] data)
    {
        // A new GUID name for each call, so a file still open in a viewer is never overwritten.
        // The file is not deleted here.
        string pdfPath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".pdf";
        File.WriteAllBytes(pdfPath, data);

        var proc = new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = pdfPath,
        };

        // UseShellExecute opens the file with the application the system associates with .pdf.
        Process.Start(proc);
    }
}
