/*
 * In-process ITestService implementation that wraps the input in a confirmation message.
 */
namespace CastleAbstraction
{
    public class TestService : ITestService
    {
        public string DoWork(string input)
        {
            return string.Format("Message {0} was received by service", input);
        }
    }
}
