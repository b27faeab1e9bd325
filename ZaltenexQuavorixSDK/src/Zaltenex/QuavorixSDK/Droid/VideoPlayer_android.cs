// Plain stand-in for the maker's Android video player: the VideoPlayer stand-in with photos loaded
// as textures by TextureLoader_android.
using System.ComponentModel;
using Zaltenex.OpenGL;
using Zaltenex.QuavorixSDK.IO;

namespace Zaltenex.QuavorixSDK.Droid
{
    /// <summary>Plays a story on a square canvas of canvasWidth pixels.</summary>
    public class VideoPlayer_android : VideoPlayer
    {
        readonly TextureLoader_android loader;

        public VideoPlayer_android(ISynchronizeInvoke uiContext, ISynchronizeInvoke renderingContext, int canvasWidth, float scale, ThemeMapConfigManager mapConfig, ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader, int framesPerSecond, string musicUrl, bool editedMusic)
            : base(uiContext, renderingContext, canvasWidth, scale, mapConfig, brandedSettingsLoader, framesPerSecond, musicUrl, editedMusic)
        {
            loader = new TextureLoader_android(canvasWidth, canvasWidth);
        }

        protected override Texture LoadTexture(string path)
        {
            return loader.Load(path);
        }
    }
}
