/*
 * Keeps clsGen.NetConnected in step with the device's network state: it checks once on
 * construction and again on each connectivity change, showing a toast whenever internet access is
 * missing.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace torsaTro
{
    public class clsConnectivity
    {
        public clsConnectivity()
        {
            chkInternet();
            // Each new instance adds another handler to this static event.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            chkInternet();
        }

        /// <summary>
        /// Only NetworkAccess.Internet counts as connected, so constrained or local-only access
        /// also clears the flag and shows the toast.
        /// </summary>
        private void chkInternet()
        {

            //No internet connection
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                clsGen.NetConnected = false;
                displayAlert();
            }
            else
                clsGen.NetConnected = true;

           
        }

        public void displayAlert()
        {
            DependencyService.Get<IToastMessage>().Show("No Internet Connection");
        }

    }
}
