/*
 * Feeds an Android list with one row per visible entry of an AnimationTemplateTimeline, drawing
 * each row as a section of a white card built from plain views inside a RelativeLayout.
 * Consecutive map entries collapse into one row: Count skips every map followed by another map,
 * and GetRealIndex turns a list position into the timeline index to draw. GetView stores that
 * index in the row's Tag for the click handler. Each photos entry gets a grid bitmap of square
 * thumbnails and a caption, kept in two parallel lists indexed by how many photos entries come
 * before it. ComposeImgBlocks fills these lists at construction, SetEntryPhotosAt rebuilds one
 * slot, and End recycles the cached bitmaps.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables.Shapes;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using System.Linq;
using Zaltenex.DataMining.SpaceTimeClustering;
using Clustering = Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.QuavorixSDK.IO;
using System.Collections.Concurrent;
using System.Text;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
    public class TimelineAdapter : BaseAdapter
    {
        Context context;
        /// <summary>
        /// Side of one thumbnail square and of a row's icon area: a quarter of 80% of the screen
        /// width. For a 1080 px screen that is 864 / 4 = 216 px, so a four-tile photo grid spans
        /// 864 px.
        /// </summary>
        int tileSize;
        int screenWidth;
        /// <summary>
        /// Horizontal inset of the card from both screen edges. It stays 0 until IsLargeLayout is
        /// assigned, which sets it to 7 or 12 dp.
        /// </summary>
        int leftRightMargin;
        /// <summary>
        /// One composed grid bitmap per photos entry, in timeline order, with a null slot when the
        /// entry has nothing to show. photosTitles holds the matching caption at the same position,
        /// so both lists must stay the same length.
        /// </summary>
        List<Bitmap> photosImgs;
        List<string> photosTitles;
        /// <summary>
        /// Type of the second timeline entry. An entry of this type opens a chapter, with a taller
        /// header and rounded top corners; a following entry of this type or ChapterEnds closes the
        /// card above it.
        /// </summary>
        TemplateAnimationType chapterType;
        AnimationTemplateTimeline timeline;
        /// <summary>
        /// Sum of Photos.Length over all photos entries, added before unreadable thumbnails are
        /// dropped from an entry.
        /// </summary>
        int totalPhotosSelected;
        /// <summary>
        /// When false, every photos caption is a date range, whatever the cluster's split
        /// relevance.
        /// </summary>
        bool showLocations;
        bool isLargeLayout;

        public TimelineAdapter(Context c, int screenWidth, bool showLocations, AnimationTemplateTimeline timeline)
        {
            context = c;
            this.timeline = timeline;
            this.screenWidth = screenWidth;
            // Convert.ToInt32 rounds to the nearest integer, so a 1000 px screen gives 800 / 4 =
            // 200 and a 1001 px screen gives 200.2, which becomes 200.
            this.tileSize = Convert.ToInt32(screenWidth * 0.8f / 4);
            this.showLocations = showLocations;
            // Needs at least two entries in the timeline.
            this.chapterType = timeline.GetEntry(1).TemplateAnimationType;
            this.totalPhotosSelected = 0;
            // The grid bitmaps are built before any row is drawn, because SetPhotosEntry reads its
            // slot from photosImgs and photosTitles by index.
            ComposeImgBlocks();
        }

        public event EventHandler<EntrySelectedEventArgs> ItemWasSelected;
        

        /// <summary>
        /// Recycles every cached grid bitmap, so no rows may be drawn afterwards. The lists
        /// themselves are not cleared, and slot positions stay as they were.
        /// </summary>
        public void End()
        {
            foreach (Bitmap bitmap in photosImgs)
                if (bitmap != null)
                {
                    bitmap.Recycle();
                    bitmap.Dispose();
                }
        }

        protected override void Dispose(bool disposing) 
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces an entry's photos and recomposes its grid bitmap and its caption in
        /// photosTitles. The index is a timeline index, not a list position.
        /// </summary>
        public void SetEntryPhotosAt(PhotoInformation[] entryPhotos, int index)
        {
            var entry = timeline.GetEntry(index);
            entry.Photos = entryPhotos;
            // The number of photos entries before this one is its slot in photosImgs and
            // photosTitles. This matches the order in which ComposeImgBlocks appended them.
            var photosIdx = 0;
            for (var prev = entry.PreviousEntry; prev != null; prev = prev.PreviousEntry)
                if (prev.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || prev.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
                    photosIdx++;
            var photosImg = ComposeImageFromEntry(entry);
            // The old grid is recycled before its slot is replaced, so its memory is not held
            // until collection.
            if (photosImgs[photosIdx] != null)
                photosImgs[photosIdx].Recycle();
            // ComposeImageFromEntry may return null. The slot then holds null and an empty
            // caption, as in ComposeImgBlocks, and the row shows the no-photos label.
            photosImgs.RemoveAt(photosIdx);
            photosImgs.Insert(photosIdx, photosImg);
            // The caption is rebuilt from the new photo set, so a changed selection can change the
            // date range or place name shown.
            photosTitles[photosIdx] = photosImg == null ? String.Empty : GetTitleForPhotosEntry(entry, showLocations);
        }

        public override int Count
        {
            get
            {
                if (timeline == null)
                    return 0;
                var count = 0;
                // The last timeline entry is never counted, and a map entry counts only when the
                // next entry is not a map. Example: Intro, Map, Map, Photos, ChapterEnds checks
                // indexes 0 to 3, skips index 1 and returns 3.
                for (var i = 0; i < timeline.Count - 1; i++)
                {
                    var entry = timeline.GetEntry(i);

                    if ((entry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe
                        || entry.TemplateAnimationType == TemplateAnimationType.MapFromLocation)
                        && (entry.NextEntry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe
                        || entry.NextEntry.TemplateAnimationType == TemplateAnimationType.MapFromLocation))
                        continue;

                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Rows are identified through the timeline index stored in each view's Tag, so no item
        /// object or id is supplied.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            RelativeLayout view;
            // A fresh row gets the click handler once. A recycled row keeps its handler and only
            // loses its child views, so the handler is never attached twice.
            if (convertView == null)
            {
                view = new RelativeLayout(context);
                view.Click += HandleViewClick;
            }
            else
            {
                view = (RelativeLayout)convertView;
                Utils_android.RemoveChildren(view, false);
            }

            try
            {
                view.SetBackgroundColor(ZaltenexColors.VeryLightGray);

                // The Tag holds the timeline index rather than the list position, so a collapsed
                // map run resolves to its last map entry when clicked.
                int realIndex = GetRealIndex(position);
                var entry = timeline.GetEntry(realIndex);
                view.Tag = realIndex;

                // Entry types not matched below leave the row as a bare gray background.
                if (entry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || entry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
                    SetPhotosEntry(view, entry);
                else if (entry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe || entry.TemplateAnimationType == TemplateAnimationType.MapFromLocation)
                    SetMapEntry(view, entry);
                else if (entry.TemplateAnimationType == TemplateAnimationType.FromTimeIntro)
                    SetIntroEntry(view, entry);
                else if (entry.TemplateAnimationType == TemplateAnimationType.CalendarFromTimeframe)
                    SetCalendarEntry(view, entry);
                else if (entry.TemplateAnimationType == TemplateAnimationType.LocationFromPlace)
                    SetLocationEntry(view, entry);
            }
            catch (Exception e)
            {
                // A failure while building the row is reported, and the partly built row is still
                // returned, so the list never receives null.
                Analytics.SendBtnClickError("TimelineAdapter.GetView", e);
            }
            return view;
        }

        /// <summary>
        /// The row turns LightGray while subscribers run inside a separately started task, and
        /// returns to VeryLightGray once that task completes. Exceptions from the task surface at
        /// the await and are reported.
        /// </summary>
        async void HandleViewClick(object sender, EventArgs e)
        {
            try
            {
                var view = (RelativeLayout)sender;
                view.SetBackgroundColor(ZaltenexColors.LightGray);

                var task = new System.Threading.Tasks.Task(delegate
                {
                    var idx = Convert.ToInt32(((RelativeLayout)sender).Tag);
                    var entry = timeline.GetEntry(idx);
                    OnItemWasSelected(entry, idx);
                });
                task.Start();
                await task;

                view.SetBackgroundColor(ZaltenexColors.VeryLightGray);
            }
            catch (Exception ex)
            {
                Analytics.SendBtnClickError("TimelineAdapter.HandleViewClick", ex);
            }
        }

        /// <summary>
        /// Lays out up to three bold title labels to the right of the header icon, dividing the
        /// tile-high band into as many equal slots as there are present titles. A title counts as
        /// present when its array is non-null and its first element is non-null.
        /// </summary>
        void AddTitleLabels(RelativeLayout view, TemplateAnimationEntry entry, int headerHeight)
        {
            TextView lbl;
            int textViewHeightPx;

            // Skips past the icon, which SetHeaderIcon places at leftRightMargin with a width of
            // tileSize + tileSize / 8.
            int leftMargin = tileSize + (tileSize / 8) + leftRightMargin;
            int rightMargin = Convert.ToInt32(screenWidth * 0.1f);
            
            // Vertical spacing unit: with tileSize 216 it is 22 px in the small layout and 35 px
            // in the large one.
            if (isLargeLayout)
                textViewHeightPx = Convert.ToInt32(tileSize * 0.16f);
            else
                textViewHeightPx = Convert.ToInt32(tileSize * 0.1f);
            
            if (entry.UpperTitle != null && entry.UpperTitle[0] != null)
            {
                // The slot count equals the number of present titles: 3 when all are present, 1
                // when the upper title stands alone, 2 otherwise.
                int countDividersTitles = 3;
                if ((entry.MiddleTitle == null || entry.MiddleTitle[0] == null) && (entry.LowerTitle == null || entry.LowerTitle[0] == null))
                    countDividersTitles = 1;
                else if (entry.MiddleTitle == null || entry.MiddleTitle[0] == null || entry.LowerTitle == null || entry.LowerTitle[0] == null)
                    countDividersTitles = 2;

                // The upper label sits in slot 0. With two titles it moves down one spacing unit;
                // with three titles in the large layout it moves down 0.8 of a unit.
                int topMarginSpace = 0;
                if (countDividersTitles == 2)
                    topMarginSpace = textViewHeightPx;
                else if (isLargeLayout)
                    topMarginSpace = (int)(textViewHeightPx * 0.8f);

                lbl = new TextView(context);
                lbl.SetTypeface(null, TypefaceStyle.Bold);
                lbl.SetTextColor(ZaltenexColors.DarkerGray);
                lbl.Gravity = GravityFlags.CenterVertical;

                // Example: tileSize 216 with three titles gives slots 72 px high.
                var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, tileSize / countDividersTitles);
                layoutParams.LeftMargin = leftMargin;
                layoutParams.RightMargin = rightMargin;
                layoutParams.TopMargin = headerHeight + topMarginSpace;
                lbl.LayoutParameters = layoutParams;
                // Joins the parts with spaces, trims leading spaces and makes one pass over double
                // spaces, so three spaces become two. It then drops the last two characters when
                // the text ends in " -" or " - ", so "Paris -" becomes "Paris".
                lbl.Text = string.Join(" ", entry.UpperTitle).TrimStart(' ');
                lbl.Text = lbl.Text.Replace("  ", " ");
                if (lbl.Text.EndsWith(" -") || lbl.Text.EndsWith(" - "))
                    lbl.Text = lbl.Text.Substring(0, lbl.Text.Length - 2);
                if (isLargeLayout)
                    lbl.SetTextSize(ComplexUnitType.Sp, 20f);
                else
                    lbl.SetTextSize(ComplexUnitType.Sp, 14f);
                lbl.SetTextColor(ZaltenexColors.DarkerGray);
                view.AddView(lbl);
            }
            
            if (entry.MiddleTitle != null && entry.MiddleTitle[0] != null)
            {
                // A user-written middle title ignores the slot layout and takes the whole tile
                // height, one line per array element, limited to three lines.
                if (entry.IsUserTitle)
                {
                    lbl = new TextView(context);
                    lbl.Gravity = GravityFlags.CenterVertical;
                    
                    var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, tileSize);
                    layoutParams.LeftMargin = leftMargin;
                    layoutParams.RightMargin = rightMargin;
                    layoutParams.TopMargin = headerHeight;
                    lbl.LayoutParameters = layoutParams;
                    if (entry.MiddleTitle.Length > 0)
                        lbl.Text = string.Join("\n", entry.MiddleTitle);
                    else
                        lbl.Text = String.Empty;
                    lbl.SetLines(3);
                }
                else
                {
                    int countDividersTitles = 3;
                    if ((entry.UpperTitle == null || entry.UpperTitle[0] == null) && (entry.LowerTitle == null || entry.LowerTitle[0] == null))
                        countDividersTitles = 1;
                    else if (entry.UpperTitle == null || entry.UpperTitle[0] == null || entry.LowerTitle == null || entry.LowerTitle[0] == null)
                        countDividersTitles = 2;

                    // With two titles, a missing upper title moves the middle label down one
                    // spacing unit, and a missing lower title shortens it by one unit.
                    int topMarginSpaceUpper = 0;
                    int topMarginSpaceLower = 0;
                    if (countDividersTitles == 2)
                    {
                        if (entry.UpperTitle == null || entry.UpperTitle[0] == null)
                            topMarginSpaceUpper = textViewHeightPx;
                        if (entry.LowerTitle == null || entry.LowerTitle[0] == null)
                            topMarginSpaceLower = textViewHeightPx;
                    }

                    int upperTitlesOffset = 0;
                    if (entry.UpperTitle != null && entry.UpperTitle[0] != null)
                        upperTitlesOffset = 1;

                    lbl = new TextView(context);
                    lbl.Gravity = GravityFlags.CenterVertical;
                    
                    var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, tileSize / countDividersTitles - topMarginSpaceLower);
                    layoutParams.LeftMargin = leftMargin;
                    layoutParams.RightMargin = rightMargin;
                    // The middle label goes in slot 1 when an upper title exists, otherwise in
                    // slot 0. Example: tileSize 216, upper present, lower missing gives two 108 px
                    // slots; the top is headerHeight + 108 and the height is 108 − 22 = 86.
                    layoutParams.TopMargin = headerHeight + Convert.ToInt32(tileSize * upperTitlesOffset / countDividersTitles) + topMarginSpaceUpper;
                    lbl.LayoutParameters = layoutParams;
                    lbl.Text = string.Join(" ", entry.MiddleTitle).TrimStart(' ');
                    lbl.Text = lbl.Text.Replace("  ", " ");
                    if (lbl.Text.EndsWith(" -") || lbl.Text.EndsWith(" - "))
                        lbl.Text = lbl.Text.Substring(0, lbl.Text.Length - 2);
                }
                lbl.SetTypeface(null, TypefaceStyle.Bold);
                lbl.SetTextColor(ZaltenexColors.DarkerGray);

                if (isLargeLayout)
                    lbl.SetTextSize(ComplexUnitType.Sp, 20f);
                else
                    lbl.SetTextSize(ComplexUnitType.Sp, 14f);

                view.AddView(lbl);
            }
            
            if (entry.LowerTitle != null && entry.LowerTitle[0] != null)
            {
                int countDividersTitles = 3;
                // The lower label uses the last slot: 2 of 3, 1 of 2, or 0 of 1.
                int positionDivider = 2;

                if ((entry.UpperTitle == null || entry.UpperTitle[0] == null) && (entry.MiddleTitle == null || entry.MiddleTitle[0] == null))
                {
                    positionDivider = 0;
                    countDividersTitles = 1;
                }
                else if (entry.UpperTitle == null || entry.UpperTitle[0] == null || entry.MiddleTitle == null || entry.MiddleTitle[0] == null)
                {
                    positionDivider = 1;
                    countDividersTitles = 2;
                }

                int topMarginSpace = 0;
                if (countDividersTitles == 2)
                    topMarginSpace = textViewHeightPx;
                else if (isLargeLayout)
                    topMarginSpace = (int)(textViewHeightPx * 0.8f);

                lbl = new TextView(context);
                lbl.Gravity = GravityFlags.CenterVertical;
                
                var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, tileSize / countDividersTitles - topMarginSpace);
                layoutParams.LeftMargin = leftMargin;
                layoutParams.RightMargin = rightMargin;
                // In the large layout with three titles, the lower label is raised by half a
                // spacing unit. Example with tileSize 216: headerHeight + 144 − 17, since 35 / 2
                // is 17 in integer division.
                if (isLargeLayout && countDividersTitles == 3)
                    layoutParams.TopMargin = headerHeight + Convert.ToInt32(tileSize * positionDivider / countDividersTitles) - (textViewHeightPx/2);
                else
                    layoutParams.TopMargin = headerHeight + Convert.ToInt32(tileSize * positionDivider / countDividersTitles);
                lbl.LayoutParameters = layoutParams;
                lbl.Text = string.Join(" ", entry.LowerTitle).TrimStart(' ');
                lbl.Text = lbl.Text.Replace("  ", " ");
                if (lbl.Text.EndsWith(" -") || lbl.Text.EndsWith(" - "))
                    lbl.Text = lbl.Text.Substring(0, lbl.Text.Length - 2);

                lbl.SetTypeface(null, TypefaceStyle.Bold);
                lbl.SetTextColor(ZaltenexColors.DarkerGray);
                if (isLargeLayout)
                    lbl.SetTextSize(ComplexUnitType.Sp, 20f);
                else
                    lbl.SetTextSize(ComplexUnitType.Sp, 14f);

                view.AddView(lbl);
            }
        }

        /// <summary>
        /// Paints the header strip across the full width in the list background color, then places
        /// the entry-type icon below it at the left inset. The icon is tileSize + tileSize / 8 wide
        /// and tileSize high.
        /// </summary>
        private void SetHeaderIcon(RelativeLayout view, int headerHeight, int resId)
        {
            var colorStrip = new TextView(context);
            colorStrip.SetBackgroundColor(ZaltenexColors.VeryLightGray);
            var layoutParamsColorStrip = new RelativeLayout.LayoutParams(screenWidth, headerHeight);
            colorStrip.LayoutParameters = layoutParamsColorStrip;
            view.AddView(colorStrip);

            var img = new ImageView(context);
            img.SetImageResource(resId);
            img.SetScaleType(ImageView.ScaleType.FitCenter);
            var layoutParams = new RelativeLayout.LayoutParams(tileSize + (tileSize / 8), tileSize);
            layoutParams.LeftMargin = leftRightMargin;
            layoutParams.TopMargin = headerHeight;
            img.LayoutParameters = layoutParams;
            view.AddView(img);
        }

        /// <summary>
        /// One white card with all corners rounded by 10 dp, inset by leftRightMargin on both sides
        /// and starting below the header. Used for a row that both opens and closes a card.
        /// </summary>
        private void AddRoundedTopBottom(RelativeLayout view, int headerHeight, int height)
        {
            var colorStrip = new TextView(context);

            GradientDrawable gd = new GradientDrawable();
            gd.SetCornerRadius(Quavorix.DpiToPixels(10));
            gd.SetColor((int)Color.White);

            colorStrip.SetBackgroundDrawable(gd);
            var layoutParamsColorStrip = new RelativeLayout.LayoutParams(screenWidth - leftRightMargin * 2, height);
            layoutParamsColorStrip.TopMargin = headerHeight;
            layoutParamsColorStrip.AddRule(LayoutRules.CenterHorizontal);
            colorStrip.LayoutParameters = layoutParamsColorStrip;
            view.AddView(colorStrip);
        }

        /// <summary>
        /// Rounded card whose bottom corners are hidden by a square white strip, leftRightMargin
        /// high, at the row's bottom. The card looks open downward and joins the row below.
        /// </summary>
        private void AddRoundedTop(RelativeLayout view, int headerHeight, int height)
        {
            var colorStrip = new TextView(context);

            GradientDrawable gd = new GradientDrawable();
            gd.SetCornerRadius(Quavorix.DpiToPixels(10));
            gd.SetColor((int)Color.White);
            colorStrip.SetBackgroundDrawable(gd);
            var layoutParamsColorStrip = new RelativeLayout.LayoutParams(screenWidth - leftRightMargin * 2, height);
            layoutParamsColorStrip.TopMargin = headerHeight;
            layoutParamsColorStrip.AddRule(LayoutRules.CenterHorizontal);
            colorStrip.LayoutParameters = layoutParamsColorStrip;
            view.AddView(colorStrip);

            var colorStrip2 = new TextView(context);
            colorStrip2.SetBackgroundColor(Color.White);
            var layoutParamsColorStrip2 = new RelativeLayout.LayoutParams(screenWidth - leftRightMargin * 2, leftRightMargin);
            layoutParamsColorStrip2.AddRule(LayoutRules.AlignParentBottom);
            layoutParamsColorStrip2.AddRule(LayoutRules.CenterHorizontal);
            colorStrip2.LayoutParameters = layoutParamsColorStrip2;
            view.AddView(colorStrip2);
        }

        /// <summary>
        /// Plain white rectangle for a row in the middle of a card, joining both neighbours without
        /// corners.
        /// </summary>
        private void AddSquaredTopBottom(RelativeLayout view, int headerHeight, int height)
        {
            var colorStrip = new TextView(context);
            colorStrip.SetBackgroundColor(Color.White);
            var layoutParamsColorStrip = new RelativeLayout.LayoutParams(screenWidth - leftRightMargin * 2, height);
            layoutParamsColorStrip.TopMargin = headerHeight;
            layoutParamsColorStrip.AddRule(LayoutRules.CenterHorizontal);
            colorStrip.LayoutParameters = layoutParamsColorStrip;
            view.AddView(colorStrip);
        }

        /// <summary>
        /// The white strip sits at the top of the card, just under the header, hiding the top
        /// rounded corners. The card continues from the row above and ends with rounded corners
        /// here.
        /// </summary>
        private void AddRoundedBottom(RelativeLayout view, int headerHeight, int height)
        {
            var colorStrip = new TextView(context);
            GradientDrawable gd = new GradientDrawable();
            gd.SetCornerRadius(Quavorix.DpiToPixels(10));
            gd.SetColor((int)Color.White);
            colorStrip.SetBackgroundDrawable(gd);
            var layoutParamsColorStrip = new RelativeLayout.LayoutParams(screenWidth - leftRightMargin * 2, height);
            layoutParamsColorStrip.TopMargin = headerHeight;
            layoutParamsColorStrip.AddRule(LayoutRules.CenterHorizontal);
            colorStrip.LayoutParameters = layoutParamsColorStrip;
            view.AddView(colorStrip);

            var colorStrip2 = new TextView(context);
            colorStrip2.SetBackgroundColor(Color.White);
            var layoutParamsColorStrip2 = new RelativeLayout.LayoutParams(screenWidth - leftRightMargin * 2, leftRightMargin);
            layoutParamsColorStrip2.TopMargin = headerHeight;
            layoutParamsColorStrip2.AddRule(LayoutRules.AlignParentTop);
            layoutParamsColorStrip2.AddRule(LayoutRules.CenterHorizontal);
            colorStrip2.LayoutParameters = layoutParamsColorStrip2;
            view.AddView(colorStrip2);
        }
        

        /// <summary>
        /// Draws a photos row: a caption, the cached grid or a no-photos label, an "N of M" count
        /// and the arrow. The card shape depends on whether this entry opens a chapter, closes one,
        /// or both.
        /// </summary>
        private void SetPhotosEntry(RelativeLayout view, TemplateAnimationEntry entry)
        {
            var headerHeight = Quavorix.DpiToPixels(2);
            // Both branches give 7 dp exactly when this entry's type equals chapterType, and 2 dp
            // otherwise.
            if (entry.NextEntry.TemplateAnimationType == TemplateAnimationType.ChapterEnds || 
                entry.NextEntry.TemplateAnimationType == chapterType)
            {
                if (entry.TemplateAnimationType == chapterType)
                    headerHeight = Quavorix.DpiToPixels(7);
            }
            else if (entry.TemplateAnimationType == chapterType)
                headerHeight = Quavorix.DpiToPixels(7);

            if (isLargeLayout)
                headerHeight *= 2;

            int titleFontSize;
            if (isLargeLayout)
                titleFontSize = 15;
            else
                titleFontSize = 10;

            var colorStrip = new TextView(context);
            colorStrip.SetBackgroundColor(ZaltenexColors.VeryLightGray);
            var layoutParamsColorStrip = new RelativeLayout.LayoutParams(screenWidth, headerHeight);
            colorStrip.LayoutParameters = layoutParamsColorStrip;
            view.AddView(colorStrip);

            // Same slot computation as SetEntryPhotosAt; it relies on ComposeImgBlocks having
            // appended one slot per photos entry in timeline order.
            int photosIdx = 0;
            for (var prev = entry.PreviousEntry; prev != null; prev = prev.PreviousEntry)
                if (prev.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || prev.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
                    photosIdx++;

            var txtCountTitles = new TextView(context);
            txtCountTitles.Text = photosTitles[photosIdx];

            // The caption row is one text line high, plus 8 dp in the large layout.
            var txtTitleHeight = txtCountTitles.LineHeight;
            if (IsLargeLayout)
                txtTitleHeight += Quavorix.DpiToPixels(8);

            // Card height is the grid height plus the caption row, or a third of a tile plus the
            // caption row when there is no grid. Example: five photos at tileSize 216 give a 432
            // px grid.
            int photosHeight = 0;
            if (photosImgs[photosIdx] != null)
                photosHeight = photosImgs[photosIdx].Height + txtTitleHeight;
            else
                photosHeight = (tileSize / 3) + txtTitleHeight;

            // A next entry of ChapterEnds or chapterType means this row closes the card: fully
            // rounded if it also opens a chapter, otherwise rounded only at the bottom. An opening
            // row that does not close gets a rounded top; any other row gets a square section.
            if (entry.NextEntry.TemplateAnimationType == TemplateAnimationType.ChapterEnds ||
                entry.NextEntry.TemplateAnimationType == chapterType)
            {
                if (entry.TemplateAnimationType == chapterType)
                    AddRoundedTopBottom(view, headerHeight, photosHeight);
                else
                    AddRoundedBottom(view, headerHeight, photosHeight);
            }
            else if (entry.TemplateAnimationType == chapterType)
                AddRoundedTop(view, headerHeight, photosHeight);
            else
                AddSquaredTopBottom(view, headerHeight, photosHeight);

            var layoutParamsCalendarTitle2 = new RelativeLayout.LayoutParams(screenWidth, txtTitleHeight);
            layoutParamsCalendarTitle2.LeftMargin = tileSize / 8 + leftRightMargin;
            layoutParamsCalendarTitle2.TopMargin = headerHeight;
            txtCountTitles.LayoutParameters = layoutParamsCalendarTitle2;
            txtCountTitles.SetTextSize(ComplexUnitType.Sp, titleFontSize);
            txtCountTitles.SetTextColor(ZaltenexColors.DarkerGray);
            view.AddView(txtCountTitles);

            if (photosImgs[photosIdx] != null)
            {
                var photosView = new ImageView(context);
                var layoutParamsCalendarImg = new RelativeLayout.LayoutParams(photosImgs[photosIdx].Width, photosImgs[photosIdx].Height);
                layoutParamsCalendarImg.LeftMargin = tileSize / 8 + leftRightMargin;
                layoutParamsCalendarImg.TopMargin = headerHeight + txtTitleHeight;
                photosView.LayoutParameters = layoutParamsCalendarImg;
                photosView.SetImageBitmap(this.photosImgs[photosIdx]);
                view.AddView(photosView);
            }
            else
            {
                var lbl = new TextView(context);
                lbl.SetTextColor(ZaltenexColors.Gray);
                lbl.Text = context.Resources.GetString(Resource.String.NO_PHOTOS_SELECTED);
                lbl.Gravity = GravityFlags.CenterVertical;
                
                var layoutParamsCalendarImg = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, tileSize / 3 + headerHeight + txtTitleHeight);
                layoutParamsCalendarImg.LeftMargin = tileSize / 8 + leftRightMargin;
                layoutParamsCalendarImg.TopMargin = headerHeight;
                lbl.LayoutParameters = layoutParamsCalendarImg;
                view.AddView(lbl);
            }

            var lblLowerTitle = new TextView(context);
            lblLowerTitle.SetTextColor(ZaltenexColors.Gray150);
            // Selected photo count against the record count of the entry's cluster, with the OF
            // resource text between the two numbers.
            lblLowerTitle.Text = entry.Photos.Length + " " + context.Resources.GetString(Resource.String.OF) + " " + entry.AnimationTemplate.ClusterNode.Cluster.RecordCount;
            lblLowerTitle.TextAlignment = TextAlignment.ViewEnd;
            var layoutParamsLowerTitle = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Aligns the label's right edge with the right edge of the four-tile grid, which
            // starts at tileSize / 8 + leftRightMargin. Example with a 1080 px screen, tileSize
            // 216 and a 20 px inset: 1080 − (27 + 20 + 864) = 169 px.
            layoutParamsLowerTitle.RightMargin = screenWidth - (tileSize / 8 + leftRightMargin + tileSize * 4);
            layoutParamsLowerTitle.TopMargin = headerHeight;
            layoutParamsLowerTitle.AddRule(LayoutRules.AlignParentRight);
            lblLowerTitle.SetTextSize(ComplexUnitType.Sp, titleFontSize);
            lblLowerTitle.SetTypeface(null, TypefaceStyle.Bold);
            lblLowerTitle.LayoutParameters = layoutParamsLowerTitle;
            view.AddView(lblLowerTitle);

            AddArrow(view);
        }

        /// <summary>
        /// Right-pointing arrow at the row's right edge, centred vertically, half a tile high and a
        /// quarter tile in from the edge.
        /// </summary>
        private void AddArrow(RelativeLayout view)
        {
            var img = new ImageView(context);
            img.SetImageResource(Resource.Drawable.arrow_g50_right);
            var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, tileSize / 2);
            layoutParams.RightMargin = tileSize / 4;
            layoutParams.AddRule(LayoutRules.AlignParentRight);
            layoutParams.AddRule(LayoutRules.CenterVertical);
            img.LayoutParameters = layoutParams;
            view.AddView(img);
        }

        /// <summary>
        /// A map row's shape depends on chapterType, not on the entry itself. When chapters are
        /// maps it gets a 7 dp header and a rounded top; otherwise a 2 dp header and a square
        /// section. The large layout doubles the header in both cases.
        /// </summary>
        private void SetMapEntry(RelativeLayout view, TemplateAnimationEntry entry)
        {
            var headerHeight = Quavorix.DpiToPixels(2);
            if (chapterType == TemplateAnimationType.MapFromTimeframe || chapterType == TemplateAnimationType.MapFromLocation)
            {
                headerHeight = Quavorix.DpiToPixels(7);
                if (isLargeLayout)
                    headerHeight *= 2;
                AddRoundedTop(view, headerHeight, tileSize);
            }
            else
            {
                if (isLargeLayout)
                    headerHeight *= 2;
                AddSquaredTopBottom(view, headerHeight, tileSize);
            }

            SetHeaderIcon(view, headerHeight, Resource.Drawable.location);
            
            AddTitleLabels(view, entry, headerHeight);

            AddArrow(view);
        }

        /// <summary>
        /// The intro row is always a standalone rounded card with a 7 dp header, 14 dp in the large
        /// layout.
        /// </summary>
        private void SetIntroEntry(RelativeLayout view, TemplateAnimationEntry entry)
        {
            int headerHeight = Quavorix.DpiToPixels(7);
            if (isLargeLayout)
                headerHeight *= 2;
            AddRoundedTopBottom(view, headerHeight, tileSize);

            SetHeaderIcon(view, headerHeight, Resource.Drawable.title);

            AddTitleLabels(view, entry, headerHeight);

            AddArrow(view);
        }

        /// <summary>
        /// Calendar and location rows open a chapter when their type is chapterType. Unlike photos
        /// rows, they never draw a rounded closing bottom.
        /// </summary>
        private void SetCalendarEntry(RelativeLayout view, TemplateAnimationEntry entry)
        {
            var headerHeight = Quavorix.DpiToPixels(2);
            if (entry.TemplateAnimationType == chapterType)
            {
                headerHeight = Quavorix.DpiToPixels(7);
                if (isLargeLayout)
                    headerHeight *= 2;
                AddRoundedTop(view, headerHeight, tileSize);
            }
            else
            {
                if (isLargeLayout)
                    headerHeight *= 2;
                AddSquaredTopBottom(view, headerHeight, tileSize);
            }

            // The icon reflects the date span of the parent cluster, so the entry's cluster node
            // must have a parent. ShortTime selects the hours icon; any other scale selects the
            // days icon.
            var timeScale = TimelineTitleCreation_V1_0.GetTimeScale(entry.AnimationTemplate.ClusterNode.Parent.Cluster.MaxDate - entry.AnimationTemplate.ClusterNode.Parent.Cluster.MinDate);
            
            int resId;
            if (timeScale == TimeScale.ShortTime)
                resId = Resource.Drawable.calendar_hours;
            else
                resId = Resource.Drawable.calendar_days;

            SetHeaderIcon(view, headerHeight, resId);

            AddTitleLabels(view, entry, headerHeight);

            AddArrow(view);
        }

        /// <summary>
        /// Same card rules as calendar rows, with the location icon.
        /// </summary>
        private void SetLocationEntry(RelativeLayout view, TemplateAnimationEntry entry)
        {
            var headerHeight = Quavorix.DpiToPixels(2);
            if (entry.TemplateAnimationType == chapterType)
            {
                headerHeight = Quavorix.DpiToPixels(7);
                if (isLargeLayout)
                    headerHeight *= 2;
                AddRoundedTop(view, headerHeight, tileSize);
            }
            else
            {
                if (isLargeLayout)
                    headerHeight *= 2;
                AddSquaredTopBottom(view, headerHeight, tileSize);
            }
            
            SetHeaderIcon(view, headerHeight, Resource.Drawable.location);

            AddTitleLabels(view, entry, headerHeight);

            AddArrow(view);
        }

        /// <summary>
        /// Walks the timeline from entry 0. counter tracks the timeline index, and i counts only
        /// entries that form visible rows, so the walk mirrors Count. Example with Intro, Map, Map,
        /// Photos: position 2 passes Intro (counter 1, i 1), the first Map (counter 2) and the
        /// second Map (counter 3, i 2), then returns 3.
        /// </summary>
        public int GetRealIndex(int idx)
        {
            var entry = timeline.GetEntry(0);
            var counter = 0;
            // The entry advances on every pass, whether it was skipped or counted.
            for (var i = 0; i < idx; entry = entry.NextEntry)
                if ((entry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe || 
                    entry.TemplateAnimationType == TemplateAnimationType.MapFromLocation) && 
                    (entry.NextEntry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe || 
                    entry.NextEntry.TemplateAnimationType == TemplateAnimationType.MapFromLocation))
                    counter++;
                else
                {
                    counter++;
                    i++;
                }

            // When the target itself starts a map run, the index moves on to the run's last map,
            // whatever the run's length.
            while ((timeline.GetEntry(counter).TemplateAnimationType == TemplateAnimationType.MapFromTimeframe ||
                timeline.GetEntry(counter).TemplateAnimationType == TemplateAnimationType.MapFromLocation) &&
                (timeline.GetEntry(counter).NextEntry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe ||
                timeline.GetEntry(counter).NextEntry.TemplateAnimationType == TemplateAnimationType.MapFromLocation))
                counter++;

            return counter;
        }

        /// <summary>
        /// Rebuilds both cache lists, recycling any previous bitmaps first, then appends one slot
        /// per photos entry in timeline order. Entries with no photos, or whose grid cannot be
        /// composed, get a null bitmap and an empty caption.
        /// </summary>
        private void ComposeImgBlocks()
        {
            if (photosImgs == null)
            {
                photosImgs = new List<Bitmap>();
                photosTitles = new List<string>();
            }
            else
            {
                foreach (Bitmap bitmap in photosImgs)
                    if (bitmap != null)
                    {
                        bitmap.Recycle();
                        bitmap.Dispose();
                    }
                photosImgs.Clear();
                photosTitles.Clear();
            }

            for (var i = timeline.GetEntry(0); i != null; i = i.NextEntry)
                if (i.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || i.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
                {
                    // Added before composition, which may drop unreadable photos from
                    // entry.Photos.
                    totalPhotosSelected += i.Photos.Length;
                    if (i.Photos.Length > 0)
                    {
                        Bitmap photosImg = ComposeImageFromEntry(i);
                        if (photosImg == null)
                        {
                            photosTitles.Add(String.Empty);
                            photosImgs.Add(null);
                        }
                        else
                        {
                            photosImgs.Add(photosImg);
                            photosTitles.Add(GetTitleForPhotosEntry(i, showLocations));
                        }
                    }
                    else
                    {
                        photosTitles.Add(String.Empty);
                        photosImgs.Add(null);
                    }
                }
        }

        /// <summary>
        /// Picks the caption from how the parent cluster node splits its children. No, a root node,
        /// or showLocations off gives a date range; Yes gives a common place name; Both gives "date
        /// - place". Any other relevance value leaves the title empty.
        /// </summary>
        private string GetTitleForPhotosEntry(TemplateAnimationEntry entry, bool showLocations)
        {
            string title = String.Empty;
            Clustering.SplitRelevance childRelevance;
            if (entry.AnimationTemplate.ClusterNode.Parent == null)
                childRelevance = Clustering.SplitRelevance.No;
            else
                childRelevance = entry.AnimationTemplate.ClusterNode.Parent.GetChildSplitRelevance();

            if (childRelevance == Clustering.SplitRelevance.No || !showLocations)
            {
                //Date SubHeader
                var ir = new ImageFeaturesAsyncReader_Android(Quavorix.UI_ExecutionContext);
                PhotoInformation firstPhoto, lastPhoto;
                TimelineTitleCreation_V1_0.GetFirstAndLastSelectedPhotos(entry, out firstPhoto, out lastPhoto);
                DateTime firstPhotoExif, lastPhotoExif;
                // If reading either EXIF date throws, both dates fall back to the records' stored
                // times, so the pair comes from one source.
                try
                {
                    firstPhotoExif = ir.GetExifDateTimeTaken(firstPhoto.Record.Name);
                    lastPhotoExif = ir.GetExifDateTimeTaken(lastPhoto.Record.Name);
                }
                catch (Exception e)
                {
                    firstPhotoExif = firstPhoto.Record.Time;
                    lastPhotoExif = lastPhoto.Record.Time;
                }

                {
                    // The range text combines the cluster's min and max dates with the first and
                    // last selected photos' dates; its parts are joined with spaces.
                    var calendarSubHeader = TimelineTitleCreation_V1_0.GetCalendarTimeRangeText(entry.AnimationTemplate.ClusterNode.Cluster.MinDate, entry.AnimationTemplate.ClusterNode.Cluster.MaxDate,
                        firstPhotoExif, lastPhotoExif);
                    title = string.Join(" ", calendarSubHeader);
                }
            }
            else if (childRelevance == Clustering.SplitRelevance.Yes)
            {
                //Location SubHeader
                var ldr = new LocationInfoReader_Android(Quavorix.UI_ExecutionContext, Quavorix.AndroidContext);

                var locationNames = new List<Zaltenex.Core.ContentResult<Zaltenex.Geographic.LocationInfo>>();
                // Photos whose coordinates have no stored location are skipped; if none resolve,
                // the title stays empty.
                for (int j = 0; j < entry.Photos.Length; j++)
                {
                    var lInfo = ldr.GetLocationInfoFromDB(entry.Photos[j].Record.Lat, entry.Photos[j].Record.Long);
                    if (lInfo != null)
                        locationNames.Add(new Core.ContentResult<Zaltenex.Geographic.LocationInfo>(lInfo, null));
                }
                if (locationNames.Count > 0)
                {
                    FieldNames fldNames = FieldNames.NoNames;
                    title = TimelineTitleCreation_V1_0.GetLocationCommonName(1000, locationNames.ToArray(), ref fldNames);
                }
            }
            else if (childRelevance == Clustering.SplitRelevance.Both)
            {
                var ir = new ImageFeaturesAsyncReader_Android(Quavorix.UI_ExecutionContext);
                PhotoInformation firstPhoto, lastPhoto;
                TimelineTitleCreation_V1_0.GetFirstAndLastSelectedPhotos(entry, out firstPhoto, out lastPhoto);
                DateTime firstPhotoExif, lastPhotoExif;
                try
                {
                    firstPhotoExif = ir.GetExifDateTimeTaken(firstPhoto.Record.Name);
                    lastPhotoExif = ir.GetExifDateTimeTaken(lastPhoto.Record.Name);
                }
                catch (Exception e)
                {
                    firstPhotoExif = firstPhoto.Record.Time;
                    lastPhotoExif = lastPhoto.Record.Time;
                }

                {
                    var calendarSubHeader = TimelineTitleCreation_V1_0.GetCalendarTimeRangeText(entry.AnimationTemplate.ClusterNode.Cluster.MinDate, entry.AnimationTemplate.ClusterNode.Cluster.MaxDate,
                        firstPhotoExif, lastPhotoExif);
                    title = string.Join(" ", calendarSubHeader);

                    var ldr = new LocationInfoReader_Android(Quavorix.UI_ExecutionContext, Quavorix.AndroidContext);

                    var locationNames = new List<Zaltenex.Core.ContentResult<Zaltenex.Geographic.LocationInfo>>();
                    for (int j = 0; j < entry.Photos.Length; j++)
                    {
                        var lInfo = ldr.GetLocationInfoFromDB(entry.Photos[j].Record.Lat, entry.Photos[j].Record.Long);
                        if (lInfo != null)
                            locationNames.Add(new Core.ContentResult<Zaltenex.Geographic.LocationInfo>(lInfo, null));
                    }
                    // The place is appended only when at least one location resolved; otherwise
                    // only the date range is returned.
                    if (locationNames.Count > 0)
                    {
                        FieldNames fldNames = FieldNames.NoNames;
                        title = title + " - " + TimelineTitleCreation_V1_0.GetLocationCommonName(1000, locationNames.ToArray(), ref fldNames);
                    }
                }
            }
            return title;
        }

        /// <summary>
        /// Draws the entry's photos into one bitmap four tiles wide, each center-cropped to a
        /// square tile, and returns null when no photo remains or anything fails. Photos whose
        /// scaled bitmap is null are removed from entry.Photos, so this method changes the entry.
        /// </summary>
        private Bitmap ComposeImageFromEntry(TemplateAnimationEntry entry)
        {
            Bitmap resizedBitmap = null;
            try
            {
                // Rounds the row count up. Five photos give 4 / 4 + 1 = 2 rows, four give 1, eight
                // give 2. The integer division happens before Truncate, and zero photos give 1 row
                // because −1 / 4 is 0.
                var rows = Math.Truncate((double)(((entry.Photos.Length) - 1) / 4)) + 1;
                int desiredHeight = Convert.ToInt32(rows * tileSize);


                resizedBitmap = Bitmap.CreateBitmap(tileSize * 4, desiredHeight, Bitmap.Config.Argb8888);
                var canvas = new Canvas(resizedBitmap);

                List<int> removedImgs = new List<int>();
                for (var i = 0; i < entry.Photos.Length; i++)
                {
                    var record = entry.Photos[i];

                    Bitmap image = record.Record.GetThumbnail(Quavorix.AndroidContext.ContentResolver, false);

                    // Scales so the shorter side equals tileSize, keeping the aspect ratio.
                    // Example: a 320×240 thumbnail at tile 216 becomes 288×216.
                    int newWidth, newHeight;
                    if (image.Width > image.Height)
                    {
                        newHeight = tileSize;
                        newWidth = (int)(((float)image.Width / (float)image.Height) * newHeight);
                    }
                    else
                    {
                        newWidth = tileSize;
                        newHeight = (int)(((float)image.Height / (float)image.Width) * newWidth);
                    }
                    var scaledBmp = Bitmap.CreateScaledBitmap(image, newWidth, newHeight, true);
                    
                    // CreateScaledBitmap can return the source itself when no scaling is needed,
                    // so the source is recycled only when a new bitmap was made.
                    if (scaledBmp != image)
                    {
                        image.Recycle();
                        image.Dispose();
                    }

                    // Grid cell index that excludes photos dropped so far, so the remaining tiles
                    // stay packed without gaps.
                    var idx = i - removedImgs.Count;
                    if (scaledBmp != null)
                    {
                        // Centre-crop offsets: for 288×216, x is 36 and y is 0, taking columns 36
                        // to 252. Cell 5 goes to column 1, row 1, at (216, 216).
                        var x = (newWidth - tileSize) / 2;
                        var y = (newHeight - tileSize) / 2;
                        Rect srcRect = new Rect(x, y, x + tileSize, y + tileSize);
                        var xAux = tileSize * (idx % 4);
                        var yAux = Convert.ToInt32(Math.Truncate((double)(idx / 4))) * tileSize;
                        Rect dstRect = new Rect(xAux, yAux, xAux + tileSize, yAux + tileSize);
                        canvas.DrawBitmap(scaledBmp, srcRect, dstRect, new Paint());

                        scaledBmp.Recycle();
                        scaledBmp.Dispose();
                    }
                    else
                        removedImgs.Add(i);
                }

                if (removedImgs.Count > 0)
                {
                    var photos = entry.Photos.ToList();
                    // Removes from the end so earlier indices stay valid.
                    for (var i = photos.Count - 1; i >= 0; i--)
                        if (removedImgs.Contains(i))
                            photos.RemoveAt(i);
                    entry.Photos = photos.ToArray();
                }

                if (entry.Photos.Length == 0)
                {
                    resizedBitmap.Recycle();
                    resizedBitmap.Dispose();
                    return null;
                }

                return resizedBitmap;
            }
            catch (Exception ex)
            {
                // On failure the error is reported and the partly drawn bitmap is freed; callers
                // treat null as an entry with no photos.
                Analytics.SendBtnClickError("TimelineAdapter.ComposeImageFromEntry", ex);
                if (resizedBitmap != null)
                {
                    resizedBitmap.Recycle();
                    resizedBitmap.Dispose();
                }
                return null;
            }
        }

        /// <summary>
        /// Subscribers receive the timeline entry and its timeline index, not the list position.
        /// </summary>
        void OnItemWasSelected(TemplateAnimationEntry entry, int idx)
        {
            if (ItemWasSelected != null)
                ItemWasSelected(this, new EntrySelectedEventArgs { Entry = entry, Index = idx });
        }

        public AnimationTemplateTimeline Timeline { get { return timeline; } }
        public TemplateAnimationType ChapterType { get { return chapterType; } }
        /// <summary>
        /// Must be assigned before rows are drawn, because it sets the side inset to 12 or 7 dp.
        /// The large layout also doubles header heights and uses bigger fonts and spacing.
        /// </summary>
        public bool IsLargeLayout
        {
            get { return isLargeLayout; }
            internal set
            {
                isLargeLayout = value;
                if (value)
                    leftRightMargin = Quavorix.DpiToPixels(12);
                else
                    leftRightMargin = Quavorix.DpiToPixels(7);
            }
        }
    }
}
