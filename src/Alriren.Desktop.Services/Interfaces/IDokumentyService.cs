/*
 * Loads document bytes by id; the debug variant pairs nullable bytes with a uint.
 */
namespace Alriren.Desktop.Services.Interfaces
{
    public interface IDokumentyService
    {
        Task<byte[]> GetDocumentData(uint documentId);

        Task<(byte[]?, uint)> GetDocumentDataDebug(uint documentId);
    }
}
