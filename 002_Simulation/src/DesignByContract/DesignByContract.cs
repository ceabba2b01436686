/*
 * Exceptions for failed contract checks, one type per kind of check. All of them share
 * DesignByContractException, which derives from ApplicationException. Callers can catch one
 * specific kind or the base to handle every kind. Each type offers the usual three constructors:
 * no arguments, a message, or a message with an inner exception.
 */
using System;

namespace DesignByContract
{
    public class AssertionException : DesignByContractException
    {
        public AssertionException() { }
        public AssertionException(string message) : base(message) { }
        public AssertionException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class DesignByContractException : ApplicationException
    {
        /// <summary>
        /// The constructors are protected, so code outside the hierarchy can only create one of the
        /// concrete subclasses, never the base itself.
        /// </summary>
        protected DesignByContractException() { }
        protected DesignByContractException(string message) : base(message) { }
        protected DesignByContractException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Kept separate from the other kinds so a handler can tell which contract was broken by its
    /// type alone.
    /// </summary>
    public class InvariantException : DesignByContractException
    {
        public InvariantException() { }
        public InvariantException(string message) : base(message) { }
        public InvariantException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class PostconditionException : DesignByContractException
    {
        public PostconditionException() { }
        public PostconditionException(string message) : base(message) { }
        public PostconditionException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class PreconditionException : DesignByContractException
    {
        public PreconditionException() { }
        public PreconditionException(string message) : base(message) { }
        public PreconditionException(string message, Exception innerException) : base(message, innerException) { }
    }
}
