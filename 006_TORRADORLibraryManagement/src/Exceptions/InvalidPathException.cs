namespace TORRADOR.Library.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a path given for a file or folder cannot be used.
    /// </summary>
    public class InvalidPathException : Exception
    {
        public InvalidPathException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
