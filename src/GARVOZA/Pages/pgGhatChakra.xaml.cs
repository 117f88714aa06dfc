/*
 * Builds, entirely in code, a page that shows Ghat Chakra results for a birth record: panchang
 * items and planet positions. Open turns the shared current birth record into a CtrlBirthdetails
 * and creates the page with an empty CtrlGhat. When a record exists, Open then starts callApis.
 * callApis, and the QuickShow overlay's ChangeData event, run getChakra, which has the nested
 * CtrlGhat.loadData fetch two service results and then copies them into labels through setDetails
 * and setGhat. The fields birthDetails, ctrlGhat and ghatchk hold the state those steps share.
 * setDetails must run before setGhat because only setDetails points ghatchk at the latest data.
 */
using torsaTro.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVOZA.ViewModels;
using System;
using torsaTro.ContentViews;
using GARVOZA.ContentViews;
using torsaTro;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;

namespace GARVOZA.Pages {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgGhatChakra : ContentPage {

		private Grid mainGrid;
		private vBasicDetails vbasic;
		private ScrollView mainscrollviwer;
		private StackLayout mainStack;
		private Label lblname;
		private Label lblBirthDate;
		private Label lblBirthPlace;
		private Label lblLatitude;
		private Label lblLongitude;
		private Label lblTimezone;
		private Label lblGhatMonth;
		private Label lblGhatTithi;
		private Label lblGhatDay;
		private Label lblGhatNak;
		private Label lblGhatYoga;
		private Label lblGhatKaran;
		private Label lblGhatPrahar;
		private Label lblGhatVarg;
		private Label lblGhatLagan;
		private Label lblGhatSun;
		private Label lblGhatMoon;
		private Label lblGhatMars;
		private Label lblGhatMer;
		private Label lblGhatJup;
		private Label lblGhatVen;
		private Label lblGhatSat;
		private Label lblGhatRah;
		private ActivityIndicator activity;
		private QuickShow Quickshow;

		/// <summary>
		/// Input for every load. getChakra passes it unchanged to loadData, so a reload from
		/// QuickShow uses the same person and place.
		/// </summary>
		private CtrlBirthdetails birthDetails;
		/// <summary>
		/// Latest loaded result. getChakra replaces it on each load, even when that load reports an
		/// error.
		/// </summary>
		private CtrlGhat ctrlGhat;
		/// <summary>
		/// The result the labels actually show. setGhat reads this field, not ctrlGhat.
		/// </summary>
		private CtrlGhat ghatchk;

		/// <summary>
		/// Shows the chart for the given birth details and already loaded chart data.
		/// </summary>
		/// <param name="vg"></param>
		/// <param name="gt"></param>
		public pgGhatChakra (CtrlBirthdetails vg, CtrlGhat gt) {
			// The global indicator covers only the synchronous build and fill, and is stopped
			// again before the constructor returns.
			torsaTro.Gen_Classes.clsGen.startindicator ();
			InitializeComponent ();

			birthDetails = vg;
			ctrlGhat = gt;

			// setDetails must come first because it sets ghatchk, which setGhat reads. From Open
			// the CtrlGhat is still empty, so the labels start without text.
			setDetails ();
			setGhat ();

			torsaTro.Gen_Classes.clsGen.stopindicator ();
		}

		/// <summary>
		/// The page for the birth record the horoscope pages show (clsAstroCalc.currentBirthdta,
		/// latitude "28.40N" as 28°40'), its values loaded by callApis; index is its tab in horoscopePage.
		/// </summary>
		public static pgGhatChakra Open (int index) {
			// When this is null the page is built from an empty CtrlBirthdetails and no data is
			// loaded.
			var bd = torsaTro.AstroClasses.clsAstroCalc.currentBirthdta;
			var vg = new CtrlBirthdetails ();
			if (bd != null) {
				// Reads a "DD.MM" value with a hemisphere letter. For "28.40N", v = 28.40 and d =
				// 28, giving 28 + 0.40*100/60 ≈ 28.667. A trailing S or W in either case negates
				// the result, so "77.12W" gives -77.2. Invariant culture keeps the dot as the
				// separator whatever the device locale.
				Func<string, double> deg = s => { double v = Convert.ToDouble (s.Substring (0, s.Length - 1), System.Globalization.CultureInfo.InvariantCulture); double d = Math.Truncate (v); return (d + (v - d) * 100 / 60) * ("SsWw".Contains (s.Substring (s.Length - 1)) ? -1 : 1); };
				vg = new CtrlBirthdetails { message = bd.Name, dDate = new DateTime (Convert.ToInt32 (bd.Year), Convert.ToInt32 (bd.Month), Convert.ToInt32 (bd.Date)), dTime = new DateTime (2000, 1, 1, Convert.ToInt32 (bd.Hour), Convert.ToInt32 (bd.Minutes), Convert.ToInt32 (bd.Seconds ?? "0")), latitude = deg (bd.Lattitude).ToString (), longitude = deg (bd.Longitude).ToString (), timezone = bd.TimeZone, ayanamsa = bd.ayanmasa.ToString (), placeName = bd.City };
			}
			var page = new pgGhatChakra (vg, new CtrlGhat ()) { Title = "Ghat Chakra" };
			page.vbasic.ChangeIndex (index);
			if (bd != null) {
				page.vbasic.SetValues (bd);
				// callApis is async void and not awaited, so Open returns the page before the
				// service data arrives. The labels fill in when getChakra finishes.
				page.callApis ();
			}
			return page;
		}

