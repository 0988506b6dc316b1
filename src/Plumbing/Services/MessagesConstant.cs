/*
 * Holds a shared message key string, set once by an auto-property initializer.
 */
namespace LanriZo.Plumbing.Services
{
    public static class MessagesConstant
    {
        public static string LinkMessage { get; } = "LinkResult";
    }
}
