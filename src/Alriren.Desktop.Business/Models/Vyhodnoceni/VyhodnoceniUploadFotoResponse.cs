/*
 * Carries a single uint Id, which is 0 until assigned.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VyhodnoceniUploadFotoResponse
    {
        public uint Id { get; set; }
    }
}
