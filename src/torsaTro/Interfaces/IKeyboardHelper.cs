/*
 * A one-method contract for hiding the on-screen keyboard.
 */
namespace torsaTro.Interfaces
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
