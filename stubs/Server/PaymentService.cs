// Stand-in for the app's payment (billing) web service. It charges nobody: every payment is
// declined unless a test has set Billing.Approve; an approved one is recorded with a new
// transaction id.
using LanriZo.Server.Models;

namespace LanriZo.Server;

public static class Billing
{
    /// <summary>Only a test sets this. False (the default): every payment is declined.</summary>
    public static bool Approve;
}

static class PaymentService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/api/Payment", async (HttpRequest req) =>
        {
            var p = await Api.Read<PaymentRequest>(req);
            if (p == null) return Api.Malformed();
            if (!Billing.Approve) return Api.Fail<string>("Transaction declined");
            var s = Store.Current;
            if (!s.Clients.Any(c => c.UserId == p.UserId)) return Api.Fail<string>("Unknown client");
            if (p.Plan?.Id == null || s.PlanRow(p.Plan.Id) == null) return Api.Fail<string>("Unknown plan");
            var id = "TX-" + Guid.NewGuid().ToString("N")[..12].ToUpperInvariant();
            s.Payments.Add(new Payment { TransactionId = id, Request = p, ProcessedOn = DateTime.UtcNow });
            return Api.Ok(id);
        });
    }
}
