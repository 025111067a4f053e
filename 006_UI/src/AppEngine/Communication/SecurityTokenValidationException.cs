/*
 * Defines an exception type with the four usual constructors (empty, message, message with inner
 * exception, and the protected serialization one), each of which passes its arguments straight to
 * the base Exception.
 */
using System;
using System.Runtime.Serialization;


namespace GARVETRA.AppEngine.Communication
{
   [Serializable]
   class SecurityTokenValidationException : Exception
   {
      public SecurityTokenValidationException()
      {
      }

      public SecurityTokenValidationException(string message) : base(message)
      {
      }

      public SecurityTokenValidationException(string message, Exception innerException) : base(message, innerException)
      {
      }

      protected SecurityTokenValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
   }
}
