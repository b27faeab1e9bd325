// Part of the plain video player stand-in.
using System;
using Zaltenex.OpenGL;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>A frame of the playing story.</summary>
    public class FrameAnimatedEventArgs : EventArgs
    {
        public FrameAnimatedEventArgs(float pos, Texture texture)
        {
            Pos = pos;
            Texture = texture;
        }

        /// <summary>How far the story is, 0..1.</summary>
        public float Pos { get; private set; }

        /// <summary>The frame to draw.</summary>
        public Texture Texture { get; private set; }
    }
}
