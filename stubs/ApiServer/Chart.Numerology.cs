// Stand-in for the remote prediction and Lal Kitab services' chart tables: the name syllable of each
// nakshatra pad, the Lal Kitab year (varshphal) table, Lal Kitab planet friendships, and the plain
// keywords of planets and houses that the prediction texts are built from.
namespace ApiServer
{
    public sealed partial class Chart
    {
        /// <summary>Starting syllable of a name for each of the 108 pads (4 a nakshatra, Ashwini to Revati).</summary>
        public static readonly string[] PadSyllables =
        {
            "Chu", "Che", "Cho", "La", "Li", "Lu", "Le", "Lo", "A", "I", "U", "E", "O", "Va", "Vi", "Vu",
            "Ve", "Vo", "Ka", "Ki", "Ku", "Gha", "Ng", "Chha", "Ke", "Ko", "Ha", "Hi", "Hu", "He", "Ho", "Da",
            "Di", "Du", "De", "Do", "Ma", "Mi", "Mu", "Me", "Mo", "Ta", "Ti", "Tu", "Te", "To", "Pa", "Pi",
            "Pu", "Sha", "Na", "Tha", "Pe", "Po", "Ra", "Ri", "Ru", "Re", "Ro", "Ta", "Ti", "Tu", "Te", "To",
            "Na", "Ni", "Nu", "Ne", "No", "Ya", "Yi", "Yu", "Ye", "Yo", "Bha", "Bhi", "Bhu", "Dha", "Pha", "Dha",
            "Bhe", "Bho", "Ja", "Ji", "Khi", "Khu", "Khe", "Kho", "Ga", "Gi", "Gu", "Ge", "Go", "Sa", "Si", "Su",
            "Se", "So", "Da", "Di", "Du", "Tha", "Jha", "Na", "De", "Do", "Cha", "Chi"
        };

        /// <summary>The name syllable of the pad body b stands in.</summary>
        public string Syllable(int b) => PadSyllables[Nak(b) * 4 + Pad(b) - 1];

        /// <summary>
        /// Lal Kitab year table: row (year of life - 1) % 12, column birth house - 1, value the house
        /// the planet moves to in that year (the table's first twelve rows, repeated for later years).
        /// </summary>
        public static readonly int[,] LalKitabYears =
        {
            { 1, 9, 10, 3, 5, 2, 11, 7, 6, 12, 4, 8 },
            { 4, 1, 12, 9, 3, 7, 5, 6, 2, 8, 10, 11 },
            { 9, 4, 1, 2, 8, 3, 10, 5, 7, 11, 12, 6 },
            { 3, 8, 4, 1, 10, 9, 6, 11, 5, 7, 2, 12 },
            { 11, 3, 8, 4, 1, 5, 9, 2, 12, 6, 7, 10 },
            { 5, 12, 3, 8, 4, 11, 2, 9, 1, 10, 6, 7 },
            { 7, 6, 9, 5, 12, 4, 1, 10, 11, 2, 8, 3 },
            { 2, 7, 6, 12, 9, 10, 3, 1, 8, 5, 11, 4 },
            { 12, 2, 7, 6, 11, 1, 8, 4, 10, 3, 5, 9 },
            { 10, 11, 2, 7, 6, 12, 4, 8, 3, 1, 9, 5 },
            { 8, 5, 11, 10, 7, 6, 12, 3, 9, 4, 1, 2 },
            { 6, 10, 5, 11, 2, 8, 7, 12, 4, 9, 3, 1 },
        };

        /// <summary>The house body b stands in during year (1..120) of life, by the Lal Kitab year table.</summary>
        public int LalKitabHouse(int b, int year) => LalKitabYears[(year - 1) % 12, House(b) - 1];

