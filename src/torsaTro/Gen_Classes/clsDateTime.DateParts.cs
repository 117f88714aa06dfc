/*
 * Holds a date and time as six separate strings (date, month, year, hour, minutes, seconds) and
 * raises PropertyChanged whenever any of them is assigned. The values are stored as given, with no
 * parsing or validation.
 */
namespace torsaTro.Gen_Classes
{
    public partial class clsDateTime
    {
        string date;
        string month;
        string year;
        string hour;
        string minutes;
        string seconds;
        public string Date
        {
            get => date;
            set
            {
                // The value is stored before the event is raised, so a handler that reads the
                // property sees the new value. Assigning an unchanged value still raises the
                // event.
                date = value;
                NotifyPropertyChanged("Date");
            }
        }
        public string Month
        {
            get => month;
            set
            {
                month = value;
                NotifyPropertyChanged("Month");
            }
        }
        public string Year
        {
            get => year;
            set
            {
                year = value;
                NotifyPropertyChanged("Year");
            }
        }
        public string Hour
        {
            get => hour;
            set
            {
                hour = value;
                NotifyPropertyChanged("Hour");
            }
        }
        public string Minutes
        {
            get => minutes;
            set
            {
                minutes = value;
                NotifyPropertyChanged("Minutes");
            }
        }
        public string Seconds
        {
            get => seconds;
            set
            {
                seconds = value;
                NotifyPropertyChanged("Seconds");
            }
        }

        /// <summary>
        /// Every setter passes its name explicitly. The CallerMemberName default applies only when
        /// this is called without an argument, and then supplies the calling member's name.
        /// </summary>
        protected virtual void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event is null, so nothing is raised.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
