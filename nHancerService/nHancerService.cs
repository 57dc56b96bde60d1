using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.ServiceProcess;
using System.Threading;
using nHancerServiceRemoting;

namespace nHancerService
{
	// The nHancer support service: offers the nHancerServiceRemoting classes to nHancer started without administrator rights.
	public class nHancerService : ServiceBase
	{
		/// <summary>
		/// Set by OnStart. Main reads it to learn whether a service host actually started the
		/// service.
		/// </summary>
		private static bool started;

		public nHancerService ()
		{
			this.ServiceName = "nHancerService";
		}

		public static void Main ()
		{
			// When launched by the service control manager, this call blocks until the service
			// stops.
			ServiceBase.Run (new nHancerService ());
			// Run returns at once without a service host (plain mono): serve until killed.
			if (!started)
			{
				// args is null here, which OnStart never reads.
				new nHancerService ().OnStart (null);
				Thread.Sleep (Timeout.Infinite);
			}
		}

		protected override void OnStart (string[] args)
		{
			started = true;
			// Registering a channel with the same name twice throws, so OnStart must run only once
			// per process.
			ChannelServices.RegisterChannel (new IpcChannel ("nHancerPipe"), false);
			// Singleton means one server object per type answers every client.
			RemotingConfiguration.RegisterWellKnownServiceType (typeof (ServiceInfo), "ServiceInfo.rem", WellKnownObjectMode.Singleton);
			RemotingConfiguration.RegisterWellKnownServiceType (typeof (RegistrySvc), "Registry.rem", WellKnownObjectMode.Singleton);
			RemotingConfiguration.RegisterWellKnownServiceType (typeof (FileSvc), "File.rem", WellKnownObjectMode.Singleton);
			RemotingConfiguration.RegisterWellKnownServiceType (typeof (Wakeup), "Wakeup.rem", WellKnownObjectMode.Singleton);
		}
	}
}
