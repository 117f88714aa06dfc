// Stand-in for Plugin.Media: the headless phone has neither camera nor gallery.
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public string Path { get; set; }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> PickPhotoAsync();
    }
}

namespace Plugin.Media
{
    class MediaImplementation : IMedia
    {
        public bool IsCameraAvailable => false;
        public bool IsPickPhotoSupported => false;
        /// <summary>
        /// Always null here; the plugin gives null only when the user cancels.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync() => Task.FromResult<MediaFile>(null);
    }

    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }
}
