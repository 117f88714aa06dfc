/*
 * Holds a rashi number, a date and a month number together.
 */
using System;

namespace torsaTro.Pages;
public class clsDailyPanchang
{
    public int rashi { get; set; }
    public DateTime dt { get; set; }
    public int monthno { get; set; }
}
