/*
 * Supplies a list view with story tiles from a list of story IDs, in two variants: full-width
 * auto-story tiles and half-width user-story tiles. GetView reuses or creates a cell and stamps it
 * with a new value from a counter. It then loads the story and decodes its cover on a background
 * context, and posts the binding back to the UI context. Before binding, the stamp is compared
 * again, so a cell that has since been rebound to another position is left alone and the unused
 * bitmap is recycled. The base class guards the ID list with a lock, raises its events through the
 * supplied ISynchronizeInvoke, and End detaches handlers and cleans every cell it created.
 */
using Android.Widget;
using System;
using System.Collections.Generic;
using Zaltenex.Data;
using Zaltenex.QuavorixSDK;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Serialization;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK.Stats;

namespace BelreRo
{
    /// <summary>
    /// Carries a story, its decoded cover and whether it is the last one. The values are fixed at
    /// construction and exposed read-only.
    /// </summary>
    public class NewStoryEventArgs : System.EventArgs
    {
        private StoryDB story;
        private Android.Graphics.Bitmap coverImage;
        private bool isLast;

        public NewStoryEventArgs(StoryDB story, Android.Graphics.Bitmap coverImage, bool isLast) : base()
        {
            this.story = story;
            this.coverImage = coverImage;
            this.isLast = isLast;
        }

        public StoryDB Story { get { return story; } }
        public Android.Graphics.Bitmap CoverImage {  get { return coverImage; } }
        public bool IsLast { get { return isLast; } }
    }

    public class NewStoriesCountChangedEventArgs
    {
        public NewStoriesCountChangedEventArgs() : base()
        {
        }
    }

    /// <summary>
    /// Adapter for automatic stories. Tiles span the screen width, and covers are converted to
    /// grayscale before display.
    /// </summary>
    public class AutoStoriesAdapter : StoriesAdapter
    {
        /// <summary>
        /// Static, so every AutoStoriesAdapter instance draws stamps from one shared counter.
        /// </summary>
        private static int countID = 0;
        private int tileHeight;

        public AutoStoriesAdapter(System.ComponentModel.ISynchronizeInvoke context, bool isLargeLayout, int screenWidth, MyStoriesActivity activity) : base(context, isLargeLayout, activity)
        {
            tileSize = screenWidth;
            // The tile height is a third of the width. For example, a width of 1080 gives 1080 by
            // 360 pixel tiles.
            tileHeight = screenWidth / 3;
        }

        /// <summary>
        /// Decodes the stored cover bytes at full size. Returns null when there are no bytes or
        /// decoding throws, and a throw is also reported to analytics.
        /// </summary>
        protected override Android.Graphics.Bitmap GetCoverImage(StoryDB story)
        {
            try
            {
                if (story.CoverImage != null)
                {
                    return Android.Graphics.BitmapFactory.DecodeByteArray(story.CoverImage, 0, story.CoverImage.Length);
                }
                return null;
            }
            catch (Exception e)
            {
                Analytics.SendBtnClickError("AutoStoriesAdapter.GetCoverImage", e);
                return null;
            }
        }

        /// <summary>
        /// Returns the cell for a position at once. Its content arrives later through a background
        /// load that is then posted to the UI context.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {

            AutoStoryCell storyCell = null;

