/*
 * Wraps a single settable email address string in a class of its own.
 */
namespace LanriZo.Plumbing.DependendyStructs
{
    public class ContactEmail
    {
        public string Email { get; set; }
    }
}
