/*
 * Builds one square chakra cell that highlights a single position number, nak, from 1 to 28. The
 * constructor reads a shared theme from the application properties, styles the outer and main
 * grids and the four strokes l1 to l4, and sizes the view from dim. It then works on a 7x7
 * position grid: it clears the cell holding nak and, through a lookup of two-digit row-column
 * keys, writes nak into a mirrored cell. Finally it passes the matching stkNak layout to layStk,
 * which fills it with either a number label or an image.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// all Nak.. positions start at 1 not at 0.

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class kotaChakra1 : ContentView
    {
        /// <summary>
        /// nak selects the position, and only 1 to 28 fill a stack. added switches to the
        /// all-chakra colouring. dim is the side length, where 0 means a 100 default that may
        /// stretch. thickness goes to each stroke.
        /// </summary>
        public kotaChakra1(int nak, bool added, double dim, double thickness)
        {
            InitializeComponent();

            // The theme must already be stored under "kotTheme" in Application.Current.Properties;
            // a missing key throws from the dictionary indexer, and a value of another type fails
            // the cast.
            Styling.kotTheme tM = (Styling.kotTheme)Application.Current.Properties["kotTheme"];
            this.Margin = new Thickness(0);
            this.Padding = new Thickness(0);
            outerGrid.BackgroundColor = tM.background;
            outerGrid.RowSpacing = 0;
            outerGrid.Padding = new Thickness(0);
            outerGrid.ColumnSpacing = 0;

            l1.Margin = new Thickness(0);
            l2.Margin = new Thickness(0);
            l3.Margin = new Thickness(0);
            l4.Margin = new Thickness(0);

            // All four strokes share one thickness and one theme colour, so they draw as a uniform
            // frame.
            l1.StrokeThickness = thickness;
            l2.StrokeThickness = thickness;
            l3.StrokeThickness = thickness;
            l4.StrokeThickness = thickness;


            l1.Stroke = tM.chakra;
            l2.Stroke = tM.chakra;
            l3.Stroke = tM.chakra;
            l4.Stroke = tM.chakra;
            mainGrid.BackgroundColor = tM.Isis;

            mainGrid.Padding = new Thickness(0);
            mainGrid.RowSpacing = 0;
            mainGrid.ColumnSpacing = 0;
            // A dim of 0 is treated as no fixed size: a 100 by 100 request plus FillAndExpand lets
            // the parent grow the view.
            if (dim == 0)
            {
                this.WidthRequest = 100;
                this.HeightRequest = 100;
                this.VerticalOptions = LayoutOptions.FillAndExpand;
                this.HorizontalOptions = LayoutOptions.FillAndExpand;
            }
            else
            {
                this.WidthRequest = dim;
                this.HeightRequest = dim;
            }
            // Runs after the theme colours are set, so an added cell overrides the background of
            // the view and both grids with the chakra colour.
            if (added)
            {
                this.BackgroundColor = tM.chakra;
                outerGrid.BackgroundColor= tM.chakra;
                mainGrid.BackgroundColor = tM.chakra;
            }
            //Rotation by theta and chakra located at mirror image position..
            int[,] mirGrid = new int[,]
            {
                { 24, 23, 22, 21, 20, 19, 18 },
                { 25, 8, 7, 6, 5, 4, 17 },
                { 26, 9, 1, 0, 3, 16, 0 },
                { 27, 10, 0, 0, 0, 15, 0 },
                { 28, 11, 2, 0, 0, 0, 0 },
                { 0, 12, 13, 0, 0, 0, 0 },
                { 0, 0, 14, 0, 0, 0, 0 }
            };
            // Each key is the 1-based row digit then column digit of a mirGrid cell, and each
            // value is the position placed there. Keys must stay two single digits because they
            // are split character by character below. The values "18", "17" and "5" appear under
            // more than one key, and only the first match found is used.
            Dictionary<string, string> Dmir = new Dictionary<string, string>();

            Dmir.Add("11", "8"); Dmir.Add("12", "24"); Dmir.Add("13", "25"); Dmir.Add("15", "27");
            Dmir.Add("21", "9"); Dmir.Add("26", "23");
            Dmir.Add("31", "10"); Dmir.Add("37", "22");
            Dmir.Add("41", "11"); Dmir.Add("47", "21");
            Dmir.Add("52", "12"); Dmir.Add("53", "13"); Dmir.Add("55", "15");
            Dmir.Add("64", "14");
            Dmir.Add("75", "16");
            //-------------------------------------------------------------------------------------
            //Middle overlapping and 2-step-rotated or mirrored positions
            Dmir.Add("34", "7"); Dmir.Add("43", "18");
            //-------------------------------------------------------------------------------------
            Dmir.Add("16", "19"); Dmir.Add("27", "6"); Dmir.Add("36", "18");
            Dmir.Add("46", "17"); Dmir.Add("61", "5"); Dmir.Add("67", "17");
            Dmir.Add("71", "4"); Dmir.Add("72", "5"); Dmir.Add("76", "18");
            //-------------------------------------------------------------------------------------

            int mirNo = 0;
            // Scans every cell; each cell equal to nak is cleared, and mirNo keeps the 1-based
            // row*10+column of the last match. For nak 8 the match is mirGrid[1,1], giving mirNo
            // 22.
            for (int i = 0; i < 7; i++)
                for (int j = 0; j < 7; j++)
                    if (mirGrid[i, j] == nak)
                    { mirGrid[i, j] = 0; mirNo = (i+1) * 10 + (j + 1); }

            // When no entry has this value, FirstOrDefault yields a default pair whose Key is
            // null, so the check below skips the write. For nak 8 the key found is "11".
            var mir = Dmir.Where(x => x.Value == nak.ToString())?.FirstOrDefault().Key;
            if (mir != null)
            {
                // Each digit of the key is turned back into a 0-based index: "11" gives r 0 and c
                // 0, so mirGrid[0,0] changes from 24 to 8.
                int r=int.Parse(mir.ToString()[0].ToString())-1;
                int c=int.Parse(mir.ToString()[1].ToString())-1;
                mirGrid[r, c] = nak;
            }

            // Each position from 1 to 28 owns its own named stack in the XAML; only that one stack
            // is styled and filled.
            if (nak == 1)
                layStk(stkNak1, 1, tM, dim);
            else if (nak == 2)
                layStk(stkNak2, 2, tM, dim);
            else if (nak == 3)
                layStk(stkNak3, 3, tM, dim);
            else if (nak == 4)
                layStk(stkNak4, 4, tM, dim);
            else if (nak == 5)
                layStk(stkNak5, 5, tM, dim);
            else if (nak == 6)
                layStk(stkNak6, 6, tM, dim);
            else if (nak == 7)
                layStk(stkNak7, 7, tM, dim);
            else if (nak == 8)
                layStk(stkNak8, 8, tM, dim);
            else if (nak == 9)
                layStk(stkNak9, 9, tM, dim);
            else if (nak == 10)
                layStk(stkNak10, 10, tM, dim);
            else if (nak == 11)
                layStk(stkNak11, 11, tM, dim);
            else if (nak == 12)
                layStk(stkNak12, 12, tM, dim);
            else if (nak == 13)
                layStk(stkNak13, 13, tM, dim);
            else if (nak == 14)
                layStk(stkNak14, 14, tM, dim);
            else if (nak == 15)
                layStk(stkNak15, 15, tM, dim);
            else if (nak == 16)
                layStk(stkNak16, 16, tM, dim);
            else if (nak == 17)
                layStk(stkNak17, 17, tM, dim);
            else if (nak == 18)
                layStk(stkNak18, 18, tM, dim);
            else if (nak == 19)
                layStk(stkNak19, 19, tM, dim);
            else if (nak == 20)
                layStk(stkNak20, 20, tM, dim);
            else if (nak == 21)
                layStk(stkNak21, 21, tM, dim);
            else if (nak == 22)
                layStk(stkNak22, 22, tM, dim);
            else if (nak == 23)
                layStk(stkNak23, 23, tM, dim);
            else if (nak == 24)
                layStk(stkNak24, 24, tM, dim);
            else if (nak == 25)
                layStk(stkNak25, 25, tM, dim);
            else if (nak == 26)
                layStk(stkNak26, 26, tM, dim);
            else if (nak == 27)
                layStk(stkNak27, 27, tM, dim);
            else if (nak == 28)
                layStk(stkNak28, 28, tM, dim);
        }

        /// <summary>
        /// Gives the stack the Isis background and the same size rule as the view, then adds a
        /// single child that shows the position.
        /// </summary>
        void layStk(StackLayout stk, int nak, Styling.kotTheme tM, double dim)
        {
            stk.BackgroundColor = tM.Isis;
            if (dim == 0)
            {
                stk.WidthRequest = 100;
                stk.HeightRequest = 100;
                stk.VerticalOptions = LayoutOptions.FillAndExpand;
                stk.HorizontalOptions = LayoutOptions.FillAndExpand;
            }
            else
            {
                stk.WidthRequest = dim;
                stk.HeightRequest = dim;
            }
            // Positions 21 and 25 show images instead of text; every other position shows its
            // number in black on white, centred both ways.
            if (nak != 21&& nak != 25) {Label lbl1 = new Label();
                lbl1.Text = nak.ToString(); //nakText
                // With dim 0 this request is 0, so only FillAndExpand gives the label its height.
                lbl1.HeightRequest = dim;
                lbl1.BackgroundColor = Color.White;
                lbl1.TextColor = Color.Black;
                lbl1.HorizontalTextAlignment = TextAlignment.Center;
                lbl1.VerticalTextAlignment = TextAlignment.Center;
                // Positions 11 and above use font size 12; lower positions use 24.
                lbl1.FontSize =  (nak>=11)?12:24;
                lbl1.VerticalOptions = LayoutOptions.FillAndExpand;
                lbl1.HorizontalOptions = LayoutOptions.FillAndExpand;
                stk.Children.Add(lbl1);
            }
            else if(nak == 21)
            {
                // The image is sized to dim and keeps its aspect ratio within that square;
                // positions 21 and 25 differ only in the file set as source.
                Image img1 = new Image();
                img1.WidthRequest = dim;
                img1.HeightRequest = dim;
                img1.VerticalOptions = LayoutOptions.FillAndExpand;
                img1.HorizontalOptions = LayoutOptions.FillAndExpand;
                img1.Aspect = Aspect.AspectFit;
                img1.Source = "ixretorLogo17.png"; //nakImg
                stk.Children.Add(img1);
            }
            else
            {
                Image img1 = new Image();
                img1.WidthRequest = dim;
                img1.HeightRequest = dim;
                img1.VerticalOptions = LayoutOptions.FillAndExpand;
                img1.HorizontalOptions = LayoutOptions.FillAndExpand;
                img1.Aspect = Aspect.AspectFit;
                img1.Source = "ixretorLogo19.png"; //nakImg
                stk.Children.Add(img1);
            }            
        }
    }
}
