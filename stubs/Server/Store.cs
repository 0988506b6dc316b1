// Stand-in for the databases behind the app's web services: one in-memory store, seeded from
// seed.json next to the assembly. Public so tests can reset it and check what the routes stored.
using System.Text.Json;
using System.Text.RegularExpressions;
using LanriZo.Server.Models;

namespace LanriZo.Server;

public class Store
{
    /// <summary>The store every route works on. Replaced by Reset (and by ServerStandIn.Build).</summary>
    public static Store Current { get; private set; } = Load();

    /// <summary>Drops everything stored and reloads the seed data.</summary>
    public static Store Reset() => Current = Load();

    /// <summary>PascalCase out, case-insensitive in: the shapes the app's Newtonsoft code uses.</summary>
    public static readonly JsonSerializerOptions Json = new()
    {
        PropertyNamingPolicy = null,
        PropertyNameCaseInsensitive = true,
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    // Seeded.
    public List<Partner> Partners { get; set; } = new();
    public List<State> States { get; set; } = new();
    /// <summary>Plan tables keyed by partner Id.</summary>
    public Dictionary<string, PartnerPlan> Plans { get; set; } = new();
    /// <summary>Agents with their passwords (never returned by the routes).</summary>
    public List<AgentProfile> Agents { get; set; } = new();

    // Filled by the routes.
    public List<Contact> Contacts { get; set; } = new();
    public List<ClientInfo> Clients { get; set; } = new();
    public List<Invitation> Invitations { get; set; } = new();
    public List<Attorney> Attorneys { get; set; } = new();
    public List<Payment> Payments { get; set; } = new();
    public List<ContactInviteData> FreeTrials { get; set; } = new();
    public List<PasswordReset> PasswordResets { get; set; } = new();
    /// <summary>Vault session tokens and the user each was opened for.</summary>
    public Dictionary<string, VaultUser> VaultSessions { get; set; } = new();
    /// <summary>Vault documents: file name (e.g. "{NodeId}.png") to bytes.</summary>
    public Dictionary<string, byte[]> Documents { get; set; } = new();

    public AgentProfile Agent(string id) => Agents.FirstOrDefault(a => a.Id == id);

    public AgentProfile AgentByLogin(string name) => string.IsNullOrWhiteSpace(name) ? null :
        Agents.FirstOrDefault(a => Same(a.UserName, name) || Same(a.Email, name));

    public AgentProfile AgentByCode(string code) => string.IsNullOrWhiteSpace(code) ? null :
        Agents.FirstOrDefault(a => Same(a.ZALTANEXCode, code));

    public Plan PlanRow(string id) => Plans.Values.SelectMany(p => p.Rows()).FirstOrDefault(r => r.Id == id);

    public static bool Same(string a, string b) =>
        a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    public static bool IsEmail(string s) =>
        !string.IsNullOrWhiteSpace(s) && Regex.IsMatch(s.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    public static string NewId() => Guid.NewGuid().ToString();

    /// <summary>A deep copy, so a reply never hands out the stored object itself.</summary>
    public static T Copy<T>(T item) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(item, Json), Json);

    static Store Load()
    {
        var dirs = new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(Store).Assembly.Location) };
        var file = dirs.Where(d => !string.IsNullOrEmpty(d)).Select(d => Path.Combine(d, "seed.json")).FirstOrDefault(File.Exists)
            ?? throw new FileNotFoundException("seed.json not found beside the server stand-in");
        return JsonSerializer.Deserialize<Store>(File.ReadAllText(file), Json);
    }
}
