/*
 * Four edges, numbered implicitly from Left (0) to Bottom (3), for docking layout children.
 */
namespace torsaTro.Layouts
{
    public enum Dock
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
