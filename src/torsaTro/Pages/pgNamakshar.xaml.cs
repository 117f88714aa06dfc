using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNamakshar : ContentPage
    {
        /// <summary>
        /// The name letter (namakshar) of the birth Moon's nakshatra pada, as the avakhada chakra
        /// of the current birth data gives it.
        /// </summary>
        public pgNamakshar()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            try
            {
                var o = JObject.Parse(clsApi.PostApijson("AvakhdaChakra/getAvakhda?lang=" + clsGen.getselectLangIndex(), JsonConvert.SerializeObject(clsGen.getCurrnettorsatro()), "https://service.example/", false));
                lblNamakshar.Text = clsLanguage.getLanguageString("Janam Nakshatra") + ": " + (string)o["Janam_Nak_Charan"] + "\n"
                    + clsLanguage.getLanguageString("Namakshar") + ": " + (string)o["Janam_Alphabet"] + " (" + clsLanguage.getLanguageString((string)o["Namakshar_Varga"]) + ")";
            }
            catch (JsonReaderException) { }
        }
    }
}
