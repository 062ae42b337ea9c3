/*
 * Exception type whose three constructors pass nothing, a message, or a message and cause to
 * Exception.
 */
using System;

namespace XmlUtility
{
    public class XmlUtilityException : Exception
    {
        public XmlUtilityException()
        {

        }
        public XmlUtilityException(String message)
            : base(message)
        {

        }
        /// <summary>
        /// Stores the causing exception as InnerException, so its details stay available after
        /// wrapping.
        /// </summary>
        public XmlUtilityException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
