/*
 * Describes one plan on offer: name, duration, price, an int discount, status, description text
 * and image, grouped under a PlanCat.
 */
namespace torsaTro.Models
{
    public class AppPlans
    {
       
        public string Planid { get; set; }
        public string PlanName { get; set; }
        public int Duration { get; set; }
        public double Price { get; set; }
        public int Discount { get; set; }
        public int Status { get; set; }
        public string Description { get; set; }
        public string Img { get; set; }
        public string NamePrice { get; set; }
        public string Appid { get; set; }
        public PlanCat PlanCat { get; set; }
        public int Count { get; set; }
    }
}
