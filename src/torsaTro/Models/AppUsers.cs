/*
 * Holds one account record: credentials, contact details, app identifiers, registration date and
 * IP, and several int flags.
 */
using System;

namespace torsaTro.Models
{
    public class AppUsers
    {
        public string Userid { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// AppUser, Editor, Blocked, PostArticle and Astrologer are ints, not bools, so readers
        /// compare numbers; their meaning is not fixed here.
        /// </summary>
        public int AppUser { get; set; }
        public int Editor { get; set; }
        public string Token { get; set; }
        public string Hzdbappid { get; set; }
        public string AppName { get; set; }
        public int Blocked { get; set; }
        public DateTime RegisterDate { get; set; }
        public int PostArticle { get; set; }
        public string IP { get; set; }
        public string AppKey { get; set; }
        public int Astrologer { get; set; }
    }
}
