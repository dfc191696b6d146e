using System;

namespace NMotive
{
    //!Throw an exception of this type from any API call contained in this library
    public class NMotiveException : System.Exception
    {
        /// <summary>
        /// Keeps the lower-level exception as InnerException, so its type and stack are preserved.
        /// </summary>
        public NMotiveException(string message, System.Exception innerException) : 
                base (message, innerException)
        {
        }

        public NMotiveException(string message) : 
                base (message)
        {
        }

        public NMotiveException()
        {
        }
    }
}
