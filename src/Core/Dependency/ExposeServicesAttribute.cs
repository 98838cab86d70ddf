using System;

namespace JALRINIX.Core.Dependency
{
    /// <summary>
    /// Marks a class as a service of the device program and the lifetime it is given there; the
    /// program's container reads it, nothing in this library does.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExposeServicesAttribute : Attribute
    {
        public ExposeServicesAttribute(ServiceLifetime lifetime = ServiceLifetime.Transient)
        {
            Lifetime = lifetime;
        }

        public ServiceLifetime Lifetime { get; }
    }

    public enum ServiceLifetime
    {
        Transient,
        Scoped
    }
}
