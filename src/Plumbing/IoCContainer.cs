using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
namespace LanriZo.Plumbing
{
    /// <summary>
    /// Minimal container. Every registration is a lazily created singleton keyed by the requested
    /// type.
    /// </summary>
    public class IoCContainer
    {

        /// <summary>
        /// Each Lazy value is created on the first Resolve that succeeds and then returned on every
        /// later call.
        /// </summary>
        private readonly IDictionary<Type, Lazy<object>> registeredServices;
        public IoCContainer()
        {
            registeredServices = new Dictionary<Type, Lazy<object>>();
        }

        /// <summary>
        /// The first binding for TInterface wins. Later binds for the same type are silently
        /// ignored.
        /// </summary>
        public IoCContainer Bind<TInterface, TType>() where TType : class, TInterface
        {
            Lazy<object> result;
            if (!registeredServices.TryGetValue(typeof(TInterface), out result))
            {
                registeredServices.Add(typeof(TInterface), new Lazy<object>(() => CreateInstance(typeof(TType)), System.Threading.LazyThreadSafetyMode.PublicationOnly));
            }
            return this;
        }

        /// <summary>
        /// The factory's first result is cached; a factory that throws is invoked again next time.
        /// </summary>
        public IoCContainer Bind<TInterface>(Func<TInterface> resolveFunc) where TInterface : class
        {
            Lazy<object> result;
            if (!registeredServices.TryGetValue(typeof(TInterface), out result))
            {
                registeredServices.Add(typeof(TInterface), new Lazy<object>(resolveFunc, System.Threading.LazyThreadSafetyMode.PublicationOnly));
            }
            return this;
        }

        public IoCContainer Bind<TType>() where TType : class
        {
            return Bind<TType, TType>();
        }

        /// <summary>
        /// Constructor choice: with no [Inject] constructor, a public parameterless constructor is
        /// used. An [Inject] constructor always takes priority. Otherwise the first public
        /// constructor is used, with every parameter resolved from the container.
        /// </summary>
        private object CreateInstance(Type type)
        {
            TypeInfo typeInfo = type.GetTypeInfo();
            List<object> resolvedParameters = null;
            IList<ConstructorInfo> ctors = typeInfo.DeclaredConstructors
                .Where(dc => dc.IsPublic).ToList();
            ConstructorInfo injectableConstructor = ctors
                .FirstOrDefault(c => c.GetCustomAttributes<InjectAttribute>().Any());
            ConstructorInfo parameterLessCtor = ctors.
                FirstOrDefault(c => c.GetParameters().Length == 0);
            if (parameterLessCtor != null && injectableConstructor == null)
            {
                return Activator.CreateInstance(type);
            }
            if (injectableConstructor != null)
            {
                resolvedParameters = injectableConstructor.GetParameters()
                    .Select(parameter => Resolve(parameter.ParameterType)).ToList();
            }
            else
            {
                // Each parameter type must already be registered, or Resolve throws here.
                resolvedParameters = ctors.FirstOrDefault().GetParameters()
                    .Select(parameter => Resolve(parameter.ParameterType)).ToList();
            }
            try
            {
                return Activator.CreateInstance(type, resolvedParameters.ToArray());
            }
            catch (Exception)
            {
                // A constructor that throws passes its exception on, and Lazy (PublicationOnly)
                // caches no failure, so a later resolve tries again.
                throw;
            }
        }

        //topache el hecho de q tenga q castear, es un hack mas q nada, retornsar un objeto.
        public T Resolve<T>()
        {
            
            return (T)Resolve(typeof(T));
        }

        /// <summary>
        /// Throws InvalidOperationException for any type that has not been bound, including
        /// constructor parameter types.
        /// </summary>
        public object Resolve(Type type)
        {
            Lazy<object> result;
            if (registeredServices.TryGetValue(type, out result))
            {
                return result.Value;
            }
            throw new InvalidOperationException("Did not find the registered Service");
        }
    }
}
