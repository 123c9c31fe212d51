/*
 * Self-hosts TestService over WCF web HTTP at localhost port 3333, serving until a key is pressed.
 */
using System;
using System.ServiceModel.Web;
using CastleAbstraction;

namespace ServiceHost
{
    class Program
    {
        static void Main(string[] args)
        {

            WebServiceHost oWebServiceHost = new WebServiceHost(typeof(TestService), new Uri("http://localhost:3333/"));
            oWebServiceHost.AddServiceEndpoint(typeof(ITestService), new System.ServiceModel.WebHttpBinding(), "");

            oWebServiceHost.Open();

            //Service can now be accessed.
            Console.WriteLine("Press any key");
            // Blocking here keeps the process, and so the open host, alive.
            Console.ReadKey();
        }


    }
}
