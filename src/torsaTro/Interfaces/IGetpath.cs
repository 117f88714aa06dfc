/*
 * Builds a file path from a folder and a file name; CreateFolder returns a bool.
 */
namespace torsaTro.Interfaces
{
    public interface IGetpath
    {
        string GetFilePath(string folder, string Filename);

        bool CreateFolder(string Foldername);
    }
}
