// Stand-in for the app's vault (document store) web service: sessions, and saving and reading
// back the agent's profile picture.
using LanriZo.Server.Models;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace LanriZo.Server;

static class VaultService
{
    public static void Map(WebApplication app)
    {
        // Replies with the token as a bare JSON string.
        app.MapPost("/v1/session", async (HttpRequest req) =>
        {
            var user = await Api.Read<VaultUser>(req);
            if (user == null || string.IsNullOrWhiteSpace(user.UserName)) return Results.BadRequest();
            var token = Guid.NewGuid().ToString("N");
            Store.Current.VaultSessions[token] = user;
            return Api.Bare(token);
        });

        // Multipart form; the app names its one file in an "attachment" disposition, which the
        // framework's form reader skips, so the sections are read here.
        app.MapPost("/v1/Document/SaveDocument", async (HttpRequest req) =>
        {
            if (!HasSession(req)) return Results.Unauthorized();
            if (!MediaTypeHeaderValue.TryParse(req.ContentType, out var type) || type.Boundary.Length == 0)
                return Results.BadRequest();
            var reader = new MultipartReader(HeaderUtilities.RemoveQuotes(type.Boundary).Value, req.Body);
            var saved = new List<string>();
            for (var section = await reader.ReadNextSectionAsync(); section != null; section = await reader.ReadNextSectionAsync())
            {
                if (!ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var cd)) continue;
                var name = HeaderUtilities.RemoveQuotes(cd.FileNameStar.HasValue ? cd.FileNameStar : cd.FileName).Value;
                if (string.IsNullOrWhiteSpace(name)) continue;
                using var bytes = new MemoryStream();
                await section.Body.CopyToAsync(bytes);
                name = Path.GetFileName(name);
                Store.Current.Documents[name] = bytes.ToArray();
                saved.Add(name);
            }
            return saved.Count == 0 ? Results.BadRequest() : Api.Bare(saved);
        });

        // Body {userId, name}; replies with the bytes of "{name}.png".
        app.MapPost("/v1/Document/GetDocumentStream", async (HttpRequest req) =>
        {
            if (!HasSession(req)) return Results.Unauthorized();
            var doc = await Api.Read<DocumentRequest>(req);
            if (doc == null || string.IsNullOrWhiteSpace(doc.Name)) return Results.BadRequest();
            var docs = Store.Current.Documents;
            return docs.TryGetValue(doc.Name + ".png", out var bytes) || docs.TryGetValue(doc.Name, out bytes)
                ? Results.Bytes(bytes, "application/octet-stream")
                : Results.NotFound();
        });
    }

    static bool HasSession(HttpRequest req) =>
        req.Headers.TryGetValue("UserToken", out var token) && Store.Current.VaultSessions.ContainsKey(token.ToString());
}
