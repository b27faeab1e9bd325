// Stand-in for OpenTK's AndroidGameView (with the patched OpenTK's RenderingExecutionContext and
// RequestRenderFrame): there is no GL surface. As on a phone, the surface is lost when the view
// is paused (the screen goes to the background) and made again on Resume: CreateFrameBuffer,
// OnContextSet and OnLoad run on each Resume after a Pause. Render frames are posted to the
// rendering context.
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
        bool hasSurface;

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

        /// <summary>Makes the surface if there is none (then runs OnLoad) and unpauses.</summary>
        public virtual void Resume()
        {
            IsPaused = false;
            if (!hasSurface)
            {
                hasSurface = true;
                CreateFrameBuffer();
                OnContextSet(EventArgs.Empty);
                OnLoad(EventArgs.Empty);
            }
        }

        /// <summary>Pauses; the surface and its GL context are lost.</summary>
        public virtual void Pause()
        {
            IsPaused = true;
            LoseSurface();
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
            LoseSurface();
            base.Dispose(disposing);
        }

        void LoseSurface()
        {
            if (hasSurface)
            {
                hasSurface = false;
                window.Dispose();
                OnContextLost(EventArgs.Empty);
            }
        }
    }
}
