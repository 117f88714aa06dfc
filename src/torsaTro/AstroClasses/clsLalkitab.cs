namespace torsaTro.AstroClasses
{
    /// <summary>
    /// Lal Kitab house tables, one entry per house 1 to 12 (index 0 is house 1). Planet numbers
    /// follow clsAstroCalc.getPlanetNames: 1 Sun, 2 Moon, 3 Mars, 4 Mercury, 5 Jupiter, 6 Venus,
    /// 7 Saturn, 8 Rahu, 9 Ketu.
    /// </summary>
    public static class clsLalkitab
    {
        /// <summary>Planets whose pakka ghar (permanent house) each house is.</summary>
        public static int[][] arrGrahPakkeGhar = new int[][]
        {
            new[] { 1 }, new[] { 5 }, new[] { 3 }, new[] { 2 }, new[] { 5 }, new[] { 9 },
            new[] { 6, 4 }, new[] { 3, 7 }, new[] { 5 }, new[] { 7 }, new[] { 5 }, new[] { 8 }
        };

        /// <summary>Planets debilitated in each house.</summary>
        public static int[][] arrrashineechGrah = new int[][]
        {
            new[] { 7 }, new int[0], new[] { 9 }, new[] { 3 }, new int[0], new[] { 6, 9 },
            new[] { 1 }, new[] { 2 }, new[] { 8 }, new[] { 5 }, new int[0], new[] { 4, 8 }
        };

        /// <summary>Planets exalted in each house.</summary>
        public static int[][] arrrashiucchGrah = new int[][]
        {
            new[] { 1 }, new[] { 2 }, new[] { 8 }, new[] { 5 }, new int[0], new[] { 4, 8 },
            new[] { 7 }, new int[0], new[] { 9 }, new[] { 3 }, new int[0], new[] { 6, 9 }
        };

        /// <summary>Lord of each house (the signs of the natural zodiac, Aries in house 1).</summary>
        public static int[][] arrrashiMalikGrah = new int[][]
        {
            new[] { 3 }, new[] { 6 }, new[] { 4 }, new[] { 2 }, new[] { 1 }, new[] { 4 },
            new[] { 6 }, new[] { 3 }, new[] { 5 }, new[] { 7 }, new[] { 7 }, new[] { 5 }
        };

        /// <summary>The planet that awakens the fortune (kismat) of each house.</summary>
        public static int[] arrKismat = new int[] { 3, 2, 4, 2, 1, 9, 6, 2, 5, 7, 5, 8 };
    }
}
