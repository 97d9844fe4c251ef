/*
 * Wraps one sequence of uint ids, null until assigned.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VybraneVarianty
    {
        public IEnumerable<uint> VybraneVariantyIds { get; set; } = default!;
    }
}
