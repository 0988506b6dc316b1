/*
 * Pairs an identifier with note text; both are plain settable strings.
 */
namespace LanriZo.Domain
{
    public class AgentNote
    {
        public string Id { get; set; }
        public string Note { get; set; }
    }
}
