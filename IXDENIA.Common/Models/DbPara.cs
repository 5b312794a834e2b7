/*
 * Holds a database server name and the user ID and password used to sign in to it.
 */
namespace IXDENIA.Models
{
    public class DbPara
    {
        public string DbServer { get; set; }

        public string DbUserId { get; set; }

        public string DbPassword { get; set; }
    }
}
