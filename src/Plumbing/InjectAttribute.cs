/*
 * Marks which public constructor IoCContainer picks and fills from its registrations.
 */
namespace LanriZo.Plumbing
{
    using System;

    public class InjectAttribute : Attribute
    {
        public InjectAttribute()
        {

        }
    }
}
