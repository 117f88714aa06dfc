/*
 * Builds the "Ask a Question" page entirely in code. It sets up shared styles, a title bar with a
 * home tap, and a scrolling form whose inputs bind two-way to paths under "ask" and other
 * binding-context properties. An activity indicator is overlaid on the form in one grid. Four
 * optional event rows sit inside an expander.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    public partial class AskQuestions : ContentPage
    {
        /// <summary>
        /// The page builds its whole layout in code; the named controls it assigns are declared
        /// here, and the handlers it wires up are in the other part of this partial class.
        /// </summary>
        Entry entname, rntemail, entMob, entLatt, entLong;
        /// <summary>
        /// Only the male button is kept and wired here, and it starts checked; the female button
        /// gets ClassId "1" and no handler.
        /// </summary>
        RadioButton rbtnMale;
        Button btnsearchplace;
        Picker pkrsub, pkr1, pkr2, pkr3, pkr4;
        DatePicker dpkr1, dpkr2, dpkr3, dpkr4;
        TimePicker tpkr1, tpkr2, tpkr3, tpkr4;
        CachedImage img;
        Expander expander;
        Label lblofferdiscount, lbloldAmount, lblnewAmount;
        ActivityIndicator activity;

        private void InitializeComponent()
        {
            var accentColor = Color.FromHex("#0194F4");

            var entryStyle = new Style(typeof(Entry));
            entryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.Gray });
            entryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });

            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            labelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            labelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });

            var frameStyle = new Style(typeof(Frame));
            frameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = true });
            frameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.LightGray });
            frameStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            frameStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            frameStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 50d });
            frameStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(5, 2, 5, 2) });
            frameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0) });

            var resources = new ResourceDictionary();
            resources.Add("entryStyle", entryStyle);
            resources.Add("labelStyle", labelStyle);
            resources.Add("frameStyle", frameStyle);
            Resources = resources;

            Title = "Ask a Question";
            BackgroundColor = Color.White;

            // Navigation bar
            var homeTap = new TapGestureRecognizer();
            homeTap.Tapped += imgHome_Tapped;
            var homeImage = new Image
            {
                HeightRequest = 25,
                WidthRequest = 25,
                Source = "home_White.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 10, 0)
            };
            homeImage.GestureRecognizers.Add(homeTap);
            var titleView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            titleView.Children.Add(new Label
            {
                Text = "Ask Question",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 20
            });
            titleView.Children.Add(homeImage);
            NavigationPage.SetTitleView(this, titleView);

            var form = new StackLayout { Padding = new Thickness(20) };

            // Name
            form.Children.Add(new Label
            {
                Text = "Name",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 0, 0, 0)
            });
            entname = new Entry { ReturnType = ReturnType.Next, Style = entryStyle };
            entname.SetBinding(Entry.TextProperty, "ask.name", BindingMode.TwoWay);
            form.Children.Add(new Frame { Style = frameStyle, Content = entname });

            // Date and time of birth
            var birthCaptions = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 10, 0, 0)
            };
            birthCaptions.Children.Add(new Label
            {
                Text = "Date of Birth",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 16
            });
            birthCaptions.Children.Add(new Label
            {
                Text = "Time",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 120,
                FontSize = 16
            });
            form.Children.Add(birthCaptions);

            var birthDatePicker = new DatePicker { Format = "dd-MM-yyyy" };
            birthDatePicker.SetBinding(DatePicker.DateProperty, "ask.dob", BindingMode.TwoWay);
            var birthTimePicker = new TimePicker();
            birthTimePicker.SetBinding(TimePicker.TimeProperty, "ask.tob", BindingMode.TwoWay);
            var birthInputs = new StackLayout { Orientation = StackOrientation.Horizontal };
            birthInputs.Children.Add(new Frame { Style = frameStyle, Content = birthDatePicker });
            birthInputs.Children.Add(new Frame
            {
                WidthRequest = 120,
                BorderColor = Color.LightGray,
                Padding = new Thickness(0),
                Content = birthTimePicker
            });
            form.Children.Add(birthInputs);

            // Gender
            form.Children.Add(new Label
            {
                Text = "Select Gender",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 10, 0, 0)
            });
            rbtnMale = new RadioButton
            {
                IsChecked = true,
                HorizontalOptions = LayoutOptions.Center
            };
            rbtnMale.CheckedChanged += rbtnMale_CheckedChanged;
            var genderRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            genderRow.Children.Add(rbtnMale);
            genderRow.Children.Add(new Label { Text = "Male", Margin = new Thickness(-5, 0, 0, 0) });
            genderRow.Children.Add(new RadioButton
            {
                ClassId = "1",
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Center
            });
            genderRow.Children.Add(new Label { Text = "Female", Margin = new Thickness(-5, 0, 0, 0) });
            form.Children.Add(genderRow);

            // Place of birth
            btnsearchplace = new Button
            {
                TextColor = Color.White,
                BackgroundColor = accentColor,
                FontSize = 16,
                CornerRadius = 40,
                Margin = new Thickness(0, 10, 0, 0),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnsearchplace.Clicked += btnSeachPlace;
            form.Children.Add(btnsearchplace);

            var coordinateCaptions = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 10, 0, 0)
            };
            coordinateCaptions.Children.Add(new Label
            {
                Text = "Latitiude",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16
            });
            coordinateCaptions.Children.Add(new Label
            {
                Text = "Longitude",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 100,
                FontSize = 16
            });
            form.Children.Add(coordinateCaptions);

            entLatt = new Entry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ReturnType = ReturnType.Next,
                Style = entryStyle
            };
            entLong = new Entry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ReturnType = ReturnType.Next,
                Style = entryStyle
            };
            var coordinateInputs = new StackLayout { Orientation = StackOrientation.Horizontal };
            coordinateInputs.Children.Add(new Frame { Style = frameStyle, Content = entLatt });
            coordinateInputs.Children.Add(new Frame { Style = frameStyle, Content = entLong });
            form.Children.Add(coordinateInputs);

            // Category
            form.Children.Add(new Label
            {
                Text = "Select Category",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 10, 0, 0)
            });
            pkrsub = new Picker
            {
                ItemDisplayBinding = new Binding("subjecteng"),
                Title = "----Select----",
                TextColor = Color.Black,
                TitleColor = Color.Gray
            };
            pkrsub.SetBinding(Picker.ItemsSourceProperty, "Subjects");
            pkrsub.SetBinding(Picker.SelectedItemProperty, "selectedQuesCat", BindingMode.TwoWay);
            form.Children.Add(new Frame { Style = frameStyle, Content = pkrsub });

            // Question
            form.Children.Add(new Label
            {
                Text = "Select Question",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 10, 0, 0)
            });
            var questionPicker = new Picker
            {
                ItemDisplayBinding = new Binding("topiceng"),
                Title = "----Select----",
                TitleColor = Color.Gray,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            questionPicker.SetBinding(Picker.ItemsSourceProperty, "Questions");
            questionPicker.SetBinding(Picker.SelectedItemProperty, "selectedQuestion", BindingMode.TwoWay);
            form.Children.Add(new Frame { Style = frameStyle, Content = questionPicker });

            // Optional events
            img = new CachedImage
            {
                Source = "dropdown.png",
                HeightRequest = 15,
                WidthRequest = 20
            };
            var eventsHeader = new StackLayout { Orientation = StackOrientation.Horizontal };
            eventsHeader.Children.Add(new Label
            {
                Text = "Events (Optional)",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 16
            });
            eventsHeader.Children.Add(img);

            pkr1 = new Picker();
            dpkr1 = new DatePicker();
            tpkr1 = new TimePicker();
            pkr2 = new Picker();
            dpkr2 = new DatePicker();
            tpkr2 = new TimePicker();
            pkr3 = new Picker();
            dpkr3 = new DatePicker();
            tpkr3 = new TimePicker();
            pkr4 = new Picker();
            dpkr4 = new DatePicker();
            tpkr4 = new TimePicker();

            // The event rows are looked up by name (FindByName), so their names are registered
            // in the page's name scope as XAML would.
            Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("pkr1", pkr1); nameScope.RegisterName("dpkr1", dpkr1); nameScope.RegisterName("tpkr1", tpkr1);
            nameScope.RegisterName("pkr2", pkr2); nameScope.RegisterName("dpkr2", dpkr2); nameScope.RegisterName("tpkr2", tpkr2);
            nameScope.RegisterName("pkr3", pkr3); nameScope.RegisterName("dpkr3", dpkr3); nameScope.RegisterName("tpkr3", tpkr3);
            nameScope.RegisterName("pkr4", pkr4); nameScope.RegisterName("dpkr4", dpkr4); nameScope.RegisterName("tpkr4", tpkr4);

            var eventRows = new StackLayout();
            eventRows.Children.Add(CreateEventRow(pkr1, dpkr1, tpkr1, "1"));
            eventRows.Children.Add(CreateEventRow(pkr2, dpkr2, tpkr2, "2"));
            eventRows.Children.Add(CreateEventRow(pkr3, dpkr3, tpkr3, "3"));
            eventRows.Children.Add(CreateEventRow(pkr4, dpkr4, tpkr4, "4"));

            expander = new Expander
            {
                Header = eventsHeader,
                Content = eventRows
            };
            expander.Tapped += exp_Tapped;
            form.Children.Add(new Frame
            {
                HasShadow = true,
                Margin = new Thickness(0, 5, 0, 0),
                BorderColor = Color.LightGray,
                Padding = new Thickness(10),
                Content = expander
            });

            // Email
            form.Children.Add(new Label
            {
                Text = "Email Id",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 10, 0, 0)
            });
            rntemail = new Entry
            {
                ReturnType = ReturnType.Next,
                Keyboard = Keyboard.Email,
                Style = entryStyle
            };
            rntemail.SetBinding(Entry.TextProperty, "ask.email", BindingMode.TwoWay);
            form.Children.Add(new Frame { Style = frameStyle, Content = rntemail });

            // Mobile
            form.Children.Add(new Label
            {
                Text = "Mobile No.",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 10, 0, 0)
            });
            entMob = new Entry
            {
                ReturnType = ReturnType.Next,
                Keyboard = Keyboard.Telephone,
                Style = entryStyle
            };
            entMob.SetBinding(Entry.TextProperty, "ask.phone", BindingMode.TwoWay);
            form.Children.Add(new Frame { Style = frameStyle, Content = entMob });

            // Query
            form.Children.Add(new Label
            {
                Text = "Write Your Query:",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                Margin = new Thickness(5, 10, 0, 0)
            });
            var queryEditor = new Editor { HeightRequest = 200 };
            queryEditor.SetBinding(Editor.TextProperty, "ask.msg", BindingMode.TwoWay);
            form.Children.Add(new Frame
            {
                Style = frameStyle,
                HeightRequest = 200,
                Content = queryEditor
            });

            // Price
            lblofferdiscount = new Label { FontSize = 18, TextColor = Color.Red };
            lbloldAmount = new Label
            {
                TextDecorations = TextDecorations.Strikethrough,
                FontSize = 18,
                TextColor = Color.Red
            };
            lblnewAmount = new Label { FontSize = 18, TextColor = Color.Red };
            var priceRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            priceRow.Children.Add(lblofferdiscount);
            priceRow.Children.Add(lbloldAmount);
            priceRow.Children.Add(lblnewAmount);
            form.Children.Add(priceRow);

            // Submit
            var submitButton = new Button
            {
                Text = "Pay & Ask",
                Margin = new Thickness(0, 10, 0, 0),
                TextColor = Color.White,
                BackgroundColor = accentColor,
                FontSize = 18,
                CornerRadius = 15,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center
            };
            submitButton.SetBinding(Button.CommandProperty, "btnSubmit");
            form.Children.Add(submitButton);

            var scroll = new ScrollView
            {
                Margin = new Thickness(0, 0, 0, 70),
                Content = form
            };

            activity = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            var root = new Grid();
            root.Children.Add(scroll);
            root.Children.Add(activity);
            Content = root;
        }

        /// <summary>
        /// Gives the picker, date picker and time picker the same ClassId, the row number "1" to
        /// "4", and attaches each to a handler shared by all four rows.
        /// </summary>
        private StackLayout CreateEventRow(Picker picker, DatePicker datePicker, TimePicker timePicker, string id)
        {
            picker.ClassId = id;
            picker.Title = "----Select----";
            picker.HorizontalOptions = LayoutOptions.FillAndExpand;
            picker.SelectedIndexChanged += pkr_SelectedIndexChanged;

            datePicker.ClassId = id;
            datePicker.DateSelected += dpkr_DateSelected;

            timePicker.ClassId = id;
            timePicker.Unfocused += tpkr_Unfocused;

            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(picker);
            row.Children.Add(datePicker);
            row.Children.Add(timePicker);
            return row;
        }
    }
}
