/*
 * Carries a secret key and an API key as two strings.
 */
using torsaTro.Gen_Classes;

namespace torsaTro.Models
{
    public class auth
    {
        public string secretKey { get; set; }
        public string apiKey { get; set; }
       
    }
}
