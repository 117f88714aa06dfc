/*
 * Base for bindable classes: raises PropertyChanged, and the caller's member name fills the
 * property name by default.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using torsaTro.Gen_Classes;

namespace torsaTro
{
    public class BaseView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }


}
