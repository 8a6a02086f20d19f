/*
 * Models a token reply: a data part holding the token string and a status part with code,
 * description and message strings.
 */
namespace ZalleDor.Models
{
    public class Token
    {
        public Data data { get; set; }
        public Status status { get; set; }

        public class Data
        {
            public string token { get; set; }
        }
        public class Status
        {
            public string code { get; set; }
            public string description { get; set; }
            public string message { get; set; }
        }
    }
}
