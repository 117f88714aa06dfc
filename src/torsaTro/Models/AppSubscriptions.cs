/*
 * Records one user's subscription to a plan within an app, with start and end dates, status, the
 * paying order, and a token with its own expiry, plus object references to plan, user and order.
 */
using System;

namespace torsaTro.Models
{
    public class AppSubscriptions
    {
        public string Userid { get; set; }
        public string Subid { get; set; }
        public string Pid { get; set; }
        public string Appid { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string AppKey { get; set; }
        public int Status { get; set; }
        public string Orderid { get; set; }
        /// <summary>
        /// SubToken expires at SubTokenExp, which is separate from the subscription's EndDate.
        /// </summary>
        public string SubToken { get; set; }
        public DateTime SubTokenExp { get; set; }
        public int Count { get; set; }
        public AppPlans AppPlan { get;set; }
        public AppUsers  User { get; set; }
        public AppOrders Order { get; set; }
    }
}
