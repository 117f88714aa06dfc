using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.IO;

using Android.App;
using Android.Graphics;

using System.Xml.Serialization;

using static torsaTro.DependencyServices;

using torsaTro.ViewModel;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Android.Media;
using Java.IO;
using Xamarin.Essentials;
using Android.Provider;
using Stream = System.IO.Stream;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashaView : ContentView
    {
      
        public DashaView()
        {
            // Fields named in the XAML, such as lblMD1 and lblStart1, stay null until this call
            // builds the layout.
            InitializeComponent();
        }
    }

    public class dashaFound
    {
        public string Plname { set; get; }
        /// <summary>
        /// Dates are kept as text; nothing here parses or orders them.
        /// </summary>
        public string StartDt { set; get; }
        public string endDt { set; get; }
    }
}
