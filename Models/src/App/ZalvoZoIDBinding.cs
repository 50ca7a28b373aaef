/*
 * Records which device model is bound to a ZalvoZoId for a user name, along with a status string.
 */
namespace Models.App
{
    public class ZalvoZoIDBinding
    {
        public string UserName { get; set; } = string.Empty;
        public string ZalvoZoId { get; set; } = null!;
        public string DeviceModel { get; set; } = null!;
        public string BindingStatu { get; set; } = null!;
    }
}
