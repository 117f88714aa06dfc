// Stand-in for SkiaSharp.Views.Forms' SKCanvasView: invalidating it paints on a real SkiaSharp raster surface.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info) { Surface = surface; Info = info; }
        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        // Size used while the view has not been laid out (no width or height yet).
        const int DefaultSize = 300;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            int w = Width > 0 ? (int)Math.Ceiling(Width) : WidthRequest > 0 ? (int)Math.Ceiling(WidthRequest) : DefaultSize;
            int h = Height > 0 ? (int)Math.Ceiling(Height) : HeightRequest > 0 ? (int)Math.Ceiling(HeightRequest) : DefaultSize;
            var info = new SKImageInfo(w, h, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (var surface = SKSurface.Create(info))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e) => PaintSurface?.Invoke(this, e);
    }
}
