/*
 * A single method that takes a clsAskQuestion and a clsPayment to start a payment through
 * Razorpay.
 */
using torsaTro_Lordenex.Models;

namespace torsaTro_Lordenex.Interfaces
{
    public interface IPayment
    {
        void payemntviaRazorPay(clsAskQuestion qustion, clsPayment payment);
    }
}
