/*
 * Builds, in code, a scrollable table of nine rows by four dasha levels (MD, AD, PD, SD) plus a
 * start/end date column, and pages through a list of dashaYear entries produced by
 * DashaManager.CalculateDasha from AppManager.MyInfo. The constructor creates and names the
 * controls, then init computes the list, sets binding contexts and calls ShowDasha. ShowDasha
 * fills the period labels, passes the list and index to the view model and binds rows through
 * UpdateDasha. Next and Previous move the shared index curYearNo by three and redisplay, while the
 * Sig, SPS and KP toggles write static AppManager flags and keep one another in step. Tapping a
 * level cell, or the PD or SD header, works out a date pair from the entry at curYearNo and writes
 * it into that row's date labels, found by name.
 */
using torsaTro.ContentViews;
using torsaTro.Model;
using torsaTro.UserInterface;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Supremes;
using System;
using System.Collections.Generic;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashaView : ContentView
    {
        /// <summary>
        /// View model taken from BindingContext. It may be null. The constructor reads it and so
        /// does every ShowDasha call, which hands it the list and the current index.
        /// </summary>
        DashaVM _DashaVM;
        /// <summary>
        /// Entries from DashaManager.CalculateDasha. Grid row n (1 to 9) shows dasha[curYearNo + n
        /// - 1], so a full page needs nine entries starting at curYearNo.
        /// </summary>
        List<dashaYear> dasha;
        /// <summary>
        /// Index of the entry shown in grid row 1. It is also the entry that every tap handler
        /// computes dates from, whichever row was tapped. It starts at 0 and only Next and Previous
        /// change it, always by three, so it stays a multiple of three.
        /// </summary>
        int curYearNo;

        Label tb;
        /// <summary>
        /// Horizontal strip in the toolbar holding the Sig and SPS check boxes and the SPS and KP
        /// radio buttons with their text labels.
        /// </summary>
        StackLayout FeatureStack;
        /// <summary>
        /// Mirrors AppManager.DashaSignification. ShowDasha sets it from the flag, and its handler
        /// writes the flag back.
        /// </summary>
        CheckBox chkboxsign;
        /// <summary>
        /// Mirrors AppManager.DashaSPS. Its handler never lets it stay unchecked: unchecking it
        /// checks it again and restores SPS mode.
        /// </summary>
        CheckBox chkboxSPS;
        /// <summary>
        /// Created checked, so SPS is the selected radio before any flag is applied. It is set
        /// together with chkboxSPS and rbtnKP by the three toggle handlers.
        /// </summary>
        RadioButton rbtnSPS;
        /// <summary>
        /// Selecting it switches the flags to KP and clears the SPS box and radio. Choosing SPS
        /// through either SPS control clears it again.
        /// </summary>
        RadioButton rbtnKP;
        /// <summary>
        /// Shown and hidden by the paging handlers: Previous hides at index 0, Next hides once no
        /// further full step remains.
        /// </summary>
        ImageButton btnPrevious;
        ImageButton btnNext;
        /// <summary>
        /// Row 0 holds the headers and rows 1 to 9 the entries. Columns 0 to 3 are MD, AD, PD and
        /// SD, column 4 is a zero-width spacer, and column 5 holds the dates.
        /// </summary>
        Grid mainGrid;
        /// <summary>
        /// Width definitions of the AD, PD and SD columns, each created 65 units wide, kept as
        /// fields and registered by name under colAD, colPD and colSD.
        /// </summary>
        ColumnDefinition colAD;
        ColumnDefinition colPD;
        ColumnDefinition colSD;
        /// <summary>
        /// Header frames and their labels for the four level columns. The labels carry ClassId "0"
        /// to "3" (the column number) and own the header tap recognizers.
        /// </summary>
        Frame frmMD;
        Label lblHMD;
        Frame frmAD;
        Label lblHAD;
        Frame frmPD;
        Label lblHPD;
        Frame frmSD;
        Label lblHSD;
        /// <summary>
        /// Period labels in row 0 of the date column. ShowDasha writes the start and end of the
        /// entry at curYearNo into them as dd-MMM-yyyy.
        /// </summary>
        Label lblstartDt;
        Label lblEndDt;

        /// <summary>
        /// Cell containers of the MD column. The numeric suffix is the grid row (1 to 9), and each
        /// is registered under its field name, so FindByName can reach it.
        /// </summary>
        StackLayout stakMD1, stakMD2, stakMD3, stakMD4, stakMD5, stakMD6, stakMD7, stakMD8, stakMD9;
        /// <summary>
        /// Labels of the MD column. UpdateDasha sets lblMDn's BindingContext to the mahaDasha of
        /// entry curYearNo + n - 1. Tapping one runs MahaDasha_Tapped.
        /// </summary>
        Label lblMD1, lblMD2, lblMD3, lblMD4, lblMD5, lblMD6, lblMD7, lblMD8, lblMD9;
        StackLayout stakAD1, stakAD2, stakAD3, stakAD4, stakAD5, stakAD6, stakAD7, stakAD8, stakAD9;
        /// <summary>
        /// AD column labels. UpdateDasha binds lblADn to that row's antarDasha, and taps run
        /// AntarDasha_Tapped.
        /// </summary>
        Label lblAD1, lblAD2, lblAD3, lblAD4, lblAD5, lblAD6, lblAD7, lblAD8, lblAD9;
        StackLayout stakPD1, stakPD2, stakPD3, stakPD4, stakPD5, stakPD6, stakPD7, stakPD8, stakPD9;
        /// <summary>
        /// PD column labels. UpdateDasha binds lblPDn to that row's prytDasha, and taps run
        /// PrytAntarDasha_Tapped.
        /// </summary>
        Label lblPD1, lblPD2, lblPD3, lblPD4, lblPD5, lblPD6, lblPD7, lblPD8, lblPD9;
        StackLayout stakSD1, stakSD2, stakSD3, stakSD4, stakSD5, stakSD6, stakSD7, stakSD8, stakSD9;
        /// <summary>
        /// SD column labels. UpdateDasha binds lblSDn to that row's sookshamDasha, and taps run
        /// SookshamDasha_Tapped.
        /// </summary>
        Label lblSD1, lblSD2, lblSD3, lblSD4, lblSD5, lblSD6, lblSD7, lblSD8, lblSD9;
        /// <summary>
        /// Start-date labels in the date column, one per row and registered as lblStart1 to
        /// lblStart9. The tap handlers write computed dates into them.
        /// </summary>
        Label lblStart1, lblStart2, lblStart3, lblStart4, lblStart5, lblStart6, lblStart7, lblStart8, lblStart9;
        /// <summary>
        /// End-date labels paired with lblStartN and registered as lblEnd1 to lblEnd9. Each sits
        /// just under its start label.
        /// </summary>
        Label lblEnd1, lblEnd2, lblEnd3, lblEnd4, lblEnd5, lblEnd6, lblEnd7, lblEnd8, lblEnd9;

        /// <summary>
        /// The controls must exist before init runs, because init binds and fills them. An
        /// exception thrown from the cast or from init is caught and ignored here, and the view
        /// keeps whatever state it reached.
        /// </summary>
        public DashaView()
        {
            InitializeComponent();

            try
            {
                // A null result is allowed. ControlBind then gives the buttons and labels a null
                // context until UpdateDasha rebinds the labels.
                _DashaVM = this.BindingContext as DashaVM;

                init();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the layout in code. A NameScope is attached first, so that every
        /// RegisterElementName call and every later FindByName lookup has a scope. mainGrid must
        /// exist before AddHeader, AddDashaCell and AddDateCell run, because they add children to
        /// it. Row 0 is 35 units high for headers, and rows 1 to 9 use the default height. A thin
        /// vertical line starts column 5 across all rows, and a thin horizontal line tops each row.
        /// For MD, AD and PD, the cell in row n gets ClassId n - 1. SD cells get none.
        /// </summary>
        private void InitializeComponent()
        {
            NameScope.SetNameScope(this, new NameScope());

            tb = new Label { Margin = new Thickness(10, 0, 0, 0) };

            chkboxsign = new CheckBox { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(5, 0, 0, 0) };
            chkboxsign.CheckedChanged += chkboxsign_CheckedChanged;

            chkboxSPS = new CheckBox { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(5, 0, 0, 0) };
            chkboxSPS.CheckedChanged += chkboxSPS_CheckedChanged;

            rbtnSPS = new RadioButton { VerticalOptions = LayoutOptions.Center, IsChecked = true };
            rbtnSPS.CheckedChanged += rbtnSPS_Checked;

            rbtnKP = new RadioButton { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(5, 0, 0, 0) };
            rbtnKP.CheckedChanged += rbtnKP_Checked;

            FeatureStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                Children =
                {
                    chkboxsign,
                    new Label { Text = "Sig", VerticalOptions = LayoutOptions.CenterAndExpand },
                    chkboxSPS,
                    rbtnSPS,
                    new Label { Text = "SPS", VerticalOptions = LayoutOptions.CenterAndExpand },
                    rbtnKP,
                    new Label { Text = "KP", VerticalOptions = LayoutOptions.CenterAndExpand }
                }
            };

            btnPrevious = new ImageButton
            {
                Source = "left.png",
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                BackgroundColor = Color.Transparent
            };
            btnPrevious.Clicked += btnPrevious_Clicked;

            btnNext = new ImageButton
            {
                Margin = new Thickness(5, 0, 5, 0),
                Padding = new Thickness(0),
                Source = "right.png",
                WidthRequest = 20,
                HeightRequest = 20,
                BackgroundColor = Color.Transparent
            };
            btnNext.Clicked += btnNext_Click;

            ImageButton btnSearch = new ImageButton
            {
                Source = "searchicon.png",
                WidthRequest = 25,
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 2, 5, 0),
                BackgroundColor = Color.Transparent
            };
            btnSearch.Clicked += search_Clicked;

            StackLayout toolbar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 30,
                Children = { tb, FeatureStack, btnPrevious, btnNext, btnSearch }
            };

            colAD = new ColumnDefinition { Width = 65 };
            colPD = new ColumnDefinition { Width = 65 };
            colSD = new ColumnDefinition { Width = 65 };

            mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 65 },
                    colAD,
                    colPD,
                    colSD,
                    new ColumnDefinition { Width = 0 },
                    new ColumnDefinition { Width = 100 }
                },
                RowDefinitions = { new RowDefinition { Height = 35 } }
            };
            for (int row = 1; row < 10; row++)
            {
                mainGrid.RowDefinitions.Add(new RowDefinition());
            }

            BoxView verticalLine = new BoxView
            {
                Color = Color.Black,
                WidthRequest = 0.5,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetColumn(verticalLine, 5);
            Grid.SetRowSpan(verticalLine, 10);
            mainGrid.Children.Add(verticalLine);

            for (int row = 0; row < 10; row++)
            {
                BoxView line = new BoxView
                {
                    Color = Color.Black,
                    HeightRequest = 0.5,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(line, row);
                Grid.SetColumnSpan(line, 7);
                mainGrid.Children.Add(line);
            }

            frmMD = AddHeader("MD", 0, "0", md_Tapped, out lblHMD);
            frmAD = AddHeader("AD", 1, "1", ad_tapped, out lblHAD);
            Grid.SetColumn(lblHAD, 1);
            frmPD = AddHeader("PD", 2, "2", Pd_tapped, out lblHPD);
            Grid.SetColumn(lblHPD, 2);
            frmSD = AddHeader("SD", 3, "3", Sd_tapped, out lblHSD);

            Label spacer = new Label { Text = "", HorizontalOptions = LayoutOptions.Center, FontSize = 14 };
            Grid.SetColumn(spacer, 4);
            mainGrid.Children.Add(spacer);

            lblstartDt = new Label { Text = "Starting", HorizontalOptions = LayoutOptions.StartAndExpand, FontSize = 14 };
            lblEndDt = new Label { Text = "Ending", HorizontalOptions = LayoutOptions.StartAndExpand, FontSize = 14, Margin = new Thickness(0, -5, 0, 0) };
            StackLayout periodStack = new StackLayout
            {
                Margin = new Thickness(5, 0, 0, 0),
                Children = { lblstartDt, lblEndDt }
            };
            Grid.SetColumn(periodStack, 5);
            mainGrid.Children.Add(periodStack);

            stakMD1 = AddDashaCell("MD1", 1, 0, "0", MahaDasha_Tapped, out lblMD1);
            stakMD2 = AddDashaCell("MD2", 2, 0, "1", MahaDasha_Tapped, out lblMD2);
            stakMD3 = AddDashaCell("MD3", 3, 0, "2", MahaDasha_Tapped, out lblMD3);
            stakMD4 = AddDashaCell("MD4", 4, 0, "3", MahaDasha_Tapped, out lblMD4);
            stakMD5 = AddDashaCell("MD5", 5, 0, "4", MahaDasha_Tapped, out lblMD5);
            stakMD6 = AddDashaCell("MD6", 6, 0, "5", MahaDasha_Tapped, out lblMD6);
            stakMD7 = AddDashaCell("MD7", 7, 0, "6", MahaDasha_Tapped, out lblMD7);
            stakMD8 = AddDashaCell("MD8", 8, 0, "7", MahaDasha_Tapped, out lblMD8);
            stakMD9 = AddDashaCell("MD9", 9, 0, "8", MahaDasha_Tapped, out lblMD9);

            stakAD1 = AddDashaCell("AD1", 1, 1, "0", AntarDasha_Tapped, out lblAD1);
            stakAD2 = AddDashaCell("AD2", 2, 1, "1", AntarDasha_Tapped, out lblAD2);
            stakAD3 = AddDashaCell("AD3", 3, 1, "2", AntarDasha_Tapped, out lblAD3);
            stakAD4 = AddDashaCell("AD4", 4, 1, "3", AntarDasha_Tapped, out lblAD4);
            stakAD5 = AddDashaCell("AD5", 5, 1, "4", AntarDasha_Tapped, out lblAD5);
            stakAD6 = AddDashaCell("AD6", 6, 1, "5", AntarDasha_Tapped, out lblAD6);
            stakAD7 = AddDashaCell("AD7", 7, 1, "6", AntarDasha_Tapped, out lblAD7);
            stakAD8 = AddDashaCell("AD8", 8, 1, "7", AntarDasha_Tapped, out lblAD8);
            stakAD9 = AddDashaCell("AD9", 9, 1, "8", AntarDasha_Tapped, out lblAD9);

            stakPD1 = AddDashaCell("PD1", 1, 2, "0", PrytAntarDasha_Tapped, out lblPD1);
            stakPD2 = AddDashaCell("PD2", 2, 2, "1", PrytAntarDasha_Tapped, out lblPD2);
            stakPD3 = AddDashaCell("PD3", 3, 2, "2", PrytAntarDasha_Tapped, out lblPD3);
            stakPD4 = AddDashaCell("PD4", 4, 2, "3", PrytAntarDasha_Tapped, out lblPD4);
            stakPD5 = AddDashaCell("PD5", 5, 2, "4", PrytAntarDasha_Tapped, out lblPD5);
            stakPD6 = AddDashaCell("PD6", 6, 2, "5", PrytAntarDasha_Tapped, out lblPD6);
            stakPD7 = AddDashaCell("PD7", 7, 2, "6", PrytAntarDasha_Tapped, out lblPD7);
            stakPD8 = AddDashaCell("PD8", 8, 2, "7", PrytAntarDasha_Tapped, out lblPD8);
            stakPD9 = AddDashaCell("PD9", 9, 2, "8", PrytAntarDasha_Tapped, out lblPD9);

            stakSD1 = AddDashaCell("SD1", 1, 3, null, SookshamDasha_Tapped, out lblSD1);
            stakSD2 = AddDashaCell("SD2", 2, 3, null, SookshamDasha_Tapped, out lblSD2);
            stakSD3 = AddDashaCell("SD3", 3, 3, null, SookshamDasha_Tapped, out lblSD3);
            stakSD4 = AddDashaCell("SD4", 4, 3, null, SookshamDasha_Tapped, out lblSD4);
            stakSD5 = AddDashaCell("SD5", 5, 3, null, SookshamDasha_Tapped, out lblSD5);
            stakSD6 = AddDashaCell("SD6", 6, 3, null, SookshamDasha_Tapped, out lblSD6);
            stakSD7 = AddDashaCell("SD7", 7, 3, null, SookshamDasha_Tapped, out lblSD7);
            stakSD8 = AddDashaCell("SD8", 8, 3, null, SookshamDasha_Tapped, out lblSD8);
            stakSD9 = AddDashaCell("SD9", 9, 3, null, SookshamDasha_Tapped, out lblSD9);

            AddDateCell(1, out lblStart1, out lblEnd1);
            AddDateCell(2, out lblStart2, out lblEnd2);
            AddDateCell(3, out lblStart3, out lblEnd3);
            AddDateCell(4, out lblStart4, out lblEnd4);
            AddDateCell(5, out lblStart5, out lblEnd5);
            AddDateCell(6, out lblStart6, out lblEnd6);
            AddDateCell(7, out lblStart7, out lblEnd7);
            AddDateCell(8, out lblStart8, out lblEnd8);
            AddDateCell(9, out lblStart9, out lblEnd9);

            ScrollView scroll = new ScrollView
            {
                Orientation = ScrollOrientation.Both,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = mainGrid
            };

            Content = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout
                {
                    Children = { toolbar, scroll }
                }
            };

            RegisterElementName("tb", tb);
            RegisterElementName("FeatureStack", FeatureStack);
            RegisterElementName("chkboxsign", chkboxsign);
            RegisterElementName("chkboxSPS", chkboxSPS);
            RegisterElementName("rbtnSPS", rbtnSPS);
            RegisterElementName("rbtnKP", rbtnKP);
            RegisterElementName("btnPrevious", btnPrevious);
            RegisterElementName("btnNext", btnNext);
            RegisterElementName("mainGrid", mainGrid);
            RegisterElementName("colAD", colAD);
            RegisterElementName("colPD", colPD);
            RegisterElementName("colSD", colSD);
            RegisterElementName("lblstartDt", lblstartDt);
            RegisterElementName("lblEndDt", lblEndDt);
        }

        /// <summary>
        /// Adds the element to the scope attached at the top of InitializeComponent. FindByName in
        /// the tap handlers resolves names through this scope. A Xamarin.Forms NameScope throws if
        /// the same name is registered twice, so each name passed here must be unique.
        /// </summary>
        private void RegisterElementName(string name, object element)
        {
            NameScope.GetNameScope(this).RegisterName(name, element);
        }

        /// <summary>
        /// Builds one header in row 0: a centred white label inside a blue rounded frame placed in
        /// the given column. The tap recognizer is attached to the label, so the label is the
        /// sender the handler receives, and its ClassId (the column number as text) is what the
        /// handler reads. The pair is registered as frm+name and lblH+name; for example, "PD" gives
        /// frmPD and lblHPD.
        /// </summary>
        private Frame AddHeader(string name, int column, string classId, EventHandler tapped, out Label label)
        {
            label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = name,
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.White,
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                ClassId = classId
            };
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            label.GestureRecognizers.Add(tap);

            Frame frame = new Frame
            {
                Padding = new Thickness(1),
                CornerRadius = 5,
                BackgroundColor = Color.FromRgb(1, 148, 244),
                Margin = new Thickness(0, 3, 0, 0),
                Content = label
            };
            Grid.SetColumn(frame, column);
            mainGrid.Children.Add(frame);

            RegisterElementName("frm" + name, frame);
            RegisterElementName("lblH" + name, label);
            return frame;
        }

        /// <summary>
        /// Creates one level cell: a label inside a StackLayout at the given row and column, with
        /// the given tap handler. The ClassId carries row - 1, and the cell handlers add one to it
        /// to find the date labels of the same row. When classId is null the label keeps its
        /// default ClassId. For example, AddDashaCell("PD4", 4, 2, "3", ...) places the cell in row
        /// 4 and registers stakPD4 and lblPD4.
        /// </summary>
        private StackLayout AddDashaCell(string name, int row, int column, string classId, EventHandler tapped, out Label label)
        {
            label = new Label();
            if (classId != null)
                label.ClassId = classId;
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            label.GestureRecognizers.Add(tap);

            StackLayout stack = new StackLayout { Children = { label } };
            Grid.SetRow(stack, row);
            Grid.SetColumn(stack, column);
            mainGrid.Children.Add(stack);

            RegisterElementName("stak" + name, stack);
            RegisterElementName("lbl" + name, label);
            return stack;
        }

        /// <summary>
        /// Creates the start and end labels for one row in column 5 and registers them as lblStartN
        /// and lblEndN, the names the tap handlers build from a row number. The end label's
        /// negative top margin pulls it up under the start label.
        /// </summary>
        private void AddDateCell(int row, out Label start, out Label end)
        {
            start = new Label();
            end = new Label { Margin = new Thickness(0, -5, 0, 0) };

            StackLayout stack = new StackLayout { Children = { start, end } };
            Grid.SetRow(stack, row);
            Grid.SetColumn(stack, 5);
            mainGrid.Children.Add(stack);

            RegisterElementName("lblStart" + row, start);
            RegisterElementName("lblEnd" + row, end);
        }

        /// <summary>
        /// Order matters here. The list must be computed before ShowDasha indexes it, and
        /// ControlBind runs before ShowDasha so that UpdateDasha's per-row contexts replace the
        /// view model on the labels, not the other way round. An exception skips the remaining
        /// steps and is logged with the suffix " init".
        /// </summary>
        void init()
        {
            try
            {
                dasha = DashaManager.CalculateDasha(AppManager.MyInfo);
                ControlBind();
                ShowDasha();
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " init");
            }
        }

        /// <summary>
        /// Gives the two navigation buttons and all 36 level labels the current view model as
        /// context. For the labels this lasts only until UpdateDasha assigns each one a part of a
        /// dasha entry. The buttons keep it.
        /// </summary>
        private void ControlBind()
        {
            btnPrevious.BindingContext = _DashaVM;
            btnNext.BindingContext = _DashaVM;
            lblMD1.BindingContext = _DashaVM;
            lblMD2.BindingContext = _DashaVM;
            lblMD3.BindingContext = _DashaVM;
            lblMD4.BindingContext = _DashaVM;
            lblMD5.BindingContext = _DashaVM;
            lblMD6.BindingContext = _DashaVM;
            lblMD7.BindingContext = _DashaVM;
            lblMD8.BindingContext = _DashaVM;
            lblMD9.BindingContext = _DashaVM;

            lblAD1.BindingContext = _DashaVM;
            lblAD2.BindingContext = _DashaVM;
            lblAD3.BindingContext = _DashaVM;
            lblAD4.BindingContext = _DashaVM;
            lblAD5.BindingContext = _DashaVM;
            lblAD6.BindingContext = _DashaVM;
            lblAD7.BindingContext = _DashaVM;
            lblAD8.BindingContext = _DashaVM;
            lblAD9.BindingContext = _DashaVM;

            lblPD1.BindingContext = _DashaVM;
            lblPD2.BindingContext = _DashaVM;
            lblPD3.BindingContext = _DashaVM;
            lblPD4.BindingContext = _DashaVM;
            lblPD5.BindingContext = _DashaVM;
            lblPD6.BindingContext = _DashaVM;
            lblPD7.BindingContext = _DashaVM;
            lblPD8.BindingContext = _DashaVM;
            lblPD9.BindingContext = _DashaVM;

            lblSD1.BindingContext = _DashaVM;
            lblSD2.BindingContext = _DashaVM;
            lblSD3.BindingContext = _DashaVM;
            lblSD4.BindingContext = _DashaVM;
            lblSD5.BindingContext = _DashaVM;
            lblSD6.BindingContext = _DashaVM;
            lblSD7.BindingContext = _DashaVM;
            lblSD8.BindingContext = _DashaVM;
            lblSD9.BindingContext = _DashaVM;
        }

        /// <summary>
        /// Binds the page. Row n gets the four level objects of dasha[curYearNo + n - 1] as the
        /// contexts of its MD, AD, PD and SD labels. The guard checks that the list is non-empty
        /// and curYearNo is a valid index, but the reads reach curYearNo + 8, so nine entries from
        /// curYearNo are needed. For example, curYearNo 6 binds rows 1 to 9 to entries 6 through
        /// 14.
        /// </summary>
        private void UpdateDasha()
        {
            if (dasha.Count > 0 && curYearNo < dasha.Count)
            {
                DateTime curDate = Convert.ToDateTime(dasha[curYearNo].startDt);
                lblMD1.BindingContext = dasha[curYearNo].mahaDasha;
                lblAD1.BindingContext = dasha[curYearNo].antarDasha;
                lblPD1.BindingContext = dasha[curYearNo].prytDasha;
                lblSD1.BindingContext = dasha[curYearNo].sookshamDasha;

                lblMD2.BindingContext = dasha[curYearNo+1].mahaDasha;
                lblAD2.BindingContext = dasha[curYearNo+1].antarDasha;
                lblPD2.BindingContext = dasha[curYearNo + 1].prytDasha;
                lblSD2.BindingContext = dasha[curYearNo + 1].sookshamDasha;

                lblMD3.BindingContext = dasha[curYearNo + 2].mahaDasha;
                lblAD3.BindingContext = dasha[curYearNo + 2].antarDasha;
                lblPD3.BindingContext = dasha[curYearNo + 2].prytDasha;
                lblSD3.BindingContext = dasha[curYearNo + 2].sookshamDasha;

                lblMD4.BindingContext = dasha[curYearNo+3].mahaDasha;
                lblAD4.BindingContext = dasha[curYearNo+3].antarDasha;
                lblPD4.BindingContext = dasha[curYearNo + 3].prytDasha;
                lblSD4.BindingContext = dasha[curYearNo + 3].sookshamDasha;

                lblMD5.BindingContext = dasha[curYearNo+4].mahaDasha;
                lblAD5.BindingContext = dasha[curYearNo+4].antarDasha;
                lblPD5.BindingContext = dasha[curYearNo + 4].prytDasha;
                lblSD5.BindingContext = dasha[curYearNo + 4].sookshamDasha;

                lblMD6.BindingContext = dasha[curYearNo+5].mahaDasha;
                lblAD6.BindingContext = dasha[curYearNo+5].antarDasha;
                lblPD6.BindingContext = dasha[curYearNo + 5].prytDasha;
                lblSD6.BindingContext = dasha[curYearNo + 5].sookshamDasha;

                lblMD7.BindingContext = dasha[curYearNo+6].mahaDasha;
                lblAD7.BindingContext = dasha[curYearNo+6].antarDasha;
                lblPD7.BindingContext = dasha[curYearNo + 6].prytDasha;
                lblSD7.BindingContext = dasha[curYearNo + 6].sookshamDasha;

                lblMD8.BindingContext = dasha[curYearNo+7].mahaDasha;
                lblAD8.BindingContext = dasha[curYearNo+7].antarDasha;
                lblPD8.BindingContext = dasha[curYearNo + 7].prytDasha;
                lblSD8.BindingContext = dasha[curYearNo + 7].sookshamDasha;

                lblMD9.BindingContext = dasha[curYearNo+8].mahaDasha;
                lblAD9.BindingContext = dasha[curYearNo+8].antarDasha;
                lblPD9.BindingContext = dasha[curYearNo + 8].prytDasha;
                lblSD9.BindingContext = dasha[curYearNo + 8].sookshamDasha;
            }
        }

        /// <summary>
        /// Refreshes everything for the current curYearNo. Although declared async void, it
        /// contains no await, so it runs to completion inside its caller before the caller
        /// continues. Exceptions are logged with the tag " 172 ShowDasha".
        /// </summary>
        async void ShowDasha()
        {
            try
            {
                Thread.Sleep(100);

                // The period labels show the range of the entry at curYearNo, the one bound to row
                // 1.
                DateTime sDate = dasha[curYearNo].startDt;
                DateTime eDate = dasha[curYearNo].endDt;
                lblstartDt.Text = sDate.ToString("dd-MMM-yyyy");
                lblEndDt.Text = eDate.ToString("dd-MMM-yyyy");
                // The view model is read again from BindingContext on every call, so a context
                // assigned after construction is picked up here. If the context is not a DashaVM,
                // the view model is not updated on this call.
                _DashaVM = this.BindingContext as DashaVM;
                if (_DashaVM != null)
                {
                    // Hands the view model the same list instance together with the index, so both
                    // refer to the same entries.
                    _DashaVM.Dasha = dasha;
                    _DashaVM.CurrentYearNo = curYearNo;
                }

                UpdateDasha();

                // This runs after UpdateDasha. If a box changes state here, its handler writes the
                // flag back and calls UpdateDasha again. A false DashaSPS cannot leave chkboxSPS
                // cleared: if the box was checked, its handler re-checks it and sets DashaSPS back
                // to true.
                chkboxsign.IsChecked = AppManager.DashaSignification;
                chkboxSPS.IsChecked = AppManager.DashaSPS;
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 172 ShowDasha");
            }
        }

        /// <summary>
        /// Advances the page by three entries through ShowDasha and updates both button
        /// visibilities. Exceptions are logged with the tag " 198 NextDasha".
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Paging moves three entries at a time. Next only advances while a full page of
                // nine entries remains after the step.
                if (curYearNo < (dasha.Count - 11))
                {
                    this.IsBusy = true;
                    curYearNo += 3;
                    ShowDasha();

                    // After a forward step, curYearNo is at least 3, so Previous can always step
                    // back from here.
                    btnPrevious.IsVisible = true;
                }

                // Next is hidden once a further step would leave fewer than nine entries. With 20
                // entries, that happens at index 9 (0, 3, 6, 9).
                if (curYearNo >= (dasha.Count - 11))
                {
                    btnNext.IsVisible = false;
                }
                // IsBusy is also cleared here, so it ends false even when no step was taken.
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 198 NextDasha");
            }
        }

        /// <summary>
        /// Steps the page back by three entries when at least three lie before it, then redisplays
        /// and re-shows Next. Exceptions are logged with the tag " 222 PreviousDasha".
        /// </summary>
        private void btnPrevious_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (curYearNo >= 3)
                {
                    this.IsBusy = true;
                    curYearNo = curYearNo - 3;
                    ShowDasha();

                    btnNext.IsVisible = true;
                }

                // Hides Previous once row 1 shows the first entry. Starting from 9, three clicks
                // give 6, 3 and 0, and the third click hides the button.
                if (curYearNo <= 0)
                {
                    btnPrevious.IsVisible = false;
                }
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 222 PreviousDasha");
            }
        }

        /// <summary>
        /// Copies the Sig box state into the static AppManager.DashaSignification, which ShowDasha
        /// reads back later. It then calls UpdateDasha to reassign the row contexts.
        /// </summary>
        private void chkboxsign_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                this.IsBusy = true;

                if (chkboxsign.IsChecked == true)
                    AppManager.DashaSignification = true;
                else
                    AppManager.DashaSignification = false;

                UpdateDasha();
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 246 PreviousDasha");
            }
        }

        /// <summary>
        /// Keeps the SPS box, both radio buttons and the AppManager SPS/KP flags consistent.
        /// Checking the box selects SPS mode. Unchecking it is undone: the box is checked again,
        /// rbtnSPS is checked and the flags return to SPS, so both paths end with DashaSPS true and
        /// DashaKP false.
        /// </summary>
        private void chkboxSPS_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                this.IsBusy = true;

                if (chkboxSPS.IsChecked == true)
                {
                    AppManager.DashaSPS = true;
                    AppManager.DashaKP = false;

                    // Each handler is detached around its programmatic change. Otherwise
                    // rbtnSPS_Checked or rbtnKP_Checked would run and set chkboxSPS and the other
                    // radio in turn, chaining the three handlers into one another.
                    rbtnSPS.CheckedChanged -= rbtnSPS_Checked;
                    rbtnSPS.IsChecked = true;
                    rbtnSPS.CheckedChanged += rbtnSPS_Checked;

                    rbtnKP.CheckedChanged -= rbtnKP_Checked;
                    rbtnKP.IsChecked = false;
                    rbtnKP.CheckedChanged += rbtnKP_Checked;
                }
                else
                {
                    // Re-checks the box without re-entering this handler, so SPS cannot be
                    // switched off from the check box.
                    chkboxSPS.CheckedChanged -= chkboxSPS_CheckedChanged;
                    chkboxSPS.IsChecked = true;
                    chkboxSPS.CheckedChanged += chkboxSPS_CheckedChanged;

                    rbtnSPS.CheckedChanged -= rbtnSPS_Checked;
                    rbtnSPS.IsChecked = true;
                    rbtnSPS.CheckedChanged += rbtnSPS_Checked;
                    AppManager.DashaKP = false;
                    AppManager.DashaSPS = true;
                }

                UpdateDasha();
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 249 PreviousDasha");
            }
        }

        /// <summary>
        /// Acts only when the SPS radio becomes checked. It sets the SPS flag, clears KP, checks
        /// chkboxSPS and unchecks rbtnKP with their handlers detached, then rebinds. When the radio
        /// becomes unchecked, only IsBusy is touched.
        /// </summary>
        private void rbtnSPS_Checked(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                this.IsBusy = true;

                if (rbtnSPS.IsChecked == true)
                {
                    AppManager.DashaSPS = true;
                    AppManager.DashaKP = false;

                    chkboxSPS.CheckedChanged -= chkboxSPS_CheckedChanged;
                    chkboxSPS.IsChecked = true;
                    chkboxSPS.CheckedChanged += chkboxSPS_CheckedChanged;

                    rbtnKP.CheckedChanged -= rbtnKP_Checked;
                    rbtnKP.IsChecked = false;
                    rbtnKP.CheckedChanged += rbtnKP_Checked;

                    UpdateDasha();
                }
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 249 PreviousDasha");
            }
        }

        /// <summary>
        /// The KP counterpart of rbtnSPS_Checked. It sets DashaKP, clears DashaSPS, and unchecks
        /// both the SPS box and the SPS radio without raising their handlers. Unchecking the KP
        /// radio only toggles IsBusy.
        /// </summary>
        private void rbtnKP_Checked(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                this.IsBusy = true;

                if (rbtnKP.IsChecked == true)
                {
                    AppManager.DashaKP = true;
                    AppManager.DashaSPS = false;

                    chkboxSPS.CheckedChanged -= chkboxSPS_CheckedChanged;
                    chkboxSPS.IsChecked = false;
                    chkboxSPS.CheckedChanged += chkboxSPS_CheckedChanged;

                    rbtnSPS.CheckedChanged -= rbtnSPS_Checked;
                    rbtnSPS.IsChecked = false;
                    rbtnSPS.CheckedChanged += rbtnSPS_Checked;

                    UpdateDasha();
                }
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                logger.log(ex.Message + " 249 PreviousDasha");
            }
        }

        /// <summary>
        /// Works out a date pair for the tapped MD row, always from the entry at curYearNo. Case k
        /// starts at y2.startDt advanced by the durations of mahaDasha through mahaDasha(k-1), and
        /// ends mahaDasha(k).durinYears later. Each loop pass adds one year with AddYears. Any
        /// exception is swallowed by the empty catch.
        /// </summary>
        private void MahaDasha_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The ClassId holds the row index "0" to "8", set in AddDashaCell. It is used both
                // to pick the case and, plus one, to find lblStartN and lblEndN by name.
                string pName = ((Label)sender).ClassId;
                Label lbl1 = (Label)this.FindByName("lblStart" + (Convert.ToInt32(pName) + 1));
                Label lbl2 = (Label)this.FindByName("lblEnd" + (Convert.ToInt32(pName) + 1));
                // The dates are computed on the object returned by Clone; only its startDt and
                // endDt are assigned.
                dashaYear y2 = dasha[curYearNo];
                dashaYear y = (dashaYear)y2.Clone();

                switch (pName)
                {
                    // Row 1 starts at the entry's own start. With startDt 1-Jan-2000 and
                    // mahaDasha.durinYears 6, endDt becomes 1-Jan-2006.
                    case "0":
                        y.startDt = y2.startDt;
                        y.endDt = y2.startDt;

                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }

                        break;
                    // Row 2 starts after the first duration and lasts mahaDasha1's. With durations
                    // 6 and 10 from 1-Jan-2000, the range is 1-Jan-2006 to 1-Jan-2016.
                    case "1":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    // Each later case repeats the pattern with one more preceding duration added
                    // to the start. Here mahaDasha and mahaDasha1 are summed for the start, and
                    // mahaDasha2 is added for the end.
                    case "2":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "3":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha3.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "4":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha3.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha4.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "5":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha3.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha4.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha5.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "6":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha3.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha4.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha5.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha6.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "7":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha3.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha4.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha5.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha6.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha7.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    // Row 9 starts after the eight durations mahaDasha through mahaDasha7 and ends
                    // mahaDasha8.durinYears later.
                    case "8":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha1.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha2.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha3.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha4.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha5.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha6.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        for (int i = 0; i < y2.mahaDasha7.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < y2.mahaDasha8.durinYears; i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                }

                // Takes the span in days, rounds it to an int, then divides by 100 with truncating
                // integer division. For 1-Jan-2000 to 1-Jan-2006 this gives 2192 / 100 = 21.
                int dashaDaysSpan = Convert.ToInt32((y.endDt - y.startDt).TotalDays) / 100;
                // The chained assignment sets both dates to the end moved back by that many days,
                // so the start and end labels show the same date: 11-Dec-2005 in the example
                // above.
                y.endDt = y.startDt = y.endDt.AddDays(-dashaDaysSpan);

                // Only reached when every step above succeeded, so an exception earlier leaves
                // both labels as they were.
                lbl1.Text = y.startDt.ToString("dd-MMM-yyyy");
                lbl2.Text = y.endDt.ToString("dd-MMM-yyyy");
            }
            catch { }
        }

        /// <summary>
        /// Works out a date pair for the tapped AD row from the entry at curYearNo. The AD name a
        /// comes from DashaLib2023.Dasha.antarDasha, given the entry's MD name and the row index.
        /// getDurinYear(m, a) then gives the number of years added for the end. Exceptions are
        /// swallowed.
        /// </summary>
        private void AntarDasha_Tapped(object sender, EventArgs e)
        {
            try
            {
                string pName = ((Label)sender).ClassId;
                Label lbl1 = (Label)this.FindByName("lblStart" + (Convert.ToInt32(pName) + 1));
                Label lbl2 = (Label)this.FindByName("lblEnd" + (Convert.ToInt32(pName) + 1));
                dashaYear y2 = dasha[curYearNo];
                dashaYear y = (dashaYear)y2.Clone();

                // m is the MD name of the entry at curYearNo, whichever row was tapped. It is read
                // from the clone.
                string m = y.mahaDasha.dasha;
                string a = "";

                switch (pName)
                {
                    // Row 1 starts at the entry start and ends after the years that getDurinYear
                    // returns for the AD at index 0.
                    case "0":
                        y.startDt = y2.startDt;
                        y.endDt = y2.startDt;
                        a = DashaLib2023.Dasha.antarDasha(m, 0);
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }

                        break;
                    // Rows 2 to 9 all start at the entry start plus mahaDasha.durinYears years;
                    // only the end differs, through the AD picked by index. With 1-Jan-2000 and 6
                    // years, each of these rows starts on 1-Jan-2006.
                    case "1":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 1);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "2":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 2);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "3":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 3);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "4":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 4);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "5":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 5);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "6":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 6);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "7":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 7);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "8":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        a = DashaLib2023.Dasha.antarDasha(m, 8);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(m, a); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                }

                // The same collapse as in MahaDasha_Tapped. A 3-year range from 1-Jan-2006 is 1096
                // days, which gives 10, so both labels show 22-Dec-2008.
                int dashaDaysSpan = Convert.ToInt32((y.endDt - y.startDt).TotalDays) / 100;
                y.endDt = y.startDt = y.endDt.AddDays(-dashaDaysSpan);

                lbl1.Text = y.startDt.ToString("dd-MMM-yyyy");
                lbl2.Text = y.endDt.ToString("dd-MMM-yyyy");
            }
            catch { }
        }

        /// <summary>
        /// Works out a date pair for the tapped PD row. p comes from
        /// DashaLib2023.Dasha.prytantarDasha, given the entry's MD and AD names and the row index.
        /// getDurinYear(a, p) sets the years added for the end. Start dates follow the
        /// AntarDasha_Tapped rule: row 1 at the entry start, rows 2 to 9 after mahaDasha.durinYears
        /// years. Exceptions are swallowed.
        /// </summary>
        private void PrytAntarDasha_Tapped(object sender, EventArgs e)
        {
            try
            {
                string pName = ((Label)sender).ClassId;
                Label lbl1 = (Label)this.FindByName("lblStart" + (Convert.ToInt32(pName) + 1));
                Label lbl2 = (Label)this.FindByName("lblEnd" + (Convert.ToInt32(pName) + 1));
                dashaYear y2 = dasha[curYearNo];
                dashaYear y = (dashaYear)y2.Clone();

                string m = y2.mahaDasha.dasha;
                string a = y2.antarDasha.dasha;
                string p = "";

                switch (pName)
                {
                    // Row 1: the end is the entry start plus getDurinYear(a, p) years for the PD
                    // at index 0.
                    case "0":
                        y.startDt = y2.startDt;
                        y.endDt = y2.startDt;
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 0);
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }

                        break;
                    // Rows 2 to 9 share the start at the entry start plus the MD duration. Only
                    // the PD chosen by the index changes the end.
                    case "1":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 1);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "2":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 2);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "3":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 3);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "4":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 4);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "5":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 5);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "6":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 6);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "7":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 7);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "8":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        p = DashaLib2023.Dasha.prytantarDasha(m, a, 8);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(a, p); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                }

                // A span under 100 days divides to 0, so both labels then show the computed end
                // date unchanged.
                int dashaDaysSpan = Convert.ToInt32((y.endDt - y.startDt).TotalDays) / 100;
                y.endDt = y.startDt = y.endDt.AddDays(-dashaDaysSpan);

                lbl1.Text = y.startDt.ToString("dd-MMM-yyyy");
                lbl2.Text = y.endDt.ToString("dd-MMM-yyyy");
            }
            catch { }
        }

        /// <summary>
        /// Works out a date pair for a tapped SD cell from the entry's MD, AD and PD names.
        /// sookshamDasha returns s for the index, and getDurinYear(p, s) gives the years added for
        /// the end. Start dates use the same rule as the AD and PD handlers. The label names are
        /// built from the ClassId as it stands, without adding one.
        /// </summary>
        private void SookshamDasha_Tapped(object sender, EventArgs e)
        {
            try
            {
                string pName = ((Label)sender).ClassId;
                Label lbl1 = (Label)this.FindByName("lblStart" + pName);
                Label lbl2 = (Label)this.FindByName("lblEnd" + pName);
                dashaYear y2 = dasha[curYearNo];
                dashaYear y = (dashaYear)y2.Clone();

                string m = y2.mahaDasha.dasha;
                string a = y2.antarDasha.dasha;
                string p = y2.prytDasha.dasha;
                string s = "";

                switch (pName)
                {
                    // Index 0: the range starts at the entry start.
                    case "0":
                        y.startDt = y2.startDt;
                        y.endDt = y2.startDt;
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 0);
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }

                        break;
                    // Indexes 1 to 8 start after mahaDasha.durinYears years. The end adds the
                    // years that getDurinYear gives for the SD at that index.
                    case "1":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 1);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "2":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 2);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "3":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 3);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "4":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 4);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "5":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 5);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "6":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 6);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "7":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 7);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                    case "8":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        s = DashaLib2023.Dasha.sookshamDasha(m, a, p, 8);
                        y.endDt = y.startDt;
                        for (int i = 0; i < DashaLib2023.Dasha.getDurinYear(p, s); i++)
                        {
                            y.endDt = y.endDt.AddYears(1);
                        }
                        break;
                }

                // Same final step as the other cell handlers: both dates become the end less one
                // hundredth of the span in days.
                int dashaDaysSpan = Convert.ToInt32((y.endDt - y.startDt).TotalDays) / 100;
                y.endDt = y.startDt = y.endDt.AddDays(-dashaDaysSpan);
                
                lbl1.Text = y.startDt.ToString("dd-MMM-yyyy");
                lbl2.Text = y.endDt.ToString("dd-MMM-yyyy");
            }
            catch { }
        }

        /// <summary>
        /// Opens a Dasha popup constructed with the current page index. PushAsync is not awaited,
        /// so the handler returns before the popup has finished opening.
        /// </summary>
        private void search_Clicked(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PushAsync(new Dasha(curYearNo));
        }

        /// <summary>
        /// Runs when the SD header label is tapped. Its ClassId is "3", so case "3" runs: the start
        /// is the entry start plus mahaDasha.durinYears years, the end is three days later, and the
        /// result goes into row 3's date labels.
        /// </summary>
        private void Sd_tapped(object sender, EventArgs e)
        {
            try
            {
                string pName = ((Label)sender).ClassId;
                Label lbl1 = (Label)this.FindByName("lblStart" + pName);
                Label lbl2 = (Label)this.FindByName("lblEnd" + pName);
                dashaYear y2 = dasha[curYearNo];
                dashaYear y = (dashaYear)y2.Clone();

                string m = y2.mahaDasha.dasha;
                string a = y2.antarDasha.dasha;
                string p = y2.prytDasha.dasha;
                string s = y2.sookshamDasha.dasha;

                switch (pName)
                {
                    // Cases add days, not years, to the end: case 0 and case 1 add one day, cases
                    // 2 to 7 add as many days as the case number, and case 8 adds nine.
                    case "0":
                        y.startDt = y2.startDt;
                        y.endDt = y2.startDt;
                        for (int i = 0; i < 1; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }

                        break;
                    case "1":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 1; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "2":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 2; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "3":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 3; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "4":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 4; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "5":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 5; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "6":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 6; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "7":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 7; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "8":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 9; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                }

                // A span of a few days divides to 0, so both labels show the end date. From
                // 1-Jan-2006 plus 3 days, both read 04-Jan-2006.
                int dashaDaysSpan = Convert.ToInt32((y.endDt - y.startDt).TotalDays) / 100;
                y.endDt = y.startDt = y.endDt.AddDays(-dashaDaysSpan);

                lbl1.Text = y.startDt.ToString("dd-MMM-yyyy");
                lbl2.Text = y.endDt.ToString("dd-MMM-yyyy");
            }
            catch { }
        }

        /// <summary>
        /// Runs when the PD header label is tapped. Its ClassId is "2", so case "2" runs: row 2's
        /// labels get a start at the entry start plus mahaDasha.durinYears years and an end two
        /// days later. The per-case day counts match Sd_tapped.
        /// </summary>
        private void Pd_tapped(object sender, EventArgs e)
        {
            try
            {
                string pName = ((Label)sender).ClassId;
                Label lbl1 = (Label)this.FindByName("lblStart" + pName);
                Label lbl2 = (Label)this.FindByName("lblEnd" + pName);
                dashaYear y2 = dasha[curYearNo];
                dashaYear y = (dashaYear)y2.Clone();

                switch (pName)
                {
                    case "0":
                        y.startDt = y2.startDt;
                        y.endDt = y2.startDt;
                        for (int i = 0; i < 1; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }

                        break;
                    case "1":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 1; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "2":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 2; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "3":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 3; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "4":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 4; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "5":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 5; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "6":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 6; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "7":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 7; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                    case "8":
                        y.startDt = y2.startDt;
                        for (int i = 0; i < y2.mahaDasha.durinYears; i++)
                        {
                            y.startDt = y.startDt.AddYears(1);
                        }
                        y.endDt = y.startDt;
                        for (int i = 0; i < 9; i++)
                        {
                            y.endDt = y.endDt.AddDays(1);
                        }
                        break;
                }
                // With 2 days the span is 2 / 100 = 0, so both labels show the end. From
                // 1-Jan-2006 that is 03-Jan-2006.
                int dashaDaysSpan = Convert.ToInt32((y.endDt - y.startDt).TotalDays) / 100;
                y.endDt = y.startDt = y.endDt.AddDays(-dashaDaysSpan);

                lbl1.Text = y.startDt.ToString("dd-MMM-yyyy");
                lbl2.Text = y.endDt.ToString("dd-MMM-yyyy");
            }
            catch { }
        }

        private void md_Tapped(object sender, EventArgs e)
        {
            string pName = ((Label)sender).ClassId;
            StackLayout lbl1 = (StackLayout)this.FindByName("stakMD" + pName);
            Label lbl = (Label)this.FindByName("lblMD" + pName);
        }

        private void ad_tapped(object sender, EventArgs e)
        {
            string pName = ((Label)sender).ClassId;
            StackLayout lbl1 = (StackLayout)this.FindByName("stakAD" + pName);
            Label lbl = (Label)this.FindByName("lblAD" + pName);
        }
    }
}
