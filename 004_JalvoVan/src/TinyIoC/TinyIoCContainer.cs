/*
 * Maps a requested type to a RegisterOptions entry and builds instances by reflection. Resolve
 * looks the entry up under the container lock. It then does one of three things: constructs a
 * fresh object, returns the singleton made on first use under a lock on the entry, or builds an
 * unregistered type directly when the policy and IsConstructable allow it. Construct calls
 * CanResolve and Resolve for each constructor parameter, so dependencies are built recursively by
 * the same rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    /// <summary>
    /// Small IoC container holding only what ViewModelLocator uses: interface-to-implementation
    /// registrations (singleton by default, as in TinyIoC), concrete registrations (multi-instance
    /// by default) and resolution with constructor injection. A concrete type that was never
    /// registered is still built (UnregisteredResolutionActions.AttemptResolve).
    /// </summary>
    public sealed class TinyIoCContainer
    {
        /// <summary>
        /// Keyed by the requested type; registering a type again replaces its entry, and any
        /// singleton the old entry held goes with it.
        /// </summary>
        private readonly Dictionary<Type, RegisterOptions> _registrations = new Dictionary<Type, RegisterOptions>();
        private readonly object _lock = new object();

        /// <summary>
        /// With Fail, Resolve throws and CanResolve returns false for every type that has no entry.
        /// </summary>
        public UnregisteredResolutionActions UnregisteredResolutionAction { get; set; } = UnregisteredResolutionActions.AttemptResolve;

        public sealed class RegisterOptions
        {
            internal Type ImplementationType;
            internal bool IsSingleton;
            internal object Instance;

            public RegisterOptions AsSingleton()
            {
                IsSingleton = true;
                return this;
            }

            /// <summary>
            /// Clearing Instance drops a singleton already built; from then on each Resolve
            /// constructs a new object.
            /// </summary>
            public RegisterOptions AsMultiInstance()
            {
                IsSingleton = false;
                Instance = null;
                return this;
            }
        }

        public RegisterOptions Register<TInterface, TImplementation>() where TImplementation : class, TInterface
        {
            // Interface registrations start as singletons, so a following AsSingleton changes
            // nothing; only AsMultiInstance opts out.
            return Register(typeof(TInterface), typeof(TImplementation), true);
        }

        public RegisterOptions Register<TConcrete>() where TConcrete : class
        {
            return Register(typeof(TConcrete), typeof(TConcrete), false);
        }

        private RegisterOptions Register(Type registerType, Type implementationType, bool isSingleton)
        {
            var options = new RegisterOptions { ImplementationType = implementationType, IsSingleton = isSingleton };
            lock (_lock)
            {
                _registrations[registerType] = options;
            }
            return options;
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type resolveType)
        {
            RegisterOptions options;
            lock (_lock)
            {
                // Only the lookup runs under the container lock; construction happens after it is
                // released.
                _registrations.TryGetValue(resolveType, out options);
            }

            if (options == null)
            {
                // Example: an unregistered interface or abstract class is not constructable and
                // throws here even under AttemptResolve, and so does string.
                if (UnregisteredResolutionAction == UnregisteredResolutionActions.Fail || !IsConstructable(resolveType))
                    throw new InvalidOperationException("Unable to resolve type: " + resolveType.FullName);
                return Construct(resolveType);
            }

            if (!options.IsSingleton)
                return Construct(options.ImplementationType);

            // Locking the entry means two threads resolving the same singleton at once create it
            // only once.
            lock (options)
            {
                if (options.Instance == null)
                    options.Instance = Construct(options.ImplementationType);
                return options.Instance;
            }
        }

        public bool CanResolve(Type resolveType)
        {
            lock (_lock)
            {
                // A registered type counts as resolvable even if its implementation has no usable
                // constructor.
                if (_registrations.ContainsKey(resolveType)) return true;
            }
            return UnregisteredResolutionAction != UnregisteredResolutionActions.Fail && IsConstructable(resolveType);
        }

        private static bool IsConstructable(Type type)
        {
            var info = type.GetTypeInfo();
            // Value types fail IsClass, and string is refused by name, so neither is built by
            // reflection.
            return info.IsClass && !info.IsAbstract && !info.ContainsGenericParameters && type != typeof(string);
        }

        /// <summary>
        /// Uses the public constructor with the most parameters whose types can all be resolved.
        /// </summary>
        private object Construct(Type implementationType)
        {
            // Constructors are tried from most to fewest parameters; the ordering is stable, so
            // ties keep the order of DeclaredConstructors.
            var constructors = implementationType.GetTypeInfo().DeclaredConstructors
                .Where(c => c.IsPublic && !c.IsStatic)
                .OrderByDescending(c => c.GetParameters().Length);

            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                // Example: with constructors (IRequestProvider) and (), the first is used when
                // IRequestProvider is registered, otherwise the parameterless one.
                if (parameters.All(p => CanResolve(p.ParameterType)))
                {
                    var args = parameters.Select(p => Resolve(p.ParameterType)).ToArray();
                    return constructor.Invoke(args);
                }
            }
            // Reached also for a type whose constructors are all non-public.
            throw new InvalidOperationException("No usable constructor for type: " + implementationType.FullName);
        }
    }
}
