using Xamarin.Forms;

namespace torsaTro.Styling
{
    /// <summary>
    /// The colours of the kota chakra (kotaChakra1): background behind the chakra, chakra for its
    /// lines, Isis for its cells.
    /// </summary>
    public class kotTheme
    {
        public Color background;
        public Color chakra;
        public Color Isis;
    }
}
