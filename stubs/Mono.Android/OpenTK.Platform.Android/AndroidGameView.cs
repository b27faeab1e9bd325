// Stand-in for OpenTK's AndroidGameView (with the patched OpenTK's RenderingExecutionContext and
// RequestRenderFrame): there is no GL surface; Resume "creates" it, calling CreateFrameBuffer,
// OnContextSet and OnLoad once, and render frames are posted to the rendering context.
using System;
using System.ComponentModel;
using Android.Content;
using OpenTK.Graphics;

namespace OpenTK.Platform.Android
{
    /// <summary>A view with an OpenGL ES surface and a render loop.</summary>
    public class AndroidGameView : global::Android.Views.View
    {
        readonly AndroidWindow window = new AndroidWindow();
        bool loaded;

        public AndroidGameView(Context context) : base(context)
        {
        }

        /// <summary>Where render frames run (the app's rendering thread).</summary>
        public ISynchronizeInvoke RenderingExecutionContext { get; set; }

        public GLVersion ContextRenderingApi { get; set; }

        /// <summary>The view's window; its Surface is set while the surface exists.</summary>
        public IWindowInfo WindowInfo
        {
            get { return window; }
        }

        /// <summary>Whether the render loop is paused.</summary>
        public bool IsPaused { get; private set; }

        /// <summary>How many times SwapBuffers showed a frame.</summary>
        public int FramesSwapped { get; private set; }

        /// <summary>Raised when the render thread dies (never here: there is no render thread).</summary>
        public event EventHandler RenderThreadExited;

        protected virtual void CreateFrameBuffer()
        {
            window.Surface = new object();
        }

        protected virtual void OnContextSet(EventArgs e)
        {
        }

        protected virtual void OnContextLost(EventArgs e)
        {
        }

        protected virtual void OnLoad(EventArgs e)
        {
        }

        protected virtual void OnResize(EventArgs e)
        {
        }

        protected virtual void OnRenderFrame(FrameEventArgs e)
        {
        }

        /// <summary>Creates the surface the first time, then runs OnLoad; later it only unpauses.</summary>
        public virtual void Resume()
        {
            IsPaused = false;
            if (!loaded)
            {
                loaded = true;
                CreateFrameBuffer();
                OnContextSet(EventArgs.Empty);
                OnLoad(EventArgs.Empty);
            }
        }

        public virtual void Pause()
        {
            IsPaused = true;
        }

        public void MakeCurrent()
        {
        }

        public void SwapBuffers()
        {
            FramesSwapped++;
        }

        /// <summary>Queues one OnRenderFrame on the rendering context.</summary>
        public void RequestRenderFrame()
        {
            RenderingExecutionContext.BeginInvoke(new Action(() => OnRenderFrame(new FrameEventArgs())), null);
        }

        protected override void Dispose(bool disposing)
        {
            if (loaded)
            {
                loaded = false;
                window.Dispose();
                OnContextLost(EventArgs.Empty);
            }
            base.Dispose(disposing);
        }
    }
}
