// Stand-in for the remote numerology and names service's tables: letter values (Pythagorean and
// Chaldean), digit reduction, the numbers of a person, the standard tables of each number (ruling
// planet, days, colours, friendly numbers, cycles) and a table of names with their meanings.
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class Numerology
    {
        // Chaldean letter values, A to Z.
        static readonly int[] chaldean = { 1, 2, 3, 4, 5, 8, 3, 5, 1, 1, 2, 3, 4, 5, 7, 8, 1, 2, 3, 4, 6, 6, 6, 5, 1, 7 };

        /// <summary>Ruling planet (Chart planet index) of numbers 1..9: Sun, Moon, Jupiter, Rahu, Mercury, Venus, Ketu, Saturn, Mars.</summary>
        public static readonly int[] Planet = { 0, 1, 2, 5, 8, 4, 6, 9, 7, 3 };
        public static readonly string[] Friendly = { "", "1,2,3,9", "1,2,5", "1,2,3,9", "4,5,6,8", "1,4,5,6", "4,5,6,8", "1,2,3,7,9", "4,5,6,8", "1,2,3,9" };
        public static readonly string[] Unfriendly = { "", "6,8", "", "5,6", "1,2,9", "2", "1,2", "5", "1,2,9", "5" };
        public static readonly string[] Days = { "", "Sunday and Monday", "Monday and Friday", "Thursday, Tuesday and Friday", "Sunday and Saturday",
            "Wednesday and Friday", "Friday and Tuesday", "Monday and Sunday", "Saturday", "Tuesday and Thursday" };
        public static readonly string[] Colours = { "", "gold, orange and yellow", "white, cream and light green", "yellow, purple and violet", "blue and grey",
            "light green and white", "light blue and pink", "white and pale green", "dark blue and black", "red and crimson" };
        /// <summary>The theme of a personal day, month or year number 1..9.</summary>
        public static readonly string[] Cycle = { "", "new beginnings; start what you have planned and take the lead",
            "cooperation; work with others and be patient", "expression; meet people, write and speak", "work; build, organise and finish pending tasks",
            "change; travel, try new things and avoid hasty decisions", "responsibility; give time to family, home and duties",
            "reflection; study, rest and look within", "money and power; handle business and finances carefully", "completion; finish old matters and help others" };

        public static int Reduce(int n)
        {
            while (n > 9)
            {
                int s = 0;
                for (; n > 0; n /= 10) s += n % 10;
                n = s;
            }
            return n;
        }

        /// <summary>The digits of the text added and reduced to one digit.</summary>
        public static int Digits(string s) => Reduce((s ?? "").Where(char.IsDigit).Sum(c => c - '0'));

        static int Letter(char c, bool blnChaldean) => blnChaldean ? chaldean[c - 'A'] : (c - 'A') % 9 + 1;

        public static bool IsVowel(char c, bool blnYasVowel) => "AEIOU".IndexOf(c) >= 0 || (blnYasVowel && c == 'Y');

        /// <summary>Letters of the name (A..Z only) that pass the filter, added and reduced.</summary>
        public static int NameNumber(string name, bool blnChaldean, Func<char, bool> which = null) =>
            Reduce((name ?? "").ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z' && (which == null || which(c))).Sum(c => Letter(c, blnChaldean)));

        /// <summary>The numbers of a person of the numerology input (bdshort JSON).</summary>
        public sealed class Person
        {
            public string Name;
            public int Birth, LifePath, NameNo, SoulUrge, Personality;
            public bool Chaldean, YVowel, Male;
            public int Day, Month, Year;

            public static Person Of(JObject bd)
            {
                var p = new Person
                {
                    Name = (string)bd["Name"] ?? "",
                    Chaldean = (bool?)bd["blnUseChaldean"] ?? false,
                    YVowel = (bool?)bd["blnYasVowel"] ?? false,
                };
                string g = (string)bd["gender"];
                p.Male = g != "1" && g != "Female";
                int.TryParse((string)bd["Date"], out p.Day);
                int.TryParse((string)bd["Month"], out p.Month);
                int.TryParse((string)bd["Year"], out p.Year);
                p.Birth = Digits((string)bd["Date"]);
                p.LifePath = Digits((string)bd["Date"] + (string)bd["Month"] + (string)bd["Year"]);
                p.NameNo = NameNumber(p.Name, p.Chaldean);
                p.SoulUrge = NameNumber(p.Name, p.Chaldean, c => IsVowel(c, p.YVowel));
                p.Personality = NameNumber(p.Name, p.Chaldean, c => !IsVowel(c, p.YVowel));
                return p;
            }

            public string System => Chaldean ? "Chaldean" : "Pythagorean";
            public string Vowels => YVowel ? "A, E, I, O, U and Y" : "A, E, I, O and U";
        }

        public static string PlanetOf(int n) => n >= 1 && n <= 9 ? Chart.Planets[Planet[n]] : "none";
        public static string Quality(int n) => n >= 1 && n <= 9 ? Chart.PlanetQualities[Planet[n]] : "no letters counted";
        public static string Drawback(int n) => n >= 1 && n <= 9 ? Chart.PlanetDrawbacks[Planet[n]] : "no letters counted";

        /// <summary>Personal year, month and day numbers of the person on a date.</summary>
        public static int[] PersonalNumbers(Person p, DateTime on)
        {
            int year = Reduce(Reduce(p.Day) + Reduce(p.Month) + Digits(on.Year.ToString()));
            int month = Reduce(year + Reduce(on.Month));
            int day = Reduce(month + Reduce(on.Day));
            return new[] { year, month, day };
        }

        /// <summary>Names with meanings: "Name|meaning|m or f".</summary>
        public static readonly string[] Names =
        {
            "Aarav|peaceful|m", "Aditya|the sun|m", "Ajay|unconquerable|m", "Amit|infinite|m", "Anand|joy|m", "Arjun|bright, shining|m",
            "Ashok|without sorrow|m", "Bharat|one who is cherished|m", "Bhaskar|the sun|m", "Bhuvan|the world|m", "Chandan|sandalwood|m",
            "Chetan|consciousness|m", "Chirag|lamp|m", "Deepak|lamp|m", "Dev|god|m", "Dhruv|the pole star|m", "Dinesh|lord of the day|m",
            "Eshan|lord Shiva|m", "Gagan|the sky|m", "Ganesh|lord of the people|m", "Gopal|protector of cows|m", "Harish|lord Vishnu|m",
            "Hemant|early winter|m", "Hitesh|lord of goodness|m", "Ishaan|the sun, lord Shiva|m", "Jai|victory|m", "Jatin|one with matted hair|m",
            "Kabir|great|m", "Kartik|a month of the Hindu calendar|m", "Kiran|ray of light|m", "Krishna|dark, lord Krishna|m", "Kunal|lotus|m",
            "Lakshya|aim|m", "Lokesh|lord of the world|m", "Lucky|fortunate|m", "Madhav|lord Krishna|m", "Manish|lord of the mind|m", "Mohan|charming|m",
            "Mukesh|lord of the liberated|m", "Naveen|new|m", "Nikhil|complete|m", "Nitin|master of the right path|m", "Om|the sacred sound|m",
            "Pankaj|lotus|m", "Pradeep|light|m", "Pushkar|lotus, a holy lake|m", "Rahul|efficient|m", "Rajesh|king of kings|m", "Rohan|ascending|m",
            "Rudra|lord Shiva|m", "Sachin|pure|m", "Sanjay|victorious|m", "Shankar|lord Shiva|m", "Sumit|good friend|m", "Tarun|young|m",
            "Tejas|brilliance|m", "Tushar|snow|m", "Uday|rising|m", "Umesh|lord Shiva|m", "Varun|god of water|m", "Vikram|valour|m", "Vinay|humility|m",
            "Vivek|wisdom|m", "Yash|fame|m", "Yogesh|lord of yoga|m", "Yuvraj|prince|m", "Jeevan|life|m", "Khushal|happy|m", "Ravi|the sun|m",
            "Aarti|hymn of worship|f", "Aditi|mother of the gods|f", "Anjali|offering with both hands|f", "Asha|hope|f", "Bhavna|feeling|f",
            "Bhumi|the earth|f", "Chandni|moonlight|f", "Charu|beautiful|f", "Chhaya|shade|f", "Deepa|lamp|f", "Divya|divine|f", "Disha|direction|f",
            "Esha|desire|f", "Gauri|fair, goddess Parvati|f", "Gita|song|f", "Hema|golden|f", "Heena|henna|f", "Isha|goddess|f", "Ira|the earth|f",
            "Jaya|victory|f", "Jyoti|light|f", "Kavya|poem|f", "Kiran|ray of light|f", "Komal|tender|f", "Kusum|flower|f", "Lata|creeper|f",
            "Lakshmi|goddess of wealth|f", "Leela|divine play|f", "Madhu|honey|f", "Meera|devotee of Krishna|f", "Mohini|enchanting|f", "Naina|eyes|f",
            "Neha|love|f", "Nisha|night|f", "Pallavi|new leaves|f", "Pooja|worship|f", "Priya|beloved|f", "Radha|beloved of Krishna|f", "Rekha|line|f",
            "Riya|singer|f", "Sapna|dream|f", "Sita|furrow, goddess Sita|f", "Sunita|well-behaved|f", "Tara|star|f", "Tanvi|delicate|f", "Uma|goddess Parvati|f",
            "Usha|dawn|f", "Vandana|worship|f", "Vidya|knowledge|f", "Veena|a musical instrument|f", "Yamini|night|f", "Yashoda|mother of Krishna|f",
            "Dhara|the earth|f", "Gunjan|humming of bees|f", "Harini|deer|f", "Khushi|happiness|f", "Ojasvi|bright|f", "Ruchi|liking|f", "Shalini|modest|f"
        };

        /// <summary>Names of the gender ("Male"/"Female", or "m"/"f"; empty for both) starting with the letters, each with its meaning and name number.</summary>
        public static List<Dictionary<string, string>> NamesStarting(string letters, string gender)
        {
            string g = string.IsNullOrEmpty(gender) ? "" : gender.StartsWith("F", StringComparison.OrdinalIgnoreCase) || gender == "1" ? "f" : "m";
            return Names.Select(n => n.Split('|'))
                .Where(n => (g == "" || n[2] == g) && n[0].StartsWith(letters.Trim(), StringComparison.OrdinalIgnoreCase))
                .Select(n => new Dictionary<string, string>
                {
                    ["Name"] = n[0],
                    ["Meaning"] = n[1] + " (name number " + NameNumber(n[0], false) + ", Chaldean " + NameNumber(n[0], true) + ")"
                }).ToList();
        }
    }
}
