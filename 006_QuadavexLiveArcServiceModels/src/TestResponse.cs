/*
 * Reply DTO wrapping one Test; the constructor creates both the ResponseStatus and an empty Test,
 * so neither starts null.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class TestResponse : IHasResponseStatus
    {
        public TestResponse()
        {
            ResponseStatus = new ResponseStatus();
            Test = new Test();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public Test Test { get; set; }
    }
}
