/*
 * Answers remote callers with a fixed service version number, 2503, passed by reference across the
 * remoting boundary.
 */
using System;

namespace nHancerServiceRemoting
{
	public class ServiceInfo : MarshalByRefObject
	{
		public int getServiceVersion ()
		{
			return 2503;
		}
	}
}
