using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Numerology arithmetic: digit sums reduced to one digit, name numbers from letter values,
    /// and the friendly and unfriendly numbers of each number (those of its ruling planet:
    /// 1 Sun, 2 Moon, 3 Jupiter, 4 Rahu, 5 Mercury, 6 Venus, 7 Ketu, 8 Saturn, 9 Mars).
    /// </summary>
    public class clsNumerology
    {
        static readonly string[] friendly = { "", "1,2,3,9", "1,2,5", "1,2,3,9", "4,5,6,8", "1,4,5,6", "4,5,6,8", "1,2,3,7,9", "4,5,6,8", "1,2,3,9" };
        static readonly string[] unfriendly = { "", "6,8", "", "5,6", "1,2,9", "2", "1,2", "5", "1,2,9", "5" };
        // Chaldean letter values, A to Z.
        static readonly int[] chaldean = { 1, 2, 3, 4, 5, 8, 3, 5, 1, 1, 2, 3, 4, 5, 7, 8, 1, 2, 3, 4, 6, 6, 6, 5, 1, 7 };

        /// <summary>Adds the digits of the text, then the digits of the sum, until one digit is left.</summary>
        public static int calNumberTotal(string number)
        {
            int total = 0;
            foreach (char c in number ?? "")
            {
                if (char.IsDigit(c))
                    total += c - '0';
            }
            return reduce(total);
        }

        static int reduce(int total)
        {
            while (total > 9)
            {
                int sum = 0;
                while (total > 0)
                {
                    sum += total % 10;
                    total /= 10;
                }
                total = sum;
            }
            return total;
        }

        /// <summary>
        /// The name number: the letter values added and reduced to one digit; Chaldean values when
        /// blnChaldean is set, else Pythagorean (A=1 ... I=9, J=1 ...).
        /// </summary>
        public static string getNameNum(string name, bool blnChaldean)
        {
            int total = 0;
            foreach (char ch in (name ?? "").ToUpper())
            {
                if (ch < 'A' || ch > 'Z') continue;
                int idx = ch - 'A';
                total += blnChaldean ? chaldean[idx] : idx % 9 + 1;
            }
            return reduce(total).ToString();
        }

        public static string getFriendlyNums(int no)
        {
            return friendly[reduce(no)];
        }

        public static string getUNFriendlyNums(int no)
        {
            return unfriendly[reduce(no)];
        }

        /// <summary>
        /// Fetches the numerology predictions of the numerology input (clsGen.getNumeroData) and
        /// keeps them, a JSON list of clsnumprediction, under the "Prediction" property.
        /// </summary>
        public static void getnumPRedictionres()
        {
            var bd = clsGen.getNumeroData();
            string res = clsApi.PostApijson("numerology/getNumPrediction?lang=" + clsGen.getselectLangIndex().ToString(), JsonConvert.SerializeObject(bd), "https://astro.astro-service.example/", false);
            Application.Current.Properties["Prediction"] = res;
        }
    }
}
