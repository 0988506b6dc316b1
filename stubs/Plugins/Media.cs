// Stand-in for Xam.Plugin.Media (not served by the registry): the device's photo library.
// The device stand-in's `photo FILE` command sets MediaImplementation.OfferedFile; PickPhotoAsync hands it back,
// or null (a cancelled pick) when none is offered.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class PickMediaOptions
    {
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
    }

    public class MediaFile
    {
        readonly string path;

        public MediaFile(string path)
        {
            this.path = path;
        }

        public string Path { get { return path; } }

        public Stream GetStream()
        {
            return File.OpenRead(path);
        }
    }

    public class MediaImplementation
    {
        /// <summary>The file the photo library offers to the next pick; null when none.</summary>
        public static string OfferedFile { get; set; }

        public bool IsPickPhotoSupported { get { return true; } }

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var file = OfferedFile;
            return Task.FromResult(string.IsNullOrEmpty(file) || !File.Exists(file) ? null : new MediaFile(file));
        }
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }
}
