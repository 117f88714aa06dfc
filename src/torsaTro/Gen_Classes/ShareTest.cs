using System.Threading.Tasks;
using torsaTro.Interfaces;
using Xamarin.Forms;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Hands a text or a link on to the device's share sheet (the IShare DependencyService).
    /// </summary>
    public class ShareTest
    {
        public Task ShareText(string text)
        {
            DependencyService.Get<IShare>().Share(text);
            return Task.CompletedTask;
        }

        public Task ShareUri(string uri)
        {
            DependencyService.Get<IShare>().ShareUri(uri);
            return Task.CompletedTask;
        }
    }
}
