/*
 * Declares Xamarin.Forms view subclasses with empty constructors, plus a plain RenderPicker class.
 * Several of them add a public OnDrawing delegate field whose handler receives an Action<byte[]>
 * callback, and some add a text property.
 */
using Xamarin.Forms;


namespace torsaTro.Render
{
    public class ViewRender : StackLayout
    {
        /// <summary>
        /// Each class declares its own nested DrawImageHandler type, so these delegates are
        /// distinct types and a handler of one class's type cannot be assigned to another class's
        /// field.
        /// </summary>
        public delegate void DrawImageHandler(System.Action<byte[]> action);
        /// <summary>
        /// OnDrawing is a plain field, not an event, so assigning it replaces any earlier handler,
        /// and invoking it while unassigned throws.
        /// </summary>
        public DrawImageHandler OnDrawing;

        public string text { get; set; }
        public string fileName { get; set; }
    }

    public class View1 : ContentView
    {
        public delegate void DrawImageHandler(System.Action<byte[]> action);
        public DrawImageHandler OnDrawing;

        public View1()
        { }
    }

    public class RenderEntry : Entry
    {
        public RenderEntry()
        { }
    }

    public class RenderEditor : Editor
    {
        public RenderEditor()
        { }
    }

    public class RenderGrid : Grid
    {
        public delegate void DrawImageHandler(System.Action<byte[]> action);
        public DrawImageHandler OnDrawing;

        public string text { get; set; }

        public RenderGrid()
        { }
    }

    class RenderPicker
    {
        public RenderPicker()
        { }
    }

    public class RenderStack : StackLayout
    {
        public delegate void DrawImageHandler(System.Action<byte[]> action);
        public DrawImageHandler OnDrawing;

        public string text { get; set; }

        public RenderStack()
        { }
    }

    public class StackLayoutRenderShare : StackLayout
    {
        public delegate void DrawImageHandler(System.Action<byte[]> action);
        /// <summary>
        /// This class names its delegate field onDrawing in lower case, unlike OnDrawing in the
        /// other classes.
        /// </summary>
        public DrawImageHandler onDrawing;

        public StackLayoutRenderShare()
        { }
    }
}
