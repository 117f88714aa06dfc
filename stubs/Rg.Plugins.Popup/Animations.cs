// Stand-in for Rg.Plugins.Popup's animations: plain types, nothing is animated headless.
using Rg.Plugins.Popup.Enums;

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation { }

    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
    }
}