            try
            {
                if (convertView != null)
                {
                    storyCell = (AutoStoryCell)convertView;
                    // A reused cell is cleaned first, which frees its previous bitmap and hides
                    // its views until the new content is bound.
                    storyCell.CleanCell();
                }
                else
                {
                    storyCell = new AutoStoryCell(Quavorix.AndroidContext, isLargeLayout, tileSize, tileHeight);
                    // Kept so End can clean every cell this adapter ever produced.
                    createdViews.Add(storyCell);
                }
                // The counter restarts at 0 once it reaches int.MaxValue. Each call stamps the
                // cell with a fresh value, so a later binding of the same cell replaces an earlier
                // one.
                countID++;
                if(countID >= int.MaxValue)
                {
                    countID = 0;
                }
                int cellID = countID;
                storyCell.Tag = cellID;

                //Store the seen and the cover image in the background  as this is quite a bit of processing and data and needs not be done in the UI Thread
                Quavorix.BackgroundExContextInterface.BeginInvoke(new Action(() =>
                {
                    // Both bitmaps are declared outside the try block so the finally block can
                    // free the full-size cover when something fails before it is handed off.
                    Android.Graphics.Bitmap bmp = null;
                    Android.Graphics.Bitmap tempGrayCoverImg = null;
                    try
                    {
                        StoryDB _story = GetStoryAt(position);

                        // GetStoryAt returns null for an index that is no longer valid or a lookup
                        // that failed, so nothing is bound.
                        if (_story == null) return;

                        bool storySeen = StoryDB.GetStorySeen(_story.ID);
                        bmp = GetCoverImage(_story);


                        if (bmp == null)
                            return; //No story to display

                        // The grayscale copy becomes the bitmap shown in the tile. The full-size
                        // original is freed at once, and setting it to null keeps the finally
                        // block from recycling it a second time.
                        tempGrayCoverImg = Utils_android.ToGrayscale(bmp);
                        bmp.Recycle();
                        bmp.Dispose();
                        bmp = null;

                        // Skips posting to the UI thread when the cell has already been rebound;
                        // the grayscale bitmap is then recycled here, since no cell will own it.
                        if(cellID == (int)storyCell.Tag)
                        Quavorix.UI_ExecutionContext.BeginInvoke(new Action(() =>
                        {
                            // Stops if the adapter's Java peer has been released before the posted
                            // action runs.
                            if (Handle == IntPtr.Zero)
                                return;

                            // The stamp is checked again on the UI thread because the cell may
                            // have been rebound between posting and running. Only the binding that
                            // still matches passes its bitmap to the cell.
                            if (cellID == (int)storyCell.Tag)
                            {
                                storyCell.SetLayout(tempGrayCoverImg, _story, storySeen);
                            }
                            else
                            {
                                tempGrayCoverImg.Recycle();
                                tempGrayCoverImg.Dispose();
                                tempGrayCoverImg = null;
                            }
                        }), null);
                        else
                        {
                            tempGrayCoverImg.Recycle();
                            tempGrayCoverImg.Dispose();
                        }

                    }
                    catch (Exception e)
                    {
                        // Errors from the lookup, decode or conversion are only reported, so the
                        // cell simply stays hidden.
                        Analytics.SendError("AutoStoriesAdapterAddCover", e);
                    }
                    finally
                    {
                        if (bmp != null)
                        {
                            bmp.Recycle();
                            bmp.Dispose();
                        }
                    }
                }), null);
            }
            catch (Exception e)
            {
                Analytics.SendError("AutoStoriesAdapter.GetView", e);
            }

