/*
 * A one-method contract that implementations use to close the running application.
 */
namespace torsaTro.Interfaces
{
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
