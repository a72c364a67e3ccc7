// Stand-in for the maker's framework library: the product's localized texts, in English.
namespace Enterprise.Common.Localizing
{
    public interface IResourceProvider
    {
        string GetString_Service_Watchdog_NotAccessible();
    }

    public class ResourceProvider : IResourceProvider
    {
        public string GetString_Service_Watchdog_NotAccessible()
        {
            return "The watchdog service is not accessible.";
        }
    }
}
