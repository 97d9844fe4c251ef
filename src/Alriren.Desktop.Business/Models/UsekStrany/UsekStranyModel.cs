/*
 * Mutable model with Id, TypLokalityId, Poradi and Nazev, and no behaviour of its own.
 */
namespace Alriren.Desktop.Business.Models.UsekStrany
{
    public class UsekStranyModel
    {
        public uint Id { get; set; }
        public uint TypLokalityId { get; set; }
        public uint Poradi { get; set; }
        public string Nazev { get; set; }
    }
}
