/*
 * Turns magnetic compass readings into bindable text and a color. StartCommand subscribes to
 * Xamarin.Essentials Compass readings and starts the sensor; each reading sets Heading, whose
 * setter runs CalculateDirection and pushes the four results into LblText, Directions, Signify and
 * SignifyColor, each raising PropertyChanged. StopCommand detaches the handler and stops the
 * sensor. Start and Stop both check Compass.IsMonitoring, so a Start while already monitoring, or
 * a Stop while not, returns at once.
 */
using torsaTro.Gen_Classes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.Models
{
    public partial class MyCompassVM : INotifyPropertyChanged
    {
        double _Heading;
        string _lbltext;
        string _direction;
        string _Signify;
        Color _signifyColor;
        /// <summary>
        /// Both commands are get-only, so this constructor is the only place they can be assigned.
        /// </summary>
        public MyCompassVM()
        {
            try

            {
                StopCommand = new Command(Stop);
                StartCommand = new Command(Start);
            }
            catch(Exception ex)
            { }
        }
        /// <summary>
        /// Subscribes before starting so no early reading is missed. SensorSpeed.UI with the
        /// low-pass filter gives smoothed readings at a rate suited to screen updates. On a device
        /// without a compass, FeatureNotSupportedException is caught and the method simply returns.
        /// The command parameter is ignored.
        /// </summary>
        void Start(object obj)
        {
            if (Compass.IsMonitoring)
                return;

            // Register for reading changes, be sure to unsubscribe when finished
            Compass.ReadingChanged += Compass_ReadingChange;

            try
            {
                // Start compass updates
                Compass.Start(SensorSpeed.UI,applyLowPassFilter:true);             
            
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device
            }
        }

       

        /// <summary>
        /// Feeds the magnetic-north heading in degrees into Heading; every derived display value
        /// comes from that setter.
        /// </summary>
        private void Compass_ReadingChange(object sender, CompassChangedEventArgs e)
        {
            Heading = e.Reading.HeadingMagneticNorth;
        }

        /// <summary>
        /// Removes the handler first so no further reading reaches this object, then stops the
        /// sensor.
        /// </summary>
        void Stop(object obj)
        {
            if (!Compass.IsMonitoring)
                return;

            // Remove our reading bind since we no longer need updates
            Compass.ReadingChanged -= Compass_ReadingChange;
            // Stop monitoring

            Compass.Stop();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The setter stores the negated reading, so after a reading of 100 Heading reads back as
        /// -100, while CalculateDirection takes the absolute value and the labels show 100. The
        /// derived properties are updated before Heading's own PropertyChanged is raised.
        /// </summary>
        public double Heading
        {
            get { return _Heading; }
            set
            {
                _Heading = -value;
                string[] directions = CalculateDirection(_Heading);
                LblText = directions[0];
                Directions = directions[1];
                Signify = directions[2];
                // The fourth entry is one of the hex strings in arrDirection16_Color, parsed here
                // into a Color.
                SignifyColor = Color.FromHex( directions[3]);
                OnPropertyChanged("Heading");
            }
        }

        public Color SignifyColor
        {
           get { return _signifyColor; }
            set
            {
                _signifyColor = value;
                OnPropertyChanged("SignifyColor");
            }
        }

        public string LblText
        {
            get { return _lbltext; }
            set
            {
                _lbltext = value;
                OnPropertyChanged("LblText");
            }
        }

        public string Directions
        {
            get { return _direction; }
            set
            {
                _direction = value;
                OnPropertyChanged("Directions");
            }
        }
        public string Signify
        {
            get { return _Signify; }
            set
            {
                _Signify = value;
                OnPropertyChanged("Signify");
            }
        }

        /// <summary>
        /// Maps a degree value to four strings: the rounded degree with a 16-point abbreviation,
        /// the full direction name and its Signify text, both passed through
        /// clsLanguage.getLanguageString, and a hex color. The four arrays are parallel and are all
        /// indexed by the same sector number, 0 to 15.
        /// </summary>
        private string[] CalculateDirection(double degree)
        {
            var arrDirection16 = new string[] { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
            var arrDirection16_ = new string[] { "North", "North North East", "North East", "East North East", "East", "East South East", "South East", "South South East", "South", "South South West", "South West", "West South West", "West", "West North West", "North West", "North North West" };
            var arrDirection16_Signify = new string[] { "Money, Opportunities", "Health, Immunity", "Clarity, Mind", "Recreation, Fun", "Social Associations", "Anxiety, Churnning", "Fire, Cash Liqiudity", "Power, Confidence", "Relaxation, Fame", "Expenditure, Disposal", "Relationship Skills", "Education, Savings", "Gain, Profits", "Depression, Detoxify", "Support Banking", "Sex Attraction" };
            var arrDirection16_Color = new string[] { "#00b8e6", "#00b8e6", "#00b8e6", "#2eb82e", "#2eb82e", "#2eb82e", "#ff1a1a", "#ff1a1a", "#ff1a1a", "#ffd480", "#ffd480", "#ffffff", "#ffffff", "#ffffff", "#ffffff", "#00b8e6" };

            // Math.Abs drops the sign added by Heading, and Convert.ToInt32 rounds to the nearest
            // whole degree, with halves going to the even neighbour, so 78.6 becomes 79.
            var value = Convert.ToInt32(Math.Abs(degree));
            // Sectors are 22.5 degrees wide and centred on each point, so sector 0 spans 348.75 to
            // 11.25 across zero. pos and curr walk the sector boundaries, and the first step wraps
            // curr from 371.25 to 11.25.
            var pos = 348.75;
            var curr = pos;
            var res = 0;
            string[] arrData = new string[4];

            // Step x tests the range from pos up to curr. Tracing 100: step 4 tests 78.75 to
            // 101.25 and sets res to 4, giving "100° E"; a value of 348 lands in step 15 and gives
            // NNW.
            for (int x = 0; x < arrDirection16_.Length; x++)
            {
                curr = curr + 22.5;

                if (curr > 360)
                {
                    curr = curr - 360;
                }

                // Precedence groups this as (value >= 348.75 && value <= 360) || value < 11.25,
                // which covers north on both sides of zero. It matches on every step, so 349 or 5
                // keeps res at 0.
                if (value >= 348.75 && value <= 360 || value < 11.25)
                {
                    res = 0;
                }
                else if (value < curr && value >= pos)
                {
                    res = x;
                }

                pos = curr;
            }

            // res picks the same sector from all four arrays, so the label, name, meaning and
            // color always agree.
            arrData[0] = value.ToString() + "° " + arrDirection16[res];
            arrData[1] = clsLanguage.getLanguageString(arrDirection16_[res]);
            arrData[2] = clsLanguage.getLanguageString(arrDirection16_Signify[res]);
            arrData[3] = arrDirection16_Color[res];

            return arrData;
        }

        /// <summary>
        /// Exposed as Command objects so a view can bind to them.
        /// </summary>
        public Command StopCommand { get; }
        public Command StartCommand { get; }
    }
  
}
