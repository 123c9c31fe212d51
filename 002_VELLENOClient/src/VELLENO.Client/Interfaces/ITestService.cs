/*
 * Service contract whose DoWork maps to an HTTP GET on DoWork?input=..., relative to the endpoint
 * base address.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace CastleAbstraction
{
    [ServiceContract]
    public interface ITestService
    {
        [OperationContract]
        [WebGet(UriTemplate = "DoWork?input={input}")]
        string DoWork(string input);
    }
}
