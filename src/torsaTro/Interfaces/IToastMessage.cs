/*
 * Has two Show overloads; the second adds a showlong flag to the message.
 */
namespace torsaTro.Interfaces
{
    public interface IToastMessage
    {
        void Show(string message);

        void Show(string message, bool showlong);
    }
}
