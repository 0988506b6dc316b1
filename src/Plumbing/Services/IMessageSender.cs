namespace LanriZo.Plumbing.Services
{
    /// <summary>
    /// Sender of the deep-link message MessagesConstant.LinkMessage, carrying the link's path.
    /// </summary>
    public interface IMessageSender
    {
    }
}
