/*
 * Collects birth data (name, gender, date and time, latitude, longitude, zone, war-time
 * correction, language and ayanamsa) on a page whose layout is built in code, and fills it from
 * shared state each time the page appears. The first appearance does one-time setup: war-time
 * picker items, settings, current transit time and a default Delhi place. Later appearances pick
 * up a record or place that other pages left in Application.Current.Properties, removing those
 * keys once read. Show copies the form into bd, may ask a remote service for a war or summer time
 * correction, then posts bd to fill the static chart fields of clsAstroCalc before pushing the
 * horoscope page. Coordinates travel as strings such as "28.40N", split at the dot and at the
 * trailing direction letter.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using torsaTro.Models;
using torsaTro.Gen_Classes;
using torsaTro.AstroClasses;
using torsaTro.Service;
using System.Data;
using torsaTro.Interfaces;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using System.IO;
using Plugin.Permissions;
using static Plugin.Permissions.Permissions;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdnew : ContentPage
    {

        #region VARIABLES
        List<countryList> fillcountry = new List<countryList>();
        public ObservableCollection<category> CatgCollection;
        /// <summary>
        /// The record being edited. setBdValues writes the form into it. The appearing handler may
        /// replace it with a selected record and adds place and transit fields to it.
        /// </summary>
        public torsatro bd = new torsatro();
        /// <summary>
        /// Only setBdValues changes this, from the Female radio button. Any other state gives
        /// "Male".
        /// </summary>
        string Gender = "Male";
        /// <summary>
        /// Recent records read from the "Recentopen" preference, used as the recent list's items.
        /// </summary>
        List<torsatro> lststr;
        /// <summary>
        /// Set from clsAPItorsatromethods.torsatrofile on first appearance. save_cloud lists the
        /// files in this folder.
        /// </summary>
        string torsatrofolder;
        /// <summary>
        /// Stays false until the first Appearing has run the one-time setup. Re-running it would
        /// append the hour and minute items again and reset the place fields to their defaults.
        /// </summary>
        bool appear;
        clsLanguage lang = new clsLanguage();
        #endregion
        #region controls
        private Grid maingrid;
        private torsaTro.Render.RenderEntry entName;
        private RadioButton rbtnMale;
        private Label lblMale;
        private RadioButton rbtnFemale;
        private Label lblFemale;
        private Label lblDate;
        private Button btnDate;
        private Label lblMonth;
        private Button btnMonth;
        private Label lblYear;
        private Button btnyear;
        private Label lblHour;
        private Button btnHour;
        private Label lblMinutes;
        private Button btnMinutes;
        private Label lblSeconds;
        private Button btnSeconds;
        private Button btnSearchPlace;
        private Label lblLatt;
        private torsaTro.Render.RenderEntry entLatt1;
        private torsaTro.Render.RenderEntry entLatt2;
        private Picker pkrLattSign;
        private Label lblLong;
        private torsaTro.Render.RenderEntry entLongt1;
        private torsaTro.Render.RenderEntry entLong2;
        private Picker pkrLongSign;
        private Label lblZone;
        private torsaTro.Render.RenderEntry entZone1;
        private torsaTro.Render.RenderEntry entZone2;
        private Picker pkrzonesign;
        private Picker pkrWarSign;
        private Picker pkrWtHours;
        private Picker pkrWtMin;
        private Label lblLang;
        private Picker PkrLang;
        private Picker pkrAyan;
        private Label lblNew;
        private Label lblOpen;
        private Label lblSave;
        private StackLayout stkRecent;
        private Label lblRecentTorsatro;
        private ListView lstviewRecent;
        private torsaTro.DateTimePicker.Date dateview;
        private torsaTro.DateTimePicker.Month Monthview;
        private torsaTro.DateTimePicker.Year yearview;
        private torsaTro.DateTimePicker.Hour hourview;
        private torsaTro.DateTimePicker.Minutes minutesview;
        private torsaTro.DateTimePicker.Seconds secondsview;
        private ActivityIndicator activity;
        #endregion
        #region layout
        /// <summary>
        /// The date and time picker views, and then the activity indicator, are added to maingrid
        /// after mainStack and share its single cell. When visible they are drawn over the form.
        /// </summary>
        private void InitializeComponent()
        {
            Appearing += ContentPage_Appearing;

            // Title bar
            var titleView = new StackLayout { Orientation = StackOrientation.Horizontal };
            titleView.Children.Add(new Label
            {
                Text = "Enter Birth Data",
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand
            });
            var imgHome = new FFImageLoading.Forms.CachedImage
            {
                HeightRequest = 25,
                WidthRequest = 25,
                Source = ImageSource.FromFile("home_White.png"),
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 10, 0)
            };
            var homeTap = new TapGestureRecognizer();
            homeTap.Tapped += imgHome_Tapped;
            imgHome.GestureRecognizers.Add(homeTap);
            titleView.Children.Add(imgHome);
            NavigationPage.SetTitleView(this, titleView);

            maingrid = new Grid
            {
                Margin = new Thickness(0, 20, 0, 0),
                Padding = new Thickness(5, 0)
            };
            var mainStack = new StackLayout();

            // Name and gender
            var nameRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            nameRow.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("user.png"),
                HeightRequest = 30,
                WidthRequest = 30
            });
            entName = new torsaTro.Render.RenderEntry
            {
                Placeholder = "Enter Name",
                ReturnType = ReturnType.Next
            };
            nameRow.Children.Add(new Frame
            {
                Padding = new Thickness(0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = entName
            });
            rbtnMale = new RadioButton
            {
                GroupName = "gennder",
                IsChecked = true,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(RadioButton))
            };
            nameRow.Children.Add(rbtnMale);
            lblMale = new Label
            {
                Text = "Male",
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(-10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            nameRow.Children.Add(lblMale);
            rbtnFemale = new RadioButton
            {
                GroupName = "gennder",
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(RadioButton))
            };
            nameRow.Children.Add(rbtnFemale);
            lblFemale = new Label
            {
                Text = "Female",
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(-10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            nameRow.Children.Add(lblFemale);
            mainStack.Children.Add(nameRow);

            // Date and time
            StackLayout DateTimeColumn(Label caption, Button button, string path, double width, EventHandler clicked)
            {
                button.SetBinding(Button.TextProperty, path);
                button.BackgroundColor = Color.LightBlue;
                button.FontSize = 18;
                button.Clicked += clicked;
                var column = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    WidthRequest = width
                };
                column.Children.Add(caption);
                column.Children.Add(button);
                return column;
            }

            var dateRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            dateRow.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("cal.png"),
                HeightRequest = 30,
                WidthRequest = 30
            });
            var dateParts = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0)
            };
            lblDate = new Label { Text = "Date", HorizontalOptions = LayoutOptions.CenterAndExpand };
            btnDate = new Button();
            dateParts.Children.Add(DateTimeColumn(lblDate, btnDate, "Date", 45, btnDate_Clicked));
            lblMonth = new Label { Text = "Month", HorizontalOptions = LayoutOptions.CenterAndExpand };
            btnMonth = new Button();
            dateParts.Children.Add(DateTimeColumn(lblMonth, btnMonth, "Month", 45, btnMonth_Clicked));
            lblYear = new Label { Text = "Year", HorizontalOptions = LayoutOptions.CenterAndExpand };
            btnyear = new Button();
            dateParts.Children.Add(DateTimeColumn(lblYear, btnyear, "Year", 70, btnyear_Clicked));
            lblHour = new Label { Text = "Hour", HorizontalOptions = LayoutOptions.CenterAndExpand };
            btnHour = new Button();
            dateParts.Children.Add(DateTimeColumn(lblHour, btnHour, "Hour", 45, btnHour_Clicked));
            lblMinutes = new Label { Text = "Minutes", HorizontalOptions = LayoutOptions.CenterAndExpand };
            btnMinutes = new Button();
            dateParts.Children.Add(DateTimeColumn(lblMinutes, btnMinutes, "Minutes", 55, btnMinutes_Clicked));
            lblSeconds = new Label { Text = "Seconds", HorizontalOptions = LayoutOptions.CenterAndExpand };
            btnSeconds = new Button();
            dateParts.Children.Add(DateTimeColumn(lblSeconds, btnSeconds, "Seconds", 55, btnSeconds_Clicked));
            dateRow.Children.Add(dateParts);
            mainStack.Children.Add(dateRow);

            // Place
            var placeRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 10, 0)
            };
            placeRow.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("loc.png"),
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 30,
                WidthRequest = 30
            });
            btnSearchPlace = new Button
            {
                Text = "Search Place",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 10,
                Padding = new Thickness(0),
                TextColor = Color.White,
                Background = new SolidColorBrush(Color.FromHex("#0194f4"))
            };
            btnSearchPlace.Clicked += btnSearchPlace_Clicked;
            placeRow.Children.Add(btnSearchPlace);
            var btnCurrentLocation = new Button
            {
                Text = "Current Location",
                CornerRadius = 10,
                FontSize = 10,
                TextColor = Color.White,
                Background = new SolidColorBrush(Color.FromHex("#0194f4"))
            };
            btnCurrentLocation.Clicked += getCurrentLocation_Click;
            placeRow.Children.Add(btnCurrentLocation);
            mainStack.Children.Add(placeRow);

            // Coordinates
            torsaTro.Render.RenderEntry CoordinateEntry() => new torsaTro.Render.RenderEntry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                MaxLength = 3,
                WidthRequest = 40
            };

            Picker SignPicker(string first, string second)
            {
                var picker = new Picker
                {
                    WidthRequest = 25,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                picker.Items.Add(first);
                picker.Items.Add(second);
                return picker;
            }

            var coordinateRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0)
            };

            var latitudeColumn = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            lblLatt = new Label { Text = "Latitude", HorizontalOptions = LayoutOptions.CenterAndExpand };
            latitudeColumn.Children.Add(lblLatt);
            var latitudeInputs = new StackLayout { Orientation = StackOrientation.Horizontal };
            entLatt1 = CoordinateEntry();
            latitudeInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = entLatt1
            });
            entLatt2 = CoordinateEntry();
            latitudeInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = entLatt2
            });
            pkrLattSign = SignPicker("N", "S");
            latitudeInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = pkrLattSign
            });
            latitudeColumn.Children.Add(latitudeInputs);
            coordinateRow.Children.Add(latitudeColumn);

            var longitudeColumn = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            lblLong = new Label { Text = "Longitude", HorizontalOptions = LayoutOptions.CenterAndExpand };
            longitudeColumn.Children.Add(lblLong);
            var longitudeInputs = new StackLayout { Orientation = StackOrientation.Horizontal };
            entLongt1 = CoordinateEntry();
            longitudeInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = entLongt1
            });
            entLong2 = CoordinateEntry();
            longitudeInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = entLong2
            });
            pkrLongSign = SignPicker("E", "W");
            longitudeInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-5, 0, 0, 0),
                BorderColor = Color.LightGray,
                Content = pkrLongSign
            });
            longitudeColumn.Children.Add(longitudeInputs);
            coordinateRow.Children.Add(longitudeColumn);

            var zoneColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = false
            };
            lblZone = new Label { Text = "Zone", HorizontalOptions = LayoutOptions.CenterAndExpand };
            zoneColumn.Children.Add(lblZone);
            var zoneInputs = new StackLayout { Orientation = StackOrientation.Horizontal };
            entZone1 = CoordinateEntry();
            zoneInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = entZone1
            });
            entZone2 = CoordinateEntry();
            zoneInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = entZone2
            });
            pkrzonesign = SignPicker("E", "W");
            zoneInputs.Children.Add(new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-5, 0, 0, 0),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = pkrzonesign
            });
            zoneColumn.Children.Add(zoneInputs);
            coordinateRow.Children.Add(zoneColumn);
            mainStack.Children.Add(coordinateRow);

            // Options and actions
            var optionsStack = new StackLayout();
            var settingsStack = new StackLayout { Margin = new Thickness(0, 5, 0, 0) };

            var transitRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5, 10, 0)
            };
            transitRow.Children.Add(new Label { Text = "DST/War", VerticalOptions = LayoutOptions.Center });

            pkrWarSign = new Picker
            {
                SelectedIndex = 0,
                WidthRequest = 50,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16
            };
            pkrWarSign.Items.Add("+");
            pkrWarSign.Items.Add("-");
            var warSignStack = new StackLayout();
            warSignStack.Children.Add(new Frame
            {
                Padding = new Thickness(0, 1),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = pkrWarSign
            });
            transitRow.Children.Add(warSignStack);

            pkrWtHours = new Picker
            {
                SelectedIndex = 0,
                WidthRequest = 50,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16
            };
            pkrWtHours.SelectedIndexChanged += PkrChartStyle_SelectedIndexChanged;
            var warHoursStack = new StackLayout();
            warHoursStack.Children.Add(new Frame
            {
                Padding = new Thickness(0, 1),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = pkrWtHours
            });
            transitRow.Children.Add(warHoursStack);

            pkrWtMin = new Picker
            {
                SelectedIndex = 0,
                WidthRequest = 50,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16
            };
            pkrWtMin.SelectedIndexChanged += PkrChartStyle_SelectedIndexChanged;
            var warMinutesStack = new StackLayout();
            warMinutesStack.Children.Add(new Frame
            {
                Padding = new Thickness(0, 1),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = pkrWtMin
            });
            transitRow.Children.Add(warMinutesStack);

            var btnTransit = new Button
            {
                Text = "Transit Place",
                HeightRequest = 30,
                CornerRadius = 10,
                FontSize = 10,
                TextColor = Color.White
            };
            btnTransit.Clicked += Button_Clicked;
            btnTransit.BackgroundColor = Color.FromHex("#0194f4");
            btnTransit.HorizontalOptions = LayoutOptions.EndAndExpand;
            transitRow.Children.Add(btnTransit);
            settingsStack.Children.Add(transitRow);

            var languageRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 0, 10, 5)
            };
            var languageColumn = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            lblLang = new Label { Text = "Language", HorizontalOptions = LayoutOptions.CenterAndExpand };
            languageColumn.Children.Add(lblLang);
            PkrLang = new Picker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16
            };
            PkrLang.SelectedIndexChanged += PkrLang_SelectedIndexChanged;
            PkrLang.SelectedIndex = 0;
            PkrLang.WidthRequest = 80;
            PkrLang.Items.Add("English");
            PkrLang.Items.Add("Hindi");
            languageColumn.Children.Add(new Frame
            {
                Padding = new Thickness(0, 1),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = PkrLang
            });
            languageRow.Children.Add(languageColumn);

            var ayanColumn = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            ayanColumn.Children.Add(new Label { Text = "Ayanamasa", HorizontalOptions = LayoutOptions.CenterAndExpand });
            pkrAyan = new Picker
            {
                SelectedIndex = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16
            };
            pkrAyan.SelectedIndexChanged += PkrAyan_SelectedIndexChanged;
            pkrAyan.Items.Add("NC Lahiri");
            pkrAyan.Items.Add("Sri Sanatan");
            pkrAyan.Items.Add("KP I");
            pkrAyan.Items.Add("KP II");
            pkrAyan.Items.Add("BV Raman");
            pkrAyan.Items.Add("Manu");
            pkrAyan.Items.Add("Sayan");
            pkrAyan.Items.Add("SPS");
            ayanColumn.Children.Add(new Frame
            {
                Padding = new Thickness(0, 1),
                HasShadow = true,
                BorderColor = Color.LightGray,
                Content = pkrAyan
            });
            languageRow.Children.Add(ayanColumn);
            settingsStack.Children.Add(languageRow);
            optionsStack.Children.Add(settingsStack);

            optionsStack.Children.Add(new BoxView { HeightRequest = 1, Color = Color.LightGray });

            var toolbar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var newItem = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            var newTap = new TapGestureRecognizer();
            newTap.Tapped += newbd_Tapped;
            newItem.GestureRecognizers.Add(newTap);
            newItem.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("new_icon.png"),
                HeightRequest = 30,
                WidthRequest = 30
            });
            lblNew = new Label
            {
                Text = "New",
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, -10, 0, 0)
            };
            newItem.Children.Add(lblNew);
            toolbar.Children.Add(newItem);

            var openItem = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            var openTap = new TapGestureRecognizer();
            openTap.Tapped += openButton_Tapped;
            openItem.GestureRecognizers.Add(openTap);
            openItem.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("open_file.png"),
                HeightRequest = 30,
                WidthRequest = 30
            });
            lblOpen = new Label
            {
                Text = "Open",
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, -10, 0, 0)
            };
            openItem.Children.Add(lblOpen);
            toolbar.Children.Add(openItem);

            var saveItem = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            var saveTap = new TapGestureRecognizer();
            saveTap.Tapped += saveButton_Tapped;
            saveItem.GestureRecognizers.Add(saveTap);
            saveItem.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("saveicon.png"),
                HeightRequest = 30,
                WidthRequest = 30,
                Background = new SolidColorBrush(Color.Transparent)
            });
            lblSave = new Label
            {
                Text = "Save",
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, -10, 0, 0)
            };
            saveItem.Children.Add(lblSave);
            toolbar.Children.Add(saveItem);

            var showItem = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(-10, 0, 0, 0)
            };
            var showTap = new TapGestureRecognizer();
            showTap.Tapped += showKundli_Tapped;
            showItem.GestureRecognizers.Add(showTap);
            showItem.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                Source = ImageSource.FromFile("kundicon.png"),
                HeightRequest = 30,
                Aspect = Aspect.Fill,
                WidthRequest = 50
            });
            showItem.Children.Add(new Label
            {
                Text = "Show",
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, -10, 0, 0)
            });
            toolbar.Children.Add(showItem);
            optionsStack.Children.Add(toolbar);

            optionsStack.Children.Add(new BoxView { HeightRequest = 1, Color = Color.LightGray });
            mainStack.Children.Add(optionsStack);

            // Recent entries
            stkRecent = new StackLayout { Margin = new Thickness(10, 0, 0, 0) };
            var recentHeader = new StackLayout { Orientation = StackOrientation.Horizontal };
            lblRecentTorsatro = new Label
            {
                Text = "Recent Torsatro:",
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.Underline
            };
            recentHeader.Children.Add(lblRecentTorsatro);
            stkRecent.Children.Add(recentHeader);
            lstviewRecent = new ListView { HeightRequest = 100, ItemTemplate = new DataTemplate(typeof(TextCell)) };
            lstviewRecent.ItemTemplate.SetBinding(TextCell.TextProperty, "Name");
            lstviewRecent.ItemSelected += lstviewRecent_ItemSelected;
            stkRecent.Children.Add(lstviewRecent);
            mainStack.Children.Add(stkRecent);

            maingrid.Children.Add(mainStack);

            // Pickers shown over the form
            dateview = new torsaTro.DateTimePicker.Date { Margin = new Thickness(40, 50) };
            dateview.btnDateChange += dateview_btnDateChange;
            dateview.btnClose += dateview_btnClose;
            dateview.btnNextChange += dateview_btnNextChange;
            dateview.IsVisible = false;
            dateview.HorizontalOptions = LayoutOptions.Center;
            dateview.VerticalOptions = LayoutOptions.Center;
            maingrid.Children.Add(dateview);

            Monthview = new torsaTro.DateTimePicker.Month
            {
                Margin = new Thickness(40, 50),
                IsVisible = false
            };
            Monthview.btnClose += Monthview_btnClose;
            Monthview.HorizontalOptions = LayoutOptions.Center;
            Monthview.btnNextChange += Monthview_btnNextChange;
            Monthview.btnPreviousChange += Monthview_btnPreviousChange;
            Monthview.btnMonthChange += Monthview_btnMonthChange;
            Monthview.VerticalOptions = LayoutOptions.Center;
            maingrid.Children.Add(Monthview);

            yearview = new torsaTro.DateTimePicker.Year { Margin = new Thickness(20, 50) };
            yearview.btnClose += yearview_btnClose;
            yearview.IsVisible = false;
            yearview.HorizontalOptions = LayoutOptions.Center;
            yearview.btnNextChange += yearview_btnNextChange;
            yearview.btnYearChange += yearview_btnYearChange;
            yearview.btnPreviousChange += yearview_btnPreviousChange;
            yearview.VerticalOptions = LayoutOptions.Center;
            maingrid.Children.Add(yearview);

            hourview = new torsaTro.DateTimePicker.Hour
            {
                Margin = new Thickness(40, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            hourview.btnHourChange += hourview_btnHourChange;
            hourview.btnClose += hourview_btnClose;
            hourview.btnNextChange += hourview_btnNextChange;
            hourview.btnPreviousChange += hourview_btnPreviousChange;
            maingrid.Children.Add(hourview);

            minutesview = new torsaTro.DateTimePicker.Minutes
            {
                Margin = new Thickness(40, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center
            };
            minutesview.btnNextChange += minutesview_btnNextChange;
            minutesview.btnClose += minutesview_btnClose;
            minutesview.btnPreviousChange += minutesview_btnPreviousChange;
            minutesview.btnMinutes += minutesview_btnMinutes;
            minutesview.VerticalOptions = LayoutOptions.Center;
            maingrid.Children.Add(minutesview);

            secondsview = new torsaTro.DateTimePicker.Seconds { Margin = new Thickness(20, 50) };
            secondsview.btnClose += secondsview_btnClose;
            secondsview.IsVisible = false;
            secondsview.HorizontalOptions = LayoutOptions.Center;
            secondsview.btnPreviousChange += secondsview_btnPreviousChange;
            secondsview.VerticalOptions = LayoutOptions.Center;
            secondsview.btnSeconds += secondsview_btnSeconds;
            maingrid.Children.Add(secondsview);

            activity = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            maingrid.Children.Add(activity);

            Content = new ScrollView { Content = maingrid };
        }
        #endregion
        #region FUCTIONS & METHODS

        /// <summary>
        /// Only builds the controls. All data loading waits for the Appearing handler.
        /// </summary>
        public bdnew()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Contains no await, so it finishes synchronously. All three flags are set so the
        /// indicator both shows and spins.
        /// </summary>
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        /// <summary>
        /// Each Label among the elements gets the result of clsLanguage.getLanguageString for its
        /// current text. Other element types are skipped.
        /// </summary>
        void getLanguageConvert(List<Element> elements)
        {
            elements.Where(x => x is Label).Cast<Label>().ToList().ForEach(y =>
            {
                y.Text = clsLanguage.getLanguageString(y.Text);
            });
        }
        /// <summary>
        /// The body is queued onto the main thread from Task.Run. The awaited task ends once the
        /// block is queued, so stopindicator in finally can run before the block has finished.
        /// </summary>
        async private void ContentPage_Appearing(object sender, EventArgs e)
        {
            await startindicator();
            try
            {
                await Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The order matters. The war pickers must hold their items before any
                        // later SelectedItem assignment, such as setEntryValues, can match "5" or
                        // "30". setplaceDefaultValues runs last so the entries show the default
                        // place.
                        if (appear == false)
                        {
                            // The end bound is exclusive, so the hours picker gets "0" to "23" and
                            // the minutes picker gets "0" to "59".
                            addItemsToPIcker(0, 24, pkrWtHours);
                            addItemsToPIcker(0, 60, pkrWtMin);
                            pkrWarSign.SelectedIndex = 0;
                            LoadAllSettings();
                            torsatrofolder = clsAPItorsatromethods.torsatrofile;
                            setTransitData();
                            SetDefaultPlace();
                            setplaceDefaultValues();
                            appear = true;
                        }

                        if (Application.Current.Properties.ContainsKey("SelectedTorsaTro"))
                        {
                            string strjson = Application.Current.Properties["SelectedTorsaTro"].ToString();
                            // This replaces the whole of bd, including the transit fields that
                            // setTransitData set just before.
                            bd = JsonConvert.DeserializeObject<torsatro>(strjson);
                            setEntryValues(bd);
                            // Taken once, so a later return (from the place search) keeps what was typed.
                            Application.Current.Properties.Remove("SelectedTorsaTro");
                        }
                        else if (string.IsNullOrEmpty(entName.Text))
                        {
                            // With no selected record and an empty name, a fixed sample name is
                            // filled in.
                            entName.Text = "Anil Verma";
                        }
                        // The place is stored as a placeList object, not as JSON. Its sign is
                        // appended to form the dotted value, for example "28.40" + "N" gives
                        // "28.40N", which setLattLongValue splits. The key is removed so the next
                        // appearance does not apply it again.
                        if (Application.Current.Properties.ContainsKey("selectedPlace"))
                        {
                            placeList pd = (placeList)Application.Current.Properties["selectedPlace"];
                            setLattLongValue(pd.latitude + pd.latsign, pd.longitude + pd.longsign, pd.zone + pd.zonesign);
                            bd.Place = pd.placename;
                            bd.City = pd.cityname;
                            bd.Country = pd.country;
                            bd.TimeZone = pd.Timezone;
                            btnSearchPlace.Text = pd.placename + "," + pd.cityname + "," + pd.country;
                            Application.Current.Properties.Remove("selectedPlace");
                        }

                        // This key is read but never removed here, so the transit place is applied
                        // on every appearance.
                        if (Application.Current.Properties.ContainsKey("CurrentTransitPlace"))
                        {
                            placeList pd = (placeList)Application.Current.Properties["CurrentTransitPlace"];
                            bd.TransitLattitude = pd.latitude + pd.latsign;
                            bd.TransitLongitude = pd.longitude + pd.longsign;
                            bd.TransitPlace = pd.placename;
                            bd.TransitTimeZone = pd.Timezone;
                        }
                        if (Preferences.ContainsKey("Recentopen"))
                        {
                            lststr = new List<torsatro>();
                            // The recent list is stored as a JSON array of records (openTorsatro, PopupBD).
                            lststr = JsonConvert.DeserializeObject<List<torsatro>>(Preferences.Get("Recentopen", ""));
                            // The source is cleared before the new list is assigned, so the
                            // ListView rebinds from scratch.
                            lstviewRecent.ItemsSource = null;
                            lstviewRecent.ItemsSource = lststr;
                        }


                    });
                });
                return;
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                stopindicator();
            }
        }
        /// <summary>
        /// Worked example: "28.40N" splits into "28" and "40N", which gives entLatt1 "28", entLatt2
        /// "40" and sign "N". A zone of "82.30E" gives "82", "30" and "E". Each value needs a dot
        /// and at least one character after it, or the index or Substring throws. A null or empty
        /// zone leaves the zone fields untouched.
        /// </summary>
        private void setLattLongValue(string latitude, string longitude, string Zone)
        {

            String[] splLatt = latitude.Split('.');
            String[] splLong = longitude.Split('.');

            if (!string.IsNullOrEmpty(Zone))
            {
                String[] splzone = Zone.Split('.');
                entZone1.Text = splzone[0];
                entZone2.Text = splzone[1].Substring(0, splzone[1].Length - 1);
                pkrzonesign.SelectedItem = splzone[1].Substring(splzone[1].Length - 1, 1);
            }

            entLatt1.Text = splLatt[0];
            entLongt1.Text = splLong[0];
            pkrLattSign.SelectedItem = splLatt[1].Substring(splLatt[1].Length - 1, 1);
            pkrLongSign.SelectedItem = splLong[1].Substring(splLong[1].Length - 1, 1);
            entLong2.Text = splLong[1].Substring(0, splLong[1].Length - 1);
            entLatt2.Text = splLatt[1].Substring(0, splLatt[1].Length - 1);
        }
        /// <summary>
        /// The end bound is exclusive, and the first item is selected.
        /// </summary>
        void addItemsToPIcker(int start, int end, Picker pick)
        {
            for (int i = start; i < end; i++)
            {
                pick.Items.Add(i.ToString());
            }
            pick.SelectedIndex = 0;
        }
        /// <summary>
        /// The transit time comes from the device's local clock. The transit coordinates use the
        /// fixed Delhi values in the same signed dotted format.
        /// </summary>
        void setTransitData()
        {
            DateTime dt = DateTime.Now;
            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();

            bd.TransitLattitude = "28.40N";
            bd.TransitLongitude = "77.13E";
            bd.TransitTimeZone = "5.30";
        }
        /// <summary>
        /// For set default values in place lat-long and Tz
        /// </summary>
        void setplaceDefaultValues()
        {
            // These match the DefaultPlace record in SetDefaultPlace: 28.40N, 77.13E and zone
            // 82.30E.
            entLatt1.Text = "28";
            entLongt1.Text = "77";
            entLatt2.Text = "40";
            entLong2.Text = "13";
            entZone1.Text = "82";
            entZone2.Text = "30";
            pkrLattSign.SelectedItem = "N";
            pkrLongSign.SelectedItem = "E";
            pkrzonesign.SelectedItem = "E";
            bd.Place = "Delhi";
            bd.Country = "India";
            bd.TimeZone = "5.30";
        }
        /// <summary>
        /// The raw response is cached under "PlaceList" without parsing. The call blocks until the
        /// post returns.
        /// </summary>
        void loadPlaces(string country)
        {
            string resp = ApiService.PostApi("atlas/getall", "country=" + country);

            Preferences.Set("PlaceList", resp);

        }
        /// <summary>
        /// Sets the name from the stored record, and sets the two sign pickers from the last letter
        /// of each coordinate.
        /// </summary>
        void loadFilRledValues()
        {
            bd = (torsatro)Application.Current.Properties["bd"];
            entName.Text = bd.Name;
            string res = bd.Lattitude;
            String[] spl = latLongt(res);
            pkrLattSign.SelectedItem = spl[1];
            String res1 = bd.Longitude;
            String[] spl2 = latLongt(res1);
            pkrLongSign.SelectedItem = spl2[1];
        }
        /// <summary>
        /// Example: "77.13E" gives ["77.13", "E"]. If the last character is not E, W, N or S, both
        /// slots stay null. An empty string makes Substring throw.
        /// </summary>
        string[] latLongt(string res)
        {
            string[] arr = new string[2];
            int len = res.Length;
            string res1 = res.Substring(len - 1, 1);
            string display = res.Substring(0, len - 1);
            if (res1 == "E" || res1 == "W" || res1 == "N" || res1 == "S")
            {
                arr[0] = display;
                arr[1] = res1;
            }
            return arr;
        }
        /// <summary>
        /// The parts are written without padding, so the fifth of a month shows "5".
        /// </summary>
        void loadPkrValues()
        {
            var Dt = System.DateTime.Now;
            btnDate.Text = Dt.Day.ToString();
            btnMonth.Text = Dt.Month.ToString();
            btnyear.Text = Dt.Year.ToString();
            btnHour.Text = Dt.Hour.ToString();
            btnMinutes.Text = Dt.Minute.ToString();
            btnSeconds.Text = Dt.Second.ToString();
        }
        /// <summary>
        /// Unlike addItemsToPIcker, the end bound here is inclusive.
        /// </summary>
        void pickerloop(Picker pkr, int start, int ending, string selecteditem)
        {
            for (int i = start; i <= ending; i++)
            {
                pkr.Items.Add(i.ToString());
            }
            pkr.SelectedItem = selecteditem;
        }
        /// <summary>
        /// Rebuilds the coordinates, for example "28" + "." + "40" + "N" gives "28.40N". Each sign
        /// picker and war picker needs a selection, or the ToString call throws. Zone and TimeZone
        /// keep whatever bd already held. The transit time is reset to now on every call, while the
        /// default transit coordinates are used only when the transit longitude is empty.
        /// </summary>
        void setBdValues()
        {
            DateTime dt = DateTime.Now;
            bd.Name = entName.Text;
            bd.Date = btnDate.Text;
            bd.Month = btnMonth.Text;
            bd.Year = btnyear.Text;
            bd.Hour = btnHour.Text;
            bd.Minutes = btnMinutes.Text;
            bd.Seconds = btnSeconds.Text;
            Gender = rbtnFemale.IsChecked ? "Female" : "Male";
            bd.gender = Gender;
            bd.Lattitude = entLatt1.Text + "." + entLatt2.Text + pkrLattSign.SelectedItem.ToString();
            bd.Longitude = entLongt1.Text + "." + entLong2.Text + pkrLongSign.SelectedItem.ToString();
            bd.WarTimeHour = Convert.ToInt32(pkrWtHours.SelectedItem.ToString());
            bd.WarTimeMin = Convert.ToInt32(pkrWtMin.SelectedItem.ToString());
            bd.WartimeSign = pkrWarSign.SelectedItem.ToString();
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();
            if (string.IsNullOrWhiteSpace(bd.TransitLongitude))
            {
                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
            }
            // Stored as a JSON string, which chkWartime rewrites if a correction is applied.
            Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
        }
        /// <summary>
        /// The reverse of setBdValues. Any gender other than "Male", null included, checks Female.
        /// The war pickers are matched by string, so 5 selects "5". The coordinates must be in
        /// signed dotted form.
        /// </summary>
        void setEntryValues(torsatro bd)
        {
            entName.Text = bd.Name;
            btnyear.Text = bd.Year;
            btnMonth.Text = bd.Month;
            btnDate.Text = bd.Date;
            btnHour.Text = bd.Hour;
            btnMinutes.Text = bd.Minutes;
            btnSeconds.Text = bd.Seconds;
            if (bd.gender == "Male")
            {
                rbtnMale.IsChecked = true;
            }
            else
            {
                rbtnFemale.IsChecked = true;
            }
            setLattLongValue(bd.Lattitude, bd.Longitude, bd.Zone);
            pkrWarSign.SelectedItem = bd.WartimeSign;
            pkrWtHours.SelectedItem = bd.WarTimeHour.ToString();
            pkrWtMin.SelectedItem = bd.WarTimeMin.ToString();
        }

        /// <summary>
        /// Returns "" when the file is missing. Otherwise the text is parsed as a torsatro before
        /// being returned, so content that does not parse makes the call throw.
        /// </summary>
        public static async Task<string> GetTextAsync(string fileName)
        {
            string json = "";
            string filePath = Path.Combine(FileSystem.AppDataDirectory, fileName);
            if (filePath != null && System.IO.File.Exists(filePath))
            {
                using (var reader = new StreamReader(filePath))
                {
                    json = await reader.ReadToEndAsync();
                    var finalJson = JsonConvert.DeserializeObject<torsatro>(json);
                    var dataToparse = (torsatro)finalJson;
                    var item = dataToparse.Cast;
                }
            }
            return json;
        }
        /// <summary>
        /// The file is created or overwritten. Because the method is async void, callers cannot
        /// await the write or catch its errors.
        /// </summary>
        public static async void SaveTextAsync(string content, string fileName)
        {
            string filePath = Path.Combine(FileSystem.AppDataDirectory, fileName);
            using (var writer = System.IO.File.CreateText(filePath))
            {
                await writer.WriteAsync(content);
            }
        }
        /// <summary>
        /// Posts the existing list through clsApi.serializeData_bd. Then it forms the symmetric
        /// difference of the local and returned lists (items in one but not the other). The result
        /// stays local to the method.
        /// </summary>
        async void save_cloud()
        {
            List<string> lstfile = Directory.GetFiles(torsatrofolder).ToList();
            List<torsatro> olddata = clsGen.getExistingbdList();
            List<torsatro> olddata1 = JsonConvert.DeserializeObject<List<torsatro>>(clsApi.serializeData_bd("bd/savelstbd", olddata));
            List<torsatro> diffResult = olddata.Except(olddata1).Concat(olddata1.Except(olddata)).ToList();
        }
        async private void btnPlace_Clicked(object sender, EventArgs e)
        {
        }

        private void lstviewPlaceSuggest_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        private void tappersonaldetails(object sender, EventArgs e)
        {
        }

        private void tapsettinsgs(object sender, EventArgs e)
        {
        }

        private void entityPlace_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void pickCountry_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void entryPLace_Unfocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// If the setup app without loading any place we need to make delhi as default place
        /// </summary>
        void SetDefaultPlace()
        {
            // Runs only while no DefaultPlace preference exists. It stores the Delhi place as
            // JSON, then fetches and caches the India place list once.
            if (Preferences.ContainsKey("DefaultPlace") == false)
            {
                placeList pd = new placeList()
                {
                    placename = "Delhi",
                    cityname = "Delhi",
                    country = "India",
                    latitude = "28.40",
                    longitude = "77.13",
                    latsign = "N",
                    longsign = "E",
                    statename = "Delhi",
                    Timezone = "5.30",
                    zone = "82.30",
                    zonesign = "E"

                };
                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(pd));
                loadPlaces("India");
            }
        }

        /// <summary>
        /// The short delay lets the loading page display before the blocking calls below. The
        /// shallow copy is taken before setBdValues, so it holds the values from before this tap,
        /// and comparing the two shows whether the place or date changed.
        /// </summary>
        async private void showKundli_Tapped(object sender, EventArgs e)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(50);
            torsatro bdcopy = bd.ShallowCopy();
            setBdValues();
            DateTime DTORIGaml;
            // A record with no year compares as DateTime.MinValue, so any entered date counts as a
            // change.
            if (bdcopy.Year != null)
                DTORIGaml = new DateTime(Convert.ToInt32(bdcopy.Year), Convert.ToInt32(bdcopy.Month), Convert.ToInt32(bdcopy.Date), Convert.ToInt32(bdcopy.Hour), Convert.ToInt32(bdcopy.Minutes), Convert.ToInt32(bdcopy.Seconds));
            else
                DTORIGaml = DateTime.MinValue;
            // Throws if any field is non-numeric or forms an invalid date, such as month 13.
            DateTime DTNew = new DateTime(Convert.ToInt32(bd.Year), Convert.ToInt32(bd.Month), Convert.ToInt32(bd.Date), Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));

            // The service is asked only when something changed and both war pickers are still at
            // index 0, meaning no correction has been entered.
            if (bdcopy.Lattitude != bd.Lattitude || bdcopy.Longitude != bd.Longitude || bdcopy.TimeZone != bd.TimeZone || bdcopy.Zone != bd.Zone || DTORIGaml != DTNew)
                if (pkrWtHours.SelectedIndex == 0 && pkrWtMin.SelectedIndex == 0)
                    await chkWartime();

            getStartupVals(bd);
            // The push is not awaited, so the loading page is hidden as soon as navigation starts.
            Navigation.PushAsync(new horoscopePage());
            stopindicator();
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        /// <summary>
        /// The response is a string dictionary, and several of its values are JSON again and are
        /// parsed a second time, for example "varga" into an int[,]. A missing key throws
        /// KeyNotFoundException.
        /// </summary>
        void getStartupVals(torsatro bd)
        {

            string json = JsonConvert.SerializeObject(bd);

            string resp = clsApi.PostApijson("Horo/getbasicval", json, "https://astro.horoscope-service.example/", false);
            var myObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
            // The chart pages read these, as PopupBD's submit sets them.
            clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(myObject["ppraw"]);
            clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(myObject["ppF2"]);
            clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(myObject["varga"]);
            clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(myObject["lagnachartdetailed"]);
            clsAstroCalc.navamsachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(myObject["navamsachart"]);
            clsAstroCalc.Tithi = Convert.ToInt32(myObject["Tithi"]);
            clsAstroCalc.TithiName = myObject["TithiName"];
            clsAstroCalc.currentBirthdta = bd;
        }
        async Task<bool> chkWartime()
        {

            string resp = clsApi.PostApijson("wt/chkwt?dd=" + bd.Date + "&mm=" + bd.Month + "&yy=" + bd.Year + "&hh=" + bd.Hour + "&min=" + bd.Minutes + "&ss=" + bd.Seconds + "&Countryname=" + bd.Country + "&place=" + bd.Place, "", "https://api.horoscope-service.example/", false);
            var myObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
            try
            {
                // The correction is offered only when the hour or minute returned differs from
                // "0". A missing key is caught and leaves the form unchanged.
                if (myObject["War_Minute"] != "0" || myObject["War_Hour"] != "0")
                {

                    if (await DisplayAlert("Kundli Chakra 2023", "War/Summer Time Correction found.\nDo you want to to apply", "Apply", "No"))
                    {
                        // These strings must match the picker items, for example "1" for one hour.
                        // The stored "bd" is written again because setBdValues already stored it
                        // without the correction.
                        pkrWarSign.SelectedItem = myObject["war_Sign"];
                        pkrWtHours.SelectedItem = myObject["War_Hour"];
                        pkrWtMin.SelectedItem = myObject["War_Minute"];
                        bd.WarTimeHour = Convert.ToInt32(myObject["War_Hour"]);
                        bd.WarTimeMin = Convert.ToInt32(myObject["War_Minute"]);
                        bd.WartimeSign = myObject["war_Sign"];
                        Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Returns true on every path, whatever the user chose.
            return true;
        }

        async private void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            await startindicator();
            // SavingType 0 is set on the search page. The chosen place comes back through the
            // "selectedPlace" property, which the appearing handler reads.
            searchplace opensearchplace = new searchplace();
            opensearchplace.SavingType = 0;
            await Navigation.PushAsync(opensearchplace);
            stopindicator();
        }

        async private void openButton_Tapped(object sender, EventArgs e)
        {
            // Opening needs a stored LoginCredential preference. Without one, the login page is
            // shown instead.
            if (Preferences.ContainsKey("LoginCredential"))
            {
                await clsGen.checkPermission();
                openTorsatro opentorsatro = new openTorsatro("");
                await Navigation.PushAsync(opentorsatro);
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }
        }

        void openSelectedBd(string filename)
        {
            // For a file name of "abc" this gives "abc".
            string selectedfilename = Path.GetFileNameWithoutExtension(torsatrofolder + "/" + filename + ".txt");
        }

        #endregion
    }
}
