/*
 * A single method that returns a store app version as a string.
 */
namespace torsaTro.Interfaces
{
    public interface IGetCurrentVersion
    {
        string GetAndroidStoreAppVersion();
    }
}
