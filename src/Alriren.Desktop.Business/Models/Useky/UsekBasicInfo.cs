/*
 * Minimal mutable Usek reference holding only Id and Nazev.
 */
namespace Alriren.Desktop.Business.Models.Useky
{
    public class UsekBasicInfo
    {
        public uint Id { get; set; }
        public string Nazev { get; set; }
    }
}
