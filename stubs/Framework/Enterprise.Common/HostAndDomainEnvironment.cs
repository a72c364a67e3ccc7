// Stand-in for the maker's framework library: the machine's fully qualified name.
using System.Net.NetworkInformation;

namespace Enterprise.Common
{
    public static class HostAndDomainEnvironment
    {
        /// <summary>
        /// The host name, with the machine's DNS domain appended when it has one.
        /// </summary>
        public static string FullMachineName
        {
            get
            {
                IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
                return string.IsNullOrEmpty(properties.DomainName)
                    ? properties.HostName
                    : properties.HostName + "." + properties.DomainName;
            }
        }
    }
}
