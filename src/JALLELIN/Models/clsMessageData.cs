/*
 * Carries one message's data as plain settable properties: sender and receiver strings with
 * display names, an id, content, three timestamps and four boolean flags, without any behavior.
 */
using System;
using static System.Net.Mime.MediaTypeNames;

namespace JALLELIN.Models
{
    public class clsMessageData
    {
        public string Sender { get; set; }
        public string Receiver { get; set; }
        public string MsgID { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// Each DateTime property is DateTime.MinValue until a caller assigns it.
        /// </summary>
        public DateTime dtsent { get; set; }
        public DateTime dtread { get; set; }
        public DateTime dtRecieved { get; set; }
        public bool blnRead { get; set; }
        public bool blnDelSender { get; set; }
        public bool blnDelReciver { get; set; }

        public string ReceiverName { get; set; }
        public string SenderName { get; set; }

        public bool blnDeleteforReciver { get; set; }

    }
}
