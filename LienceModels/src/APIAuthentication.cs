/*
 * Plain holder for a signature string and a key string, inherited by User.
 */
namespace LienceModels
{
    public class APIAuthentication
    {
        public string Signature { get; set; }

        public string KeyForSignature { get; set; }
    }
}
