// Stand-in for the remote panchang service's arithmetic (area dasha/panchang), on the chart rule of
// Chart.cs: sunrise and sunset of the mean Sun, yoga, karana, lunar month, the ending times of tithi,
// nakshatra, yoga and karana (the rule's Sun and Moon move at constant rates, so each ending time is
// the next boundary over the rate), the day and night horas, the lagna through a day, and the
// muhurta days of a month from the standard weekday-nakshatra pairs and the tithi and month.
namespace ApiServer
{
    public sealed partial class Chart
    {
        public static readonly string[] Yogas = { "Vishkumbha", "Priti", "Ayushman", "Saubhagya", "Shobhana", "Atiganda", "Sukarma", "Dhriti", "Shula", "Ganda", "Vriddhi", "Dhruva", "Vyaghata", "Harshana", "Vajra", "Siddhi", "Vyatipata", "Variyana", "Parigha", "Shiva", "Siddha", "Sadhya", "Shubha", "Shukla", "Brahma", "Indra", "Vaidhriti" };
        /// <summary>The seven moving karanas, then the four fixed ones (Shakuni, Chatushpada, Naga, Kimstughna).</summary>
        public static readonly string[] Karanas = { "Bava", "Balava", "Kaulava", "Taitila", "Garaja", "Vanija", "Vishti", "Shakuni", "Chatushpada", "Naga", "Kimstughna" };
        public static readonly string[] LunarMonths = { "Chaitra", "Vaishakha", "Jyeshtha", "Ashadha", "Shravana", "Bhadrapada", "Ashvin", "Kartika", "Margashirsha", "Pausha", "Magha", "Phalguna" };
        public static readonly string[] Weekdays = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
        /// <summary>Chaldean order of the hora lords: Saturn, Jupiter, Mars, Sun, Venus, Mercury, Moon.</summary>
        public static readonly int[] HoraOrder = { 7, 5, 3, 1, 6, 4, 2 };

        /// <summary>Sarvarth Siddhi Yog: the nakshatras (0 Ashwini .. 26 Revati) that make it on each weekday (Sunday first).</summary>
        public static readonly int[][] SarvarthSiddhi =
        {
            new[] { 12, 18, 11, 20, 25, 7, 0 },   // Sunday: Hasta, Mula, U.Phalguni, U.Ashadha, U.Bhadrapada, Pushya, Ashwini
            new[] { 21, 3, 4, 7, 16 },            // Monday: Shravana, Rohini, Mrigashira, Pushya, Anuradha
            new[] { 0, 25, 2, 8 },                // Tuesday: Ashwini, U.Bhadrapada, Krittika, Ashlesha
            new[] { 3, 16, 12, 2, 4 },            // Wednesday: Rohini, Anuradha, Hasta, Krittika, Mrigashira
            new[] { 26, 16, 0, 6, 7 },            // Thursday: Revati, Anuradha, Ashwini, Punarvasu, Pushya
            new[] { 26, 16, 0, 6, 21 },           // Friday: Revati, Anuradha, Ashwini, Punarvasu, Shravana
            new[] { 21, 3, 14 },                  // Saturday: Shravana, Rohini, Swati
        };
        /// <summary>Amrit Siddhi Yog: one nakshatra a weekday (Sunday Hasta, Monday Mrigashira, Tuesday Ashwini,
        /// Wednesday Anuradha, Thursday Pushya, Friday Revati, Saturday Rohini).</summary>
        public static readonly int[] AmritSiddhi = { 12, 4, 0, 16, 7, 26, 3 };

        /// <summary>Festivals by (lunar month 1..12, tithi 1..30) of the amanta month at sunrise.</summary>
        public static readonly (int month, int tithi, string name)[] Parvs =
        {
            (1, 1, "Chaitra Navratri, Gudi Padwa"), (1, 9, "Ram Navami"), (1, 15, "Hanuman Jayanti"),
            (2, 3, "Akshaya Tritiya"), (3, 15, "Vat Purnima"), (4, 11, "Devshayani Ekadashi"), (4, 15, "Guru Purnima"),
            (5, 5, "Nag Panchami"), (5, 15, "Raksha Bandhan"), (5, 23, "Janmashtami"),
            (6, 4, "Ganesh Chaturthi"), (6, 14, "Anant Chaturdashi"), (6, 30, "Sarva Pitru Amavasya"),
            (7, 1, "Sharad Navratri"), (7, 10, "Dussehra"), (7, 15, "Sharad Purnima"), (7, 19, "Karva Chauth"),
            (7, 28, "Dhanteras"), (7, 29, "Narak Chaturdashi"), (7, 30, "Diwali"),
            (8, 1, "Govardhan Puja"), (8, 2, "Bhai Dooj"), (8, 11, "Devuthani Ekadashi"), (8, 15, "Kartik Purnima"),
            (11, 5, "Vasant Panchami"), (11, 29, "Maha Shivaratri"), (12, 15, "Holika Dahan"), (12, 16, "Holi"),
        };

