/*
 * Holds one order record: the user and app it belongs to, the payment transaction with amount,
 * discount, coupon and gateway, and object references to the related subscription and user.
 */
using System;

namespace torsaTro.Models
{
    public class AppOrders
    {
        public string Userid { get; set; }
        public string OrderDetails { get; set; }
        public string Orderid { get; set; }
        public string Txnid { get; set; }
        public DateTime TxnDate { get; set; }
        public double Amount { get; set; }
        public int Status { get; set; }
        public string PaymentMode { get; set; }
        public DateTime RequestTime { get; set; }
        public string PaymentGateway { get; set; }
        public string Coupon { get; set; }
        public double Discount { get; set; }
        public string Appid { get; set; }
        public string Pid { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// These object references sit beside the string keys Pid and Userid; nothing here keeps
        /// the two in step.
        /// </summary>
        public AppSubscriptions Subscription { get; set; }
        public AppUsers User { get; set; }
        
    }
}
