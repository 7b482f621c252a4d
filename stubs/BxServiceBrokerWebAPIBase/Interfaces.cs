// Replacement for the service broker's module interfaces (BxServiceBrokerWebAPIBase, not served by
// any registry): the members the web module implements and calls.
using System.Collections.Generic;
using Unity;

namespace BxServiceBrokerWebAPIBase
{
    /// <summary>A web module the host loads: it registers its controllers in the host's container.</summary>
    public interface IWebAPIModuleBase
    {
        void Initialize(IUnityContainer unity, string serializedDatabaseEntries);
        void SetConnectionManager(IWebAPIConnectionManager connectionManager);
    }

    /// <summary>What the host asks a module before it runs a request.</summary>
    public interface IWebAPIModuleAccessChecker
    {
        bool CheckCompany(IActionTaskInfoAccess pageTask);
        bool CheckAccess(IActionTaskInfoAccess pageTask);
        Dictionary<string, int> GetMaxConcurrentConnections(string company);
        string GetModule(IActionTaskInfoAccess pageTask);
    }

    /// <summary>The host's client connections.</summary>
    public interface IWebAPIConnectionManager
    {
        bool QuitClient(string company, string accessToken);
    }

    /// <summary>One request as the access checker sees it.</summary>
    public interface IActionTaskInfoAccess
    {
        string Page { get; }
        string Username { get; }
        string Company { get; }
        string ClientAddress { get; }
    }
}
