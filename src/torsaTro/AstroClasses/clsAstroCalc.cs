using System;
using System.Collections.Generic;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.AstroClasses
{
    /// <summary>
    /// The chart of the current birth record (filled from the chart routes: ppraw, ppF2, varga,
    /// lagnachartdetailed, Tithi) and the plain arithmetic on it: 12 signs of 30°, 27 nakshatras
    /// of 13°20' with 4 padas each, Vimshottari lords, KP sub-lords.
    /// Planet indexes: 0 Ascendant, 1 Sun, 2 Moon, 3 Mars, 4 Mercury, 5 Jupiter, 6 Venus,
    /// 7 Saturn, 8 Rahu, 9 Ketu, 10 Uranus, 11 Neptune, 12 Pluto. A longitude array (pp) holds
    /// planet i at pp[i + 1]; pp[0] is not a planet.
    /// </summary>
    public class clsAstroCalc
    {
        public static double[] pp;
        public static double[] ppF2;
        public static int[,] varga;
        public static List<Dictionary<string, string>> lagnachart; // null: no chart held yet
        public static List<Dictionary<string, string>> navamsachart = new List<Dictionary<string, string>>();
        public static List<Dictionary<string, string>> lstPP = new List<Dictionary<string, string>>();
        public static torsatro currentBirthdta;
        public static int Tithi;
        public static string TithiName;

        public static string[] planetShortEng = { "As", "Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke", "Ur", "Ne", "Pl" };
        public static string[] planetLongEng = { "Ascendant", "Sun", "Moon", "Mars", "Mercury", "Jupiter", "Venus", "Saturn", "Rahu", "Ketu", "Uranus", "Neptune", "Pluto" };
        public static string[] planetShortHin = { "ल", "सू", "चं", "मं", "बु", "गु", "शु", "श", "रा", "के", "यू", "ने", "प्लू" };
        public static string[] planetLongHin = { "लग्न", "सूर्य", "चन्द्र", "मंगल", "बुध", "गुरु", "शुक्र", "शनि", "राहु", "केतु", "यूरेनस", "नेपच्यून", "प्लूटो" };
        public static string[] unicodePlanets = { "Asc", "☉", "☽", "♂", "☿", "♃", "♀", "♄", "☊", "☋", "♅", "♆", "♇" };
        public static string[] rashiLongEng = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };
        public static string[] rashiShortEng = { "Ar", "Ta", "Ge", "Cn", "Le", "Vi", "Li", "Sc", "Sg", "Cp", "Aq", "Pi" };
        public static string[] nakLongEng = { "Ashwini", "Bharani", "Krittika", "Rohini", "Mrigashira", "Ardra", "Punarvasu", "Pushya", "Ashlesha", "Magha", "Purva Phalguni", "Uttara Phalguni", "Hasta", "Chitra", "Swati", "Vishakha", "Anuradha", "Jyeshtha", "Mula", "Purva Ashadha", "Uttara Ashadha", "Shravana", "Dhanishta", "Shatabhisha", "Purva Bhadrapada", "Uttara Bhadrapada", "Revati" };
        public static string[] nakShortEng = { "Ash", "Bha", "Kri", "Roh", "Mri", "Ard", "Pun", "Pus", "Asl", "Mag", "PPh", "UPh", "Has", "Chi", "Swa", "Vis", "Anu", "Jye", "Mul", "PAs", "UAs", "Shr", "Dha", "Sha", "PBh", "UBh", "Rev" };
        public static string[] unitsMap = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "Tenth", "Eleventh", "Twelfth" };

        /// <summary>Vimshottari order of the nakshatra lords (Ketu, Venus, Sun, Moon, Mars, Rahu, Jupiter, Saturn, Mercury).</summary>
        public static int[] dashaLords = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
        /// <summary>Vimshottari years of the lords in dashaLords order (120 in all).</summary>
        public static int[] dashaYears = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
        /// <summary>Lord of each sign, Aries to Pisces.</summary>
        public static int[] signLords = { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
        /// <summary>Sign of exaltation of Sun..Saturn (index 1..7); debilitation is the seventh from it.</summary>
        static int[] exaltSign = { -1, 0, 1, 9, 5, 3, 11, 6 };
        /// <summary>Distance from the Sun within which Moon..Saturn (index 2..7) are combust.</summary>
        static double[] combustOrb = { 0, 0, 12, 17, 14, 11, 10, 15 };

        const double NakSpan = 360.0 / 27.0;

        static double norm(double lon)
        {
            lon %= 360;
            if (lon < 0) lon += 360;
            return lon;
        }

        /// <summary>Longitude of planet i in a pp array, or NaN when the array is too short.</summary>
        static double planetLon(double[] ppos, int i)
        {
            if (ppos == null || ppos.Length <= i + 1) return double.NaN;
            return norm(ppos[i + 1]);
        }

        static string[] inLanguage(string[] eng)
        {
            string[] ret = new string[eng.Length];
            for (int i = 0; i < eng.Length; i++)
                ret[i] = clsLanguage.getLanguageString(eng[i]);
            return ret;
        }

        public static string[] getPlanetNames(bool blnshort = true)
        {
            if (clsAppSettings.DefaultLanguage == language.Hindi)
                return (string[])(blnshort ? planetShortHin : planetLongHin).Clone();
            return inLanguage(blnshort ? planetShortEng : planetLongEng);
        }

        public static string[] getPlanetNamesFull()
        {
            return getPlanetNames(false);
        }

        public static string[] getRashiNames(bool blnshort = true)
        {
            return inLanguage(blnshort ? rashiShortEng : rashiLongEng);
        }

        public static string[] getNakNames()
        {
            return inLanguage(nakShortEng);
        }

        public static string[] getNakNamesFull()
        {
            return inLanguage(nakLongEng);
        }

        /// <summary>The full nakshatra names in English, for callers that translate them themselves.</summary>
        public static string[] getNakNamesR()
        {
            return (string[])nakLongEng.Clone();
        }

        /// <summary>The 28 mansions of the Sarvatobhadra/Kota chakra: the 27 with Abhijit after Uttara Ashadha.</summary>
        public static string[] getSBCNak()
        {
            var lst = new List<string>(nakLongEng);
            lst.Insert(21, "Abhijit");
            return inLanguage(lst.ToArray());
        }

        /// <summary>
        /// Mansion 1..28 of a longitude, Abhijit (276°40' to 280°53'20") counted as the 22nd.
        /// Without blnAbhijit it is the nakshatra 1..27.
        /// </summary>
        public static int GetNakNumSBC(double lon, bool blnAbhijit)
        {
            lon = norm(lon);
            int nak = (int)(lon / NakSpan) + 1;
            if (nak > 27) nak = 27;
            if (!blnAbhijit) return nak;
            double abhStart = 276.0 + 40.0 / 60.0;
            double abhEnd = 280.0 + 53.0 / 60.0 + 20.0 / 3600.0;
            if (lon < abhStart) return nak;
            if (lon < abhEnd) return 22;
            return nak + 1;
        }

        /// <summary>Mansion 1..28 of a longitude, numbered as GetNakNumSBC numbers them.</summary>
        public static int GetNakNum(double lon)
        {
            return GetNakNumSBC(lon, true);
        }

        /// <summary>Colour of an aspect code of GetAspect.</summary>
        public static Color getaspectColor(int aspect)
        {
            switch (aspect)
            {
                case 1: return Color.Yellow;
                case 2: return Color.LightPink;
                case 3: return Color.LightGreen;
                case 4: return Color.Orange;
                case 5: return Color.LightBlue;
                default: return Color.White;
            }
        }

        /// <summary>Degrees, minutes and seconds as "DD:MM:SS".</summary>
        public static string toDMS(double deg)
        {
            int totalsec = (int)Math.Round(deg * 3600);
            int d = totalsec / 3600;
            int m = (totalsec % 3600) / 60;
            int s = totalsec % 60;
            return d.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        }

        /// <summary>
        /// Lords of the KP divisions of a longitude: [0] nakshatra lord, [1] sub-lord,
        /// [2] sub-sub-lord. A nakshatra is shared among the nine lords in proportion to their
        /// Vimshottari years, starting with its own lord; a sub the same way, starting with the
        /// sub-lord.
        /// </summary>
        public static int[] getKPLords(double lon)
        {
            lon = norm(lon);
            int nak = (int)(lon / NakSpan);
            if (nak > 26) nak = 26;
            int start = nak % 9;
            double pos = lon - nak * NakSpan;
            double span = NakSpan;
            int[] ret = new int[3];
            ret[0] = dashaLords[start];
            for (int level = 1; level < 3; level++)
            {
                int k = start;
                for (int n = 0; n < 9; n++)
                {
                    k = (start + n) % 9;
                    double sub = span * dashaYears[k] / 120.0;
                    if (pos < sub || n == 8)
                    {
                        span = sub;
                        break;
                    }
                    pos -= sub;
                }
                ret[level] = dashaLords[k];
                start = k;
            }
            return ret;
        }

        /// <summary>One row of a position table for a longitude.</summary>
        static Dictionary<string, string> positionRow(double lon)
        {
            lon = norm(lon);
            int rashi = (int)(lon / 30);
            if (rashi > 11) rashi = 11;
            int nak = (int)(lon / NakSpan);
            if (nak > 26) nak = 26;
            int pad = (int)((lon - nak * NakSpan) / (NakSpan / 4)) + 1;
            if (pad > 4) pad = 4;
            int[] lords = getKPLords(lon);
            return new Dictionary<string, string>
            {
                { "Degree", toDMS(lon - rashi * 30) },
                { "Rashi", rashi.ToString() },
                { "Nakshatra", nak.ToString() },
                { "Pad", pad.ToString() },
                { "SignLord", signLords[rashi].ToString() },
                { "NakshatraLord", lords[0].ToString() },
                { "SubLord", lords[1].ToString() },
                { "SubSubLord", lords[2].ToString() },
            };
        }

        /// <summary>
        /// The planet position table of a longitude array: one row per planet (index in "Planet")
        /// with sign, degree in the sign, nakshatra, pada, sign lord, nakshatra lord, sub-lord and
        /// sub-sub-lord, all as numbers, and the marks Retrograde (Rahu and Ketu, which always
        /// move backwards, and for the current chart's pp the bodies its lagnachart marks),
        /// Exalted, Deblitated and Combust.
        /// </summary>
        public List<Dictionary<string, string>> getpp(double[] ppos, bool blnretnum = false)
        {
            var lst = new List<Dictionary<string, string>>();
            if (ppos == null) return lst;
            double sun = planetLon(ppos, 1);
            for (int i = 0; i < 13; i++)
            {
                double lon = planetLon(ppos, i);
                if (double.IsNaN(lon)) break;
                var row = positionRow(lon);
                row.Add("Planet", i.ToString());
                int rashi = Convert.ToInt32(row["Rashi"]);
                // Retrograde motion is not in the longitudes: the current chart's rows (lagnachart)
                // carry it; Rahu and Ketu always move backwards.
                bool retro = ppos == pp && i < lagnachart.Count && lagnachart[i].ContainsKey("Retrograde") && !string.IsNullOrEmpty(lagnachart[i]["Retrograde"]);
                row.Add("Retrograde", (i == 8 || i == 9 || retro) ? "R" : "");
                row.Add("Exalted", (i >= 1 && i <= 7 && exaltSign[i] == rashi) ? "E" : "");
                row.Add("Deblitated", (i >= 1 && i <= 7 && (exaltSign[i] + 6) % 12 == rashi) ? "D" : "");
                string combust = "";
                if (i >= 2 && i <= 7 && !double.IsNaN(sun))
                {
                    double dist = Math.Abs(norm(lon - sun + 180) - 180);
                    if (dist <= combustOrb[i]) combust = "C";
                }
                row.Add("Combust", combust);
                lst.Add(row);
            }
            return lst;
        }

        /// <summary>
        /// The house table of the house middles (cusps) in bhav, laid out as pp is (house h at
        /// bhav[h] when the array has more than 12 entries, else at bhav[h - 1]): one row per house
        /// ("House" 1..12) with the same columns as getpp.
        /// </summary>
        public List<Dictionary<string, string>> getBhavMiddle(double[] bhav, bool blnretnum = false)
        {
            var lst = new List<Dictionary<string, string>>();
            if (bhav == null) return lst;
            int offset = bhav.Length > 12 ? 1 : 0;
            for (int h = 1; h <= 12 && h - 1 + offset < bhav.Length; h++)
            {
                var row = positionRow(bhav[h - 1 + offset]);
                row.Add("House", h.ToString());
                lst.Add(row);
            }
            return lst;
        }

        /// <summary>
        /// The navamsa (D9) chart of the current chart (pp): each 30° sign is cut into nine parts
        /// of 3°20', counted on from Aries through the zodiac, so the navamsa sign is
        /// floor(longitude / 3°20') mod 12. Rows: "Planets", "Rashi" (0-based), "House" (from the
        /// navamsa ascendant), "Rashi_Name".
        /// </summary>
        public List<Dictionary<string, string>> getNavamsaValues(torsatro bd, int lang, int chartno = 0)
        {
            var lst = new List<Dictionary<string, string>>();
            if (pp == null) return lst;
            string[] rashinames = getRashiNames(false);
            int asc = -1;
            int count = clsAppSettings.ShowAllPlanets ? 13 : 10;
            for (int i = 0; i < count; i++)
            {
                double lon = planetLon(pp, i);
                if (double.IsNaN(lon)) break;
                int nav = (int)(lon / (30.0 / 9.0)) % 12;
                if (i == 0) asc = nav;
                lst.Add(new Dictionary<string, string>
                {
                    { "Planets", i.ToString() },
                    { "Rashi", nav.ToString() },
                    { "House", ((nav - asc + 12) % 12 + 1).ToString() },
                    { "Rashi_Name", rashinames[nav] },
                });
            }
            return lst;
        }

        /// <summary>
        /// The Moon chart of the current chart (pp): signs as in the birth chart, houses counted
        /// from the Moon's sign. Rows: "Planet", "Rashi" (0-based), "House", "Rashi_Name".
        /// </summary>
        public List<Dictionary<string, string>> getMoonValues(torsatro bd, int lang, int chartno = 0)
        {
            var lst = new List<Dictionary<string, string>>();
            if (pp == null) return lst;
            string[] rashinames = getRashiNames(false);
            double moon = planetLon(pp, 2);
            if (double.IsNaN(moon)) return lst;
            int moonsign = (int)(moon / 30);
            int count = clsAppSettings.ShowAllPlanets ? 13 : 10;
            for (int i = 0; i < count; i++)
            {
                double lon = planetLon(pp, i);
                if (double.IsNaN(lon)) break;
                int sign = (int)(lon / 30);
                lst.Add(new Dictionary<string, string>
                {
                    { "Planet", i.ToString() },
                    { "Rashi", sign.ToString() },
                    { "House", ((sign - moonsign + 12) % 12 + 1).ToString() },
                    { "Rashi_Name", rashinames[sign] },
                });
            }
            return lst;
        }

        /// <summary>
        /// The aspect grid of the 13 points: cell [i, j] is empty, or the aspect symbol and the
        /// orb on the first line and the aspect code on the second: 1 conjunction (0°),
        /// 2 opposition (180°), 3 trine (120°), 4 square (90°), 5 sextile (60°), within 8°
        /// (6° for the sextile).
        /// </summary>
        public string[,] GetAspect(double[] ppos)
        {
            string[,] ret = new string[13, 13];
            double[] angles = { 0, 180, 120, 90, 60 };
            double[] orbs = { 8, 8, 8, 8, 6 };
            string[] symbols = { "☌", "☍", "△", "□", "✶" };
            for (int i = 0; i < 13; i++)
            {
                for (int j = 0; j < 13; j++)
                {
                    ret[i, j] = "";
                    if (i == j) continue;
                    double a = planetLon(ppos, i);
                    double b = planetLon(ppos, j);
                    if (double.IsNaN(a) || double.IsNaN(b)) continue;
                    double dist = Math.Abs(norm(a - b + 180) - 180);
                    for (int k = 0; k < angles.Length; k++)
                    {
                        double orb = Math.Abs(dist - angles[k]);
                        if (orb <= orbs[k])
                        {
                            ret[i, j] = symbols[k] + " " + orb.ToString("0.0") + "\n" + (k + 1).ToString();
                            break;
                        }
                    }
                }
            }
            return ret;
        }
    }
}
