/*
 * Draws a 28-cell nakshatra chart from an array of planetary positions. The constructor stores the
 * positions and loads the nakshatra and planet name tables, then Loaded maps each planet to its
 * nakshatra number. plotNak then fills the named layouts stkNak1 to stkNak28. The first cell holds
 * the nakshatra computed from pp[3], and the following cells count on from it, wrapping after 28.
 * Planets in each nakshatra are listed under its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class kotaChakra2 : ContentView
    {
        public double[] pp;
        private Dictionary<string, string> plandnak = new Dictionary<string, string>();
        public string[] NaknamesSBC;
        public string[] plnames;

        public kotaChakra2(double[] ppos)
        {
            InitializeComponent();
            // Both Loaded and plotNak read this array by index, so the name tables and pp must be
            // set before Loaded runs.
            pp = ppos;
            NaknamesSBC = AstroClasses.clsAstroCalc.getSBCNak();
            plnames = AstroClasses.clsAstroCalc.getPlanetNames();
            Loaded();
        }

        private void Loaded()
        {
            plandnak = new Dictionary<string, string>();
            int livennak = AstroClasses.clsAstroCalc.GetNakNumSBC(pp[3], true);
            string nakno = livennak.ToString();
            // Positions pp[1] to pp[13] are stored under keys "0" to "12", so each key is also the
            // planet's index into plnames.
            for (int i = 1; i < 14; i++) // get 13 plets nak
                plandnak.Add((i - 1).ToString(), AstroClasses.clsAstroCalc.GetNakNum(pp[i]).ToString());
            plotNak(nakno);
        }

        private void plotNak(string nakno)
        {
            int nak = Convert.ToInt32(nakno);
            for (int j = 1; j < 29; j++)
            {
                // The wrap runs before the cell is drawn, so a start of 26 fills cells 1 to 3 with
                // 26, 27 and 28, and cell 4 with 1.
                if (nak > 28) nak -= 28;
                StackLayout stk = (StackLayout)FindByName("stkNak" + j.ToString());
                if (stk != null)
                {
                    stk.Children.Clear();
                    stk.Children.Add(new Label {
                        Text = nak.ToString() + ". " + (NaknamesSBC[nak - 1].Length > 4 ? NaknamesSBC[nak - 1].Substring(0, 4) : NaknamesSBC[nak - 1]),
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = 10
                    });
                    FlexLayout flx = new FlexLayout { 
                        HorizontalOptions = LayoutOptions.Center, 
                        VerticalOptions = LayoutOptions.Center,
                        Margin = new Thickness(0, -10, 0, 0),
                        AlignContent = FlexAlignContent.Center,
                        AlignItems = FlexAlignItems.Center
                    };
                    // The match compares strings, so it works only because both sides are the
                    // decimal text of a nakshatra number.
                    var inak = plandnak.Where(x => x.Value == nak.ToString());
                    if (inak != null)
                    {
                        foreach (var ee in inak)
                        {
                            int pl = Convert.ToInt16(ee.Key);
                            Label lbl = new Label { 
                                HorizontalTextAlignment = TextAlignment.Center, 
                                VerticalTextAlignment = TextAlignment.Center, 
                                HorizontalOptions = LayoutOptions.Center,
                            };
                            lbl.Text = plnames[pl];
                            lbl.FontSize = 10;
                            lbl.TextColor = Gen_Classes.clsGen.getPlanetColor(ee.Key);
                            lbl.Margin = new Thickness(2, 0, 2, 0);
                            flx.Children.Add(lbl);
                        }
                        stk.Children.Add(flx);
                    }
                }
                // This runs even when a cell layout is not found, so each cell's number still
                // matches its position.
                nak++;
            }
        }
    }
}
