/*
 * Holds a birth date and derives display strings, whole-year age, age in days, the share of the
 * current year of life already passed, and a years/months/days breakdown returned in a fresh
 * instance. Every derived value is recomputed from DateTime.Now on each read, so results change
 * with the clock.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace torsaTro.Gen_Classes
{
	public partial class clsDateTime :INotifyPropertyChanged
	{
		public clsDateTime ()
		{
		}
		public DateTime dob{ set; get;}
		public DateTime currdate {set;get;}
		/// <summary>
		/// Read by clsCodeBehind.doLayoutForTablet, where 1 turns on the date alert for non-phone
		/// devices.
		/// </summary>
		public int testmode = 0;
		public string dateday{ get { return dob.Day.ToString (); } }
		public int percentageYearComplete
		{
			get { 
					DateTime bday = new DateTime (dob.Year, dob.Month, dob.Day); 
					DateTime nbday;
					DateTime crntday;
					// Example: birth 1 Jan 2000, now 2 Jul 2024 at noon gives age 24; 183.5
					// elapsed days of 366 between the 2024 and 2025 birthdays round to 50.
					if (DateTime.Now >= bday) {
						nbday = bday.AddYears (age + 1);
						crntday = DateTime.Now;
					} else {
						// Taken when the birth date lies after now; today is then used at
						// midnight.
						nbday = bday.AddYears (age);
						crntday = new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
					}
					return (int)Math.Round((crntday - bday.AddYears (age)).TotalHours / (nbday - bday.AddYears (age)).TotalHours * 100,0);
				}
		}
		public double ageindays{
			get{ 
				DateTime bday = new DateTime (dob.Year, dob.Month, dob.Day); 
				// Fractional days, measured from midnight of the birth date.
				return (DateTime.Now - bday).TotalDays;
			}
		}
		public int age{ 
			get{ 
				DateTime bday = new DateTime (dob.Year, dob.Month, dob.Day); 
				// Whole years from the birth date; AddYears puts a 29 February birthday on
				// 28 February in other years.
				int age = DateTime.Now.Year - bday.Year;
				// Example: birth 15 Mar 2000, today 10 Mar 2024 gives 24, then 23 because this
				// year's birthday is still ahead.
				if (bday.AddYears (age) > DateTime.Now.Date)
					age = age - 1;
				return age;
			}
		} 
		/// <summary>
		/// DayOfWeek.ToString gives the English enum name, so this yields "Mon", "Tue" and so on
		/// regardless of culture.
		/// </summary>
		public string DOBday { get{ return dob.DayOfWeek.ToString().Substring(0,3); } }
		public string DOBdate { get{ return dob.Day.ToString(); } }
		public string DOBmonth { get{ return dob.Month.ToString(); } }
		public string DOByear { get{ return dob.Year.ToString(); } }
		public string DOBdateMonthYear{ get { return DOBdate + "-" + DOBmonth + "-" + DOByear; } }
		public string DOBdayDateMonthYear{ get { return DOBday + ", " + DOBdate + "-" + DOBmonth + "-" + DOByear; } }
		/// <summary>
		/// Pads day and month to two digits: 5 Mar 2001 gives "05-03-2001", where DOBdateMonthYear
		/// gives "5-3-2001".
		/// </summary>
		public string fulldob{ get { return pad(DOBdate)+"-"+pad(DOBmonth)+"-"+DOByear;} }
		public int age1 { get; set;}
		public string  DateMonthDay {get {return DOBdate + "-" + DOBmonth + "-" + DOByear; } }

		public string pad(string numstr)
		{

			return numstr.PadLeft (2, '0');


		}
		public clsDateTime ageInYearMonthDay
		{
			get
			{
				DateTime temp = this.dob;
				clsDateTime c;
				c = new clsDateTime ();
				// Midnight today, so mydays counts whole days.
				c.currdate = new DateTime (DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day);
				// temp starts at the last birthday (the birth date for age zero or less).
				if (this.age > 0) {
					temp = this.dob.AddYears (this.age);
				}
				// Adjust if the target month is at the top
				if (temp.Month<this.dob.Month) {
					temp = temp.AddYears (-1);
				}

				if (temp.Month==this.dob.Month) 
				{
					if (temp.Day > this.dob.Day) {
						temp = temp.AddYears (-1);
					}
				}
				// Get the number of months to add
				int months = ((DateTime.Now.Year - temp.Year) * 12) + DateTime.Now.Month - temp.Month;
				if (DateTime.Now.Day < temp.Day) months -= 1;

				temp=temp.AddMonths(months);
				// the days left after the whole months
				c.mydays = (int)(c.currdate - temp).TotalDays;

				c.mymonth = months;

				c.myyears=this.age;

				return c;
			}
		}
		public int mydays { get; set;}
		public int myyears { get; set;}
		public int mymonth { get; set;}


	}
}
