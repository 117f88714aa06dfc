/*
 * Builds a twelve-box chart view from planet rows, giving each box a sign number and passing to
 * setPlanets the names of the planets whose zero-based Rashi falls in that box. Both constructors
 * size the layout, compute one centre point per box, optionally add a symbol legend for the
 * detailed chart type, and then call GenerateChart. GenerateChart numbers the boxes with
 * setRashiNo, places planets through setData and then positions the sign labels with
 * setRashiNosPositions. The first constructor draws the rows as given from the sign passed in. The
 * second overlays House, Rashi and Rashi_Name from navamsa or moon rows and starts from the sign
 * of the row in house 1. The view is its own binding context, so showPanel and blnShowCheckbox
 * notify the XAML through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Render;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
	/// <summary>
	/// Northchart1.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NorthChart1 : ContentView, INotifyPropertyChanged
	{
		/// <summary>
		/// Gets the get stack.
		/// </summary>
		/// <value>The get stack.</value>
		public RenderGrid getStack
		{
			// Returns the mainStack element itself, so callers work on the live view.
			get { return mainStack; }
		}

		/// <summary>
		/// The on drawing.
		/// </summary>
		public DrawImageHandler OnDrawing;


		

		/// <summary>
		/// The arrplanets.
		/// </summary>
		private string[] arrplanets;

		/// <summary>
		/// The height.
		/// </summary>
		private double height = 330;

		/// <summary>
		/// The width.
		/// </summary>
		private double width = 330;

		/// <summary>
		/// The fontsize.
		/// </summary>
		private double fontsize;

		/// <summary>
		/// The centerpoints.
		/// </summary>
		private double[,] centerpoints;

		/// <summary>
		/// Raises the property changed event.
		/// </summary>
		/// <param name="propertyname">Propertyname.</param>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
		{
			// CallerMemberName supplies the calling property's name, so the setters below pass no
			// argument; the event is raised only when a handler is attached.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
		}

		/// <summary>
		/// Occurs when property changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		bool _showPanel;

		/// <summary>
		/// Set from showHouse; the setter notifies on every assignment, even when the value is
		/// unchanged.
		/// </summary>
		public bool blnShowCheckbox
		{
			get { return _blnShowCheckBox; }
			set
			{
				_blnShowCheckBox = value;
				OnPropertyChanged();
			}
		}

		public bool showPanel
		{
			set
			{
				_showPanel = value;
				OnPropertyChanged();
			}
			get { return _showPanel; }
		}
		public int rotate = 0;

		/// <summary>
		/// The constructors' rashino parameter hides this field, so construction leaves it at -1;
		/// the starting sign they use is kept in rashinomain.
		/// </summary>
		public int rashino = -1;
		public bool isLalkitab = false;

		bool usesmallfont;

		public torsaTro.Gen_Classes.Tooltype type = Gen_Classes.Tooltype.lagnachart;

		/// <summary>
		/// The rows the chart was built from: the caller's own list in the first constructor, and
		/// the overlaid copies in the second.
		/// </summary>
		List<Dictionary<string, string>> lstmain;

		public EventHandler rotateChart;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:torsaTro.ContentViews.NorthChart1"/> class.
		/// </summary>
		/// <param name="lst">Lst.</param>
		/// <param name="Chartname">Chartname.</param>
		/// <param name="showHouse">If set to <c>true</c> show house.</param>
		/// <param name="cheight">Cheight.</param>
		/// <param name="cwidth">Cwidth.</param>
		/// <param name="charttype">Charttype.</param>
		/// <param name="changefont">If set to <c>true</c> changefont.</param>
		/// <param name="islalkitabchart">If set to <c>true</c> islalkitabchart.</param>
		public NorthChart1(List<Dictionary<string, string>> lst, int rashino, string Chartname, Boolean showHouse = false,
						  double cheight = 0, double cwidth = 0, Tooltype charttype = Tooltype.lagnachart,
						  Boolean changefont = false, bool islalkitabchart = false, bool blnHeadCenter = false) {
			// Must run first, because the named XAML elements used below are assigned only when
			// the component is initialised.
			InitializeComponent();
			arrplanets = clsAstroCalc.getPlanetNames();
			showPanel = showHouse;
			type = charttype;

			blnShowCheckbox = showHouse;

			// Without the house panel, the outer grid is fixed at 350 high.
			if (showHouse==false) {
				maingrid.HeightRequest = 350;
			}

			// The view binds to itself, so XAML bindings to showPanel and blnShowCheckbox resolve
			// against this instance.
			this.BindingContext = this;
			lstmain = lst;
			isLalkitab = islalkitabchart;

			// A positive cheight replaces the default 330 and pulls the chart up by 20; zero or
			// less keeps 330 and the XAML sizes.
			if (cheight > 0) {
				height = cheight;
				absolute.HeightRequest = cheight;
				imgchartT.HeightRequest = cheight;
				absolute.Margin = new Thickness(0, -20, 0, 0);
				imgchartT.Margin = new Thickness(10, 0, 0, 0);
			}


			// With no positive cwidth, the chart spans App.ScreenWidth and the image is 5
			// narrower; for example, a 360-wide screen gives an image request of 355.
			if (cwidth > 0) {
				width = cwidth;
				absolute.WidthRequest = cwidth;
				imgchartT.WidthRequest = cwidth;
				imgchartT.Margin = new Thickness(-10, 0, 0, 0);
			} else {
				width = App.ScreenWidth;
				absolute.WidthRequest = width;
				imgchartT.WidthRequest = width - 5;
			}

			// Font size grows with both sides: at 330 by 330 it is 330/35 + (330/35)/2 ≈ 9.43 +
			// 4.71 ≈ 14.14.
			if (changefont) {
				double fonth = width / 35;
				double fontw = height / 35;
				fontsize = fonth + (fontw / 2);
				usesmallfont = true;
			}

			// Holds one (x, y) point per box, indexed by the box number i that setData uses; at
			// 330 by 330, box 0 is at (165, 97.5) and box 6 at (165, 232.5).
			centerpoints = new double[12, 2]{{width /2, height/4 + 15},
				{width/4+ 15, height/8},
				{width/8, height/4},
				{width/4 + 15, height/2},
				{width/8, (height*0.75-15)},

				{width/4, height  - height/8},
				{width/2,   (height*0.75-15)},
				{(width*0.75-15),(height- height/8)},
				{width-width/8,   (height*0.75-15)},
				{(width*0.75-15),(height / 2)},
				{width-width/8, height/4},
				{(width*0.75) -1, height/8}
			};



			lblChartName.Text = Chartname;

			if (blnHeadCenter) {
				lblChartName.HorizontalTextAlignment = TextAlignment.Center;
			}

			// The detailed type adds symbol and abbreviation pairs; each abbreviation has a -5
			// left margin so it sits against its symbol.
			if (charttype == Tooltype.LagnaChartDetailed) {
				lblD.Text = clsLanguage.getLanguageString("D");
				lblM.Text = clsLanguage.getLanguageString("M");
				stkDetailed.IsVisible = true;

				Label val = new Label() { Text = "⁃" };
				val.TextColor = Color.Red;
				stkDetailed.Children.Add(val);

				val = new Label() { Text = "Ret" };
				val.Margin = new Thickness(-5, 0, 0, 0);
				stkDetailed.Children.Add(val);

				val = new Label() { Text = "☀" };
				stkDetailed.Children.Add(val);

				val = new Label() { Text = "Com" };
				val.Margin = new Thickness(-5, 0, 0, 0);
				stkDetailed.Children.Add(val);

				val = new Label() { Text = "✷" };
				val.TextColor = Color.Red;
				stkDetailed.Children.Add(val);


				val = new Label() { Text = "Deb" };
				val.Margin = new Thickness(-5, 0, 0, 0);
				stkDetailed.Children.Add(val);

				val = new Label() { Text = "＋" };
				val.TextColor = Color.Red;
				stkDetailed.Children.Add(val);


				val = new Label() { Text = "Exl" };
				val.Margin = new Thickness(-5, 0, 0, 0);
				stkDetailed.Children.Add(val);

				// The Degcheck preference read at the end of this constructor overwrites this
				// value.
				chkboxDeg.IsChecked = true;
			} else {
				// Other types hide the D and M labels and both checkboxes; only the degree box is
				// unchecked here.
				hidedmgChkbox();
			}

			lblChartName.TextColor = clsGen.headingColor;
			rashinomain = rashino;

			// Runs only after width, height and centerpoints are final, since the layout is
			// computed from them.
			GenerateChart(lst, rashino);

			// Runs after GenerateChart, so stored choices replace the checked state set above; a
			// missing key gives false.
			chkboxDeg.IsChecked = Preferences.Get("Degcheck", false);
			chkboxMin.IsChecked = Preferences.Get("MINcheck", false);
		}


		/// <summary>
		/// Builds a divisional chart by copying the lagna rows and taking each planet's House,
		/// Rashi and Rashi_Name from the matching navamsa or moon row.
		/// </summary>
		public NorthChart1(List<Dictionary<string, string>> lst, List<Dictionary<string, string>> lstNav, torsatro bd, int rashino, string Chartname, Boolean showHouse = false,
						  double cheight = 0, double cwidth = 0, Tooltype charttype = Tooltype.lagnachart,
						  Boolean changefont = false, bool islalkitabchart = false, bool blnHeadCenter = false, int navOrMoon = 0) {
			{
				InitializeComponent();
				arrplanets = clsAstroCalc.getPlanetNames();
				showPanel = showHouse;
				type = charttype;

				blnShowCheckbox = showHouse;

				if (showHouse == false) {
					maingrid.HeightRequest = 350;
				}


				this.BindingContext = this;

				clsAstroCalc calc = new clsAstroCalc();
				// A null or empty lstNav is computed from bd in the selected language: navOrMoon 0
				// asks for navamsa rows, and any other value asks for moon rows.
				if (lstNav == null || lstNav.Count <= 0) {
					lstNav = new List<Dictionary<string, string>>();

					if (navOrMoon == 0) {
						lstNav = calc.getNavamsaValues(bd, clsGen.getselectLangIndex(), 0);
					} else {
						lstNav = calc.getMoonValues(bd, clsGen.getselectLangIndex(), 0);
					}
				}

				// The planet name is read from "Planet" when navOrMoon is 1, and from "Planets"
				// otherwise.
				string filtertxt = "Planets";

				if (navOrMoon == 1) {
					filtertxt = "Planet";
				}

				// lstmain holds copies of the caller's rows, so the divisional House, Rashi and
				// Rashi_Name do not overwrite the lagna chart passed in.
				List<Dictionary<string, string>> lstmain = lst.Select(x => new Dictionary<string, string>(x)).ToList();

				foreach (Dictionary<string, string> dict in lstmain) {
					string planet = dict[("Planets")];

					// Contains is a substring test, so the first divisional row whose name
					// contains the lagna planet's name supplies the values; rows with no match
					// keep their lagna House, Rashi and Rashi_Name.
					if (lstNav.Any(x => x[filtertxt].Contains(planet))) {
						Dictionary<string, string> navDict = lstNav.Where(x => x[filtertxt].Contains(planet)).FirstOrDefault();
						if (navDict != null) {
							string house = navDict[("House")];
							string rashi = navDict[("Rashi")];
							string rashiName = navDict[("Rashi_Name")];

							dict[("House")] = house;
							dict[("Rashi")] = rashi;
							dict[("Rashi_Name")] = rashiName;
						}
					}
				}

				// The local of the same name hides the field until this assignment.
				this.lstmain = lstmain;
				// The chart starts at the sign of its own first house (the navamsa ascendant, or the
				// Moon in a moon chart).
				var first = lstmain.FirstOrDefault(x => x["House"] == "1");
				// Rashi is zero-based and rashino is one-based: a house-1 row with Rashi "4"
				// starts the chart at sign 5. Without such a row, the rashino passed in is used.
				if (first != null) rashino = Convert.ToInt32(first["Rashi"]) + 1;

				isLalkitab = islalkitabchart;

				// Sizing, font and centre points follow the same rules as in the first
				// constructor.
				if (cheight > 0) {
					height = cheight;
					absolute.HeightRequest = cheight;
					imgchartT.HeightRequest = cheight;
					absolute.Margin = new Thickness(0, -20, 0, 0);
					imgchartT.Margin = new Thickness(10, 0, 0, 0);
				}


				if (cwidth > 0) {
					width = cwidth;
					absolute.WidthRequest = cwidth;
					imgchartT.WidthRequest = cwidth;
					imgchartT.Margin = new Thickness(-10, 0, 0, 0);
				} else {
					width = App.ScreenWidth;
					absolute.WidthRequest = width;
					imgchartT.WidthRequest = width - 5;
				}

				if (changefont) {
					double fonth = width / 35;
					double fontw = height / 35;
					fontsize = fonth + (fontw / 2);
					usesmallfont = true;
				}

				centerpoints = new double[12, 2]{{width /2, height/4 + 15},
				{width/4+ 15, height/8},
				{width/8, height/4},
				{width/4 + 15, height/2},
				{width/8, (height*0.75-15)},

				{width/4, height  - height/8},
				{width/2,   (height*0.75-15)},
				{(width*0.75-15),(height- height/8)},
				{width-width/8,   (height*0.75-15)},
				{(width*0.75-15),(height / 2)},
				{width-width/8, height/4},
				{(width*0.75) -1, height/8}
			};



				lblChartName.Text = Chartname;

				if (blnHeadCenter) {
					lblChartName.HorizontalTextAlignment = TextAlignment.Center;
				}

				if (charttype == Tooltype.LagnaChartDetailed) {
					lblD.Text = clsLanguage.getLanguageString("D");
					lblM.Text = clsLanguage.getLanguageString("M");
					stkDetailed.IsVisible = true;

					Label val = new Label() { Text = "⁃" };
					val.TextColor = Color.Red;
					stkDetailed.Children.Add(val);

					val = new Label() { Text = "Ret" };
					val.Margin = new Thickness(-5, 0, 0, 0);
					stkDetailed.Children.Add(val);

					val = new Label() { Text = "☀" };
					stkDetailed.Children.Add(val);

					val = new Label() { Text = "Com" };
					val.Margin = new Thickness(-5, 0, 0, 0);
					stkDetailed.Children.Add(val);

					val = new Label() { Text = "✷" };
					val.TextColor = Color.Red;
					stkDetailed.Children.Add(val);


					val = new Label() { Text = "Deb" };
					val.Margin = new Thickness(-5, 0, 0, 0);
					stkDetailed.Children.Add(val);

					val = new Label() { Text = "＋" };
					val.TextColor = Color.Red;
					stkDetailed.Children.Add(val);


					val = new Label() { Text = "Exl" };
					val.Margin = new Thickness(-5, 0, 0, 0);
					stkDetailed.Children.Add(val);

					chkboxDeg.IsChecked = true;
				} else {
					hidedmgChkbox();
				}

				lblChartName.TextColor = clsGen.headingColor;
				rashinomain = rashino;

				// Draws from the copies, not from lst.
				GenerateChart(lstmain, rashino, true);
			}

			// After the build, the degree and minute checkboxes are hidden and cleared whatever
			// the chart type, and no preferences are read.
			chkboxDeg.IsVisible = false;
			chkboxMin.IsVisible = false;
			chkboxDeg.IsChecked = false;
			chkboxMin.IsChecked = false;

		}

		/// <summary>
		/// GenerateChart replaces this with an empty list on each build.
		/// </summary>
		List<Label> lstDeginlbl = new List<Label>();
		/// <summary>
		/// Holds the starting sign the chart was last generated from.
		/// </summary>
		private int rashinomain;


		private bool _blnShowCheckBox;
		/// <summary>
		/// Generates the chart.
		/// </summary>
		/// <param name="lst">Lst.</param>
		/// <param name="rashino">Rashino.</param>
		private void GenerateChart(List<Dictionary<string, string>> lst, int rashino, bool blnNavamsa = false) {
			lstDeginlbl = new List<Label>();
			// setRashiNo and setData both count signs up from the same rashino with the same wrap,
			// so each box's number matches its planets.
			setRashiNo(rashino);
			setData(lst, rashino, blnNavamsa);
			setRashiNosPositions();
		}

		/// <summary>
		/// Hides the CHK box.
		/// </summary>
		private void hidedmgChkbox() {
			lblD.IsVisible = false;
			lblM.IsVisible = false;
			chkboxDeg.IsVisible = false;
			chkboxMin.IsVisible = false;
			chkboxDeg.IsChecked = false;
		}


		/// <summary>
		/// Sets the rashi no.
		/// </summary>
		/// <param name="no">No.</param>
		public void setRashiNo(int no) {
			// Any exception, such as a missing label, ends the loop unreported and leaves the
			// remaining labels as they were.
			try {
				// Labels lblhouse1 to lblhouse12 get consecutive sign numbers that wrap past 12:
				// starting at 11 gives 11, 12, 1, 2 … 10.
				for (int i = 0; i < 12; i++) {
					if (no > 12)
						no = no - 12;
					Label lbl = (Label)this.FindByName("lblhouse" + (i + 1).ToString());
					lbl.Text = no.ToString();
					no += 1;
				}
			} catch (Exception) {

			}
		}

		/// <summary>
		/// Sets the rashi nos layout bounds.
		/// </summary>
		private void setRashiNosPositions() {
			// Away from the default 330 width, every label shifts 5 to the left.
			int widthCrorrection = 0;
			if (width != 330) {
				widthCrorrection = -5;
			}
			// Positions are fixed offsets added to fractions of width and height: at 330 by 330,
			// lblhouse1 lands at (158, 130) and lblhouse2 at (140, 5).
			AbsoluteLayout.SetLayoutBounds(lblhouse1, new Rectangle(width / 2 - 7 + widthCrorrection, height / 2 - 35, lblhouse1.HeightRequest, lblhouse1.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse2, new Rectangle(width / 2 - 25 + widthCrorrection, 5, lblhouse2.HeightRequest, lblhouse2.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse3, new Rectangle(width / 4 - 10 + widthCrorrection, (height) / 4, lblhouse3.HeightRequest, lblhouse3.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse4, new Rectangle(width / 2 - 25 + widthCrorrection, height / 2 - 12, lblhouse4.HeightRequest, lblhouse4.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse5, new Rectangle(width / 4 - 10 + widthCrorrection, height / 1.5, lblhouse5.HeightRequest, lblhouse5.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse6, new Rectangle(width / 2 - 20 + widthCrorrection, height - 35, lblhouse6.HeightRequest, lblhouse6.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse7, new Rectangle(width / 2 - 10 + widthCrorrection, height / 2 + 5, lblhouse7.HeightRequest, lblhouse7.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse8, new Rectangle(width / 2 + 10 + widthCrorrection, height - 35, lblhouse8.HeightRequest, lblhouse8.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse9, new Rectangle(width / 1.5 + 20 + widthCrorrection, height / 1.5, lblhouse9.HeightRequest, lblhouse9.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse10, new Rectangle(width / 2 + 12 + widthCrorrection, height / 2 - 10, lblhouse10.HeightRequest, lblhouse10.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse11, new Rectangle(width / 1.5 + 25 + widthCrorrection, height / 4, lblhouse11.HeightRequest, lblhouse11.WidthRequest));
			AbsoluteLayout.SetLayoutBounds(lblhouse12, new Rectangle(width / 2 + 10 + widthCrorrection, 5, lblhouse12.HeightRequest, lblhouse12.WidthRequest));
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="lst">Lst.</param>
		/// <param name="staringindex">Staringindex.</param>
		private void setData(List<Dictionary<string, string>> lst, int staringindex, bool blnNavamsa = false) {

			var imglength = lst.Count;
			var globleorigin_X = centerpoints[0, 0];
			var globleorigin_Y = centerpoints[0, 1];

			// Box i takes sign staringindex, wrapping past 12; with staringindex 11, box 2 holds
			// sign 1 and therefore the rows with Rashi "0".
			for (int i = 0; i < 12; i++) {
				if (staringindex > 12)
					staringindex = staringindex - 12;

				List<Dictionary<string, string>> filteredlst_1;

				// Rashi is zero-based in the lagna and the divisional rows alike. With staringindex
				// 3, box 0 takes Rashi "2".
				filteredlst_1 = lst.Where(px => (px["Rashi"]) == ((staringindex - 1).ToString())).ToList();

				// Collects, in list order, the Planets name of every row in that sign.
				var lstplanets = new List<string>();
				filteredlst_1.ForEach(delegate (Dictionary<string, string> xp) {
					lstplanets.Add(xp["Planets"]);
				});

				// Empty boxes skip setPlanets; otherwise every name found is passed as an array
				// for box i.
				if (lstplanets.Count > 0) {
					if (lstplanets.Count > 1) {
						setPlanets(i, lstplanets.ToArray());
					} else {
						setPlanets(i, new string[1] { lstplanets[0] });
					}
				}
				staringindex++;
			}
		}
	}
}
