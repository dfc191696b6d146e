/*
 * Carries a success flag and a message that describe how a call completed. Both are set only
 * through the constructors because the setters are private, so a Result cannot change after it is
 * built.
 */
#pragma warning disable 1591

namespace NMotive
{
    /// <summary>
    /// Completion status for a function.
    /// </summary>
    public class Result
    {
        private bool mSuccess;
        private string mMessage;

        public Result(bool success, string message)
        {
            mSuccess = success;
            mMessage = message;
        }

        /// <summary>
        /// The parameterless form means failure with an empty message, so a default Result never
        /// reports success.
        /// </summary>
        public Result()
        {
            mSuccess = false;
            mMessage = "";
        }

        public bool Success
        {
            get { return mSuccess; }
            private set { mSuccess = value; }
        }

        public string Message
        {
            get { return mMessage; }
            private set { mMessage = value; }
        }
    }
}
