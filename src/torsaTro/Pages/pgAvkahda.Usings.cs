using torsaTro.ContentViews;
using GARVOZA.ContentViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static torsaTro.DataModels.clsDataModal;
using static GARVOZA.classes.AppEnums.enumsAndStrings;
using GARVOZA.classes;
using static JALLELIN.classes.clsClasses;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAvkahda : ContentPage
    {
        
    }
}
