// Stand-in for the Alriren REST API server (not available here): an ASP.NET Core minimal API that answers every route
// the desktop's services call, computed from an in-memory store seeded from data.json. Sign-in is a plain stand-in:
// it issues JWTs signed with a key made at start, carrying the user's permissions in the claim "Opravneni".
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;

namespace AlrirenApi;

public static class AlrirenApiServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    // Tile rendering is not rebuilt: every tile is one blank PNG.
    private static readonly byte[] BlankTile = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGP4DwQACfsD/fteaysAAAAASUVORK5CYII=");
    private static readonly string[] AnonymousPaths = { "/uzivatele/prihlaseni", "/uzivatele/registrace", "/uzivatele/obnoveni-tokenu" };

    public record Prihlaseni(string UserName, string Password);
    public record Registrace(string FirstName, string LastName, string Email, string Password, string ConfirmPassword);
    public record RefreshToken(string TokenValue);
    public record PostUsek(uint LokalitaId, uint ObjektId, uint StranaId, double? StaniceniOd, double? StaniceniDo, string Nazev, double Lon, double Lat, uint Vyska, uint Delka, string? Popis, bool Oficialni, List<uint> VybraneVarianty);
    public record PostVyhodnoceni(uint AnalyzaId, uint UsekId, string? Popis);
    public record VyhodnoceniPut(string Popis);
    public record VyhodnoceniPutUzamceno(int Uzamceno);
    public record VybraneVarianty(List<uint> VybraneVariantyIds);
    public record VyhodnoceniFoto(uint FotoId, uint Poradi);

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null)
            builder.WebHost.UseUrls(DefaultUrl);
        var app = builder.Build();
        var store = Store.Load();
        var key = new SymmetricSecurityKey(RandomNumberGenerator.GetBytes(32));
        var jwt = new JwtSecurityTokenHandler();

        object SignIn(Uzivatel u)
        {
            var claims = u.Opravneni.Select(o => new Claim("Opravneni", o.ToString(CultureInfo.InvariantCulture))).Append(new Claim("sub", u.Id.ToString(CultureInfo.InvariantCulture))).Append(new Claim("jti", Guid.NewGuid().ToString()));
            var token = jwt.WriteToken(new JwtSecurityToken(claims: claims, expires: DateTime.UtcNow.AddHours(8), signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256)));
            u.ObnovovaciToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            return new { token, zobrazJmeno = u.ZobrazJmeno, id = u.Id, email = u.Email, parametry = (string?)null, obnovovaciToken = u.ObnovovaciToken };
        }

        // Every route but sign-in, registration, token refresh and tiles needs a valid bearer token.
        app.Use(async (c, next) =>
        {
            var path = c.Request.Path.Value!.TrimEnd('/').ToLowerInvariant();
            if (!AnonymousPaths.Contains(path) && !path.StartsWith("/osm_tiles/"))
            {
                try
                {
                    var principal = jwt.ValidateToken(c.Request.Headers.Authorization.ToString().Replace("Bearer ", ""),
                        new TokenValidationParameters { IssuerSigningKey = key, ValidateIssuer = false, ValidateAudience = false }, out _);
                    c.Items["uid"] = uint.Parse(principal.Claims.First(x => x.Type is "sub" or ClaimTypes.NameIdentifier).Value, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    c.Response.StatusCode = 401;
                    return;
                }
            }
            await next();
        });

        uint Me(HttpContext c) => (uint)c.Items["uid"]!;
        string? Q(HttpContext c, string name) => c.Request.Query[name].FirstOrDefault();
        Usek? UsekById(uint id) => store.Useky.FirstOrDefault(u => u.Id == id);
        Vyhodnoceni? VyhodnoceniById(uint id) => store.Vyhodnoceni.FirstOrDefault(v => v.Id == id);
        uint LokTypOf(Usek u) => store.Lokality.First(l => l.Id == store.Objekty.First(o => o.Id == u.ObjektId).LokalitaId).TypId;
        object KriteriumModel(Kriterium k) => new
        {
            k.Id, k.Okruh, k.Poradi, k.Urceni, k.Nazev, k.Popis,
            Varianty = k.Varianty.Select(v => new { KriteriumId = k.Id, v.Id, v.Poradi, v.Rsr, v.MinHod, v.MaxHod, v.Odpoved, v.Popis, v.DokumentIds })
        };

        // Uživatelé
        app.MapPost("Uzivatele/prihlaseni", (Prihlaseni p) =>
        {
            var u = store.Uzivatele.FirstOrDefault(x => string.Equals(x.Email, p.UserName, StringComparison.OrdinalIgnoreCase) && x.Heslo == p.Password);
            return u == null ? Results.BadRequest("Neplatné přihlašovací údaje.") : Results.Ok(SignIn(u));
        });
        app.MapPost("Uzivatele/registrace", (Registrace r) =>
        {
            if (string.IsNullOrWhiteSpace(r.Email) || string.IsNullOrEmpty(r.Password) || r.Password != r.ConfirmPassword
                || store.Uzivatele.Any(x => string.Equals(x.Email, r.Email, StringComparison.OrdinalIgnoreCase)))
                return Results.BadRequest("Registraci nelze provést.");
            store.Uzivatele.Add(new Uzivatel { Id = store.NextId(), Email = r.Email, ZobrazJmeno = $"{r.FirstName} {r.LastName}", Heslo = r.Password, PrimSkupina = 2 });
            return Results.Ok();
        });
        app.MapPost("Uzivatele/obnoveni-tokenu", (RefreshToken t) =>
        {
            var u = store.Uzivatele.FirstOrDefault(x => x.ObnovovaciToken != null && x.ObnovovaciToken == t.TokenValue);
            return u == null ? Results.BadRequest("Neplatný obnovovací token.") : Results.Ok(SignIn(u));
        });
        app.MapPost("Uzivatele/odhlaseni", (HttpContext c, RefreshToken t) =>
        {
            var u = store.Uzivatele.First(x => x.Id == Me(c));
            if (u.ObnovovaciToken == t.TokenValue)
                u.ObnovovaciToken = null;
            return Results.Ok();
        });

        // Číselníky
        app.MapGet("LokTypy", () => store.LokTypy.OrderBy(t => t.Poradi).Select(t => new { t.Id, t.Poradi, t.Barva, t.UsekMaStaniceni, t.Nazev, t.Popis }));
        app.MapGet("lokTyp/{id}/kriteria", (uint id) => store.LokTypy.FirstOrDefault(t => t.Id == id) is { } typ
            ? Results.Ok(store.Kriteria.Where(k => typ.KriteriaUseku.Contains(k.Id)).Select(KriteriumModel))
            : Results.NotFound());
        app.MapGet("Kriteria", () => store.Kriteria.Select(KriteriumModel));
        app.MapGet("Lokality", (HttpContext c) => store.Lokality.Where(l => Q(c, "LokTypId") is not { } t || l.TypId == uint.Parse(t)).Select(store.LokalitaModel));
        app.MapGet("Objekty", (HttpContext c) => store.Objekty.Where(o => Q(c, "LokalitaId") is not { } l || o.LokalitaId == uint.Parse(l))
            .Select(o => new { o.Id, o.Clenitost, o.StaniceniOd, o.StaniceniDo, o.Stav, o.Nazev, Lokalita = store.LokalitaModel(store.Lokality.First(l => l.Id == o.LokalitaId)) }));
        app.MapGet("Skupiny", (HttpContext c) => store.Skupiny.Where(s => Q(c, "Oficialni") is not { } o || s.Stav == bool.Parse(o)));
        app.MapGet("UsekStrany", (HttpContext c) => store.UsekStrany.Where(s => Q(c, "LokTypId") is not { } t || s.TypLokalityId == uint.Parse(t)));
        app.MapGet("Konfigurace", () => store.Konfigurace);

        // Úseky
        app.MapGet("Useky", (HttpContext c) =>
        {
            var lokTypy = c.Request.Query["LokTypId"].Select(t => uint.Parse(t!)).ToList();
            var od = Q(c, "ZmenyOdData") is { } d ? DateTime.Parse(d, CultureInfo.InvariantCulture) : (DateTime?)null;
            return store.Useky.Where(u => (lokTypy.Count == 0 || lokTypy.Contains(LokTypOf(u)))
                    && (Q(c, "ObjektId") is not { } o || u.ObjektId == uint.Parse(o))
                    && (od == null || u.Zmeneno >= od))
                .Select(store.UsekModel);
        });
        app.MapPost("Useky", (HttpContext c, PostUsek p) =>
        {
            var usek = new Usek
            {
                Id = store.NextId(), ObjektId = p.ObjektId, StranaId = p.StranaId, Nazev = p.Nazev, Popis = p.Popis, Lon = p.Lon, Lat = p.Lat,
                StaniceniOd = p.StaniceniOd, StaniceniDo = p.StaniceniDo, Oficialni = p.Oficialni, Vyska = p.Vyska, Delka = p.Delka,
                VybraneVarianty = p.VybraneVarianty ?? new(), Zmeneno = DateTime.Now,
                SkupinaId = p.Oficialni ? store.Skupiny.First(s => s.Stav && !s.Automaticka).Id : store.Uzivatele.First(u => u.Id == Me(c)).PrimSkupina ?? 2
            };
            store.Useky.Add(usek);
            return store.UsekModel(usek);
        });
        app.MapDelete("Useky/{id}", (uint id) => store.Useky.RemoveAll(u => u.Id == id) > 0 ? Results.Ok() : Results.NotFound());
        app.MapGet("Useky/validace-zalozeni", (double lat, double lon) =>
        {
            var minDistance = double.Parse(store.Konfigurace.First(k => k.Klic == "minVzdalenostUseku").Hodnota, CultureInfo.InvariantCulture);
            var near = store.Useky.Where(u => Store.Distance(lat, lon, u.Lat, u.Lon) < minDistance).Select(store.UsekModel).ToList();
            var missing = store.Oblasti.Where(o => lon < o.West || lon > o.East || lat < o.South || lat > o.North).Select(o => new { o.Id, o.Nazev, o.Popis }).ToList();
            return new { CanCreate = near.Count == 0 && missing.Count == 0, ViolationDetails = new { UsekyVOkoli = near, NenalezeneOblastiProTyp = missing } };
        });

        // Analýzy, varianty a dokumenty
        app.MapGet("analyzy", (HttpContext c) => store.Analyzy.Where(a => Q(c, "LokTypId") is not { } t || a.LokTypId == uint.Parse(t))
            .Select(a => new { a.Id, a.Nazev, a.Vyluc, a.Presk, a.LokTypId }));
        app.MapGet("analyzy/{analyzaId}/usek/{usekId}/kriteria", (uint analyzaId, uint usekId) =>
        {
            if (store.Analyzy.FirstOrDefault(a => a.Id == analyzaId) is not { } analyza || UsekById(usekId) is not { } usek)
                return Results.NotFound();
            var kriteria = store.Kriteria.Where(k => analyza.Kriteria.Contains(k.Id)).ToList();
            return Results.Ok(new
            {
                AnalyzaKriteria = kriteria.Select(k => new
                {
                    k.Id, k.Okruh, Aktivni = 1, k.Poradi, k.Urceni, k.Nazev, k.Popis,
                    Varianty = k.Varianty.Select(v => new { v.Id, Aktivni = 1, v.Poradi, v.Rsr, Minhod = v.MinHod, Maxhod = v.MaxHod, v.Odpoved, v.Popis })
                }),
                VybraneVarianty = usek.VybraneVarianty.Select(v => new { KriteriumId = store.KriteriumOfVarianta(v).Id, VariantaId = v })
                    .Where(v => analyza.Kriteria.Contains(v.KriteriumId))
            });
        });
        app.MapGet("kriteria/{kriteriumId}/varianty/{variantaId}/dokumenty", (uint kriteriumId, uint variantaId) =>
            store.Dokumenty.Where(d => store.Varianta(variantaId).DokumentIds.Contains(d.Id))
                .Select(d => new { d.Id, Kod = d.Soubor, Rok = 2024, d.Nazev, d.Soubor, d.Popis, DokumentTyp = d.Typ }));
        app.MapGet("kriteria/{kriteriumId}/varianty/{variantaId}/rusi-kriteria-varianty", (uint kriteriumId, uint variantaId) =>
        {
            var varianta = store.Varianta(variantaId);
            return new { varianta.RusiKriteria, varianta.RusiVarianty };
        });
        app.MapGet("Dokument/download/{id}", (uint id) => store.Dokumenty.FirstOrDefault(d => d.Id == id) is { } d
            ? Results.File(d.Data, d.Typ.Content, d.Soubor) : Results.NotFound());
        // The stand-in does no image processing: a thumbnail is the photo itself.
        app.MapGet("download/{id}", (uint id) => store.Vyhodnoceni.SelectMany(v => v.Fotky).FirstOrDefault(f => f.Id == id) is { } f
            ? Results.File(f.Data, "image/jpeg") : Results.NotFound());

        // Vyhodnocení
        IEnumerable<Vyhodnoceni> Filter(HttpContext c) => store.Vyhodnoceni.Where(v =>
            (Q(c, "UsekId") is not { } u || v.UsekId == uint.Parse(u))
            && (Q(c, "UzivatelId") is not { } z || v.UzivatelId == uint.Parse(z))
            && (Q(c, "Pasport") is not { } p || store.Analyzy.First(a => a.Id == v.AnalyzaId).Pasport == bool.Parse(p))
            && (Q(c, "Uzamceno") is not { } s || v.Uzamceno == int.Parse(s)));
        app.MapPost("vyhodnoceni", (HttpContext c, PostVyhodnoceni p) =>
        {
            if (UsekById(p.UsekId) is not { } usek || store.Analyzy.All(a => a.Id != p.AnalyzaId))
                return Results.BadRequest();
            var v = new Vyhodnoceni { Id = store.NextId(), UzivatelId = Me(c), UsekId = usek.Id, AnalyzaId = p.AnalyzaId, Datum = DateTime.Now, Popis = p.Popis ?? "" };
            store.Vyhodnoceni.Add(v);
            var objekt = store.Objekty.First(o => o.Id == usek.ObjektId);
            return Results.Ok(new { v.Id, v.UzivatelId, objekt.LokalitaId, ObjektId = objekt.Id, v.UsekId, v.AnalyzaId, v.Uzamceno, v.Datum, v.Popis });
        });
        app.MapGet("vyhodnoceni", (HttpContext c) => Filter(c).Select(store.VyhodnoceniModel));
        app.MapGet("vyhodnoceni/posledni", (HttpContext c) => Filter(c).OrderByDescending(v => v.Datum).FirstOrDefault() is { } v
            ? Results.Ok(store.VyhodnoceniModel(v)) : Results.NotFound());
        app.MapPut("vyhodnoceni/{id:int}", (uint id, VyhodnoceniPut p) =>
        {
            if (VyhodnoceniById(id) is not { } v) return Results.NotFound();
            v.Popis = p.Popis;
            return Results.Ok();
        });
        app.MapPut("vyhodnoceni/{id:int}/uzamceno", (uint id, VyhodnoceniPutUzamceno p) =>
        {
            if (VyhodnoceniById(id) is not { } v) return Results.NotFound();
            v.Uzamceno = p.Uzamceno;
            return Results.Ok();
        });
        app.MapDelete("vyhodnoceni/{id:int}", (uint id) => store.Vyhodnoceni.RemoveAll(v => v.Id == id) > 0 ? Results.Ok() : Results.NotFound());
        app.MapGet("vyhodnoceni/{id:int}/odpovedi", (uint id) => VyhodnoceniById(id) is { } v
            ? Results.Ok(v.Odpovedi.Select(o => new { VybraneKriteriumId = store.KriteriumOfVarianta(o).Id, Varta = o })) : Results.NotFound());
        app.MapPost("vyhodnoceni/{id:int}/odpovedi", (uint id, VybraneVarianty p) =>
        {
            if (VyhodnoceniById(id) is not { } v) return Results.NotFound();
            v.Odpovedi = p.VybraneVariantyIds.ToList();
            return Results.Ok();
        });
        app.MapPost("vyhodnoceni/{id:int}/vysledek", (uint id) => VyhodnoceniById(id) is { } v ? Results.Ok(Vysledek(store, v)) : Results.NotFound());
        app.MapPost("vyhodnoceni/{id:int}/upload-foto", async (uint id, HttpRequest request) =>
        {
            if (VyhodnoceniById(id) is not { } v) return Results.NotFound();
            var form = await request.ReadFormAsync();
            if (form.Files.GetFile("formFile") is not { } file) return Results.BadRequest();
            using var data = new MemoryStream();
            await file.CopyToAsync(data);
            var foto = new Foto { Id = store.NextId(), Poradi = v.Fotky.Select(f => f.Poradi).DefaultIfEmpty(0u).Max() + 1, Data = data.ToArray() };
            v.Fotky.Add(foto);
            return Results.Ok(new { foto.Id });
        });
        app.MapGet("vyhodnoceni/{id:int}/foto-info", (uint id) => VyhodnoceniById(id) is { } v
            ? Results.Ok(v.Fotky.Select(f => new { FotoId = f.Id, f.Poradi })) : Results.NotFound());
        app.MapDelete("vyhodnoceni/{id:int}/foto/{fotoId}", (uint id, uint fotoId) => VyhodnoceniById(id)?.Fotky.RemoveAll(f => f.Id == fotoId) > 0 ? Results.Ok() : Results.NotFound());
        app.MapPut("vyhodnoceni/{id:int}/foto/zmena-poradi", (uint id, List<VyhodnoceniFoto> poradi) =>
        {
            if (VyhodnoceniById(id) is not { } v) return Results.NotFound();
            foreach (var p in poradi)
                v.Fotky.Where(f => f.Id == p.FotoId).ToList().ForEach(f => f.Poradi = p.Poradi);
            return Results.Ok();
        });
        app.MapGet("vyhodnoceni/{id:int}/sestava", (uint id) => VyhodnoceniById(id) is { } v ? Results.Ok(Sestava(store, v)) : Results.NotFound());

        // Skajony a dlaždice
        object SkajonModel(Skajon s) => new { s.Id, s.VariantaId, s.Symbol, s.Legenda };
        app.MapGet("skajony", (double lon, double lat) => store.Skajony.FirstOrDefault(s => s.Polygons.Any(p => Store.Contains(p.Coords, lat, lon))) is { } s
            ? Results.Ok(SkajonModel(s)) : Results.NotFound());
        app.MapGet("skajony/vse", () => store.Skajony.Select(SkajonModel));
        app.MapGet("skajony/{id}/polygons", (int id) => store.Skajony.FirstOrDefault(s => s.Id == id) is { } s ? Results.Ok(s.Polygons) : Results.NotFound());
        app.MapGet("osm_tiles/{z}/{x}/{y}.png", (int z, int x, int y) => Results.File(BlankTile, "image/png"));

        return app;
    }

    /// <summary>
    /// Result of an evaluation: the chosen variants (the úsek's fixed ones included) that no other choice cancels;
    /// Rsr is the sum of their Rsr, Rc the highest single one; the evaluation is then locked read-only.
    /// </summary>
    private static object Vysledek(Store store, Vyhodnoceni v)
    {
        var analyza = store.Analyzy.First(a => a.Id == v.AnalyzaId);
        var usek = store.Useky.First(u => u.Id == v.UsekId);
        var kriteria = store.Kriteria.Where(k => analyza.Kriteria.Contains(k.Id)).ToList();
        var chosen = v.Odpovedi.Concat(usek.VybraneVarianty).Distinct().Where(id => analyza.Kriteria.Contains(store.KriteriumOfVarianta(id).Id)).ToList();
        var cancelledKriteria = chosen.SelectMany(id => store.Varianta(id).RusiKriteria).ToHashSet();
        var cancelledVarianty = chosen.SelectMany(id => store.Varianta(id).RusiVarianty).Select(r => r.VariantaId).ToHashSet();
        var valid = chosen.Where(id => !cancelledKriteria.Contains(store.KriteriumOfVarianta(id).Id) && !cancelledVarianty.Contains(id)).Select(store.Varianta).ToList();
        var counted = kriteria.Count(k => !cancelledKriteria.Contains(k.Id));

        v.Rsr = (uint)valid.Sum(x => x.Rsr);
        v.Rc = valid.Select(x => x.Rsr).DefaultIfEmpty(0u).Max();
        v.Uzamceno = 2;
        if (analyza.Pasport)
        {
            (usek.Rsr, usek.Rc, usek.Zmeneno) = (v.Rsr, v.Rc, DateTime.Now);
        }
        return new
        {
            AnalyzaId = analyza.Id, AnalyzaName = analyza.Nazev,
            Spolehlivost = counted == 0 ? 0 : (double)valid.Count / counted,
            Aspekty = kriteria.GroupBy(k => k.Okruh).Select(g => new
            {
                AspektName = $"Okruh {g.Key}",
                VzoryResults = g.Select(k => new { VzorName = k.Nazev, Value = (double)(valid.FirstOrDefault(x => k.Varianty.Contains(x))?.Rsr ?? 0) })
            })
        };
    }

    /// <summary>The report's HTML parts: the evaluation's header, then its answers.</summary>
    private static IEnumerable<string> Sestava(Store store, Vyhodnoceni v)
    {
        string E(object? value) => WebUtility.HtmlEncode(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "");
        var usek = store.Useky.First(u => u.Id == v.UsekId);
        var analyza = store.Analyzy.First(a => a.Id == v.AnalyzaId);
        var uzivatel = store.Uzivatele.First(u => u.Id == v.UzivatelId);
        yield return $"<html><body><h1>Výstupní sestava – {E(usek.Nazev)}</h1><p>Analýza: {E(analyza.Nazev)}</p><p>Hodnotitel: {E(uzivatel.ZobrazJmeno)}</p>"
            + $"<p>Datum: {E(v.Datum.ToString("d. M. yyyy", CultureInfo.GetCultureInfo("cs-CZ")))}</p><p>Rsr: {E(v.Rsr)}, Rc: {E(v.Rc)}</p><p>Popis: {E(v.Popis)}</p></body></html>";
        var rows = v.Odpovedi.Concat(usek.VybraneVarianty).Distinct()
            .Select(id => $"<tr><td>{E(store.KriteriumOfVarianta(id).Nazev)}</td><td>{E(store.Varianta(id).Odpoved)}</td></tr>");
        yield return $"<html><body><h2>Odpovědi</h2><table><tr><th>Kritérium</th><th>Odpověď</th></tr>{string.Concat(rows)}</table></body></html>";
    }
}
