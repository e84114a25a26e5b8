// Stand-in for the .NET Framework's binding of an event interface to its provider, which Mono lacks.
// On the .NET Framework, `camera.OffloadAvailabilityStateChanged += h` reaches the interface's
// EventProvider through its [ComEventInterface]; under Mono that cast fails, so callers bind here,
// keep what is returned, and add and remove their handlers on it.
namespace Stubs {
    using System;
    using System.Runtime.InteropServices;

    public static class ComEventBinding {

        public static TEvents Bind<TEvents>(object comObject) where TEvents : class {
            var binding = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(TEvents), typeof(ComEventInterfaceAttribute));
            return (TEvents)Activator.CreateInstance(binding.EventProvider, comObject);
        }
    }
}