        /// <summary>Lal Kitab friends and enemies of Sun..Ketu (planet indexes).</summary>
        public static readonly int[][] LkFriends =
        {
            new int[0], new[] { 2, 3, 5 }, new[] { 1, 4 }, new[] { 1, 2, 5 }, new[] { 1, 6, 8 },
            new[] { 1, 2, 3 }, new[] { 7, 4, 9 }, new[] { 4, 6, 8 }, new[] { 4, 7, 9 }, new[] { 6, 8 }
        };
        public static readonly int[][] LkEnemies =
        {
            new int[0], new[] { 6, 7, 8 }, new[] { 9 }, new[] { 4, 9 }, new[] { 2 },
            new[] { 4, 6 }, new[] { 1, 2, 8 }, new[] { 1, 2, 3 }, new[] { 1, 3, 6 }, new[] { 2, 3 }
        };

        public static bool LkEnemy(int a, int b) => System.Array.IndexOf(LkEnemies[a], b) >= 0 || System.Array.IndexOf(LkEnemies[b], a) >= 0;

        /// <summary>Sign of exaltation of Sun..Saturn (1..7); debilitation is the seventh from it.</summary>
        public static readonly int[] ExaltSigns = { -1, 0, 1, 9, 5, 3, 11, 6 };

        /// <summary>Plain keywords of Sun..Ketu (index 1..9), used by the prediction texts.</summary>
        public static readonly string[] PlanetQualities = { "", "leadership, self-confidence and authority", "sensitivity, imagination and care",
            "courage, energy and drive", "intelligence, speech and trade", "wisdom, learning and good counsel", "charm, art and comfort",
            "discipline, patience and hard work", "ambition, originality and unconventional ways", "intuition, detachment and research" };
        public static readonly string[] PlanetDrawbacks = { "", "pride and stubbornness", "moodiness and indecision", "anger and haste",
            "restlessness and nervousness", "over-confidence and bossiness", "indulgence and possessiveness", "pessimism and rigidity",
            "rebelliousness and confusion", "aloofness and secrecy" };
        public static readonly string[] PlanetBody = { "", "a well-built frame and a broad forehead", "a round face and soft features",
            "an athletic body and a reddish complexion", "a slim, youthful look", "a large frame and a pleasant face", "attractive features and fine eyes",
            "a lean, tall body", "a tall, striking appearance", "a thin body and sharp eyes" };
        public static readonly string[] PlanetWork = { "", "government and administration", "care, hospitality and trade in liquids",
            "engineering, police, sport or surgery", "accounts, writing and trade", "teaching, law and finance", "arts, fashion and luxury goods",
            "labour, land, mining and law", "technology, foreign trade and politics", "research, medicine and spiritual work" };
        public static readonly string[] PlanetHealth = { "", "heart, eyes and bones", "mind, body fluids and chest", "blood, injuries and fevers",
            "nerves, skin and speech", "liver, fat and blood sugar", "kidneys, throat and reproductive organs", "joints, teeth and long-lasting ailments",
            "unclear ailments and poisoning", "wounds and infections" };
        public static readonly string[] PlanetStones = { "", "Ruby", "Pearl", "Red Coral", "Emerald", "Yellow Sapphire", "Diamond", "Blue Sapphire", "Hessonite (Gomed)", "Cat's Eye" };

        /// <summary>Matters of houses 1..12 (index 0 is house 1).</summary>
        public static readonly string[] HouseMatters = { "self, body and temperament", "wealth, speech and family", "courage, siblings and short journeys",
            "mother, home and comforts", "children, learning and intelligence", "health, debts and rivals", "marriage and partnerships",
            "longevity and sudden events", "fortune, religion and father", "career and status", "gains and friends", "expenses, travel abroad and rest" };

        /// <summary>The chart of longitudes in the app's pp layout (pp[b + 1] is body b), as the prediction routes receive them.</summary>
        public static Chart FromPP(double[] pp)
        {
            var c = new Chart();
            for (int b = 0; b < 13 && b + 1 < pp.Length; b++) c.Sid[b] = Norm(pp[b + 1]);
            return c;
        }

        /// <summary>Dignity of body b in its sign: exalted, debilitated, own sign or none.</summary>
        public string Dignity(int b)
        {
            int s = Sign(b);
            if (b >= 1 && b <= 7 && ExaltSigns[b] == s) return "exalted";
            if (b >= 1 && b <= 7 && (ExaltSigns[b] + 6) % 12 == s) return "debilitated";
            if (SignLords[s] == b) return "in its own sign";
            return "";
        }
    }
}
