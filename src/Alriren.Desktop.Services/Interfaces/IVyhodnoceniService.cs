/*
 * Declares the asynchronous calls the desktop client makes for a Vyhodnoceni: create, read,
 * update, lock, delete, compute a result, and handle its answers, photos and report. Ids are
 * passed as uint and every member returns a Task. The GetLastVyhodnoceni and GetVyhodnoceni
 * overloads differ only in which filters they take: usek id, user id, the passport flag and an
 * Uzamceno state.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Vyhodnoceni;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IVyhodnoceniService
    {
        Task<VyhodnoceniPostResponse> CreateVyhodnoceni(PostVyhodnoceni vyhodnoceni);

        Task<VyhodnoceniVysledek> CalculateResult(uint vyhodnoceniId);

        /// <summary>
        /// AnalysisViewModel calls this after every choice with the ids of all selected variants of
        /// all kriteria that are not cancelled. Each call therefore carries the whole current
        /// answer set, not one change.
        /// </summary>
        Task SaveOdpovedi(uint vyhodnoceniId, VybraneVarianty vybraneVarianty);

        Task<IEnumerable<OdpovedModel>> GetOdpovedi(uint vyhodnoceniId);

        Task<VyhodnoceniModel> GetLastVyhodnoceni();

        Task<VyhodnoceniModel> GetLastVyhodnoceni(uint usekId);

        Task<VyhodnoceniModel> GetLastVyhodnoceni(bool isPasport);

        Task<VyhodnoceniModel> GetLastVyhodnoceni(uint usekId, bool isPasport);

        /// <summary>
        /// MapViewModel calls this with isPasport true and Uzamceno.ReadOnly for point tooltips and
        /// the usek detail. It treats any exception as meaning there is no such record.
        /// </summary>
        Task<VyhodnoceniModel> GetLastVyhodnoceni(uint usekId, bool isPasport, Uzamceno uzamceno);

        Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId);

        Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId, uint userId);

        Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId, bool isPassport, Uzamceno uzamceno);

        Task<IEnumerable<VyhodnoceniModel>> GetVyhodnoceni(uint usekId, uint uzivatelId, bool isPassport, Uzamceno uzamceno);

        Task UpdateVyhodnoceni(uint vyhodnoceniId, VyhodnoceniPut vyhodnoceniPut);

        Task UpdateVyhodnoceniUzamceno(uint vyhodnoceniId, VyhodnoceniPutUzamceno vyhodnoceniPutUzamceno);

        Task<VyhodnoceniUploadFotoResponse> UploadFoto(uint vyhodnoceniId, byte[] data);

        Task DeleteFoto(uint vyhodnoceniId, uint fotoId);

        Task DeleteVyhodnoceni(uint vyhodnoceniId);

        Task<IEnumerable<VyhodnoceniFoto>> GetFotoInfo(uint vyhodnoceniId);

        Task ChangeFotoOrder(uint vyhodnoceniId, IEnumerable<VyhodnoceniFoto> fotos);

        Task<IEnumerable<string>> GenerateSestavu(uint vyhodnoceniId);
    }
}
