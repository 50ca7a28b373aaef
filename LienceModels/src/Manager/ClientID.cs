/*
 * Groups a country string with integer state and client identifiers.
 */
namespace LienceModels.Manager
{
    public class ClientID
    {
        public string Country { get; set; }

        public int StateId { get; set; }

        public int ClientId { get; set; }
        
    }
}
