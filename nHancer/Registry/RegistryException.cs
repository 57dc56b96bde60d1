/*
 * An ApplicationException carrying a message and, optionally, the inner exception that caused it.
 */
using System;

namespace nHancer.Registry
{
	public class RegistryException : System.ApplicationException
	{
		public RegistryException(string message, Exception ex) : base ( message, ex)
		{
		}

		public RegistryException(string message) : base ( message )
		{
		}

	}
}
