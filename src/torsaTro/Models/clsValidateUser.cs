/*
 * Base fields Token, Userid and email, each copied from clsGen when an object is constructed.
 */
using Xamarin.Essentials;

namespace torsaTro.Models
{
    public class clsValidateUser
    {
        public string Token = Gen_Classes. clsGen.Token;
        public string Userid = torsaTro.Gen_Classes.clsGen.userid;
        public string email = torsaTro.Gen_Classes.clsGen.email;
    }
}
