/*
 * On first appearance, reads a JSON array string stored in the application properties under
 * "ppResult" and adds one row of labels per array element to the page's grid. Columns 1 to 4 hold
 * each element's Pad, NakshatraLord, SubLord and SubSubLord values, and a flag keeps reappearances
 * from adding the rows again.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json.Linq;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ppres2 : ContentPage
    {
        /// <summary>
        /// Set only after every element has been added, so returning to the page does not duplicate
        /// the labels.
        /// </summary>
        bool appearing = false;
        public ppres2()
        {
            InitializeComponent();

            Gen_Classes.clsGen.CurrentPage = "ppres2";
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            if (!appearing)
            {
                // Throws if the key is absent, and the stored text must parse as a JSON array of
                // objects.
                string result = Xamarin.Forms.Application.Current.Properties["ppResult"].ToString();
                JArray jsonVal = null;

                jsonVal = JArray.Parse(result);
                for (int i = 0; i < jsonVal.Count; i++)
                {
                    JObject data = JObject.Parse((jsonVal[i]).ToString());

                    if (data == null)
                    {
                        return;
                    }

                    string plName = (string)data.SelectToken("Pad");
                    // Rows are offset by one, so element 0 fills grid row 1 and the third element
                    // fills row 3, leaving row 0 and column 0 untouched.
                    setLabel(plName, i + 1, 1);

                    // A missing property gives a null string, which shows as an empty label.
                    string nl = (string)data.SelectToken("NakshatraLord");
                    setLabel(nl, i + 1, 2);

                    string sl = (string)data.SelectToken("SubLord");
                    setLabel(sl, i + 1, 3);

                    string ssl = (string)data.SelectToken("SubSubLord");
                    setLabel(ssl, i + 1, 4);
                }
                appearing = true;
            }
        }

        /// <summary>
        /// Each call adds a new label, and any earlier child in the same cell stays.
        /// </summary>
        void setLabel(string str, int row, int col)
        {
            Label label = new Xamarin.Forms.Label();
            label.Text = str;
            Grid.SetRow(label, row);
            Grid.SetColumn(label, col);
            grid.Children.Add(label);
        }
    }
}
