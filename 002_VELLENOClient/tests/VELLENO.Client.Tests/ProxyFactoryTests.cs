/*
 * Exercises both modes of ProxyFactory through its static settings. Each test sets
 * UseLocalExecutionMode, and the remote tests also set Url, before calling CreateProxy, because
 * those settings carry over between tests. Local mode yields the registered TestService, and
 * remote mode calls an HTTP endpoint.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;

using CastleAbstraction.Proxies;
using Xunit;

namespace CastleAbstraction.Tests
{
    // One class: ProxyFactory is static, and its Windsor container takes a registration once.
    public class ProxyFactoryTests
    {
        [Fact]
        public void LocalModeResolvesTestServiceFromTheContainer()
        {
            ProxyFactory.UseLocalExecutionMode = true;
            // Registration must come before CreateProxy in local mode, and only this test
            // registers.
            ProxyFactory.RegisterTypes();

            var test = ProxyFactory.CreateProxy<ITestService>();

            Assert.IsType<TestService>(test);
            Assert.Equal("Message testing was received by service", test.DoWork("testing"));
        }

        [Fact]
        public void RemoteModeReturnsTheHostedServicesAnswer()
        {
            var host = new WebServiceHost(typeof(TestService), new Uri("http://localhost:3341/"));
            // The empty address puts the endpoint at the base URI, which is the same Url the
            // factory is pointed at below.
            host.AddServiceEndpoint(typeof(ITestService), new WebHttpBinding(), "");
            host.Open();
            try
            {
                ProxyFactory.UseLocalExecutionMode = false;
                ProxyFactory.Url = "http://localhost:3341/";

                Assert.Equal("Message a b was received by service",
                    ProxyFactory.CreateProxy<ITestService>().DoWork("a b"));
            }
            finally
            {
                // Closing in finally frees the port even when the assertion fails.
                host.Close();
            }
        }

        [Fact]
        public void RemoteModeThrowsTheCallsErrorWhenNothingListens()
        {
            ProxyFactory.UseLocalExecutionMode = false;
            // Port 3342 differs from the hosted port, so nothing answers and the remote call
            // fails.
            ProxyFactory.Url = "http://localhost:3342/";

            Assert.Throws<TargetInvocationException>(() => ProxyFactory.CreateProxy<ITestService>().DoWork("x"));
        }
    }
}
