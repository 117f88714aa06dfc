/*
 * Describes a plan offered for sale, with a bool Status and an int Discount beside a double Price.
 */
namespace torsaTro.Models
{
    public class SubscriptionPlans
    {
        public string Plan_Id { get; set; }
        public string Plan_Name { get; set; }
        public int Duration { get; set; }
        public double Price { get; set; }
        public bool Status { get; set; }
        public int Discount { get; set; }
        public string Description { get; set;}
        public string Img { get; set; }
    }
}
