// Stand-in for Rg.Plugins.Popup's animations: plain types, nothing is animated headless.
namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation { }
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
    }
}
