/*
 * Runs an OpenTK Android game view as a fixed-size square OpenGL ES 2.0 surface that draws one
 * texture per frame. On load it queues setup on the rendering execution context: it wraps the
 * currently bound framebuffer, loads or reuses the simple and grayscale shader programs, and
 * initialises the 2D animation programs. It then draws the pending texture or clears the surface,
 * and reports readiness or failure to the UI context. DrawFrame stores a texture and renders at
 * once. DestroyShaders queues teardown, and after it Clear and OnRenderFrame do nothing because
 * ShaderManager is empty.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Widget;
using Android.Content.Res;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.ES20;
using OpenTK.Platform.Android;
using Zaltenex.OpenGL;
using Zaltenex.OpenGL.Animations2D;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
    /// <summary>
    /// More Information about OpenGL ES in Android
    /// http://developer.android.com/guide/topics/graphics/opengl.html
    /// </summary>
	class EAGLView : AndroidGameView
    {
		/// <summary>
		/// Raised on the UI context once the setup queued by OnLoad completes without an exception.
		/// </summary>
		public event EventHandler<ReadyToRenderEventArgs> ReadyToRender;
        /// <summary>
        /// Raised on the UI context with the caught exception when the setup queued by OnLoad
        /// fails.
        /// </summary>
        public event EventHandler<System.Threading.ThreadExceptionEventArgs> ErrorInitializingGraphicsContext;

        // Our vertices.

		float[] Vertices = new float[] {
		   // X    Y    Z       R    G    B    A       U    V
		   /* 0 */ 1, 1, 0,    1, 0, 0, 1,    1, 0,
		   /* 1 */ 1,-1, 0,    1, 0, 0, 1,    1, 1,
		   /* 2 */-1,-1, 0,    0, 1, 0, 1,    0, 1,
		   /* 3 */-1, 1, 0,    0, 1, 0, 1,    0, 0,
		};

		/// <summary>
		/// The two triangles, 0-1-2 and 2-3-0, share vertices 0 and 2 and together cover the square
		/// formed by the four vertices above.
		/// </summary>
		readonly byte[] Indices = new byte[] {
		   0, 1, 2, // first triangle
		   2, 3, 0, // second triangle
		};

        ISynchronizeInvoke uiExecutionContext;

        // Texture to be drawed in the next frame
		Texture currentTexture;
        Context context;

        // Our pixel width and height (We use a fixed size seeing as the infile render is also fixed size)
        int widthInPixels, heightInPixels;

        /// <summary>
        /// Wraps the framebuffer that was bound when setup ran. OnLoad replaces it and
        /// DestroyShaders removes it and sets it to null, which makes Clear skip.
        /// </summary>
        FBO fbo;

        OpenGLProgram programSimple;
        OpenGLProgram programGrayscale;

        bool destroyFrameBuffer;

        /// <summary>
        /// Makes sure only the first SwapBuffers failure in this view's lifetime reaches Analytics;
        /// later failures are swallowed silently.
        /// </summary>
        bool atLeastOneErrorInSwapBuffers;

		int frameInterval;
   
        #region "Builders"
        /// <summary>
        /// The canvas is square: a size of 512 gives 512 by 512 pixels, used for the layout
        /// parameters here and for the viewport in Clear and OnRenderFrame. A null
        /// uiExecutionContext is rejected at once because every event is raised through it.
        /// </summary>
        public EAGLView(Context context, ISynchronizeInvoke uiExecutionContext, int canvasSizeInPixels) : base (context)
        {
            this.context = context;
            if ( uiExecutionContext == null ) {
				throw new ArgumentNullException("uiExecutionContext");
			}
			this.uiExecutionContext = uiExecutionContext;

            this.widthInPixels = canvasSizeInPixels;
            this.heightInPixels = canvasSizeInPixels;
            RelativeLayout.LayoutParams rlp = new RelativeLayout.LayoutParams(this.widthInPixels, this.heightInPixels);
            this.LayoutParameters = rlp;
        }

        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad (e);

            // Cuando la aplicación cambia de nuevo a foreground, se destruye y se genera de nuevo el gl context
            RenderingExecutionContext.BeginInvoke (new Action (() => {
                // This runs on the rendering context, where GL calls are made. Any failure below,
                // including the graphics-card check, goes out through
                // ErrorInitializingGraphicsContext rather than propagating.
                try {
                    // Drops the wrapper from an earlier load so FBOManager does not keep a stale
                    // entry once the setup runs again.
                    if ( fbo != null ) {
                        FBOManager.Remove (fbo);
                    }
                    int id;
					// Reads whichever framebuffer the game view has bound and makes it the active
					// target for later drawing.
					GL.GetInteger (GetPName.FramebufferBinding, out id);
                    fbo = FBOManager.CreateFBO (id);
					FBOManager.Active = fbo;

                    LoadShaders();

					RTT_2DAnimations.InitializePrograms();
                    if ( !RTT_2DAnimations.Initialized ) {
						throw new Exception(CommonResources.QuavorixStrings.ISSUE_GRAPHICS_CARD);
                    }
                    
                    SetFilter(DrawFilters.Normal);

                    // A texture set before setup ran is drawn again; otherwise the surface starts
                    // out cleared.
                    if (currentTexture != null) {
                        RequestRenderFrame();
                    } else {
                        Clear();
                    }

                    OnReadyToRender();	
					return;
                } catch ( Exception ex ) {
                    OnErrorInitializingGraphicsContext(ex);
                };
           }), null);
        }

        #region "Events"

        /// <summary>
        /// Both events are posted asynchronously to the UI context, so handlers run later on that
        /// thread and not on the rendering thread that raised them.
        /// </summary>
        protected virtual void OnReadyToRender () 
		{
		    EventHandler<ReadyToRenderEventArgs> handler = ReadyToRender;
		    if (handler != null) {
				uiExecutionContext.BeginInvoke(handler, new object[]{
					this,
					new ReadyToRenderEventArgs()
				});
		    }
		}

        protected virtual void OnErrorInitializingGraphicsContext (Exception ex)
        {
		    EventHandler<System.Threading.ThreadExceptionEventArgs> handler = ErrorInitializingGraphicsContext;
		    if (handler != null) {
				uiExecutionContext.BeginInvoke(handler, new object[]{
					this,
					new System.Threading.ThreadExceptionEventArgs(ex)
				});
		    }
        }

        public override void Resume ()
        {
            base.Resume ();
        }

        #endregion

        #endregion

        #region "Shaders"

        /// <summary>
        /// Loads the shaders.
        /// Returns true with no problems
        /// </summary>
        /// <returns><c>true</c>, if shaders was loaded, <c>false</c> otherwise.</returns>
		bool LoadShaders()
		{
            // Programs are looked up by name first, so running the setup again reuses the
            // registered programs instead of creating duplicates. The simple program is left
            // active, and the return value is always true.
            programSimple = ShaderManager.GetProgram("programSimple");
            if ( programSimple == null ) {
                programSimple = ShaderManager.CreateProgram(Shaders.Vextex2D, Shaders.SimpleTextureMappingFrag, "programSimple");
            }

            programGrayscale = ShaderManager.GetProgram("programGrayscale");
            if ( programGrayscale == null ) {
                programGrayscale = ShaderManager.CreateProgram(Shaders.Vextex2D, Shaders.GrayScaleTextureFrag, "programGrayscale");
            }

			ShaderManager.Active = programSimple;
			return true;
        }

        /// <summary>
        /// A filter other than Normal or Grayscale leaves the active program unchanged.
        /// </summary>
        public void SetFilter (DrawFilters filter)
        {
            switch (filter) {
            case DrawFilters.Normal:
                ShaderManager.Active = programSimple;
                break;
            case DrawFilters.Grayscale:
                ShaderManager.Active = programGrayscale;
                break;	
            }
        }

        void DestroyShader()
        {
            ShaderManager.Remove(programSimple);
            ShaderManager.Remove(programGrayscale);
        }

		/// <summary>
		/// Teardown is queued on the rendering context, and ShaderManager.Clear runs last. Once
		/// Count is zero, Clear and OnRenderFrame both return without drawing.
		/// </summary>
		public void DestroyShaders() 
		{
            RenderingExecutionContext.BeginInvoke (new Action (() => {
                FBOManager.Remove (fbo);
                fbo = null;
                RTT_2DAnimations.DestroyPrograms();
                DestroyShader();
                ShaderManager.Clear ();
            }), null);
		}
        #endregion

        public bool IsAnimating {
            get;
            private set;
        }

		public void StopAnimating()
		{
			destroyFrameBuffer = true;
		}

		/// <summary>
		/// Renders at once on the calling thread rather than through RenderingExecutionContext. The
		/// texture is also kept so that OnLoad can draw it again.
		/// </summary>
		public void DrawFrame(Texture tex)
		{
            currentTexture = tex;

			OnRenderFrame(new FrameEventArgs());
		}   

        public void Clear()
        {

			RenderingExecutionContext.BeginInvoke(new Action(() =>
				{
                    // Skips the clear when shaders were never loaded or have been destroyed, and
                    // when no framebuffer wrapper exists yet.
                    if (ShaderManager.Count == 0) {
                        return;
                    }
					if ( fbo == null ) return;

					MakeCurrent();

					// The previous active FBO is restored after clearing, so the clear does not
					// change the target that other drawing uses.
					FBO previousFBO = FBOManager.Active;
					FBOManager.Active = fbo;

					// Set the viewport for this buffer
					GL.Viewport(0, 0, widthInPixels, heightInPixels);

					// Clear the screen to dark blue
					GL.ClearColor(System.Drawing.Color.FromArgb(255, 30, 40, 60));
					GL.Clear(ClearBufferMask.ColorBufferBit);

					FBOManager.Active = previousFBO;

					SwapBuffers();
                }), null);
        }

        /// <summary>
        /// Called when it is time to render a frame.
        /// </summary>
		protected override void OnRenderFrame (FrameEventArgs e)
		{
			base.OnRenderFrame(e);

            // Nothing is drawn until shaders exist, so frames requested before setup or after
            // DestroyShaders are ignored.
            if (ShaderManager.Count == 0) {
                return;
            }

            MakeCurrent();

            // We don't clear it so the previous drawing doesn't get removed

            int id;
			// A temporary local wrapper around the currently bound framebuffer serves this draw
			// only and is removed right after; the fbo field is not touched.
			GL.GetInteger(GetPName.FramebufferBinding, out id);
            FBO fbo = FBOManager.CreateFBO (id);
            Tools.DrawArrays (currentTexture, programSimple, fbo, Zaltenex.OpenGL.Animations2D.PhotoGeometry.Geometry, 
                Tools.GetTextureMapping(currentTexture), 0, 0, widthInPixels, heightInPixels, false);
            FBOManager.Remove (fbo);

			// Copy the contents of the renderbuffer to the window
            try
            {
				SwapBuffers();
            }
            catch ( Exception ex ) {
                if ( !atLeastOneErrorInSwapBuffers ) {
                    atLeastOneErrorInSwapBuffers = true;
                    Analytics.SendError("SwapBuffers", ex);
                }
            }
		}

        protected override void CreateFrameBuffer ()
        {
            try {
                // ES2 has to be chosen before the base class creates the framebuffer and context.
                // A failure is reported to Analytics and then rethrown, so the caller still sees
                // it.
                ContextRenderingApi = GLVersion.ES2;
                base.CreateFrameBuffer ();
            } catch ( Exception ex ) {
				Analytics.SendError("CreateFrameBuffer", ex);
                throw;
            }
        }

        protected override void OnContextSet (EventArgs e)
        {
            base.OnContextSet (e);
        }

        protected override void OnContextLost (EventArgs e)
        {
            base.OnContextLost(e);

			// Only records the context loss to Analytics, after the base class has handled it.
			Analytics.Send ("OpenGL", "Destroyed");
        }
        
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
