/*
 * Order record that also inherits the user's basic and validation fields. active, TotalDays and
 * RemainingDays are worked out from the dates each time they are read.
 */
using System;

namespace torsaTro.Models
{
    public class Orders:BasicUserDetails
    {
        public int id { get; set; }
        public string request_id { get; set; }
        public string Plan_id { get; set; }
        public string txn_id { get; set; }
        public string payment_Mode { get; set; }
        public DateTime requesttime { get; set; }
        public string PaymentGateway { get; set; }
        public  bool Payment_Status { get; set; }
        public double Amount { get; set; }
        public DateTime Start_Date { get; set; }
        public DateTime End_Date { get; set; }
        public string Plan_Name { get; set; }
        public int Duration { get; set; }
        private bool _active;

        /// <summary>
        /// True while the current local time is before End_Date.
        /// </summary>
        public bool active
        {
            get { return (DateTime.Now < End_Date) ? true : false; }
            set { _active = value; }
        }

        private int totalDays;
        /// <summary>
        /// Whole days between Start_Date and End_Date, rounded and made positive: a 29.6-day span
        /// gives 30, and so does the same span reversed.
        /// </summary>
        public int TotalDays
        {
            get { return Math.Abs(Convert.ToInt32((End_Date-Start_Date).TotalDays)); }
            set  { totalDays = value; }
        }
        private int _RemainaingDays;

        /// <summary>
        /// Rounded days from now until End_Date, negative once End_Date has passed; 2.4 days left
        /// gives 2.
        /// </summary>
        public int RemainingDays
        {
            get { return Convert.ToInt32((End_Date - DateTime.Now).TotalDays); }
            set { _RemainaingDays = value; }
        }

    }
}
