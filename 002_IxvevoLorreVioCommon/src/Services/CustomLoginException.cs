/*
 * Declares an Exception subclass with no members of its own; each constructor passes its arguments
 * to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvevo.LorreVio.Common.Services
{
	public class CustomLoginException : Exception
	{
		public CustomLoginException()
		{
		}

		public CustomLoginException(string message) : base(message)
		{
		}

		public CustomLoginException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Serialization uses this constructor to rebuild the exception from stored data.
		/// </summary>
		protected CustomLoginException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
