/*
 * Defines four request and response pairs for ServiceStack operations named for consecutive
 * database version steps (1 to 2, 2 to 3, 3 to 4, 4 to 5). Each request carries only a
 * DatabaseVersionNumber. Each response carries a Success flag and a ResponseStatus. The IReturn<T>
 * marker on each request ties it to its matching response type, so a typed client call gets back
 * that response type. None of these requests declares a Route attribute, so they are reached only
 * by their default ServiceStack request names.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class ValidateAndSeedDatabase_1_To_2 : IReturn<ValidateAndSeedDatabase_1_To_2_Response>
    {
        public int DatabaseVersionNumber { get; set; }
    }

    public class ValidateAndSeedDatabase_1_To_2_Response
    {
        public ValidateAndSeedDatabase_1_To_2_Response()
        {
            // The status object is created up front so that a response built by a handler has a
            // non-null ResponseStatus unless the handler replaces it.
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class ValidateAndSeedDatabase_4_To_5 : IReturn<ValidateAndSeedDatabase_4_To_5_Response>
    {
        public int DatabaseVersionNumber { get; set; }
    }

    public class ValidateAndSeedDatabase_4_To_5_Response
    {
        public ValidateAndSeedDatabase_4_To_5_Response()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class ValidateAndSeedDatabase_3_To_4 : IReturn<ValidateAndSeedDatabase_3_To_4_Response>
    {
        public int DatabaseVersionNumber { get; set; }
    }

    public class ValidateAndSeedDatabase_3_To_4_Response
    {
        public ValidateAndSeedDatabase_3_To_4_Response()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class ValidateAndSeedDatabase_2_To_3 : IReturn<ValidateAndSeedDatabase_2_To_3_Response>
    {
        public int DatabaseVersionNumber { get; set; }
    }

    public class ValidateAndSeedDatabase_2_To_3_Response
    {
        public ValidateAndSeedDatabase_2_To_3_Response()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
