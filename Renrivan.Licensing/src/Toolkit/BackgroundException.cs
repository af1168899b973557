/*
 * Carries an exception from background work back to the thread that started it, keeping the
 * original in Error rather than InnerException.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class BackgroundException : Exception
    {
        public Exception Error
        {
            get;
            set;
        }

        public BackgroundException(Exception error)
            : base("Unexpected background error.")
        {
            this.Error = error;
        }
        
        protected BackgroundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
