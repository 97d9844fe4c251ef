/*
 * Carries only a Popis string, null until assigned.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VyhodnoceniPut
    {
        public string Popis { get; set; } = default!;
    }
}
