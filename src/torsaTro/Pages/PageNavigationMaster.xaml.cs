/*
 * Builds the side menu for the app's navigation. The constructor reads the saved login credential
 * JSON and keeps its email in a static field. It then creates a nested view model whose six menu
 * items pair a localized title and icons with the page type to open, using the email as the last
 * item's title. The XAML list is exposed through a public field. The email must be read before the
 * view model is built, because the view model reads it.
 */
using System;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using torsaTro.Models;
    using Newtonsoft.Json;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageNavigationMaster : ContentPage
    {
        public ListView ListView;
        /// <summary>
        /// Static, so the nested view model can read it without a reference to the page.
        /// </summary>
        private static string username;

        public PageNavigationMaster()
        {
            InitializeComponent();
            
            // Expects a credential to have been saved under this key.
            username = JsonConvert.DeserializeObject<torsaTro.Models.clsUserDetails>(Preferences.Get("LoginCredential", "")).Email;

            // Must follow the username assignment, since the menu items copy its value when they
            // are created.
            BindingContext = new PageNavigationMasterViewModel();
            ListView = MenuItemsListView;
            // Records this page's name in shared static state.
            Gen_Classes.clsGen.CurrentPage = "PageNavigationMaster";
        }

        class PageNavigationMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<PageNavigationMasterMenuItem> MenuItems { get; set; }
            
            public PageNavigationMasterViewModel()
            
            {
                if (Preferences.ContainsKey("AppSettings"))
                {
                    var _clsAppSettings = JsonConvert.DeserializeObject<torsaTro.Models.clsAppSettings>(Preferences.Get("AppSettings", "").ToString());
                }

                // Ids run from 1 to 6 in display order. Every title except the last is looked up
                // by language key, while the last shows the raw email.
                MenuItems = new ObservableCollection<PageNavigationMasterMenuItem>(new[]
                {
                    new PageNavigationMasterMenuItem { Id = 1, Title=Gen_Classes.clsLanguage.getLanguageString("Home"),Icon="home.png",TargetType=typeof(HomePage),icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 2, Title=Gen_Classes.clsLanguage.getLanguageString("Horoscope"),Icon="panchang.png",TargetType=typeof(bdnew),icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 3, Title=Gen_Classes.clsLanguage.getLanguageString("Numerology"),Icon="num.png",TargetType=typeof(numerology),icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 4, Title=Gen_Classes.clsLanguage.getLanguageString("Match Making"),Icon="match.png",TargetType=typeof(match),icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 5, Title=Gen_Classes.clsLanguage.getLanguageString("Settings"),Icon="setting.png",TargetType=typeof(torsaTro_Lordenex.Pages.pgSetting),icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 6, Title=username,Icon="user.png",TargetType=typeof(userProfile),icon="goforward.png"},
                });
            }

            #region INotifyPropertyChanged Implementation
            public event PropertyChangedEventHandler PropertyChanged;
            void OnPropertyChanged([CallerMemberName]string propertyName = "")
            {
                // Returns quietly when nothing has subscribed, so no event is raised.
                if (PropertyChanged == null)
                    return;

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion

        }
    }

    public class PageNavigationMasterMenuItem
    {
        public PageNavigationMasterMenuItem()
        {
            // The item's own type stays as the target until an initializer replaces it.
            TargetType = typeof(PageNavigationMasterMenuItem);
        }

        public int Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public Type TargetType { get; set; }

        /// <summary>
        /// Kept apart from Icon: the six menu items set this to the same forward-arrow image.
        /// </summary>
        public string icon { get; set; }
    }
}
