// Stands in for the phone's deep-link handler: a link that opens the app reaches it as the
// MessagesConstant.LinkMessage message from an IMessageSender (the `link PATH` command).
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class LinkSender : IMessageSender
    {
        public static readonly LinkSender Instance = new();
    }
}
