/*
 * Shows a page whose bindings read from one ActivityText object; assigning LabelText or
 * ProgressVal raises PropertyChanged, so bound views update with the new text or progress.
 */
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingIndicatorPage2 : ContentPage
    {
        public ActivityText activity = new ActivityText();
        public LoadingIndicatorPage2()
        {
            InitializeComponent();
            // BindingContext is set only here, so replacing the activity field afterwards would
            // leave the page bound to the old instance.
            BindingContext = activity;
        }

        protected override void OnAppearing()
        {
        }

    }
    public class ActivityText : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing values for the public properties; writing these directly skips the change
        /// notification.
        /// </summary>
        private string _LabelText { get; set; }
        private double _ProgressVal { get; set; }
        public string LabelText
        {
            get { return _LabelText; }
            set
            {
                _LabelText = value;
                OnPropertyChanged("LabelText");
            }
        }
        public double ProgressVal
        {
            get { return (double)_ProgressVal; }
            set
            {
                _ProgressVal = value;
                OnPropertyChanged("ProgressVal");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters pass property names explicitly; with no subscribers, the null-conditional
        /// invoke does nothing.
        /// </summary>
        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
