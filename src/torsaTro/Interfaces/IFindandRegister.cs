/*
 * Maps string names to objects: register an object, look it up as an untyped object, or unregister
 * it by name.
 */
namespace torsaTro.Interfaces
{
    public interface IFindandRegister
    {
        object FindByName(string name);

        void registerControl(string name, object scopedElement);

        void UnregisterName(string name);
    }
}
