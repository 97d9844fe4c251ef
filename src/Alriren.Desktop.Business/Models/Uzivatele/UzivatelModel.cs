/*
 * User data where every member except Id is nullable, so an absent Email, ZobrazJmeno, PrimSkupina
 * or Parametry stays null.
 */
namespace Alriren.Desktop.Business.Models.Uzivatele
{
    public class UzivatelModel
    {
        public int Id { get; set; }
        public string? Email { get; set; }
        public string? ZobrazJmeno { get; set; }

        public uint? PrimSkupina { get; set; }
        public string? Parametry { get; set; }
    }
}
