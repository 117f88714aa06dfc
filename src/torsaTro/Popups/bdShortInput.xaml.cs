using System;
using System.Linq;
using System.Threading.Tasks;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups
{
    /// <summary>
    /// Short birth-data input for the numerology pages: name, date and gender. The caller sets the
    /// values, pushes the popup and awaits PopupClosedTask, which ends with "save" after a valid
    /// save and "cancel" otherwise; on "save" the properties hold the entered values.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdShortInput : PopupPage
    {
        TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
        public Task<string> PopupClosedTask => taskCompletionSource.Task;

        public string dd { get; set; }
        public string mm { get; set; }
        public string yy { get; set; }
        public string name { get; set; }
        /// <summary>"Male" or "Female" after a save; callers may pass "0"/"1" as well.</summary>
        public string gender { get; set; }
        /// <summary>Set once the fields are filled from the properties on the first appearance.</summary>
        public bool appear;
        public string DOB => dd + "/" + mm + "/" + yy;

        public bdShortInput()
        {
            InitializeComponent();
            lblHeading.Text = clsLanguage.getLanguageString("Enter Details");
            lblName.Text = clsLanguage.getLanguageString("Name");
            lblDOB.Text = clsLanguage.getLanguageString("DOB");
            lblGender.Text = clsLanguage.getLanguageString("Gender");
            btnCancel.Text = clsLanguage.getLanguageString("Cancel");
            btnSave.Text = clsLanguage.getLanguageString("Save");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The values are set after construction, so the fields are filled here.
            if (!appear)
            {
                entName.Text = name;
                entDD.Text = dd;
                entMM.Text = mm;
                entYY.Text = yy;
                pkrGender.SelectedIndex = (gender == "1" || gender == "Female") ? 1 : 0;
                appear = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Closed some other way (back button): the caller still gets an answer.
            taskCompletionSource.TrySetResult("cancel");
        }

        void btnSave_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(entName.Text))
            {
                DependencyService.Get<IToastMessage>().Show(clsLanguage.getLanguageString("Enter Name"));
                return;
            }
            if (!clsGen.CheckValidDateTime(entDD.Text, entMM.Text, entYY.Text))
            {
                DependencyService.Get<IToastMessage>().Show(clsLanguage.getLanguageString("Enter Valid Date"));
                return;
            }
            name = entName.Text;
            dd = entDD.Text;
            mm = entMM.Text;
            yy = entYY.Text;
            gender = pkrGender.SelectedItem.ToString();
            close("save");
        }

        void btnCancel_Clicked(object sender, EventArgs e)
        {
            close("cancel");
        }

        void close(string result)
        {
            taskCompletionSource.TrySetResult(result);
            // The caller may have closed the popup already on the answer (pgHouse pops all).
            if (PopupNavigation.Instance.PopupStack.Contains(this))
            {
                PopupNavigation.Instance.RemovePageAsync(this, true);
            }
        }
    }
}
