// Raising an event of a control the phone stand-in doesn't know (a custom control's Clicked,
// Action or SwipeLeft): its public Send<Event>() method if it has one, else the event's handlers.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace LanriZo.DeviceStandIn
{
    static class Events
    {
        /// <summary>Raises the event; false when the type has no such event or nobody listens.</summary>
        public static bool TryRaise(object target, string name)
        {
            var type = target.GetType();
            var ev = type.GetEvent(name);
            if (ev == null) return false;
            var send = type.GetMethod("Send" + name, Type.EmptyTypes);
            if (send != null) { Call(() => send.Invoke(target, null)); return true; }
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field?.GetValue(target) is not Delegate handlers) continue;
                var args = ev.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select((p, i) => i == 0 && p.ParameterType.IsInstanceOfType(target) ? target
                        : p.ParameterType == typeof(EventArgs) ? EventArgs.Empty
                        : p.ParameterType.IsValueType || p.ParameterType.GetConstructor(Type.EmptyTypes) == null ? null
                        : Activator.CreateInstance(p.ParameterType))
                    .ToArray();
                Call(() => handlers.DynamicInvoke(args));
                return true;
            }
            return false;
        }

        /// <summary>Runs a reflective call so that the app's own exception comes out, not a wrapper.</summary>
        static void Call(Action call)
        {
            try { call(); }
            catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
