/*
 * Checks the program's service classes against the seeded data of a stub server started for each
 * test. It covers the catalogue read for the Usek dialog, one new Usek from creation to deletion
 * including where CanCreateUsek refuses a point, analyses with their criteria, variant documents
 * and cancellations, and Skajony looked up by point. Services are built on the shared api.Client
 * as needed, and a fresh server per test keeps the created Usek out of the other tests.
 */
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Services;
using System.Collections.ObjectModel;

namespace Alriren.Desktop.Tests;

public class CatalogueAndUsekyTests
{
    [Fact]
    public async Task Catalogue_ForTheSectionDialog()
    {
        await using var api = await Api.StartAsync();

        var lokTypy = (await new LokTypyService(api.Client).GetLokTypy()).ToList();
        var kriteria = await new LokTypyService(api.Client).GetKriteriaByLokTyp(lokTypy[0].Id);
        // The second LokTyp in the returned order, which the assertions below expect to be
        // Železnice with a single Lokalita.
        var lokality = await new LokalityService(api.Client).GetLokality((int)lokTypy[1].Id);
        var objekty = await new ObjektyService(api.Client).GetObjekty(lokality.Single().Id);
        var skupiny = await new SkupinyService(api.Client).GetSkupiny(true);
        var strany = await new UsekStranyService(api.Client).GetManyUsekStrany(lokTypy[0].Id);
        var konfigurace = await new ConfigurationService(api.Client).GetConfiguration();

        Assert.Equal(new[] { "Silnice", "Železnice", "Svah" }, lokTypy.Select(t => t.Nazev));
        Assert.Equal(new[] { "Zpevněný", "Nezpevněný" }, kriteria.Single().Varianty.Select(v => v.Odpoved));
        Assert.Equal("Trať 010", lokality.Single().Nazev);
        Assert.Equal("Železnice", lokality.Single().Typ.Nazev);
        Assert.Equal("Kolín–Pardubice", objekty.Single().Nazev);
        Assert.Equal("Oficiální", skupiny.Single().Nazev);
        Assert.Equal(new[] { "Vlevo", "Vpravo" }, strany.Select(s => s.Nazev));
        Assert.Contains(konfigurace, k => k.Klic == "maxDelkaUseku" && k.Hodnota == "5000");
    }

    [Fact]
    public async Task Usek_CreatedFoundRefusedBesideAndDeleted()
    {
        await using var api = await Api.StartAsync();
        var service = new UsekyService(api.Client);
        // Taken before the Usek is created, so the query by time further down expects only that
        // Usek.
        var since = DateTime.Now.AddSeconds(-1);
        var data = new CreateSectionData
        {
            LocationId = 1, ObjectId = 2, SideId = 1, Name = "Nový úsek", Description = "popis", Height = "3", Lenght = "120",
            StationingFrom = "80", Lon = 15.9, Lat = 49.6,
            PrirazenaKriteria = new ObservableCollection<PrirazeneKriterium> { new() { SelectedVariantId = 12 } }
        };

        var created = await service.CreateUsek(PostUsek.CreatePostUsek(data));

        Assert.Equal(("Nový úsek", "D1 km 50–200", 1u, 80d), (created.Nazev, created.Objekt, created.LokTypId, created.StaniceniDo!.Value));
        Assert.Contains(await service.GetUseky(2u), u => u.Id == created.Id);
        Assert.Equal(4, (await service.GetUseky(new uint[] { 1, 3 })).Count());
        Assert.Equal(created.Id, (await service.GetUseky(since)).Single().Id);

        // Arguments are longitude then latitude. Moving 0.0005° east of the new Usek at latitude
        // 49.6 is about 36 m by the stub store's Distance (0.0005·π/180·cos 49.6°·6371000), so the
        // new Usek is reported as nearby.
        var beside = await service.CanCreateUsek(15.9005, 49.6);
        Assert.False(beside.CanCreate);
        Assert.Equal("Nový úsek", beside.ViolationDetails.UsekyVOkoli.Single().Nazev);
        // Longitude 10.0 lies outside the Oblast Území ČR, so the refusal is expected to name that
        // Oblast in NenalezeneOblastiProTyp.
        var abroad = await service.CanCreateUsek(10.0, 49.6);
        Assert.Equal("Území ČR", abroad.ViolationDetails.NenalezeneOblastiProTyp.Single().Nazev);
        Assert.True((await service.CanCreateUsek(17.5, 49.5)).CanCreate);

        await service.DeleteUsek(created.Id);
        Assert.DoesNotContain(await service.GetUseky(), u => u.Id == created.Id);
    }

    [Fact]
    public async Task Analyses_WithUseksFixedAnswers_AndVariantDocumentsAndCancellations()
    {
        await using var api = await Api.StartAsync();

        var analyzy = await new AnalyzaService(api.Client).GetAnalyzy(1);
        var kriteria = await new AnalyzaService(api.Client).GetAnalyzaUsekKriteria(analyzy.First().Id, 2);
        var dokumenty = await new VariantyService(api.Client).GetDokumentsAsync(2, 23);
        var image = await new DokumentyService(api.Client).GetDocumentData(dokumenty.Single().Id);
        var rusi = await new VariantyService(api.Client).GetRusiKriteraVariantyAsync(2, 23);

        Assert.Equal(new[] { "Pasportizace silnice", "Rychlé hodnocení silnice" }, analyzy.Select(a => a.Nazev));
        Assert.Equal(4, kriteria.AnalyzaKriteria.Count());
        Assert.Equal((1u, 12u), (kriteria.VybraneVarianty.Single().KriteriumId, kriteria.VybraneVarianty.Single().VariantaId));
        Assert.Equal("image/png", dokumenty.Single().DokumentTyp.Content);
        // 0x89 is the first byte of the PNG file signature, matching the image/png content type
        // checked above.
        Assert.Equal(0x89, image[0]);
        Assert.Equal(new uint[] { 3 }, rusi.RusiKriteria);
        Assert.Equal((4u, 41u), (rusi.RusiVarianty.Single().KriteriumId, rusi.RusiVarianty.Single().VariantaId));
    }

    [Fact]
    public async Task Skajony_OnPointAllAndPolygons()
    {
        await using var api = await Api.StartAsync();
        var service = new SkajonyService(api.Client);

        Assert.Equal("S2", (await service.GetSkajonOnPoint(16.6, 49.2)).Symbol);
        // For this point the plain lookup is expected to fail with an HttpRequestException, while
        // the testing variant on the next line returns one named XX.
        await Assert.ThrowsAsync<HttpRequestException>(() => service.GetSkajonOnPoint(15.0, 49.0));
        Assert.Equal("XX", (await service.GetSkajonOnPointTesting(15.0, 49.0, new(1, 2), new())).Name);
        Assert.Equal(new[] { "S1", "S2" }, (await service.GetSkajons()).Select(s => s.Symbol));
        Assert.Equal(2, (await service.GetSkajonPolygons(2)).Count());
    }
}
