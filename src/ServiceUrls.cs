namespace Jaltelio.Common.CommonCore.Configuration
{
    /// <summary>
    /// Addresses of the meter password web service's calls, each ending in its PCB id query parameter.
    /// </summary>
    public static class ServiceUrls
    {
        /// <summary>
        /// The service's base address, ending in '/'.
        /// </summary>
        public static string BaseUrl { get; set; } = "http://localhost:5000/";

        public static string GenesisGetPasswordServiceUrl() => BaseUrl + "Genesis/GetPassword?PcbId=";

        public static string GenesisSetPasswordServiceUrl() => BaseUrl + "Genesis/SetPassword?PcbId=";

        public static string GenesisGetPasswordContainerServiceUrl() => BaseUrl + "Genesis/GetPasswordContainer?PcbId=";
    }
}
