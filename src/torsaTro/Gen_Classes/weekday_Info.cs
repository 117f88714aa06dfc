/*
 * weekdays runs from Sunday 1 to Saturday 7; weekdaytoNumber counts FIRST to FOURTH from 0.
 */
namespace torsaTro.Gen_Classes
{
    public enum weekdays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 3,
        Wednesday = 4,
        Thursday = 5,
        Friday = 6,
        Saturday = 7
    }

    public enum weekdaytoNumber
    {
        FIRST,
        SECOND,
        THIRD,
        FOURTH,
        /// <summary>
        /// LAST shares the value 3 with FOURTH, so the two compare equal.
        /// </summary>
        LAST = 3
    }
}
