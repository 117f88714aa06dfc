using torsaTro.Helpers;
using torsaTro.Helpers.DbHelpers;
using torsaTro.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Plugin.ContactService.Shared;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Supremes.Attribute;
using Supremes.Exceptions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using torsaTro.Resources;
using Newtonsoft.Json;
using Microsoft.Win32;
using torsaTro.Pages;
namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdnew : ContentPage
    {
        #region public variable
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

        #region Constructor
        public bdnew()
        {
            InitializeComponent();
            // BindingContext is set after the layout is built. The date and time buttons bind
            // their text to the Date, Month, Year, Hour, Minutes and Seconds paths on this view
            // model.
            this.BindingContext = new From2DCViewModel(Navigation);
        }
        #endregion

        #region layout
        /// <summary>
        /// Builds the whole layout in code. The picker overlays are added to maingrid after
        /// mainStack, so they draw above the form when shown; all start hidden.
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
            lstviewRecent = new ListView { HeightRequest = 100 };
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

        #region private methods
        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            // The location is set each time the page appears, so returning from a modal page such
            // as the place search runs it again.
            this.SetCurrentLocation();
        }
        #endregion

        void imgHome_Tapped(object sender, EventArgs e)
        {
            // Replaces the whole main page instead of pushing, so this page's navigation stack is
            // dropped.
            Application.Current.MainPage = new listView();


        }

        void newbd_Tapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new manageSubscription());
        }

        void openButton_Tapped(object sender, EventArgs e)
        {

            Navigation.PushModalAsync(new loadPage());

        }

        void saveButton_Tapped(object sender, EventArgs e)
        {
            // Save runs MethodActions, which is async void: errors inside it cannot be awaited by
            // this handler.
            MethodActions();

        }
        public async void MethodActions()
        {
        }

        void btnDate_Clicked(object sender, EventArgs e)
        {
            // The view and its selectedDate are set on a pool thread rather than the UI thread;
            // BindDate and the other Bind calls in this file are also queued the same way.
            Task.Run(() =>
            {
                dateview.IsVisible = true;
                dateview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void dateview_btnClose(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            // A month of 0 or less is read as no pick. Closing then resets the birth date to this
            // moment one day back, so the time part changes as well.
            if (dateview.selectedmonth > 0)
            {
                birthObj.DateofBirth = dateview.selectedDate;
                Task.Run(() => { BindDate(); });
            }
            else
                birthObj.DateofBirth = DateTime.Now.AddDays(-1);

            // Runs on both paths, so a reset date is stored as well as a picked one.
            SaveDateTimeTolocal();
        }
        void dateview_btnNextChange(object sender, EventArgs e)
        {
            // Next reopens the same view through the click handler with null arguments, so the
            // handler must not use sender or e. The month, year, hour, minute and second views use
            // the same pattern.
            btnDate_Clicked(null, null);
        }

        void dateview_btnDateChange(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            if (dateview.selectedmonth > 0)
            {
                birthObj.DateofBirth = dateview.selectedDate;
                Task.Run(() => { BindDate(); });
            }
        }
        #region Month
        void btnMonth_Clicked(object sender, EventArgs e)
        {

            Task.Run(() =>
            {
                Monthview.IsVisible = true;
                Monthview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void Monthview_btnClose(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            if (Monthview.selectedmonth > 0)
            {
                // Moves the month by the difference from the current month, which keeps day and
                // time. AddMonths clamps the day to the target month's length: from 31 Jan,
                // picking month 2 gives 28 or 29 Feb.
                birthObj.DateofBirth = birthObj.DateofBirth.AddMonths(Monthview.selectedmonth - birthObj.DateofBirth.Month);
                Task.Run(() => { BindMonth(); });
            }
            else
                birthObj.DateofBirth = DateTime.Now.AddDays(-1);
            SaveDateTimeTolocal();
        }
        void Monthview_btnNextChange(object sender, EventArgs e)
        {
            btnMonth_Clicked(null, null);
        }

        void Monthview_btnMonthChange(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            if (Monthview.selectedmonth > 0)
            {
                birthObj.DateofBirth = birthObj.DateofBirth.AddMonths(Monthview.selectedmonth - birthObj.DateofBirth.Month);
                Task.Run(() => { BindMonth(); });
            }
        }

        void Monthview_btnPreviousChange(object sender, EventArgs e)
        {
            btnMonth_Clicked(null, null);
        }
        #endregion
        #region year
        void btnyear_Clicked(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                yearview.IsVisible = true;
                yearview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void yearview_btnClose(object sender, EventArgs e)
        {
            yearview.IsVisible = false;
            if (yearview.selectedyear > 0)
            {
                // Moves the year by the difference from the current year, which keeps month, day
                // and time. AddYears clamps 29 Feb to 28 Feb when the target year is not a leap
                // year.
                birthObj.DateofBirth = birthObj.DateofBirth.AddYears(yearview.selectedyear - birthObj.DateofBirth.Year);
                Task.Run(() => { BindYear(); });
            }
            else
                birthObj.DateofBirth = DateTime.Now.AddDays(-1);

            SaveDateTimeTolocal();
        }
        void yearview_btnNextChange(object sender, EventArgs e)
        {
            btnyear_Clicked(null, null);
        }

        void yearview_btnPreviousChange(object sender, EventArgs e)
        {
            btnyear_Clicked(null, null);
        }

        void yearview_btnYearChange(object sender, EventArgs e)
        {
            yearview.IsVisible = false;
            if (yearview.selectedyear > 0)
            {
                birthObj.DateofBirth = birthObj.DateofBirth.AddYears(yearview.selectedyear - birthObj.DateofBirth.Year);
                Task.Run(() => { BindYear(); });
            }
        }
        #endregion

        #region Hour
        void btnHour_Clicked(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                hourview.IsVisible = true;
                hourview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void hourview_btnClose(object sender, EventArgs e)
        {
            hourview.IsVisible = false;
            if (hourview.selectedhour >= 0)
            {
                // selectedhour of 0 is midnight, so the test is >= 0, unlike the date, month and
                // year views, which test > 0. The offset replaces the hour: at 14h, picking 9 adds
                // -5 hours and leaves minutes and seconds as they are.
                birthObj.DateofBirth = birthObj.DateofBirth.AddHours(hourview.selectedhour - birthObj.DateofBirth.Hour);
                Task.Run(() => { BindHour(); });
            }
            else
                birthObj.DateofBirth = DateTime.Now.AddDays(-1);

            SaveDateTimeTolocal();
        }
        void hourview_btnNextChange(object sender, EventArgs e)
        {
            btnHour_Clicked(null, null);
        }

        void hourview_btnHourChange(object sender, EventArgs e)
        {
            hourview.IsVisible = false;
            if (hourview.selectedhour >= 0)
            {
                birthObj.DateofBirth = birthObj.DateofBirth.AddHours(hourview.selectedhour - birthObj.DateofBirth.Hour);
                Task.Run(() => { BindHour(); });
            }

        }

        void hourview_btnPreviousChange(object sender, EventArgs e)
        {
            btnHour_Clicked(null, null);
        }
        #endregion
        #region minutes
        void btnMinutes_Clicked(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                minutesview.IsVisible = true;
                minutesview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void minutesview_btnClose(object sender, EventArgs e)
        {
            minutesview.IsVisible = false;
            if (minutesview.selectedminutes >= 0)
            {
                // Offsetting by the difference replaces only the minute: at 10:45, picking 5 adds
                // -40 minutes and gives 10:05 with no carry into the hour.
                birthObj.DateofBirth = birthObj.DateofBirth.AddMinutes(minutesview.selectedminutes - birthObj.DateofBirth.Minute);
                Task.Run(() => { BindMinutes(); });
            }

            else
                birthObj.DateofBirth = DateTime.Now.AddDays(-1);

            SaveDateTimeTolocal();
        }
        void minutesview_btnNextChange(object sender, EventArgs e)
        {
            btnMinutes_Clicked(null, null);
        }

        void minutesview_btnMinutes(object sender, EventArgs e)
        {
            minutesview.IsVisible = false;
            if (minutesview.selectedminutes >= 0)
            {
                birthObj.DateofBirth = birthObj.DateofBirth.AddMinutes(minutesview.selectedminutes - birthObj.DateofBirth.Minute);
                Task.Run(() => { BindMinutes(); });
            }
        }

        void minutesview_btnPreviousChange(object sender, EventArgs e)
        {
            btnMinutes_Clicked(null, null);
        }
        #endregion
        #region seconds
        void btnSeconds_Clicked(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                secondsview.IsVisible = true;
                secondsview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void secondsview_btnClose(object sender, EventArgs e)
        {
            secondsview.IsVisible = false;
            if (secondsview.selectedseconds >= 0)
            {
                // Replaces only the second; the difference stays within -59..59, so the minute and
                // hour do not change.
                birthObj.DateofBirth = birthObj.DateofBirth.AddSeconds(secondsview.selectedseconds - birthObj.DateofBirth.Second);
                Task.Run(() => { BindSeconds(); });
            }

            else
                birthObj.DateofBirth = DateTime.Now.AddDays(-1);
            SaveDateTimeTolocal();
        }
        void secondsview_btnPreviousChange(object sender, EventArgs e)
        {
            btnSeconds_Clicked(null, null);

        }

        void secondsview_btnSeconds(object sender, EventArgs e)
        {
            secondsview.IsVisible = false;
            if (secondsview.selectedseconds >= 0)
            {
                birthObj.DateofBirth = birthObj.DateofBirth.AddSeconds(secondsview.selectedseconds - birthObj.DateofBirth.Second);
                Task.Run(() => { BindSeconds(); });
            }
        }
        #endregion

        async void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            var popups = new SearchPlacePopup();

            // The popup's playerAdded event passes the chosen Place on to MakeMap. The handler is
            // attached before the push so a choice made in the popup is not missed.
            popups.playerAdded += Onit_Selected;

            // Pushed on App.navPage, not on this page's Navigation.
            await App.navPage.PushModalAsync(popups);


        }

        async void getCurrentLocation_Click(object sender, EventArgs e)
        {
        }

        void Onit_Selected(Place List)
        {
            MakeMap(List);
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // birthObj.Name must not be null here, since only an empty name is caught. Focus moves
            // to the name box before the alert so the user can type at once.
            if (birthObj.Name.Length == 0)
            {
                entName.Focus();
                DisplayAlert("Warning", "Please Enter Name", "Ok");
            }
            else
            {
                // Recent data is saved before the chart page is pushed. Show below pushes the
                // chart as a modal page without saving recent data.
                SaveReacentdataTofile();
                // Gender comes from the two radio buttons: Male if checked, else Female if
                // checked, else Neutral. Male starts checked, so Neutral needs both to be
                // unchecked.
                Navigation.PushAsync(new twoDC(birthObj, rbtnMale.IsChecked == true ? kundli.Male : rbtnFemale.IsChecked == true ? kundli.Female : kundli.Neutral));
            }
        }

        void showKundli_Tapped(object sender, EventArgs e)
        {
            if (birthObj.Name.Length == 0)
            {
                entName.Focus();
                DisplayAlert("Warning", "Please Enter Name", "Ok");
            }

            else
                Navigation.PushModalAsync(new twoDC(birthObj, rbtnMale.IsChecked == true ? kundli.Male : rbtnFemale.IsChecked == true ? kundli.Female : kundli.Neutral));
        }
    }
}
