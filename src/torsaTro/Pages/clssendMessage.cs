/*
 * Plain data holder for a message record: id, timestamp, sender name, email, phone, uid, text and
 * app name, with no behaviour.
 */
using System;

namespace torsaTro.Pages
{
    public class clssendMessage
    {
        public string id { get; set; }

        public DateTime dt { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string uid { get; set; }
        public string msg { get; set; }
        public string appname { get; set; }


    }
}
