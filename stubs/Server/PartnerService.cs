// Stand-in for the app's partner web service: the partner list and each partner's plan table.
namespace LanriZo.Server;

static class PartnerService
{
    public static void Map(WebApplication app)
    {
        // Bare list: the app reads this one without the RequestResult envelope.
        app.MapGet("/api/partner", () => Api.Bare(Store.Current.Partners));

        app.MapGet("/api/PartnerPlan/{partnerId}", (string partnerId) =>
            Store.Current.Plans.TryGetValue(partnerId, out var plans)
                ? Api.Ok(plans)
                : Api.Fail<Models.PartnerPlan>("No plans for this partner", status: 404));
    }
}
