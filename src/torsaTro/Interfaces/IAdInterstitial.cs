/*
 * A single-method contract that implementing classes fulfil to display an interstitial
 * advertisement.
 */
namespace torsaTro.Interfaces
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
