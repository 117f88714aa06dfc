// Stand-in for FFImageLoading.Forms' CachedImage: an Image (the real package is not served).
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image { }
}