            return storyCell;
        }
    }

    /// <summary>
    /// Adapter for user stories. Square tiles are half the screen width, so 1080 pixels gives 540
    /// by 540 pixel tiles.
    /// </summary>
    public class UserStoriesAdapter : StoriesAdapter
    {
        /// <summary>
        /// A separate static counter, shared by all UserStoriesAdapter instances.
        /// </summary>
        private static int countID = 0;
        public UserStoriesAdapter(System.ComponentModel.ISynchronizeInvoke context, bool isLargeLayout, int screenWidth, MyStoriesActivity activity) : base(context, isLargeLayout, activity)
        {
            tileSize = screenWidth / 2;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            UserStoryCell storyCell;

            if (convertView != null)
            {
                storyCell = (UserStoryCell)convertView;
                storyCell.CleanCell();
            }
            else
            {
                storyCell = new UserStoryCell(Quavorix.AndroidContext, isLargeLayout, tileSize);
                createdViews.Add(storyCell);
            }

            countID++;
            if (countID >= int.MaxValue)
            {
                countID = 0;
            }
            int cellID = countID;
            storyCell.Tag = cellID;

            Quavorix.BackgroundExContextInterface.BeginInvoke(new Action(() =>
            {
                try
                {
                    // Skips the database lookup and decode entirely if the cell has already been
                    // rebound before this background work starts.
                    if (cellID == (int)storyCell.Tag)
                    {

                        StoryDB story = GetStoryAt(position);

                        Android.Graphics.Bitmap bmp = GetCoverImage(story);
                        if (bmp == null)
                            return;

                        // The scaled bitmap is handed to the UI context. The cell takes it if its
                        // stamp still matches, and otherwise it is recycled here.
                        Quavorix.UI_ExecutionContext.BeginInvoke(new Action(() =>
                        {
                            if (Handle == IntPtr.Zero)
                                return;

                            if (cellID == (int)storyCell.Tag)
                            {
                                storyCell.SetLayout(bmp, story.Duration);
                            }
                            else
                            {
                                bmp.Recycle();
                                bmp.Dispose();
                                bmp = null;
                            }
                        }), null);
                    }
                }
                catch(Exception e)
                {
                    Analytics.SendError("UserStoriesAdapterAddCover", e);
                }
            }), null);

            return storyCell;
        }

        /// <summary>
        /// Decodes the cover and scales it to exactly tileSize by tileSize, keeping only the scaled
        /// copy.
        /// </summary>
        protected override Android.Graphics.Bitmap GetCoverImage(StoryDB story)
        {
            try
            {
                if (story.CoverImage == null)
                {
                    return null;
                }
                var bmp1 = Android.Graphics.BitmapFactory.DecodeByteArray(story.CoverImage, 0, story.CoverImage.Length);
                var bmp2 = Android.Graphics.Bitmap.CreateScaledBitmap(bmp1, tileSize, tileSize, true);

                // CreateScaledBitmap can return its input when no scaling is needed, so the source
                // is recycled only when a new bitmap was made.
                if (bmp1 != bmp2)
                {
                    bmp1.Recycle();
                    bmp1.Dispose();
                }

                return bmp2;

            }
            catch (Exception e)
            {
                Analytics.SendBtnClickError("UserStoriesAdapter.GetCoverImage", e);
                return null;
            }
        }
    }


    /// <summary>
    /// Shared base for both adapters. It holds the ordered list of story IDs, the cells it has
    /// created, and the events raised when stories arrive or the count changes.
    /// </summary>
    public abstract class StoriesAdapter : BaseAdapter
    {
        /// <summary>
        /// Shared by all adapters but not referenced by any code shown here.
        /// </summary>
        private static object globalSyncObject = new object();
        private static int countStoriesBeingAdded;
        protected bool isAddingStories;
        protected bool isLargeLayout;

        protected bool endCalled;
        protected System.ComponentModel.ISynchronizeInvoke context;
        protected int tileSize;
        protected List<Android.Widget.RelativeLayout> createdViews;
        /// <summary>
        /// The ordered story IDs. A list position is an index into this list, and Count reports its
        /// size.
        /// </summary>
        protected List<int> storiesIDs;

        protected abstract Android.Graphics.Bitmap GetCoverImage(StoryDB story);

        /// <summary>
        /// Per-adapter lock around changes to storiesIDs and lookups in it, and around the cleanup
        /// in End.
        /// </summary>
        protected object syncObject = new object();
        public StoriesAdapter(System.ComponentModel.ISynchronizeInvoke context, bool isLargeLayout, MyStoriesActivity activity)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            if (activity == null)
                throw new ArgumentNullException("activity");

            this.isLargeLayout = isLargeLayout;

            storiesIDs = new List<int>();
            this.context = context;
            createdViews = new List<Android.Widget.RelativeLayout>();
            Activity = activity;
        }

        public MyStoriesActivity Activity { get; private set; }


        public event EventHandler<NewStoryEventArgs> NewStory;
        public event EventHandler<NewStoriesCountChangedEventArgs> NewStoriesCountChanged;


        /// <summary>
        /// Takes a local copy of the handler so a concurrent unsubscribe cannot null it between the
        /// check and the call. With a context the call is posted asynchronously, and without one it
        /// runs inline.
        /// </summary>
        protected void OnNewStory(StoryDB story, Android.Graphics.Bitmap coverImage, bool isLast)
        {
            EventHandler<NewStoryEventArgs> temp = NewStory;
            if (temp != null)
            {
                if (context == null)
                {
                    temp(this, new NewStoryEventArgs(story, coverImage, isLast));
                }
                else
                {
                    context.BeginInvoke(temp, new object[] { this, new NewStoryEventArgs(story, coverImage, isLast) });
                }
            }
        }

        /// <summary>
        /// Same dispatch as OnNewStory. When a context is set, handlers run after the caller has
        /// returned and its lock has been released.
        /// </summary>
        protected void OnNewStoriesCountChanged(NewStoriesCountChangedEventArgs args)
        {
            EventHandler<NewStoriesCountChangedEventArgs> temp = NewStoriesCountChanged;
            if (temp != null)
            {
                if (context == null)
                {
                    temp(this, args);
                }
                else
                {
                    context.BeginInvoke(temp, new object[] { this, args });
                }
            }
        }

        public override int Count
        {
            get
            {
                return storiesIDs.Count;
            }
        }

        /// <summary>
        /// The list works with positions only. Items and IDs are not exposed, so GetItem gives null
        /// and GetItemId gives 0 for every position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        /// <summary>
        /// Deserializes the timeline buffer and walks its entries from GetEntry(0) through
        /// NextEntry. It returns true as soon as an entry holds a photo whose file no longer exists
        /// on disk. The rest of that entry's photos are still checked, but later entries are not.
        /// </summary>
        protected virtual bool SelectedPhotosMissing(byte[] timelineBuffer, out AnimationTemplateTimeline timeline)
        {
            //Check if there is any photo on this story that is not available anymore ( deleted for eg. )
            timeline = SerializationTools.DeSerializeBinarySerializer(timelineBuffer) as AnimationTemplateTimeline;
            bool missing = false;

            TemplateAnimationEntry entry = timeline.GetEntry(0);
            while (entry != null && !missing)
            {
                if (entry.Photos != null)
                {
                    foreach (var ph in entry.Photos)
                    {
                        if (!System.IO.File.Exists(ph.Record.Name))
                            missing = true;
                    }
                }
                entry = entry.NextEntry;
            }
            return missing;
        }

        /// <summary>
        /// Keeps the caller's list object itself rather than a copy. The list is replaced outside
        /// the lock and no count-changed event is raised.
        /// </summary>
        public void SetStoriesIDs(List<int> stories)
        {
            if (stories == null) throw new ArgumentNullException(nameof(stories));
            storiesIDs = stories;
        }

        /// <summary>
        /// Inserts the new ID at the front, so the newest story appears at position 0, then raises
        /// the count-changed event.
        /// </summary>
        public void AddStoryID(int storyId)
        {
            lock (syncObject)
            {
                if (storiesIDs == null) storiesIDs = new List<int>();
                storiesIDs.Insert(0, storyId);
                OnNewStoriesCountChanged(new NewStoriesCountChangedEventArgs());
            }
        }

        /// <summary>
        /// Removes the first matching ID. If the ID is absent the list is left unchanged, but the
        /// event is still raised.
        /// </summary>
        public void Remove(int storyId)
        {
            lock (syncObject)
            {
                storiesIDs.Remove(storyId);
                OnNewStoriesCountChanged(new NewStoriesCountChangedEventArgs());
            }
        }

        /// <summary>
        /// Detaches all event handlers, then cleans every created cell, which frees their bitmaps
        /// and hides their views.
        /// </summary>
        public void End()
        {
            NewStory = null;
            NewStoriesCountChanged = null;

            lock (syncObject)
            {
                foreach (var view in createdViews)
                {
                    if (view is StoryCell)
                        ((StoryCell)view).CleanCell();
                }

                endCalled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resolves a position to its story record under the lock. An out-of-range index or any
        /// lookup failure gives null.
        /// </summary>
        public StoryDB GetStoryAt(int idx, bool fullObject = false)
        {
            try
            {
                lock (syncObject)
                {
                    return StoryDB.GetStory(storiesIDs[idx]);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
