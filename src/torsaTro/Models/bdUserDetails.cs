/*
 * Groups a user id, an id, a token and an email with a client id and an API secret key.
 */
namespace torsaTro.Models
{
    class bdUserDetails
    {

        public string apisecretkey { get; set; }
        public string Userid { get; set; }
        public string Id { get; set; }
        public string clientid { get; set; }
        public string Token { get; set; }
        public string email { get; set; }
 
    }
}
