/*
 * Credential and connection data that ConstHelper fills from decrypted JSON.
 */
namespace IXDENIA.Helper
{
    public class YKSecret
    {
        public string AccessKeyId { get; set; } 
        public string AccessKeySecret { get; set; } 
        public string ConnectionString  { get; set; } 
    }
}