		private void InitializeComponent () {
			// lblText styles the left captions and lblResult the values. Both fix the height at
			// 25, so a caption and its value keep the same row height.
			Style lblText = new Style (typeof (Label));
			lblText.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 16d });
			lblText.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d });

			Style lblResult = new Style (typeof (Label));
			lblResult.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 18d });
			lblResult.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d });
			lblResult.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			lblResult.Setters.Add (new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
			lblResult.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.Black });
			lblResult.Setters.Add (new Setter { Property = Element.ClassIdProperty, Value = "NA" });

			Resources = new ResourceDictionary ();
			Resources.Add ("lblText", lblText);
			Resources.Add ("lblResult", lblResult);

			// Sits in row 0 of mainGrid, which is sized to its content.
			vbasic = new vBasicDetails ();
			Grid.SetRow (vbasic, 0);

			lblname = new Label { Style = lblResult, HeightRequest = 30, FontSize = 22 };
			lblBirthDate = new Label { Style = lblResult, HorizontalOptions = LayoutOptions.CenterAndExpand };
			lblBirthPlace = new Label { Style = lblResult };
			lblLatitude = new Label { Style = lblResult };
			lblLongitude = new Label { Style = lblResult };
			lblTimezone = new Label { Style = lblResult };

			// Built hidden, yet setDetails still fills its labels, so making the frame visible is
			// enough to show the birth summary.
			Frame birthFrame = new Frame {
				HasShadow = true,
				IsVisible = false,
				CornerRadius = 15,
				BorderColor = Color.LightGray,
				Content = new StackLayout {
					Children = {
						new StackLayout {
							HorizontalOptions = LayoutOptions.CenterAndExpand,
							Margin = new Thickness (0),
							Children = { lblname }
						},
						lblBirthDate,
						new StackLayout {
							HorizontalOptions = LayoutOptions.CenterAndExpand,
							Margin = new Thickness (0, -5, 0, 0),
							Children = { lblBirthPlace }
						},
						new StackLayout {
							Margin = new Thickness (0, -5, 0, 0),
							Orientation = StackOrientation.Horizontal,
							HorizontalOptions = LayoutOptions.CenterAndExpand,
							Children = { lblLatitude, lblLongitude, lblTimezone }
						}
					}
				}
			};

			StackLayout titleStack = new StackLayout {
				HeightRequest = 40,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					new Label {
						Text = "Ghat Chakra",
						TextColor = Color.FromHex ("#0068EB"),
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalOptions = LayoutOptions.CenterAndExpand,
						FontAttributes = FontAttributes.Bold,
						FontSize = 20
					}
				}
			};

			BoxView titleLine = new BoxView {
				HeightRequest = 1,
				Color = Color.FromHex ("#0068EB"),
				Margin = new Thickness (0),
				HorizontalOptions = LayoutOptions.Fill
			};

			// Captions and values are matched only by position. Each caption and each separator
			// here needs a counterpart at the same index in valueStack, or the rows drift out of
			// line. The negative right margin stretches each separator toward the value column.
			StackLayout captionStack = new StackLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children = {
					captionLabel ("Month", lblText),
					captionLabel ("Tithi", lblText),
					captionLabel ("Day", lblText),
					captionLabel ("Nakshatra", lblText),
					separator (new Thickness (0, 0, -5, 0)),
					captionLabel ("Yoga", lblText),
					captionLabel ("Karan", lblText),
					captionLabel ("Prahar", lblText),
					separator (new Thickness (0, 0, -5, 0)),
					captionLabel ("Varg", lblText),
					captionLabel ("Lagna", lblText),
					separator (new Thickness (0, 0, -5, 0)),
					captionLabel ("Sun", lblText),
					captionLabel ("Moon", lblText),
					captionLabel ("Mars", lblText),
					captionLabel ("Mercury", lblText),
					captionLabel ("Jupiter", lblText),
					captionLabel ("Venus", lblText),
					captionLabel ("Saturn", lblText),
					captionLabel ("Rahu", lblText)
				}
			};

			lblGhatMonth = new Label { Style = lblResult };
			lblGhatTithi = new Label { Style = lblResult };
			lblGhatDay = new Label { Style = lblResult };
			lblGhatNak = new Label { Style = lblResult };
			lblGhatYoga = new Label { Style = lblResult };
			lblGhatKaran = new Label { Style = lblResult };
			lblGhatPrahar = new Label { Style = lblResult };
			lblGhatVarg = new Label { Style = lblResult };
			lblGhatLagan = new Label { Style = lblResult };
			lblGhatSun = new Label { Style = lblResult };
			lblGhatMoon = new Label { Style = lblResult };
			lblGhatMars = new Label { Style = lblResult };
			lblGhatMer = new Label { Style = lblResult };
			lblGhatJup = new Label { Style = lblResult };
			lblGhatVen = new Label { Style = lblResult };
			lblGhatSat = new Label { Style = lblResult };
			lblGhatRah = new Label { Style = lblResult };

			// Same order as captionStack. Its separators use a negative left margin so the line
			// meets the caption column's separators.
			StackLayout valueStack = new StackLayout {
				Children = {
					lblGhatMonth,
					lblGhatTithi,
					lblGhatDay,
					lblGhatNak,
					separator (new Thickness (-5, 0, 0, 0)),
					lblGhatYoga,
					lblGhatKaran,
					lblGhatPrahar,
					separator (new Thickness (-5, 0, 0, 0)),
					lblGhatVarg,
					lblGhatLagan,
					separator (new Thickness (-5, 0, 0, 0)),
					lblGhatSun,
					lblGhatMoon,
					lblGhatMars,
					lblGhatMer,
					lblGhatJup,
					lblGhatVen,
					lblGhatSat,
					lblGhatRah
				}
			};
			// captionStack keeps the default column 0, and the two columns share the width
			// equally.
			Grid.SetColumn (valueStack, 1);

			Grid ghatGrid = new Grid ();
			ghatGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			ghatGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			ghatGrid.Children.Add (captionStack);
			ghatGrid.Children.Add (valueStack);

			mainStack = new StackLayout {
				Margin = new Thickness (15, 10),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					birthFrame,
					new StackLayout {
						Children = { titleStack, titleLine, ghatGrid }
					}
				}
			};

			mainscrollviwer = new ScrollView {
				Margin = new Thickness (0),
				Content = mainStack
			};
			// The scroll view, the activity indicator and QuickShow all occupy row 1. The
			// indicator and QuickShow are added later, so they are drawn over the scrolled
			// content.
			Grid.SetRow (mainscrollviwer, 1);

			activity = new ActivityIndicator {
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (activity, 1);

			Quickshow = new QuickShow {
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				Margin = new Thickness (0, 0, 10, 20)
			};
			// Any ChangeData from QuickShow reloads the whole chart through callApis.
			Quickshow.ChangeData += Quickshow_ChangeData;
			Grid.SetRow (Quickshow, 1);

			// Row 0 takes the height of vbasic and row 1 takes the rest.
			mainGrid = new Grid ();
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			mainGrid.Children.Add (vbasic);
			mainGrid.Children.Add (mainscrollviwer);
			mainGrid.Children.Add (activity);
			mainGrid.Children.Add (Quickshow);

			Content = mainGrid;
		}

		private static Label captionLabel (string text, Style style) {
			return new Label { Text = text, Style = style };
		}

		/// <summary>
		/// Thin line between caption groups. The margin lets the caller extend it past one edge of
		/// its column.
		/// </summary>
		private static BoxView separator (Thickness margin) {
			return new BoxView {
				HeightRequest = 1,
				Color = Color.LightSlateGray,
				Margin = margin,
				HorizontalOptions = LayoutOptions.Fill
			};
		}

		/// <summary>
		/// Binds the page to the birth input, then fills the name and birth-summary labels from
		/// ctrlGhat.
		/// </summary>
		private void setDetails () {
			this.BindingContext = birthDetails;
			lblname.Text = birthDetails.message;

			// This is the only place ghatchk changes, so skipping setDetails leaves setGhat
			// showing the previous result.
			ghatchk = ctrlGhat;
			lblBirthDate.Text = ghatchk.birthDate;
			lblBirthPlace.Text = ghatchk.birthplace;
			lblLatitude.Text = ghatchk.latitude;
			lblLongitude.Text = ghatchk.longirude;
			lblTimezone.Text = ghatchk.timezone;
		}

		/// <summary>
		/// Assignment order is free because each label is independent. The Prahar row shows
		/// unaMatraAscendant, and the Varg row shows zodiacname, which loadData takes from the
		/// ascendant name.
		/// </summary>
		private void setGhat () {
			lblGhatMonth.Text = ghatchk.amantmonth;
			lblGhatTithi.Text = ghatchk.tithi;
			lblGhatDay.Text = ghatchk.vaara;
			lblGhatNak.Text = ghatchk.nakshatraname;
			lblGhatKaran.Text = ghatchk.karananame;
			lblGhatYoga.Text = ghatchk.yoganame;
			lblGhatPrahar.Text = ghatchk.unaMatraAscendant;
			lblGhatVarg.Text = ghatchk.zodiacname;
			lblGhatLagan.Text = ghatchk.ascendantDegree;
			lblGhatSun.Text = ghatchk.sunDeg;
			lblGhatMoon.Text = ghatchk.moonDeg;
			lblGhatMars.Text = ghatchk.marsDeg;
			lblGhatMer.Text = ghatchk.mercuryDeg;
			lblGhatJup.Text = ghatchk.jupiterDeg;
			lblGhatVen.Text = ghatchk.venusDeg;
			lblGhatSat.Text = ghatchk.saturnDeg;
			lblGhatRah.Text = ghatchk.rahuDeg;
		}

		private void Quickshow_ChangeData (object sender, EventArgs e) {
			callApis ();
		}

		/// <summary>
		/// Declared async void so both Open and the event handler can start it without awaiting.
		/// The global indicator stays on until getChakra is done.
		/// </summary>
		public async void callApis () {
			torsaTro.Gen_Classes.clsGen.startindicator ();

			await getChakra ();

			this.activity.IsRunning = false;
			torsaTro.Gen_Classes.clsGen.stopindicator ();
		}

		public async System.Threading.Tasks.Task getChakra () {

			// A fresh instance on each call means the += concatenations in loadData start from
			// null instead of appending to text from an earlier load.
			ctrlGhat = new CtrlGhat ();
			// The transit moment is the current local time. loadData returns the same instance it
			// ran on.
			ctrlGhat = await ctrlGhat.loadData (birthDetails, DateTime.Now, true);

			// On an error the labels keep their earlier values, because setDetails is skipped and
			// ghatchk still points at the previous result.
			if (!string.IsNullOrEmpty (ctrlGhat.error)) {
				await DisplayAlert ("Siddhanta", ctrlGhat.error, null);
				return;
			}

			setDetails ();
			setGhat ();

		}

		/// <summary>
		/// Display strings for one load. loadData fills them from two service calls and returns the
		/// instance itself.
		/// </summary>
		public class CtrlGhat {
			public string amantmonth { get; set; }
			public string tithi { get; set; }
			public string vaara { get; set; }
			public string nakshatraname { get; set; }
			public string karananame { get; set; }
			public string yoganame { get; set; }
			public string zodiacname { get; set; }
			public string ascendantDegree { get; set; }
			public string sunDeg { get; set; }
			public string moonDeg { get; set; }
			public string marsDeg { get; set; }
			public string mercuryDeg { get; set; }
			public string jupiterDeg { get; set; }
			public string venusDeg { get; set; }
			public string saturnDeg { get; set; }
			public string rahuDeg { get; set; }

			public string birthplace { get; set; }
			public string birthDate { get; set; }
			public string latitude { get; set; }
			public string longirude { get; set; }
			public string timezone { get; set; }
			public string unaMatraAscendant { get; set; }
			public string vikramasamvat { get; set; }
			public string error { get; set; }
			public string moonAtNak { get; set; }

			/// <summary>
			/// Sends two requests with the same coordinates, birth moment and transit moment, and
			/// only the planet request carries the ayanamsa. Each response is turned back into JSON
			/// so modPlacenames can read it into its own attribute types.
			/// </summary>
			public async System.Threading.Tasks.Task<CtrlGhat> loadData (CtrlBirthdetails vg, DateTime vDate, bool displayErrors = false) {
				modPlacenames plbirth = new modPlacenames ();

				// Both dDate and dTime must have values. The date of one is joined with the time
				// of the other, and fractions of a second are dropped. For example, dDate
				// 1990-05-14 and dTime 2000-01-01 06:30:15 give 1990-05-14 06:30:15.
				var dd = vg.dDate.Value.Date;
				var tt = vg.dTime.Value.TimeOfDay;
				DateTime gg = new DateTime (dd.Year, dd.Month, dd.Day, tt.Hours, tt.Minutes, tt.Seconds);
				dd = vDate.Date;
				tt = vDate.TimeOfDay;
				// ff is vDate cut to whole seconds in the same way.
				DateTime ff = new DateTime (dd.Year, dd.Month, dd.Day, tt.Hours, tt.Minutes, tt.Seconds);

				torsaTro.Data.CvRequest ndPan = new torsaTro.Data.CvRequest {
					latitude = Convert.ToDouble (vg.latitude),
						longitude = Convert.ToDouble (vg.longitude),
						date = gg,
						transitDate = ff,
						timezone = vg.timezone
				};

				ServiceCall.Ghat.GhatPanchang gp = new ServiceCall.Ghat.GhatPanchang (ndPan);

				var bnPan = await gp.getGhatPanchang ();
				// Serializing and then deserializing converts the service type into the shape
				// modPlacenames reads.
				string bPan = Newtonsoft.Json.JsonConvert.SerializeObject (bnPan);
				var getBirthPan = plbirth.DeserializePanchangAttributes (bPan);

				amantmonth = getBirthPan.monthnameamant;
				tithi = getBirthPan.tithiname;
				vaara = getBirthPan.vaaraname;
				nakshatraname = getBirthPan.nakshatraname;
				karananame = getBirthPan.karananame;
				yoganame = getBirthPan.yoganame;
				unaMatraAscendant = getBirthPan.unaMatraAscendant;
				zodiacname = getBirthPan.ascendantname;
				ascendantDegree = getBirthPan.ascendantDegree;
				vikramasamvat = getBirthPan.vkramasamvat;

				// Same inputs as the panchang request plus the ayanamsa, which only the planet
				// positions receive.
				torsaTro.Data.CvRequest ndPlanets = new torsaTro.Data.CvRequest {
					latitude = Convert.ToDouble (vg.latitude),
						longitude = Convert.ToDouble (vg.longitude),
						date = gg,
						transitDate = ff,
						timezone = vg.timezone,
						Ayanamsa = vg.ayanamsa
				};

				ServiceCall.Ghat.GhatPanchang py = new ServiceCall.Ghat.GhatPanchang (ndPlanets);

				var byPan = await py.getGhatPlanets ();
				string bbPan = Newtonsoft.Json.JsonConvert.SerializeObject (byPan);
				var getBirthPlanets = plbirth.DeserializePlanetListAttributes (bbPan);

				sunDeg = getBirthPlanets.Sun.ToDMS ();
				moonDeg = getBirthPlanets.Moon.ToDMS ();
				marsDeg = getBirthPlanets.Mars.ToDMS ();
				mercuryDeg = getBirthPlanets.Mercury.ToDMS ();
				jupiterDeg = getBirthPlanets.Jupiter.ToDMS ();
				venusDeg = getBirthPlanets.Venus.ToDMS ();
				saturnDeg = getBirthPlanets.Saturn.ToDMS ();
				rahuDeg = getBirthPlanets.Rahu.ToDMS ();

				// On a fresh instance the field is null, which string concatenation treats as
				// empty, so the result is just the labelled text.
				birthplace += "Birth Place: " + vg.placeName;
				this.birthDate += "Birth Date/Time: " + gg.FormatAppDate () + "/ " +
					gg.FormatApptimeZone ().ToString ();

				// Turns the decimal degrees back into labelled text for display, such as the
				// 28.667 that Open derives from "28.40N".
				this.latitude = "Lat: " + plbirth.ConvertDoubletoDMSLat (Convert.ToDouble (vg.latitude));
				this.longirude = "Lon: " + plbirth.ConvertDoubletoDMSLon (Convert.ToDouble (vg.longitude));

				this.timezone = string.Format ("Zone: {0}", vg.timezone);

				// getChakra treats an empty error as success, and this is set only after every
				// step above has completed.
				this.error = string.Empty;

				return this;
			}

		}
	}

}
