/*
 * Waits for a keypress, sets ProxyFactory to local mode, registers types, calls DoWork on the
 * returned ITestService and prints the reply.
 */
using System;

using CastleAbstraction.Proxies;

namespace CastleAbstraction
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("Wait for service to start up and press any key");
            Console.ReadKey();

            ProxyFactory.UseLocalExecutionMode = true;
            ProxyFactory.Url = "http://localhost:3333/";
            ProxyFactory.RegisterTypes();

            // In local mode this resolves TestService from the container, so Url is unused and no
            // HTTP request is sent.
            var test = ProxyFactory.CreateProxy<ITestService>();

            string r = test.DoWork("testing");
            Console.WriteLine("Service returned:...... " + r);
            Console.WriteLine("Press any key to quit");
            Console.ReadKey();
        }
    }
}
