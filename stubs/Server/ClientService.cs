// Stand-in for the app's client web service: client registration after a contact is added, and
// the free-trial ("pay later") registration.
using LanriZo.Server.Models;

namespace LanriZo.Server;

static class ClientService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/api/clientregistration", async (HttpRequest req) =>
        {
            var c = await Api.Read<ClientInfo>(req);
            if (c == null) return Api.Malformed();
            var s = Store.Current;
            if (s.Agent(c.AgentId) == null) return Api.Fail<ClientInfo>("Unknown agent");
            if (!Store.IsEmail(c.Email)) return Api.Fail<ClientInfo>("A valid email address is required");
            if (c.Plan?.Id != null && s.PlanRow(c.Plan.Id) == null) return Api.Fail<ClientInfo>("Unknown plan");
            c.UserId = Store.NewId();
            // A ClientId sent by the app is kept, and a new one is made only when it is null,
            // while UserId is always replaced.
            c.ClientId ??= Store.NewId();
            s.Clients.Add(c);
            return Api.Ok(Store.Copy(c));
        });

        app.MapPost("/api/ClientRegistration/paylater", async (HttpRequest req) =>
        {
            var t = await Api.Read<ContactInviteData>(req);
            if (t == null) return Api.Malformed();
            var s = Store.Current;
            if (!Store.IsEmail(t.Email)) return Api.Fail<ContactInviteData>("A valid email address is required");
            if (s.Agent(t.AgentId) == null) return Api.Fail<ContactInviteData>("Unknown agent");
            s.FreeTrials.Add(t);
            return Api.Ok(Store.Copy(t));
        });
    }
}
