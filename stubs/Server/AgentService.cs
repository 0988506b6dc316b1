// Stand-in for the app's agent web service: login, agent profiles and registration, the
// availability checks, US states, the agent's personal URL, password reset, client invitations,
// contacts and attorney recommendations.
using LanriZo.Server.Models;

namespace LanriZo.Server;

static class AgentService
{
    const string UserTaken = "Username is invalid or already exists";
    const string CodeTaken = "ZALTANEX Code exists";

    public static void Map(WebApplication app)
    {
        app.MapPost("/api/agent/login", async (HttpRequest req) =>
        {
            var login = await Api.Read<UserRequest>(req);
            if (login == null) return Api.Malformed();
            var agent = Store.Current.AgentByLogin(login.UserName);
            // Only the given password is trimmed before the case-sensitive comparison, and an
            // inactive agent gets the same 401 as a wrong password.
            if (agent == null || !agent.Active || string.IsNullOrEmpty(login.Password) || agent.Password != login.Password.Trim())
                return Api.Fail<UserRequest>("Invalid user name or password", status: 401);
            return Api.Ok(new UserRequest
            {
                Id = agent.Id, UserName = agent.UserName, Email = agent.Email, NodeId = agent.NodeId, UserCategory = "Agent"
            });
        });

        app.MapGet("/api/agent/{id}", (string id) =>
        {
            var agent = Store.Current.Agent(id);
            return agent == null ? Results.NotFound() : Api.Bare(Public(agent));
        });

        app.MapPut("/api/agent/{id}", async (string id, HttpRequest req) =>
        {
            var p = await Api.Read<AgentProfile>(req);
            if (p == null) return Api.Malformed();
            var s = Store.Current;
            var agent = s.Agent(id);
            if (agent == null) return Api.Fail<AgentProfile>("Agent not found", status: 404);
            var sameUser = s.AgentByLogin(p.UserName);
            if (sameUser != null && sameUser != agent) return Api.Fail<AgentProfile>(UserTaken, "UserName");
            var sameCode = s.AgentByCode(p.ZALTANEXCode);
            if (sameCode != null && sameCode != agent) return Api.Fail<AgentProfile>(CodeTaken, "ZALTANEXCode");

            agent.FirstName = p.FirstName;
            agent.LastName = p.LastName;
            agent.Email = p.Email;
            agent.Phone = p.Phone;
            agent.CompanyName = p.CompanyName;
            agent.CompanyCity = p.CompanyCity;
            agent.CompanyState = p.CompanyState;
            agent.Website = p.Website;
            // Either email field from the app is accepted, and both are set to the same value;
            // SeniorMarketingDirectorEmail wins when both are given.
            agent.SeniorMarketingDirectorEmail = p.SeniorMarketingDirectorEmail ?? p.SmdEmail;
            agent.SmdEmail = agent.SeniorMarketingDirectorEmail;
            agent.Notification = p.Notification;
            // A blank user name or code keeps the stored one, and a null or empty password keeps
            // the old password.
            if (!string.IsNullOrWhiteSpace(p.UserName)) agent.UserName = p.UserName.Trim();
            if (!string.IsNullOrWhiteSpace(p.ZALTANEXCode)) agent.ZALTANEXCode = p.ZALTANEXCode.Trim();
            if (!string.IsNullOrEmpty(p.Password)) agent.Password = p.Password;
            return Api.Ok(Public(agent));
        });

        app.MapPost("/api/agent", async (HttpRequest req) =>
        {
            var p = await Api.Read<AgentProfile>(req);
            if (p == null) return Api.Malformed();
            var s = Store.Current;
            if (string.IsNullOrWhiteSpace(p.UserName)) return Api.Fail<AgentProfile>("A user name is required", "UserName");
            if (s.AgentByLogin(p.UserName) != null || (p.Email != null && s.AgentByLogin(p.Email) != null))
                return Api.Fail<AgentProfile>(UserTaken, "UserName");
            if (string.IsNullOrEmpty(p.Password)) return Api.Fail<AgentProfile>("A password is required", "Password");
            if (s.AgentByCode(p.ZALTANEXCode) != null) return Api.Fail<AgentProfile>(CodeTaken, "ZALTANEXCode");
            var partner = s.Partners.FirstOrDefault(x => x.Id == p.PartnerId);
            if (partner == null) return Api.Fail<AgentProfile>("Unknown partner");

            p.Id = Store.NewId();
            p.NodeId = Store.NewId();
            p.SecurityUserId = Store.NewId();
            p.SecurityIdentityId = Store.NewId();
            p.UserName = p.UserName.Trim();
            p.Email = string.IsNullOrWhiteSpace(p.Email) ? p.UserName : p.Email.Trim();
            p.ZALTANEXCode = p.ZALTANEXCode?.Trim();
            p.PartnerName = partner.Name;
            p.PartnerCode = partner.Code;
            p.PartnerTypeCode = partner.TypeCode;
            p.PartnerPromoCode = partner.PromoCode;
            p.CreatedDateTime = p.RegisteredOn = DateTime.UtcNow;
            p.Active = true;
            s.Agents.Add(p);
            return Api.Ok(Public(p));
        });

        app.MapGet("/api/agent/UrlGeneration/{id}", (string id, HttpRequest req) =>
        {
            var agent = Store.Current.Agent(id);
            if (agent == null) return Api.Fail<string>("Agent not found", status: 404);
            // No shortening service is called. The URL points at this server's /a/ path with the
            // escaped code, or the id when the agent has no code, and is saved on the agent.
            agent.ShortenedUrl = $"{req.Scheme}://{req.Host}/a/{Uri.EscapeDataString(agent.ZALTANEXCode ?? agent.Id)}";
            return Api.Ok(agent.ShortenedUrl);
        });

        app.MapPut("/api/agent/Email", async (HttpRequest req) =>
        {
            var r = await Api.Read<UserRequest>(req);
            if (r == null) return Api.Malformed();
            var s = Store.Current;
            var agent = s.Agents.FirstOrDefault(a => Store.Same(a.Email, r.Email)) ?? s.AgentByLogin(r.Email);
            if (agent == null) return Api.Fail<string>("No user is registered with that email");
            // Only a PasswordReset record is added for tests to inspect; no mail goes out, though
            // the reply says one was sent.
            s.PasswordResets.Add(new PasswordReset { AgentId = agent.Id, Email = agent.Email, RequestedOn = DateTime.UtcNow });
            return Api.Ok($"Instructions to reset your password were sent to {agent.Email}");
        });

        app.MapGet("/api/agent/ZALTANEXCodeExists", (string zaltanexCode) =>
            Store.Current.AgentByCode(zaltanexCode) != null ? Api.Ok(true, CodeTaken) : Api.Ok(false));

        app.MapGet("/api/agent/UserExists", (string userName) =>
            Store.Current.AgentByLogin(userName) != null ? Api.Ok(true, UserTaken) : Api.Ok(false));

        app.MapGet("/api/agent/states", () => Api.Ok(Store.Current.States));

        app.MapPost("/api/agent/InvitationEmail/{agentId}", async (string agentId, HttpRequest req) =>
        {
            var emails = await Api.Read<List<string>>(req);
            if (emails == null) return Api.Malformed();
            var s = Store.Current;
            if (s.Agent(agentId) == null) return Api.Fail<string>("Agent not found", status: 404);
            if (emails.Count == 0) return Api.Fail<string>("No email address given");
            var bad = emails.FirstOrDefault(e => !Store.IsEmail(e));
            if (bad != null) return Api.Fail<string>($"'{bad}' is not a valid email address");
            // Each address is trimmed and recorded as an Invitation; no mail is sent.
            foreach (var e in emails)
                s.Invitations.Add(new Invitation { AgentId = agentId, Email = e.Trim(), SentOn = DateTime.UtcNow });
            return Api.Ok("ok");
        });

        // The last segment is the app's "send an email" flag ("False" from the app); the
        // stand-in sends no mail either way.
        app.MapPost("/api/agent/Contact/{sendEmail}", async (string sendEmail, HttpRequest req) =>
        {
            var c = await Api.Read<Contact>(req);
            if (c == null) return Api.Malformed();
            var s = Store.Current;
            if (!s.Agents.Any(a => a.NodeId == c.AgentNodeId)) return Api.Fail<Contact>("Unknown agent");
            if (!Store.IsEmail(c.Email)) return Api.Fail<Contact>("A valid email address is required");
            c.Id = Store.NewId();
            c.ClientId = Store.NewId();
            c.PersonId = Store.NewId();
            c.Status = "New";
            c.RegisteredOn ??= DateTime.UtcNow.ToString("o");
            c.Tasks ??= new();
            c.Notes ??= new();
            s.Contacts.Add(c);
            return Api.Ok(Store.Copy(c));
        });

        app.MapPost("/api/Attorney", async (HttpRequest req) =>
        {
            var a = await Api.Read<Attorney>(req);
            if (a == null) return Api.Malformed();
            if (!Store.IsEmail(a.Email)) return Api.Fail<Attorney>("A valid attorney email address is required");
            if (string.IsNullOrWhiteSpace(a.FirstName) || string.IsNullOrWhiteSpace(a.LastName))
                return Api.Fail<Attorney>("The attorney's first and last name are required");
            a.Id = Store.NewId();
            Store.Current.Attorneys.Add(a);
            return Api.Ok(Store.Copy(a));
        });
    }

    /// <summary>The profile as the service returns it: a copy without the password.</summary>
    static AgentProfile Public(AgentProfile agent)
    {
        var copy = Store.Copy(agent);
        copy.Password = null;
        return copy;
    }
}
