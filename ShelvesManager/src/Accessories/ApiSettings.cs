using System.Configuration;

namespace Accessories
{
    /// <summary>
    /// The shop API's base address: the one given, or with none the ApiAddress of the program's
    /// config file.
    /// </summary>
    public class ApiSettings
    {
        public ApiSettings(string address)
        {
            Address = string.IsNullOrWhiteSpace(address)
                ? ConfigurationManager.OpenExeConfiguration(typeof(ApiSettings).Assembly.Location).AppSettings.Settings["ApiAddress"].Value
                : address;
        }

        public string Address { get; }
    }
}
