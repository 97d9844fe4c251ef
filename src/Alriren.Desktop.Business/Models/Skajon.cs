/*
 * Plain mutable data of two int ids and two strings; Symbol and Legenda start null.
 */
namespace Alriren.Desktop.Business.Models
{
    public class Skajon
    {
        public int Id { get; set; }

        public int VariantaId { get; set; }

        public string Symbol { get; set; } = default!;

        public string Legenda { get; set; } = default!;
    }
}
