using System;
using System.Collections.Generic;
using System.Linq;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Houses and aspects read from a chart table: rows with "Rashi" (0-based sign) and the
    /// planet index in "Planet" or "Planets" (a position table of clsAstroCalc.getpp, or a lagna
    /// chart). Houses count from the ascendant's sign (planet 0), less rotate.
    /// </summary>
    public class clsSignificators
    {
        /// <summary>Signs owned by each planet index (Sun..Saturn); the others own none.</summary>
        static readonly int[][] ownSigns =
        {
            new int[0], new[] { 4 }, new[] { 3 }, new[] { 0, 7 }, new[] { 2, 5 }, new[] { 8, 11 }, new[] { 1, 6 }, new[] { 9, 10 }
        };

        /// <summary>Houses (counted from the planet's own, as 1) each planet aspects: all the 7th;
        /// Mars also the 4th and 8th, Jupiter, Rahu and Ketu the 5th and 9th, Saturn the 3rd and 10th.</summary>
        static int[] drishti(int planet)
        {
            switch (planet)
            {
                case 0: return new int[0];
                case 3: return new[] { 4, 7, 8 };
                case 5: case 8: case 9: return new[] { 5, 7, 9 };
                case 7: return new[] { 3, 7, 10 };
                default: return new[] { 7 };
            }
        }

        static Dictionary<string, string> findRow(int planet, List<Dictionary<string, string>> lst)
        {
            string p = planet.ToString();
            var row = lst.FirstOrDefault(x => (x.ContainsKey("Planet") && x["Planet"] == p) || (x.ContainsKey("Planets") && x["Planets"] == p));
            if (row == null && planet < lst.Count && !lst[planet].ContainsKey("Planet") && !lst[planet].ContainsKey("Planets"))
                row = lst[planet];
            return row;
        }

        static int getRashi(int planet, List<Dictionary<string, string>> lst)
        {
            var row = findRow(planet, lst);
            if (row == null || !row.ContainsKey("Rashi")) return -1;
            return Convert.ToInt32(row["Rashi"]);
        }

        static int houseOfSign(int sign, int ascsign, int rotate)
        {
            return (((sign - ascsign - rotate) % 12) + 24) % 12 + 1;
        }

        /// <summary>
        /// [0] the house the planet is in, then the houses it owns (0 where it owns none), three
        /// entries in all.
        /// </summary>
        public static int[] getSignificationPL(int planet, List<Dictionary<string, string>> lst, int rotate = 0, bool blnrashi = false)
        {
            int[] ret = new int[3];
            int asc = getRashi(0, lst);
            int sign = getRashi(planet, lst);
            if (asc < 0 || sign < 0) return ret;
            ret[0] = houseOfSign(sign, asc, rotate);
            if (planet < ownSigns.Length)
            {
                for (int k = 0; k < ownSigns[planet].Length; k++)
                    ret[k + 1] = houseOfSign(ownSigns[planet][k], asc, rotate);
            }
            return ret;
        }

        /// <summary>
        /// [0] the house the planet is in, then the houses it aspects.
        /// </summary>
        public static int[] getDrishtiHouse(string planet, List<Dictionary<string, string>> lst, int rotate = 0)
        {
            int pl = Convert.ToInt32(planet);
            int asc = getRashi(0, lst);
            int sign = getRashi(pl, lst);
            if (asc < 0 || sign < 0) return new int[0];
            var ret = new List<int> { houseOfSign(sign, asc, rotate) };
            foreach (int d in drishti(pl))
                ret.Add(houseOfSign(sign + d - 1, asc, rotate));
            return ret.ToArray();
        }

        /// <summary>
        /// The planets (1..12) whose aspect falls on the sign of the given planet.
        /// </summary>
        public static int[] getDrishtionPl(string planet, List<Dictionary<string, string>> lst)
        {
            int pl = Convert.ToInt32(planet);
            int sign = getRashi(pl, lst);
            var ret = new List<int>();
            if (sign < 0) return ret.ToArray();
            for (int p = 1; p < 13; p++)
            {
                if (p == pl) continue;
                int s = getRashi(p, lst);
                if (s < 0) continue;
                int count = ((sign - s) % 12 + 12) % 12 + 1;
                if (drishti(p).Contains(count))
                    ret.Add(p);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// The planets (1..12) in the same sign as the given planet (conjunction).
        /// </summary>
        public static int[] getYuti(int planet, List<Dictionary<string, string>> lst)
        {
            int sign = getRashi(planet, lst);
            var ret = new List<int>();
            if (sign < 0) return ret.ToArray();
            for (int p = 1; p < 13; p++)
            {
                if (p != planet && getRashi(p, lst) == sign)
                    ret.Add(p);
            }
            return ret.ToArray();
        }
    }
}
