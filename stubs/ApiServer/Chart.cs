// Stand-in for the remote chart service's ephemeris: the one chart rule every chart route of the
// server stand-in reuses. It is plain mean motion, not an ephemeris: each body's mean longitude at the
// moment (UT) is L0 + n·days since J2000 (published mean elements, no perturbations); the planets'
// heliocentric mean longitudes are turned geocentric on circular orbits; Rahu is the mean node
// (retrograde), Ketu opposite. Sidereal = tropical − a Lahiri-like ayanamsa growing linearly. The
// ascendant comes from local sidereal time and latitude; houses are equal (whole signs from the
// ascendant's sign for the chart's houses).
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public sealed partial class Chart
    {
        public static readonly string[] Planets = { "Ascendant", "Sun", "Moon", "Mars", "Mercury", "Jupiter", "Venus", "Saturn", "Rahu", "Ketu", "Uranus", "Neptune", "Pluto" };
        public static readonly string[] Signs = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };
        public static readonly string[] Naks = { "Ashwini", "Bharani", "Krittika", "Rohini", "Mrigashira", "Ardra", "Punarvasu", "Pushya", "Ashlesha", "Magha", "Purva Phalguni", "Uttara Phalguni", "Hasta", "Chitra", "Swati", "Vishakha", "Anuradha", "Jyeshtha", "Mula", "Purva Ashadha", "Uttara Ashadha", "Shravana", "Dhanishta", "Shatabhisha", "Purva Bhadrapada", "Uttara Bhadrapada", "Revati" };
        static readonly string[] tithiNames = { "Pratipada", "Dwitiya", "Tritiya", "Chaturthi", "Panchami", "Shashthi", "Saptami", "Ashtami", "Navami", "Dashami", "Ekadashi", "Dwadashi", "Trayodashi", "Chaturdashi" };
        /// <summary>Lord (planet index) of each sign, Aries to Pisces.</summary>
        public static readonly int[] SignLords = { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
        /// <summary>Vimshottari order of the lords (Ketu, Venus, Sun, Moon, Mars, Rahu, Jupiter, Saturn, Mercury) and their years.</summary>
        public static readonly int[] DashaOrder = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
        public static readonly int[] DashaYears = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
        /// <summary>Sign of exaltation of Sun..Saturn (index 1..7); debilitation is the seventh from it.</summary>
        static readonly int[] exaltSign = { -1, 0, 1, 9, 5, 3, 11, 6 };
        static readonly double[] combustOrb = { 0, 0, 12, 17, 14, 11, 10, 15 };
        public static readonly int[] Divisions = { 1, 2, 3, 4, 7, 9, 10, 12, 16, 20, 24, 27, 30, 40, 45, 60 };

        // mean elements at J2000: longitude (deg), daily motion (deg/day), semi-major axis (AU);
        // Mercury, Venus, Mars, Jupiter, Saturn, Uranus, Neptune, Pluto
        static readonly int[] planetBody = { 4, 6, 3, 5, 7, 10, 11, 12 };
        static readonly double[] L0 = { 252.25084, 181.97973, 355.45332, 34.40438, 49.94432, 313.23218, 304.88003, 238.92881 };
        static readonly double[] N = { 4.09233445, 1.60213034, 0.52403840, 0.08308676, 0.03344414, 0.01172834, 0.00598103, 0.00397 };
        static readonly double[] A = { 0.387098, 0.723330, 1.523679, 5.20260, 9.55491, 19.2184, 30.1104, 39.48 };

        const double NakSpan = 360.0 / 27.0;

        public DateTime UT { get; private set; }
        public double Days { get; private set; }
        public double Lat { get; private set; }
        public double Lon { get; private set; }
        /// <summary>Local date of the moment (for the weekday).</summary>
        public DateTime Local { get; private set; }
        public double Ayanamsa { get; private set; }
        public double[] Sid { get; } = new double[13];
        public bool[] Retro { get; } = new bool[13];

        public static Chart At(DateTime ut, double lat, double lon) => At(ut, lat, lon, ut);

        static Chart At(DateTime ut, double lat, double lon, DateTime local)
        {
            var c = new Chart { UT = ut, Lat = lat, Lon = lon, Local = local };
            c.Days = (ut - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
            c.Ayanamsa = 23.853 + 50.29 / 3600.0 * c.Days / 365.25;
            double[] now = Tropical(c.Days), next = Tropical(c.Days + 1);
            for (int b = 1; b < 13; b++)
            {
                c.Sid[b] = Norm(now[b] - c.Ayanamsa);
                c.Retro[b] = b == 8 || b == 9 || Norm(next[b] - now[b] + 180) - 180 < 0;
            }
            c.Sid[0] = Norm(Ascendant(c.Days, lat, lon) - c.Ayanamsa);
            return c;
        }

        /// <summary>Tropical geocentric longitudes of bodies 1..12 (index 0 unused).</summary>
        static double[] Tropical(double d)
        {
            var t = new double[13];
            double sun = Norm(280.46646 + 0.98564736 * d);
            t[1] = sun;
            t[2] = Norm(218.3165 + 13.17639648 * d);
            t[8] = Norm(125.04452 - 0.05295377 * d);
            t[9] = Norm(t[8] + 180);
            // the Earth stands opposite the Sun, 1 AU from it
            double ex = -Math.Cos(Rad(sun)), ey = -Math.Sin(Rad(sun));
            for (int k = 0; k < planetBody.Length; k++)
            {
                double l = Rad(L0[k] + N[k] * d);
                t[planetBody[k]] = Norm(ToDeg(Math.Atan2(A[k] * Math.Sin(l) - ey, A[k] * Math.Cos(l) - ex)));
            }
            return t;
        }

        static double Ascendant(double d, double lat, double lon)
        {
            double ramc = Rad(Norm(280.46061837 + 360.98564736629 * d + lon));
            double eps = Rad(23.4393), phi = Rad(lat);
            return Norm(ToDeg(Math.Atan2(Math.Cos(ramc), -(Math.Sin(ramc) * Math.Cos(eps) + Math.Tan(phi) * Math.Sin(eps)))));
        }

        /// <summary>The chart of a birth record (the app's torsatro JSON).</summary>
        public static Chart Of(JObject bd) => FromFields(bd, "", "Lattitude", "Longitude", "TimeZone", "Zone", "WarTimeHour", "WarTimeMin", "WartimeSign");

        /// <summary>The chart of a birth record's transit moment and place (its Transit* fields).</summary>
        public static Chart OfTransit(JObject bd) => FromFields(bd, "Transit", "TransitLattitude", "TransitLongitude", "TransitTimeZone", "TransitZone", "tWarTimeHour", "tWarTimeMin", "tWartimeSign");

        static Chart FromFields(JObject bd, string prefix, string lat, string lon, string tz, string zone, string wh, string wm, string ws)
        {
            int I(string k, int def) => int.TryParse((string)bd[prefix + k], out int v) ? v : def;
            var local = new DateTime(I("Year", 2000), Math.Max(1, I("Month", 1)), 1).AddDays(Math.Max(1, I("Date", 1)) - 1)
                .Add(new TimeSpan(I("Hour", 0), I("Minutes", 0), I("Seconds", 0)));
            double zoneHours = string.IsNullOrEmpty((string)bd[tz]) ? Angle((string)bd[zone]) / 15.0 : HoursMinutes((string)bd[tz]);
            double war = (Num((string)bd[wh]) + Num((string)bd[wm]) / 60.0) * ((string)bd[ws] == "-" ? -1 : 1);
            return At(local.AddHours(-zoneHours - war), Angle((string)bd[lat]), Angle((string)bd[lon]), local);
        }

        /// <summary>The birth record a request body carries: the torsatro JSON, or a JSON string of it.</summary>
        public static JObject Record(string body)
        {
            var t = JToken.Parse(body);
            return t.Type == JTokenType.String ? JObject.Parse((string)t) : (JObject)t;
        }

        /// <summary>"28.40N" (degrees.minutes and N/S/E/W) as signed degrees; S and W negative.</summary>
        public static double Angle(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return 0;
            s = s.Trim();
            char sign = char.ToUpperInvariant(s[s.Length - 1]);
            if (char.IsLetter(sign)) s = s.Substring(0, s.Length - 1);
            double v = Math.Abs(HoursMinutes(s));
            return (sign == 'S' || sign == 'W' || s.StartsWith("-")) ? -v : v;
        }

        /// <summary>"5.30" as 5.5, "-4.0" as -4: the part after the dot is minutes.</summary>
        static double HoursMinutes(string s)
        {
            s = s.Trim();
            bool neg = s.StartsWith("-");
            var parts = s.TrimStart('-', '+').Split('.', ':');
            double v = Num(parts[0]) + (parts.Length > 1 ? Num(parts[1].PadRight(2, '0').Substring(0, 2)) / 60.0 : 0);
            return neg ? -v : v;
        }

        static double Num(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0;

        public int Sign(int b) => Math.Min(11, (int)(Sid[b] / 30));
        public double Deg(int b) => Sid[b] - Sign(b) * 30;
        public int House(int b) => (Sign(b) - Sign(0) + 12) % 12 + 1;
        public int Nak(int b) => NakOf(Sid[b]);
        public int Pad(int b) => Math.Min(4, (int)((Sid[b] - Nak(b) * NakSpan) / (NakSpan / 4)) + 1);
        public static int NakOf(double lon) => Math.Min(26, (int)(Norm(lon) / NakSpan));
        public static int NakLord(int nak) => DashaOrder[nak % 9];

        /// <summary>The app's pp layout: body b at PP[b + 1]; PP[0] is not a body.</summary>
        public double[] PP => new double[] { 0 }.Concat(Sid).ToArray();

        /// <summary>Equal house cusps from the ascendant, house h at Cusps[h] (as ppF2).</summary>
        public double[] Cusps => Enumerable.Range(0, 13).Select(h => h == 0 ? 0 : Norm(Sid[0] + 30 * (h - 1))).ToArray();

        /// <summary>
        /// Sign of body b in the divisional chart D-div. D1 is the sign; D2 (hora) the Sun's (Leo) or
        /// the Moon's (Cancer) half; D3 the sign, the fifth or the ninth from it; D12 counts on from the
        /// sign; the others count the parts of the whole zodiac on from Aries (as D9 does).
        /// </summary>
        public int Varga(int div, int b)
        {
            int sign = Sign(b), part = (int)(Deg(b) * div / 30.0);
            switch (div)
            {
                case 1: return sign;
                case 2: return (sign % 2 == 0) == (part == 0) ? 4 : 3;
                case 3: return (sign + 4 * part) % 12;
                case 12: return (sign + part) % 12;
                default: return (int)(Sid[b] * div / 30.0) % 12;
            }
        }

        public int[,] VargaTable
        {
            get
            {
                var v = new int[Divisions.Length, 13];
                for (int i = 0; i < Divisions.Length; i++)
                    for (int b = 0; b < 13; b++) v[i, b] = Varga(Divisions[i], b);
                return v;
            }
        }

        /// <summary>Lunar day 1..30 from the Moon's distance ahead of the Sun (12° each).</summary>
        public int Tithi => Math.Min(30, (int)(Norm(Sid[2] - Sid[1]) / 12) + 1);
        public string TithiName => Tithi == 15 ? "Purnima" : Tithi == 30 ? "Amavasya"
            : (Tithi < 15 ? "Shukla " : "Krishna ") + tithiNames[(Tithi - 1) % 15];
        public int Weekday => (int)Local.DayOfWeek;

        /// <summary>One row per body as the app reads lagnachartdetailed.</summary>
        public List<Dictionary<string, string>> LagnaRows()
        {
            var rows = new List<Dictionary<string, string>>();
            for (int b = 0; b < 13; b++)
            {
                int s = Sign(b);
                int[] kp = KPLords(Sid[b]);
                double sunDist = Math.Abs(Norm(Sid[b] - Sid[1] + 180) - 180);
                rows.Add(new Dictionary<string, string>
                {
                    ["Planets"] = b.ToString(),
                    ["Rashi"] = s.ToString(),
                    ["House"] = House(b).ToString(),
                    ["Rashi_Name"] = Signs[s],
                    ["Degree"] = DMS(Deg(b)),
                    ["Retrograde"] = b > 0 && Retro[b] ? "R" : "",
                    ["Exalted"] = b >= 1 && b <= 7 && exaltSign[b] == s ? "E" : "",
                    ["Deblitated"] = b >= 1 && b <= 7 && (exaltSign[b] + 6) % 12 == s ? "D" : "",
                    ["Combust"] = b >= 2 && b <= 7 && sunDist <= combustOrb[b] ? "C" : "",
                    ["Nakshatra"] = Nak(b).ToString(),
                    ["Pad"] = Pad(b).ToString(),
                    ["NakshatraLord"] = kp[0].ToString(),
                    ["SignLord"] = SignLords[s].ToString(),
                    ["RL"] = SignLords[s].ToString(),
                    ["SubLord"] = kp[1].ToString(),
                    ["SubSubLord"] = kp[2].ToString(),
                });
            }
            return rows;
        }

        /// <summary>The navamsa (D9) chart: houses counted from the navamsa ascendant.</summary>
        public List<Dictionary<string, string>> NavamsaRows()
        {
            int asc = Varga(9, 0);
            return Enumerable.Range(0, 13).Select(b =>
            {
                int s = Varga(9, b);
                return new Dictionary<string, string>
                {
                    ["Planets"] = b.ToString(),
                    ["Rashi"] = s.ToString(),
                    ["House"] = ((s - asc + 12) % 12 + 1).ToString(),
                    ["Rashi_Name"] = Signs[s],
                };
            }).ToList();
        }

        /// <summary>Nakshatra lord, sub-lord and sub-sub-lord: each part shared among the nine lords by their years.</summary>
        public static int[] KPLords(double lon)
        {
            int nak = NakOf(lon), start = nak % 9;
            double pos = Norm(lon) - nak * NakSpan, span = NakSpan;
            var ret = new int[3];
            ret[0] = DashaOrder[start];
            for (int level = 1; level < 3; level++)
            {
                int k = start;
                for (int n = 0; n < 9; n++)
                {
                    k = (start + n) % 9;
                    double sub = span * DashaYears[k] / 120.0;
                    if (pos < sub || n == 8) { span = sub; break; }
                    pos -= sub;
                }
                ret[level] = DashaOrder[k];
                start = k;
            }
            return ret;
        }

        /// <summary>The chart data reply of Horo/getbasicval: a JSON object of strings.</summary>
        public Dictionary<string, string> BasicValues() => new Dictionary<string, string>
        {
            ["ppraw"] = JsonConvert.SerializeObject(PP),
            ["ppF2"] = JsonConvert.SerializeObject(Cusps),
            ["varga"] = JsonConvert.SerializeObject(VargaTable),
            ["lagnachartdetailed"] = JsonConvert.SerializeObject(LagnaRows()),
            ["navamsachart"] = JsonConvert.SerializeObject(NavamsaRows()),
            ["Tithi"] = Tithi.ToString(),
            ["TithiName"] = TithiName,
        };

        public static string DMS(double deg)
        {
            int sec = (int)Math.Round(deg * 3600);
            return (sec / 3600).ToString("00") + ":" + (sec % 3600 / 60).ToString("00") + ":" + (sec % 60).ToString("00");
        }

        public static double Norm(double x) { x %= 360; return x < 0 ? x + 360 : x; }
        static double Rad(double d) => d * Math.PI / 180;
        static double ToDeg(double r) => r * 180 / Math.PI;
    }
}
