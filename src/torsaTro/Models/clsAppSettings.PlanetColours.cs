using Xamarin.Forms;

namespace torsaTro.Models
{
    /// <summary>
    /// The planet colours: pl1 is the ascendant, pl2 Sun ... pl13 Pluto. They start with the
    /// values the constructor gives them.
    /// </summary>
    public partial class clsAppSettings
    {
        public static Color pl1 = Color.Maroon;
        public static Color pl2 = Color.Orange;
        public static Color pl3 = Color.Blue;
        public static Color pl4 = Color.Red;
        public static Color pl5 = Color.DarkGreen;
        public static Color pl6 = Color.DarkGoldenrod;
        public static Color pl7 = Color.FromHex("#c4069b");
        public static Color pl8 = Color.MediumPurple;
        public static Color pl9 = Color.DarkBlue;
        public static Color pl10 = Color.Brown;
        public static Color pl11 = Color.Black;
        public static Color pl12 = Color.Black;
        public static Color pl13 = Color.Black;
    }
}
