/*
 * Builds a per-planet table inside the grid from a house chart and a dictionary of JSON-encoded
 * flag entries. The constructor sets the localized headers, deserializes whichever flag entries
 * are present, and then, for each planet index from 0 to 9, finds its house in the chart. It then
 * adds cells through setLabel at row index + 1, with a fixed column for each attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torsaTro.AstroClasses;
using torsaTro.Models;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace torsaTro.ContentViews.Lalkitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class planetposLalkitab : ContentView
    {

        /// <summary>
        /// Planet names indexed by planet number; the loop reads entries 0 through 9.
        /// </summary>
        string[] arrplnames;
        torsatro bd;
        clsLanguage lang;
        public planetposLalkitab(Dictionary<string, string> dict, List<Dictionary<string, string>> chart, string heading)
        {
            lang = new clsLanguage();
            InitializeComponent();
            lang.LoadLanguage(grid);
            lblheading.Text = heading;
            lblh1.Text = clsLanguage.getLanguageString("Pl");
            lblh2.Text = clsLanguage.getLanguageString("House");
            lblh3.Text = clsLanguage.getLanguageString("Lord");
            lblh4.Text = clsLanguage.getLanguageString("Pakka");
            lblh5.Text = clsLanguage.getLanguageString("Comp");
            lblh6.Text = clsLanguage.getLanguageString("Virtue");
            lblh7.Text = clsLanguage.getLanguageString("Asleep");
            lblh8.Text = clsLanguage.getLanguageString("Deb");
            lblh9.Text = clsLanguage.getLanguageString("Lucky");
            arrplnames = clsAstroCalc.getPlanetNames();

            // These flags decide which optional checks run in the loop. isTakrav is set only when
            // "soyahuagrah" deserializes to a non-null array, and it gates the column 6 check
            // against khoyaGrah.
            bool isGraha = false;
            bool isMuqabila = false;
            bool isTakrav = false;
            string[,] andheGrah = null;
            string[,] ratandhGrah = null;
            string[,] dharmiGrah = null;
            string[,] muqableGrah = null;
            Dictionary<int, string> takravGrah = null;
            int[] khoyaGrah = null;

            if (dict.ContainsKey("andheGrah"))
            {
                andheGrah = JsonConvert.DeserializeObject<string[,]>(dict["andheGrah"]);
            }
            if (dict.ContainsKey("ratandhgrah"))
            {
                ratandhGrah = JsonConvert.DeserializeObject<string[,]>(dict["ratandhgrah"]);
            }
            if (dict.ContainsKey("dharmigrah"))
            {
                    dharmiGrah = JsonConvert.DeserializeObject<string[,]>(dict["dharmigrah"]);
                    // Cell [0,0] holds the "true" marker and cell [0,1] holds a planet index as a
                    // string, which the loop compares in column 5.
                    if (dharmiGrah[0,0]=="true")
                    {
                        isGraha=true;
                    }
            }
            if (dict.ContainsKey("muqablekgrah"))
            {
                muqableGrah = JsonConvert.DeserializeObject<string[,]>(dict["muqablekgrah"]);
                // For muqable, [0,0] is the marker and [0,1] and [0,2] hold the two planet
                // indices, both of which are compared in column 4.
                if(muqableGrah!=null)
                if (muqableGrah[0,0] == "true") 
                {
                    isMuqabila = true;
                }
            }
            if (dict.ContainsKey("takravkegrah"))
            {
                takravGrah = JsonConvert.DeserializeObject<Dictionary<int, string>>(dict["takravkegrah"]);
            }
            if (dict.ContainsKey("soyahuagrah"))
            {
                khoyaGrah = JsonConvert.DeserializeObject<int[]>(dict["soyahuagrah"]);
                if (khoyaGrah != null)
                {
                    isTakrav = true;
                }
            }

            Label lbl;
            // Row i + 1 is used because row 0 holds the headers. The name labels lbl0 to lbl9 come
            // from the XAML.
            for (int i = 0; i < 10; i++)
            {
                lbl = (Label)FindByName("lbl"+i.ToString());
                lbl.Text = arrplnames[i];
                lbl.TextColor = clsGen.getPlanetColor(i.ToString());
                // Takes the first chart row whose "Planets" equals the index as a string and reads
                // its "House". The house is taken as 1 to 12, since house - 1 indexes unitsMap and
                // every clsLalkitab table. For example, planet 3 in house 5 reads index 4 in each
                // of them.
                int house = Convert.ToInt16(chart.Where(x => x["Planets"] == i.ToString()).FirstOrDefault()["House"]);
                string houseName = clsLanguage.getLanguageString(clsAstroCalc.unitsMap[house - 1]);
                setLabel(houseName, i + 1, 1);

                // Planet 0 gets only its name and house; its other columns stay empty.
                if (i > 0)
                {
                    // Column 3 shows "Yes" when the house's pakka-ghar list contains this planet.
                    if (clsLalkitab.arrGrahPakkeGhar[house - 1].Contains(i))
                    {
                        setLabel(clsLanguage.getLanguageString("Yes"), i + 1, 3);
                    }
                    if (isMuqabila)
                    {
                        if (muqableGrah[0, 1] == i.ToString() || muqableGrah[0, 2] == i.ToString())
                        {
                            setLabel(clsLanguage.getLanguageString("Yes"), i + 1, 4);
                        }
                    }
                    if (isGraha)
                    {
                        if (dharmiGrah[0, 1] == i.ToString())
                        {
                            setLabel(clsLanguage.getLanguageString("Yes"), i + 1, 5);
                        }
                    }
                    if (isTakrav)
                    {
                        if (khoyaGrah.Contains(i))
                        {
                            setLabel(clsLanguage.getLanguageString("Yes"), i + 1, 6);
                        }
                    }

                    // Both checks write to column 7. If both match, two labels end up in the same
                    // cell.
                    if (clsLalkitab.arrrashineechGrah[house - 1].Contains(i))
                    {
                        setLabel(clsLanguage.getLanguageString("Deb"), i + 1, 7);
                    }
                    if (clsLalkitab.arrrashiucchGrah[house - 1].Contains(i))
                    {
                        setLabel(clsLanguage.getLanguageString("Exal"), i + 1, 7);
                    }
                    // Column 8 always gets a label: "Lucky" when arrKismat for the house equals
                    // this planet, and "Unlucky" otherwise.
                    if (clsLalkitab.arrKismat[house - 1] == i)
                    {
                        setLabel(clsLanguage.getLanguageString("Lucky"), i + 1, 8);
                    }
                    else
                    {
                        setLabel(clsLanguage.getLanguageString("Unlucky"), i + 1, 8);
                    }
                }
            }


        }

        /// <summary>
        /// Each call adds a new centered label at the given grid row and column. Existing children
        /// are not removed, so repeated calls for one cell stack labels on top of each other.
        /// </summary>
        private void setLabel(string str,int row,int col)
        {
            Label lbl = new Label { Text = str, HorizontalTextAlignment = TextAlignment.Center };
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }
    }
}
