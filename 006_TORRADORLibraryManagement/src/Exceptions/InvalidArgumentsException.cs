namespace TORRADOR.Library.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a program is started with arguments it cannot use.
    /// </summary>
    public class InvalidArgumentsException : Exception
    {
        public InvalidArgumentsException()
            : base("Invalid arguments.")
        {
        }

        public InvalidArgumentsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
