using System;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using CastleAbstraction;

namespace ServiceHost
{
    class Program
    {
        static void Main(string[] args)
        {

            Type ServiceType = typeof(TestService);
            WebServiceHost oWebServiceHost = new WebServiceHost(ServiceType, new Uri("http://localhost:3333/"));
            ServiceEndpoint ep = oWebServiceHost.AddServiceEndpoint(typeof(ITestService), new System.ServiceModel.WebHttpBinding(), "");

            oWebServiceHost.Open();

            //Service can now be accessed.
            Console.WriteLine("Press any key");
            Console.ReadKey();
        }


    }
}
