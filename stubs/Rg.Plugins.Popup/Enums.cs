// Stand-in for Rg.Plugins.Popup's enums (the sides a popup moves in from and out to).
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}
