/*
 * A one-method contract for deleting the file identified by a source string.
 */
namespace torsaTro.Interfaces
{
    public interface IDeleteFile
    {
        void DeleteFile(string source);
    }
}
