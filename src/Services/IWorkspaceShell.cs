/*
 * Declares a shell contract that holds a current service provider, plus providers that are
 * registered, fetched and removed by string id, with an event for provider changes.
 */
using System;
using System.Runtime.InteropServices;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
    [Guid("4ce92459-a758-4f1c-99f1-dee9c6febedb")]
    public interface IWorkspaceShell
    {
        IServiceProvider CurrentServiceProvider { get; set; }

        event EventHandler<ServiceProviderChangedEventArgs> ServiceProviderChanged;

        void AddServiceProvider(string providerId, IServiceProvider providerInstance);

        void RemoveServiceProvider(string providerId);

        IServiceProvider GetServiceProvider(string providerId);
    }
}
