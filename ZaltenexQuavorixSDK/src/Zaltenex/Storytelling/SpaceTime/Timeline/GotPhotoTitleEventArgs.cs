// Part of the plain title-making stand-in (TimelineTitleCreation_V1_0).
using System;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>The title made for one photo.</summary>
    public class GotPhotoTitleEventArgs : EventArgs
    {
        public GotPhotoTitleEventArgs(PhotoInformation photoInfo, string title)
        {
            PhotoInfo = photoInfo;
            Title = title;
        }

        public PhotoInformation PhotoInfo { get; private set; }

        public string Title { get; private set; }
    }
}
