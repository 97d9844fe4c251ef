/*
 * Walks one evaluation through its whole life against a test server: create, answer, add and
 * reorder photos, edit and lock, compute the result, build the report, delete. Each step reads
 * state the one before left on the server, so the order matters.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Services;

namespace Alriren.Desktop.Tests;

public class VyhodnoceniTests
{
    [Fact]
    public async Task EvaluationLife_AnswersPhotosLockResultReportDelete()
    {
        await using var api = await Api.StartAsync();
        var service = new VyhodnoceniService(api.Client);
        var created = await service.CreateVyhodnoceni(new PostVyhodnoceni { AnalyzaId = 1, UsekId = 1, Popis = "" });
        var id = created.Id;

        await service.SaveOdpovedi(id, new VybraneVarianty { VybraneVariantyIds = new uint[] { 23, 32, 42 } });
        // The answer for variant 23 is stored under criterion 2.
        Assert.Contains(await service.GetOdpovedi(id), o => o.Varta == 23 && o.VybraneKriteriumId == 2);

        byte[] first = { 0xFF, 0xD8, 0xFF, 1 }, second = { 0xFF, 0xD8, 0xFF, 2 };
        var firstId = (await service.UploadFoto(id, first)).Id;
        var secondId = (await service.UploadFoto(id, second)).Id;
        // The first upload gets position 2 and the second position 1, so ordering by Poradi puts
        // the second first.
        await service.ChangeFotoOrder(id, new[] { new VyhodnoceniFoto { FotoId = firstId, Poradi = 2 }, new VyhodnoceniFoto { FotoId = secondId, Poradi = 1 } });
        var fotos = await service.GetFotoInfo(id);
        Assert.IsType<List<VyhodnoceniFoto>>(fotos);
        Assert.Equal(new[] { secondId, firstId }, fotos.OrderBy(f => f.Poradi).Select(f => f.FotoId));
        // The thumbnail download returns the uploaded bytes unchanged.
        Assert.Equal(second, await new DownloadService(api.Client).DownloadFile(secondId, FileType.Thumbnail));
        await service.DeleteFoto(id, firstId);
        Assert.Equal(secondId, (await service.GetFotoInfo(id)).Single().FotoId);

        await service.UpdateVyhodnoceni(id, new VyhodnoceniPut { Popis = "Svah po dešti" });
        await service.UpdateVyhodnoceniUzamceno(id, new VyhodnoceniPutUzamceno { Uzamceno = (int)Uzamceno.Needitovatelne });
        // Locked as Needitovatelne it is found by the filtered query; after Odemceno it reads back
        // as 0 with the new description.
        Assert.Single(await service.GetVyhodnoceni(1, 1u, true, Uzamceno.Needitovatelne));
        await service.UpdateVyhodnoceniUzamceno(id, new VyhodnoceniPutUzamceno { Uzamceno = (int)Uzamceno.Odemceno });
        var mine = (await service.GetVyhodnoceni(1, 1u)).Single();
        Assert.Equal(("Svah po dešti", 0), (mine.Popis, mine.Uzamceno));

        // 23 cancels criterion 3 (so 32 does not count) and variant 41; the úsek's fixed 11 counts: Rsr 10 + 8 + 0
        var vysledek = await service.CalculateResult(id);
        Assert.Equal(1.0, vysledek.Spolehlivost);
        var last = await service.GetLastVyhodnoceni(1, true, Uzamceno.ReadOnly);
        // The last evaluation carries that result: Rsr 18 and Rc 10.
        Assert.Equal((id, 18u, 10u), (last.Id, last.Rsr!.Value, last.Rc!.Value));

        var sestava = (await service.GenerateSestavu(id)).ToList();
        Assert.Equal(2, sestava.Count);
        Assert.Contains("Km 12 vlevo", sestava[0]);

        await service.DeleteVyhodnoceni(id);
        // After deletion, analysis 1 lists no evaluations.
        Assert.Empty(await service.GetVyhodnoceni(1));
    }
}
