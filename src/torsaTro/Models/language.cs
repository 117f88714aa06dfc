namespace torsaTro.Models
{
    /// <summary>
    /// Fifteen languages numbered 0 to 14; English is 0 and is therefore the default value.
    /// </summary>
    public enum language { English = 0, Hindi = 1, Punjabi = 2, Gujarati = 3, Marathi = 4, Bengali = 5, Oriya = 6, Kannad = 7, Malayalam = 8, Tamil = 9, Telgu = 10, French = 11, German = 12, Dutch = 13, Spanish = 14 }
}
