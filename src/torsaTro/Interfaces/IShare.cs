/*
 * Shares either plain text or a URI; both are passed as strings.
 */
namespace torsaTro.Interfaces
{
    public interface IShare
    {
        void Share(string text);

        void ShareUri(string uri);
    }
}
