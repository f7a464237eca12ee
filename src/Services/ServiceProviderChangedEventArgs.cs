/*
 * Event data pairing a service provider instance with its identifier string. The constructor
 * rejects null for either, so handlers can read both without null checks.
 */
using System;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
	public class ServiceProviderChangedEventArgs : EventArgs
	{
		private readonly string _serviceProviderId;
		private readonly IServiceProvider _serviceProviderInstance;

		public string ServiceProviderId
		{
			get { return _serviceProviderId; }
		}

		public IServiceProvider ServiceProviderInstance
		{
			get { return _serviceProviderInstance; }
		}

		/// <summary>
		/// Arguments come instance first, then id, the reverse of the property order; only null is
		/// rejected.
		/// </summary>
		public ServiceProviderChangedEventArgs(IServiceProvider serviceProviderInstance, string serviceProviderId)
		{
			if (serviceProviderInstance == null)
			{
				throw new ArgumentNullException("serviceProviderInstance");
			}

			if (serviceProviderId == null)
			{
				throw new ArgumentNullException("serviceProviderId");
			}

			_serviceProviderInstance = serviceProviderInstance;
			_serviceProviderId = serviceProviderId;
		}
	}
}