        const double SunRate = 0.98564736, MoonRate = 13.17639648, AyanRate = 50.29 / 3600.0 / 365.25;
        static readonly DateTime J2000 = new DateTime(2000, 1, 1, 12, 0, 0);

        /// <summary>Hours the chart's local time is ahead of UT (zone and war time).</summary>
        public double ZoneHours => (Local - UT).TotalHours;

        /// <summary>The chart of another local moment at the same place and zone.</summary>
        public Chart AtLocal(DateTime local) => At(local.AddHours(-ZoneHours), Lat, Lon, local);

        public double Elongation => Norm(Sid[2] - Sid[1]);
        public int Yoga => Math.Min(26, (int)(Norm(Sid[1] + Sid[2]) / NakSpan));
        /// <summary>Half-tithi 0..59: 0 Kimstughna, 1..56 the moving karanas in turn, 57..59 the fixed ones.</summary>
        public int KaranaNo => Math.Min(59, (int)(Elongation / 6));
        public string KaranaName => KaranaNo == 0 ? Karanas[10] : KaranaNo >= 57 ? Karanas[KaranaNo - 50] : Karanas[(KaranaNo - 1) % 7];
        public string Paksha => Tithi <= 15 ? "Shukla" : "Krishna";

        /// <summary>Amanta lunar month 1 (Chaitra) .. 12 (Phalguna): named by the Sun's sign at the new moon that began it
        /// (Sun in Pisces: Chaitra).</summary>
        public int LunarMonth
        {
            get
            {
                double back = Elongation / (MoonRate - SunRate);
                int sunSign = (int)(Norm(Sid[1] - (SunRate - AyanRate) * back) / 30);
                return (sunSign + 1) % 12 + 1;
            }
        }

        /// <summary>Vikram Samvat: the Gregorian year + 57 from Chaitra on, + 56 in Pausha..Phalguna of the early months.</summary>
        public int VikramSamvat => Local.Year + 57 - (LunarMonth >= 10 && Local.Month <= 4 ? 1 : 0);
        public int SakaSamvat => VikramSamvat - 135;

        // Ending times: the next boundary of each quantity at its constant rate (degrees a day).
        public DateTime TithiEnd => Local.AddDays((12.0 * Tithi - Elongation) / (MoonRate - SunRate));
        public DateTime NakEnd => Local.AddDays((NakSpan * (Nak(2) + 1) - Sid[2]) / (MoonRate - AyanRate));
        public DateTime YogaEnd => Local.AddDays((NakSpan * (Yoga + 1) - Norm(Sid[1] + Sid[2])) / (MoonRate + SunRate - 2 * AyanRate));
        public DateTime KaranaEnd => Local.AddDays((6.0 * (KaranaNo + 1) - Elongation) / (MoonRate - SunRate));

        /// <summary>
        /// Local time of sunrise (or sunset) on a local date: the mean Sun's declination and right
        /// ascension (equation of time), the hour angle of the Sun's upper limb at the horizon (-0.833°).
        /// Where the Sun does not rise or set, the hour angle is held at 0 or 12 hours.
        /// </summary>
        public static DateTime SunEvent(DateTime localDate, double lat, double lon, double zone, bool rise)
        {
            double t = rise ? 6 : 18;
            for (int i = 0; i < 3; i++)
            {
                double d = (localDate.Date.AddHours(t - zone) - J2000).TotalDays;
                double l = Rad(Norm(280.46646 + SunRate * d)), eps = Rad(23.4393), phi = Rad(lat);
                double dec = Math.Asin(Math.Sin(eps) * Math.Sin(l));
                double ra = Norm(ToDeg(Math.Atan2(Math.Cos(eps) * Math.Sin(l), Math.Cos(l))));
                double eot = Norm(ToDeg(l) - ra + 180) - 180;
                double noon = 12 - lon / 15 - eot / 15 + zone;
                double cosH = (Math.Sin(Rad(-0.833)) - Math.Sin(phi) * Math.Sin(dec)) / (Math.Cos(phi) * Math.Cos(dec));
                double h = ToDeg(Math.Acos(Math.Max(-1, Math.Min(1, cosH)))) / 15;
                t = rise ? noon - h : noon + h;
            }
            return localDate.Date.AddHours(t);
        }

