// Stand-in for SST.Exceptions.CustomException of the maker's shared library, which no package
// registry serves: a plain exception that carries the message shown to the user.
using System;

namespace SST.Exceptions
{
    /// <summary>
    /// An error whose message is meant for the user.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
