namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A failure of a wizard step that the page shows to the user.
    /// </summary>
    [Serializable]
    public class ModelException : Exception
    {
        public ModelException(string message)
            : base(message)
        {
        }

        public ModelException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected ModelException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