        public DateTime Sunrise => SunEvent(Local.Date, Lat, Lon, ZoneHours, true);
        public DateTime Sunset => SunEvent(Local.Date, Lat, Lon, ZoneHours, false);

        /// <summary>
        /// The 24 horas of the local date: rows 1..12 from sunrise to sunset, 13..24 from sunset to the
        /// next sunrise, each a twelfth of its span; the first is the weekday's lord (Sunday the Sun ..
        /// Saturday Saturn, planet index weekday + 1), the others follow the Chaldean order. Column 0 the
        /// planet index, column 1 "HH:mm - HH:mm"; row 0 the headings.
        /// </summary>
        public string[,] Horas()
        {
            DateTime rise = Sunrise, set = Sunset, next = SunEvent(Local.Date.AddDays(1), Lat, Lon, ZoneHours, true);
            var rows = new string[25, 2];
            rows[0, 0] = "Planet";
            rows[0, 1] = "Time";
            int first = Array.IndexOf(HoraOrder, Weekday + 1);
            for (int h = 0; h < 24; h++)
            {
                DateTime from = h < 12 ? rise + (set - rise) * h / 12 : set + (next - set) * (h - 12) / 12;
                DateTime to = h < 12 ? rise + (set - rise) * (h + 1) / 12 : set + (next - set) * (h - 11) / 12;
                rows[h + 1, 0] = HoraOrder[(first + h) % 7].ToString();
                rows[h + 1, 1] = from.ToString("HH:mm") + " - " + to.ToString("HH:mm");
            }
            return rows;
        }

        /// <summary>
        /// The rising sign through the local date: the sign at midnight, then each sign the ascendant
        /// enters, with the local time it enters (to the minute) and the lunar month then.
        /// </summary>
        public List<Dictionary<string, object>> DailyLagna()
        {
            var list = new List<Dictionary<string, object>>();
            void add(Chart c) => list.Add(new Dictionary<string, object> { ["rashi"] = c.Sign(0), ["dt"] = c.Local, ["monthno"] = c.LunarMonth });
            DateTime day = Local.Date;
            Chart prev = AtLocal(day);
            add(prev);
            for (int m = 5; m < 24 * 60; m += 5)
            {
                Chart c = AtLocal(day.AddMinutes(m));
                if (c.Sign(0) == prev.Sign(0)) { prev = c; continue; }
                int lo = m - 5, hi = m;
                while (hi - lo > 1)
                {
                    int mid = (lo + hi) / 2;
                    if (AtLocal(day.AddMinutes(mid)).Sign(0) == prev.Sign(0)) lo = mid; else hi = mid;
                }
                add(AtLocal(day.AddMinutes(hi)));
                prev = c;
            }
            return list;
        }

        /// <summary>The chart at sunrise of each day of the local date's month, at the same place.</summary>
        public IEnumerable<Chart> MonthSunrises()
        {
            var first = new DateTime(Local.Year, Local.Month, 1);
            for (var day = first; day.Month == first.Month; day = day.AddDays(1))
                yield return AtLocal(SunEvent(day, Lat, Lon, ZoneHours, true));
        }

        /// <summary>The days of the month whose sunrise nakshatra pairs with the weekday in table(weekday).</summary>
        public List<Dictionary<string, string>> MuhurtaDays(Func<int, int[]> table) =>
            MonthSunrises().Where(c => table(c.Weekday).Contains(c.Nak(2))).Select(c => new Dictionary<string, string>
            {
                ["Date"] = c.Local.ToString("dd-MM-yyyy"),
                ["Day"] = Weekdays[c.Weekday],
                ["Nakshatra"] = Naks[c.Nak(2)],
                ["From"] = c.Local.ToString("HH:mm"),
                ["Till"] = c.NakEnd.ToString("dd-MM-yyyy HH:mm"),
            }).ToList();

        /// <summary>The festivals of the month: the days whose sunrise tithi and lunar month are in Parvs, and each Ekadashi.</summary>
        public List<Dictionary<string, string>> ParvDays() =>
            MonthSunrises().SelectMany(c => Parvs.Where(p => p.month == c.LunarMonth && p.tithi == c.Tithi).Select(p => p.name)
                .DefaultIfEmpty(c.Tithi % 15 == 11 ? c.TithiName : null).Where(n => n != null)
                .Select(n => new Dictionary<string, string>
                {
                    ["Date"] = c.Local.ToString("dd-MM-yyyy"),
                    ["Day"] = Weekdays[c.Weekday],
                    ["Parv"] = n,
                    ["Tithi"] = c.TithiName,
                    ["Month"] = LunarMonths[c.LunarMonth - 1],
                })).ToList();
    }
}
