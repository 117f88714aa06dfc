namespace torsaTro_Lordenex.Models
{
    /// <summary>
    /// The payment record handed to IPayment with a question; the amount to pay is read from the
    /// question's PaidAmount.
    /// </summary>
    public class clsPayment
    {
        public double Amount { get; set; }
    }
}
