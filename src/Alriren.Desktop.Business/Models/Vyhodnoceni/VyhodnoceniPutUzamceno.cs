/*
 * Carries only an int Uzamceno, not the Uzamceno enum.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VyhodnoceniPutUzamceno
    {
        public int Uzamceno { get; set; }
    }
}
