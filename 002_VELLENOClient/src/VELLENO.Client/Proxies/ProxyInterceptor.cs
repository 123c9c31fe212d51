/*
 * Turns each call on a targetless proxy into a WCF REST call. For every invocation it uses
 * reflection to build a ChannelFactory for the invoked interface, with a WebHttpBinding pointed at
 * ProxyFactory.Url. It then creates a channel, finds the interface method with the same name and
 * parameter types, invokes it, and stores the result as the proxy's return value.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

using Castle.DynamicProxy;

namespace CastleAbstraction.Proxies
{
    [Serializable]
    public class ProxyInterceptor : IInterceptor
    {
        public void Intercept(IInvocation invocation)
        {
            Type channelFactoryType = typeof(ChannelFactory<>);

            var createFactoryMethod = channelFactoryType.MakeGenericType(invocation.Method.ReflectedType)
                .GetConstructor(new[] {typeof(Binding), typeof(string)});

            Debug.Assert(createFactoryMethod != null, "createFactoryMethod != null"); 
            using (var factory = (ChannelFactory) createFactoryMethod.Invoke(
                new object[] {new WebHttpBinding(), ProxyFactory.Url}))
            {
                // WebHttpBehavior makes the endpoint follow WebGet templates such as
                // DoWork?input={input} instead of SOAP messaging.
                factory.Endpoint.Behaviors.Add(new WebHttpBehavior());
                invocation.ReturnValue = Execute(invocation, factory);
            }
        }

        private object Execute(IInvocation invocation, ChannelFactory factory)
        {
            try
            {
                var channel = factory.GetType().GetMethod("CreateChannel", Type.EmptyTypes).Invoke(factory, new object[] {});
                Debug.Assert(channel != null, "channel != null");
                using (new OperationContextScope((IContextChannel) channel))
                {
                    var method = invocation.Method.ReflectedType
                        .GetMethod(invocation.Method.Name,
                            invocation.Method.GetParameters().Select(p => p.ParameterType).ToArray());
                    var ret = method.Invoke(channel, invocation.Arguments);
                    factory.Close();
                    return ret;
                }
            }
            catch
            {
                // On any failure the factory is aborted rather than closed, and the original
                // exception is rethrown to the caller.
                if (factory != null) factory.Abort();
                throw;
            }
        }
    }
}
