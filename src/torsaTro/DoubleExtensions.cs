/*
 * Clamps doubles into an inclusive range.
 */
using System;

namespace torsaTro
{
    public static class DoubleExtensions
    {
        public static double Clamp(this double self, double min, double max)
        {
            // When min exceeds max, max is returned.
            return Math.Min(max, Math.Max(self, min));
        }
    }

}
