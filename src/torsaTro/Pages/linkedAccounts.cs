namespace torsaTro.Pages
{
    /// <summary>
    /// An account whose birth records this user may open.
    /// </summary>
    public class linkedAccounts
    {
        public string AppName { get; set; }
        public string userid { get; set; }
        public string Token { get; set; }
        public string email { get; set; }
        public string publickey { get; set; }
        public System.DateTime linkDate { get; set; }
    }
}
