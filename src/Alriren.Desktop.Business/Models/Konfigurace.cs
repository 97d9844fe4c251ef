/*
 * Mutable pair of key and value strings, both null until assigned.
 */
namespace Alriren.Desktop.Business.Models
{
    public class Konfigurace
    {
        public string Klic { get; set; } = default!;

        public string Hodnota { get; set; } = default!;
    }
}
