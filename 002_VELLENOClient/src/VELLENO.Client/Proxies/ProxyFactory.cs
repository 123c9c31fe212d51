/*
 * Chooses between in-process and remote execution for service interfaces. A static flag decides
 * whether CreateProxy resolves a registered implementation from a lazily built Windsor container
 * or builds a Castle interface proxy with no target, whose calls go to ProxyInterceptor.
 * RegisterTypes registers components only when the flag is already set, so the flag must be
 * assigned first.
 */
using System;

using Castle.DynamicProxy;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace CastleAbstraction.Proxies
{
    public static class ProxyFactory
    {
        static ProxyFactory()
        {
            // With PublicationOnly, threads that race here may each build an instance, but every
            // caller then uses the first one stored.
            ProxyGenerator = new Lazy<ProxyGenerator>(() => new ProxyGenerator(),
                System.Threading.LazyThreadSafetyMode.PublicationOnly);
            WindsorContainer = new Lazy<WindsorContainer>(() => new WindsorContainer(),
                System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        private static Lazy<ProxyGenerator> ProxyGenerator { get; set; }
        private static Lazy<WindsorContainer> WindsorContainer { get; set; }
        public static bool UseLocalExecutionMode { get; set; }
        public static string Url { get; set; } //base url for hosted services


        /// <summary>
        ///     Creates the proxy for the specified service or returns an instance locally
        /// </summary>
        public static T CreateProxy<T>() where T : class
        {
            if (UseLocalExecutionMode)
            {
                return WindsorContainer.Value.Resolve<T>();
            }

            return ProxyGenerator.Value.CreateInterfaceProxyWithoutTarget<T>(new ProxyInterceptor());
        }

        public static void RegisterTypes()
        {
            if (UseLocalExecutionMode)
            {
                //register types here for local injection
                WindsorContainer.Value.Register(Component.For<ITestService>().ImplementedBy<TestService>());
            }
        }
    }
}
