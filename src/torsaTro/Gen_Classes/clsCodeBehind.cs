/*
 * Builds small pieces of page content: framed, word-wrapped labels joining a translated title and
 * description, a notice that replaces a stack's contents, a network error message, and a date
 * alert shown only on non-phone devices in test mode.
 */
using System;
using Xamarin.Forms;

namespace torsaTro.Gen_Classes
{
	public class clsCodeBehind
	{
		public clsCodeBehind ()
		{
		}


		/// <summary>
		/// Acts only when the device is not a phone and c.testmode is 1; the grid and stack
		/// arguments are not read here.
		/// </summary>
		public async void doLayoutForTablet(Grid g, clsDateTime c, DateTime d, StackLayout s)
		{

			if (!clsCommonProperties.IsMobilePhone ()) {

				if (c.testmode == 1) {
					clsCommonProperties.showAlertOnScreen (d);
				}
			}
		}
		public void showErrorDataFromServer()
		{
			clsCommonProperties.showMessage ("No data from server!" + "Please check your network connection and retry.");

		}
		public void showNotInLoshuGridForANumber(StackLayout s,int numberno)
		{
			// Clearing first makes the notice replace whatever the stack held rather than append
			// below it.
			s.Children.Clear ();
			s.Children.Add (getNumberMeaning (numberno,"Information", "Not in Loshu Grid!"));
		}
		public Frame getNumberMeaning(string mname,string mdesc)
		{
			// The transparent frame with zero padding and no shadow leaves the label's 10-unit
			// margin as the only visible spacing.
			Frame lblFrame;
			Label lbl = new Label (){ Text=clsLanguage.getLanguageString(mname) + "\n" + clsLanguage.getLanguageString(mdesc),FontSize=16,Margin=new Thickness(10),TextColor=Color.Black,LineBreakMode=LineBreakMode.WordWrap};
			lblFrame = new Frame {
				HasShadow = false,
				Padding=new Thickness(0),
				OutlineColor=Color.Transparent,
				BackgroundColor=Color.Transparent,
				Content = lbl
			};

			return lblFrame;
		}
		public Frame getNumberMeaning(int number,string mname, string mdesc)
		{
			Frame lblFrame;
			// Same frame as the overload above; the first text line is the translated "Number {0}:
			// {1}" pattern filled with the number and the translated name.
			Label lbl = new Label (){ Text=String.Format(clsLanguage.getLanguageString("Number {0}: {1}"), number.ToString(),clsLanguage.getLanguageString(mname)) + "\n" + clsLanguage.getLanguageString(mdesc),FontSize=16,Margin=new Thickness(10),TextColor=Color.Black,LineBreakMode=LineBreakMode.WordWrap};
			lblFrame = new Frame {
				HasShadow = false,
				Padding=new Thickness(0),
				OutlineColor=Color.Transparent,
				BackgroundColor=Color.Transparent,
				Content = lbl
			};

			return lblFrame;
		}
	}
}
