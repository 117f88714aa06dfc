/*
 * A single method, getImei, that returns its result as a string.
 */
namespace torsaTro.Interfaces
{
    public interface IServiceIMEI
    {
        string getImei();
    }
}
