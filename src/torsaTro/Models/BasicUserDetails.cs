/*
 * Adds name, email, password and phone to the Token, Userid and email fields inherited from
 * clsValidateUser.
 */
namespace torsaTro.Models
{
    public class BasicUserDetails : clsValidateUser
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
    }
}
