/*
 * Reads the text at a path; writeAssets writes text to a path and returns a bool.
 */
namespace torsaTro.Interfaces
{
    public interface IAppFiles
    {
        string readassets(string path);

        bool writeAssets(string path, string data);
    }
}
