/*
 * Holds app-wide chart settings as static fields marked with Json.NET's JsonProperty, and a
 * per-instance palette of thirteen colors. The constructor fills the instance string array
 * arrcolor with hex strings and sets pl1 to pl13 to the same colors in the same order. It does not
 * touch the static settings, which keep their initial values until something assigns them.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace torsaTro.Models
{
   public partial class clsAppSettings
    {
        public clsAppSettings()
        {
            // Entry order matters: index 0 pairs with pl1 and index 12 with pl13, and the last
            // three entries are all Color.Black.
            arrcolor = new string[13] { Color.Maroon.ToHex() , Color.Orange.ToHex() ,
                                     Color.Blue.ToHex() , Color.Red.ToHex() , Color.DarkGreen.ToHex() ,
                                     Color.DarkGoldenrod.ToHex(),Color.FromHex("#c4069b").ToHex(), Color.MediumPurple.ToHex(), Color.DarkBlue.ToHex(),
                                        Color.Brown.ToHex(),Color.Black.ToHex(),Color.Black.ToHex(),Color.Black.ToHex()};

            arrcolor = new string[13] {Color.Maroon.ToHex() , Color.Orange.ToHex() ,
                                     Color.Blue.ToHex() , Color.Red.ToHex() , Color.DarkGreen.ToHex() ,
                                     Color.DarkGoldenrod.ToHex(),Color.FromHex("#c4069b").ToHex(), Color.MediumPurple.ToHex(), Color.DarkBlue.ToHex(),
                                        Color.Brown.ToHex(),Color.Black.ToHex(),Color.Black.ToHex(),Color.Black.ToHex()};
            // pl1 to pl13 repeat arrcolor's entries as Color values, so a palette change must be
            // made in both places.
            pl1 = Color.Maroon;
            pl2 = Color.Orange;
            pl3 = Color.Blue;
            pl4 = Color.Red;
            pl5 = Color.DarkGreen;
            pl6 = Color.DarkGoldenrod;
            pl7 = Color.FromHex("#c4069b");
            pl8 = Color.MediumPurple;
            pl9 = Color.DarkBlue;
            pl10 = Color.Brown;
            pl11 = Color.Black;
            pl12 = Color.Black;
            pl13 = Color.Black;
        }
        /// <summary>
        /// Unlike the settings below, this one carries no JsonProperty attribute.
        /// </summary>
        public static bool showunicodetext = false;
        [JsonProperty]
        public static language DefaultLanguage = language.English;
        [JsonProperty]
        public static chartstyle ChartStyle = chartstyle.Northern;
        [JsonProperty]
        public static Ayanamsa Ayanamsha = Ayanamsa.ayanNCLahari;
        [JsonProperty]
        public static bool ShowRahuKetu=false;
        [JsonProperty]
        public static bool ShowAllPlanets = false;

        /// <summary>
        /// Defaults to false here, while torsatro.rahuketu defaults to true.
        /// </summary>
        [JsonProperty]
        public static bool rahuketu = false;
        [JsonProperty]
        public static ShortName plShortname = ShortName.Short;
        [JsonProperty]
        public static bool ShowUraNepPlu = false;
        /// <summary>
        /// Static, and separate from the instance arrcolor despite the similar name. It starts as
        /// thirteen default Color values, and the constructor does not fill it.
        /// </summary>
        [JsonProperty]
        public static Color[] arrColor = new Color[13];
        
        public  string[] arrcolor;
        
    }
}
