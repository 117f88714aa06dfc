using System;
using System.Globalization;

namespace AstroClass
{
    /// <summary>
    /// Vimshottari dasha periods of a birth chart. The periods follow the lord of the Moon's
    /// nakshatra: the first major period is that lord's, cut to the part of the nakshatra the Moon
    /// has still to cross; the others follow in the fixed order. Each table row holds, in column
    /// 0, the position of its lord in PlanetSeq, and in column 1 the end date (yyyy-MM-dd).
    /// </summary>
    public class Dasavimyogini
    {
        /// <summary>
        /// The dasha order as planet indexes (1 Sun, 2 Moon, 3 Mars, 4 Mercury, 5 Jupiter,
        /// 6 Venus, 7 Saturn, 8 Rahu, 9 Ketu): Ketu, Venus, Sun, Moon, Mars, Rahu, Jupiter,
        /// Saturn, Mercury.
        /// </summary>
        public static int[] PlanetSeq = new int[] { 9, 6, 1, 2, 3, 8, 5, 7, 4 };

        /// <summary>Years of each lord's major period, in the order of PlanetSeq (120 in all).</summary>
        public static double[] DashaYears = new double[] { 7, 20, 6, 10, 7, 18, 16, 19, 17 };

        const double DaysInYear = 365.25;
        const double NakshatraSpan = 360.0 / 27.0;

        // Ten major periods: the nine from birth and the first lord's next turn.
        public string[,] kd_Maha;
        public string[,,] kd_ANTAR;
        public string[,,,] kd_Pratya;
        public string[,,,,] kd_Sooksh;

        double[] pp;
        double[] ppF2;
        int[,] varga;
        DateTime birthDate;
        double moonLongitude;

        public Dasavimyogini(double[] pp, double[] ppF2, int[,] varga, string date, string month, string year, double moon)
        {
            this.pp = pp;
            this.ppF2 = ppF2;
            this.varga = varga;
            birthDate = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(date));
            moonLongitude = moon;
        }

        public void KD_Vimshottari()
        {
            double moon = moonLongitude % 360;
            if (moon < 0) moon += 360;
            int nak = (int)(moon / NakshatraSpan);
            if (nak > 26) nak = 26;
            int firstLord = nak % 9;
            double passed = (moon - nak * NakshatraSpan) / NakshatraSpan;

            kd_Maha = new string[10, 2];
            kd_ANTAR = new string[10, 9, 2];
            kd_Pratya = new string[10, 9, 9, 2];
            kd_Sooksh = new string[10, 9, 9, 9, 2];

            // The first major period began before birth, by the part of it already passed.
            DateTime mdStart = birthDate.AddDays(-passed * DashaYears[firstLord] * DaysInYear);
            for (int m = 0; m < 10; m++)
            {
                int md = (firstLord + m) % 9;
                double mdYears = DashaYears[md];
                DateTime adStart = mdStart;
                for (int a = 0; a < 9; a++)
                {
                    int ad = (md + a) % 9;
                    double adYears = mdYears * DashaYears[ad] / 120;
                    DateTime pdStart = adStart;
                    for (int p = 0; p < 9; p++)
                    {
                        int pd = (ad + p) % 9;
                        double pdYears = adYears * DashaYears[pd] / 120;
                        DateTime sdStart = pdStart;
                        for (int s = 0; s < 9; s++)
                        {
                            int sd = (pd + s) % 9;
                            DateTime sdEnd = sdStart.AddDays(pdYears * DashaYears[sd] / 120 * DaysInYear);
                            kd_Sooksh[m, a, p, s, 0] = sd.ToString();
                            kd_Sooksh[m, a, p, s, 1] = DateText(sdEnd);
                            sdStart = sdEnd;
                        }
                        DateTime pdEnd = pdStart.AddDays(pdYears * DaysInYear);
                        kd_Pratya[m, a, p, 0] = pd.ToString();
                        kd_Pratya[m, a, p, 1] = DateText(pdEnd);
                        pdStart = pdEnd;
                    }
                    DateTime adEnd = adStart.AddDays(adYears * DaysInYear);
                    kd_ANTAR[m, a, 0] = ad.ToString();
                    kd_ANTAR[m, a, 1] = DateText(adEnd);
                    adStart = adEnd;
                }
                DateTime mdEnd = mdStart.AddDays(mdYears * DaysInYear);
                kd_Maha[m, 0] = md.ToString();
                kd_Maha[m, 1] = DateText(mdEnd);
                mdStart = mdEnd;
            }
        }

        private static string DateText(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
