using torsaTro.Render;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace torsaTro.ContentViews
{
    //This class is used to show North Indian chart.
    public partial class NorthChart1 : ContentView , INotifyPropertyChanged
    {
        //The views InitializeComponent builds; the rest of the class reaches them by these names.
        private RenderGrid mainStack;
        /// <summary>
        /// The chart name on the left, then the house-degree toggle and the D and M options; M and
        /// its box start hidden.
        /// </summary>
        private Label lblChartName, lblD, lblM;
        private CheckBox chkboxHouse, chkboxDeg, chkboxMin;
        private Grid maingrid;
        /// <summary>
        /// House numbers around the chart's edge, shown only while showPanel is true.
        /// </summary>
        private Label lblh1, lblh2, lblh3, lblh4, lblh5, lblh6, lblh7, lblh8, lblh9, lblh10, lblh11, lblh12;
        private AbsoluteLayout absolute;
        private CachedImage imgchartT;
        /// <summary>
        /// Labels on the chart image. All share lblRashi_TappedGesture and are also registered by
        /// name, so renaming them breaks name lookups.
        /// </summary>
        private Label lblhouse1, lblhouse2, lblhouse3, lblhouse4, lblhouse5, lblhouse6, lblhouse7, lblhouse8, lblhouse9, lblhouse10, lblhouse11, lblhouse12;
        private StackLayout stkDetailed;

        //Builds the layout of the view: a header row with the chart name and the display options,
        //the chart image with the house labels and the detail panel below it.
        private void InitializeComponent()
        {
            Style lblstyle = new Style(typeof(Label));
            lblstyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            Resources = new ResourceDictionary();
            Resources.Add("lblstyle", lblstyle);
            BackgroundColor = Color.White;

            mainStack = new RenderGrid { Margin = new Thickness(10, 0) };
            mainStack.SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            });

            StackLayout stkHeader = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(stkHeader, 0);

            lblChartName = new Label { Style = (Style)this.Resources["lblstyle"], Margin = new Thickness(5, 5, 8, 0), FontSize = 14, FontAttributes = FontAttributes.Bold, TextColor = Color.Black, TextDecorations = TextDecorations.Underline };
            stkHeader.Children.Add(lblChartName);

            chkboxHouse = new CheckBox { HorizontalOptions = LayoutOptions.Start, IsChecked = true, Margin = new Thickness(5, 0, -8, 0) };
            chkboxHouse.SetBinding(IsVisibleProperty, "blnShowCheckbox");
            chkboxHouse.CheckedChanged += chkboxHouse_CheckedChanged;
            stkHeader.Children.Add(chkboxHouse);

            Label lblHouseDegree = new Label { Text = "House Degree", Style = (Style)this.Resources["lblstyle"], HorizontalOptions = LayoutOptions.StartAndExpand, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center };
            lblHouseDegree.SetBinding(IsVisibleProperty, "blnShowCheckbox");
            stkHeader.Children.Add(lblHouseDegree);

            chkboxDeg = new CheckBox { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };
            chkboxDeg.CheckedChanged += chkboxDeg_CheckedChanged;
            stkHeader.Children.Add(chkboxDeg);

            lblD = new Label { Text = "D", Margin = new Thickness(-7, 0, 0, 0), Style = (Style)this.Resources["lblstyle"], VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center };
            TapGestureRecognizer onTapDegree = new TapGestureRecognizer();
            onTapDegree.Tapped += cbDegree_Tapped;
            lblD.GestureRecognizers.Add(onTapDegree);
            stkHeader.Children.Add(lblD);

            chkboxMin = new CheckBox { HorizontalOptions = LayoutOptions.End, IsVisible = false, VerticalOptions = LayoutOptions.Center };
            chkboxMin.CheckedChanged += chkboxMin_CheckedChanged;
            stkHeader.Children.Add(chkboxMin);

            lblM = new Label { Text = "M", Margin = new Thickness(-7, 0, 0, 0), Style = (Style)this.Resources["lblstyle"], VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, IsVisible = false };
            TapGestureRecognizer onTapMinutes = new TapGestureRecognizer();
            onTapMinutes.Tapped += cbMinutes_Tapped;
            lblM.GestureRecognizers.Add(onTapMinutes);
            stkHeader.Children.Add(lblM);

            mainStack.Children.Add(stkHeader);

            maingrid = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            Grid.SetRow(maingrid, 1);

            StackLayout stkStackLayput1 = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Start };
            stkStackLayput1.SetBinding(IsVisibleProperty, "showPanel");

            lblh2 = new Label { Text = "2", HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize=12 };
            lblh1 = new Label { Text = "1", HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 12 };
            lblh12 = new Label { Text = "12", HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 12 };

            stkStackLayput1.Children.Add(lblh2);
            stkStackLayput1.Children.Add(lblh1);
            stkStackLayput1.Children.Add(lblh12);
            maingrid.Children.Add(stkStackLayput1);

            StackLayout stkLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start };

            lblh3 = new Label { Text = "3", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Start, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.End, FontSize = 12, Rotation = -90, LineBreakMode = LineBreakMode.NoWrap };
            lblh4 = new Label { Text = "4", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Start, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.End, FontSize = 12, Rotation = -90, LineBreakMode = LineBreakMode.NoWrap };
            lblh5 = new Label { Text = "5", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Start, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.End, FontSize = 12, Rotation = -90, LineBreakMode = LineBreakMode.NoWrap };

            stkLayout.SetBinding(IsVisibleProperty, "showPanel");
            stkLayout.Children.Add(lblh3);
            stkLayout.Children.Add(lblh4);
            stkLayout.Children.Add(lblh5);
            maingrid.Children.Add(stkLayout);

            StackLayout stkLayout1 = new StackLayout { HorizontalOptions = LayoutOptions.End };

            lblh11 = new Label { Text = "11", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.End, FontSize = 12, Rotation = -90, LineBreakMode = LineBreakMode.NoWrap  };
            lblh10 = new Label { Text = "10", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.End, FontSize = 12, Rotation = -90, LineBreakMode = LineBreakMode.NoWrap };
            lblh9 = new Label { Text = "9", VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.End, FontSize = 12, Rotation = -90, LineBreakMode = LineBreakMode.NoWrap };

            stkLayout1.SetBinding(IsVisibleProperty, "showPanel");
            stkLayout1.Children.Add(lblh11);
            stkLayout1.Children.Add(lblh10);
            stkLayout1.Children.Add(lblh9);
            maingrid.Children.Add(stkLayout1);

            StackLayout stkStackLayput2 = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.End };

            lblh6 = new Label { Text = "6", HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 12 };
            lblh7 = new Label { Text = "7", HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 12 };
            lblh8 = new Label { Text = "8", HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 12 };

            stkStackLayput2.SetBinding(IsVisibleProperty, "showPanel");
            stkStackLayput2.Children.Add(lblh6);
            stkStackLayput2.Children.Add(lblh7);
            stkStackLayput2.Children.Add(lblh8);
            maingrid.Children.Add(stkStackLayput2);

            absolute = new AbsoluteLayout();
            absolute.VerticalOptions = LayoutOptions.Fill;
            absolute.HorizontalOptions = LayoutOptions.Fill;
            TapGestureRecognizer onTap = new TapGestureRecognizer();
            onTap.Tapped += absoluteLayout_Tapped;
            absolute.GestureRecognizers.Add(onTap);

            imgchartT =new CachedImage { Margin=new Thickness(2,0,2,0), BackgroundColor=Color.White, Source="Design02S", Aspect = Aspect.Fill, HorizontalOptions=LayoutOptions.FillAndExpand, VerticalOptions= LayoutOptions.FillAndExpand, HeightRequest=330, WidthRequest = 330 };
            absolute.Children.Add(imgchartT);

            lblhouse1 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap1 = new TapGestureRecognizer(); 
            onTap1.Tapped += lblRashi_TappedGesture;
            lblhouse1.GestureRecognizers.Add(onTap1);
            absolute.Children.Add(lblhouse1);
            lblhouse2 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap2 = new TapGestureRecognizer();
            onTap2.Tapped += lblRashi_TappedGesture;
            lblhouse2.GestureRecognizers.Add(onTap2);
            absolute.Children.Add(lblhouse2);
            lblhouse3 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap3 = new TapGestureRecognizer();
            onTap3.Tapped += lblRashi_TappedGesture;
            lblhouse3.GestureRecognizers.Add(onTap3);
            absolute.Children.Add(lblhouse3);
            lblhouse4 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap4 = new TapGestureRecognizer();
            onTap4.Tapped += lblRashi_TappedGesture;
            lblhouse4.GestureRecognizers.Add(onTap4);
            absolute.Children.Add(lblhouse4);
            lblhouse5 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap5 = new TapGestureRecognizer();
            onTap5.Tapped += lblRashi_TappedGesture;
            lblhouse5.GestureRecognizers.Add(onTap5);
            absolute.Children.Add(lblhouse5);
            lblhouse6 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap6 = new TapGestureRecognizer(); 
            onTap6.Tapped += lblRashi_TappedGesture;
            lblhouse6.GestureRecognizers.Add(onTap6);
            absolute.Children.Add(lblhouse6);
            lblhouse7 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap7 = new TapGestureRecognizer();
            onTap7.Tapped += lblRashi_TappedGesture;
            lblhouse7.GestureRecognizers.Add(onTap7);
            absolute.Children.Add(lblhouse7);
            lblhouse8 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap8 = new TapGestureRecognizer();
            onTap8.Tapped += lblRashi_TappedGesture;
            lblhouse8.GestureRecognizers.Add(onTap8);
            absolute.Children.Add(lblhouse8);
            lblhouse9 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap9 = new TapGestureRecognizer();
            onTap9.Tapped += lblRashi_TappedGesture;
            lblhouse9.GestureRecognizers.Add(onTap9);
            absolute.Children.Add(lblhouse9);
            lblhouse10 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap10 = new TapGestureRecognizer();
            onTap10.Tapped += lblRashi_TappedGesture;
            lblhouse10.GestureRecognizers.Add(onTap10);
            absolute.Children.Add(lblhouse10);
            lblhouse11 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap11 = new TapGestureRecognizer();
            onTap11.Tapped += lblRashi_TappedGesture;
            lblhouse11.GestureRecognizers.Add(onTap11);
            absolute.Children.Add(lblhouse11);
            lblhouse12 = new Label { FontSize = 16, Style = (Style)this.Resources["lblstyle"] };
            TapGestureRecognizer onTap12 = new TapGestureRecognizer();
            onTap12.Tapped += lblRashi_TappedGesture;
            lblhouse12.GestureRecognizers.Add(onTap12);
            absolute.Children.Add(lblhouse12);

            maingrid.Children.Add(absolute);
            mainStack.Children.Add(maingrid);

            stkDetailed = new StackLayout();
            stkDetailed.IsVisible = false;
            stkDetailed.Orientation = StackOrientation.Horizontal;
            stkDetailed.Margin = new Thickness(10, -15, 0, 0);
            Grid.SetRow(stkDetailed, 2);
            mainStack.Children.Add(stkDetailed);

            Content= mainStack;

            //The house labels are also looked up by name (FindByName("lblhouse" + i)).
            INameScope names = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, names);
            Label[] houses = { lblhouse1, lblhouse2, lblhouse3, lblhouse4, lblhouse5, lblhouse6, lblhouse7, lblhouse8, lblhouse9, lblhouse10, lblhouse11, lblhouse12 };
            for (int i = 0; i < houses.Length; i++)
                names.RegisterName("lblhouse" + (i + 1), houses[i]);

        }
    }
}
