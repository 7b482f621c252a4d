// Replacement for the platform library BLServicesBaseInterfaces (not served by any registry): the
// members the project uses only.
namespace BLServicesBaseInterfaces
{
    /// <summary>What the web layer hands to each business-logic call about the request.</summary>
    public class BLRequestContext
    {
        public string AuthenticationContext { get; set; }
    }
}
