/*
 * Builds the two kinds of list tile that show a story's cover: a square tile with a duration
 * badge, and a wider tile that adds a dark overlay, a title block and a rotated "new" badge. Both
 * derive from a base that formats the duration label and, in CleanCell, cancels the fade animation
 * and recycles the bitmap being shown. Each constructor builds its child views once and ends by
 * calling CleanCell, so a fresh cell starts with its views hidden. SetLayout then makes the views
 * visible, binds the bitmap and text, and fades the tile in. Calling CleanCell before rebinding a
 * reused cell frees the old bitmap first.
 */
using System;
using Android.Widget;
using Zaltenex.Data;
using Zaltenex.QuavorixSDK;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Serialization;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK.Stats;

namespace BelreRo
{
    /// <summary>
    /// Base for both tile types. Subclasses must assign imageView before CleanCell or
    /// RemoveAndDisposeBitmap runs, because both read it without a null check.
    /// </summary>
    public abstract class StoryCell : Android.Widget.RelativeLayout
    {
        /// <summary>
        /// Chooses the larger text and badge sizes in AutoStoryCell. UserStoryCell stores it but
        /// does not read it.
        /// </summary>
        protected bool isLargeLayout;
        /// <summary>
        /// The cover image view. RemoveAndDisposeBitmap recycles whatever bitmap it holds, so any
        /// bitmap passed in through SetLayout is owned by the cell from then on.
        /// </summary>
        protected Android.Widget.ImageView imageView;

        public StoryCell(Android.Content.Context context) : base(context)
        {

        }

        /// <summary>
        /// Only the exact values 15, 30, 60 and 120 map to localized labels. The two shorter ones
        /// get a double-quote suffix and the two longer ones get an apostrophe suffix. Any other
        /// value is printed as the raw float, so 45 becomes "45" with no suffix.
        /// </summary>
        protected string GetDurationText(float duration)
        {
            if(duration == 15) return CommonResources.QuavorixStrings.SEC_15 + "\"";
            if(duration == 30) return CommonResources.QuavorixStrings.SEC_30 + "\"";
            if(duration == 60) return CommonResources.QuavorixStrings.SEC_60 + "'";
            if(duration == 120) return CommonResources.QuavorixStrings.SEC_120 + "'";
            return duration.ToString();
        }

        /// <summary>
        /// Detaches and frees the cover bitmap. Does nothing when the image view has no drawable,
        /// which is the case the first time CleanCell runs from a constructor.
        /// </summary>
        public void RemoveAndDisposeBitmap()
        {
            if (imageView.Drawable != null)
            {
                // The cast assumes the drawable came from SetImageBitmap, which wraps the bitmap
                // in a BitmapDrawable.
                Android.Graphics.Bitmap bmp = ((Android.Graphics.Drawables.BitmapDrawable)imageView.Drawable).Bitmap;

                // The view is cleared before the bitmap is recycled, so the view no longer refers
                // to a recycled bitmap when it next draws.
                imageView.SetImageBitmap(null);

                if (bmp != null)
                {
                    bmp.Recycle();
                    bmp.Dispose();
                } 
            }
        }

        /// <summary>
        /// Resets a cell before it is reused or discarded. Any running fade-in is cancelled so it
        /// cannot finish on new content. Subclasses extend this to hide their own views.
        /// </summary>
        public virtual void CleanCell() 
        {
            if (this.Animation != null)
            {
                this.Animation.Cancel();
                this.ClearAnimation();
            }
            RemoveAndDisposeBitmap();
        }
    }

    /// <summary>
    /// Square tile for user-made stories: a cover image with a small duration badge in the
    /// top-right corner.
    /// </summary>
    public class UserStoryCell : StoryCell
    {

        Android.Widget.TextView txtSeconds;
        Android.Widget.ImageView secondsBack;

        /// <summary>
        /// tileSize is the tile's edge in pixels. The image is tileSize by tileSize, and the row
        /// itself is tileSize tall.
        /// </summary>
        public UserStoryCell(Android.Content.Context context, bool isLargeLayout, int tileSize) : base(context)
        {
            this.isLargeLayout = isLargeLayout;

            //Set RelativeLayout params
            // Height is fixed at tileSize while width wraps, so rows keep a uniform height in the
            // list.
            LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.WrapContent, tileSize);

            //Set TextView Seconds
            txtSeconds = new Android.Widget.TextView(Quavorix.AndroidContext);
            // The duration text and its round background share the same 20 dp size, right
            // alignment and 7 dp margins, so the text is centered exactly over the background
            // image.
            txtSeconds.TextAlignment = Android.Views.TextAlignment.Center;
            txtSeconds.SetTextColor(Zaltenex.QuavorixSDK_UI.Droid.ZaltenexColors.LightWhite);
            txtSeconds.SetTextSize(Android.Util.ComplexUnitType.Sp, 9);
            txtSeconds.Gravity = Android.Views.GravityFlags.Center;
            Android.Widget.RelativeLayout.LayoutParams tvLayoutParams = new LayoutParams(Quavorix.DpiToPixels(20), Quavorix.DpiToPixels(20));
            tvLayoutParams.AddRule(LayoutRules.AlignParentRight);
            tvLayoutParams.RightMargin = Quavorix.DpiToPixels(7);
            tvLayoutParams.TopMargin = Quavorix.DpiToPixels(7);
            txtSeconds.LayoutParameters = tvLayoutParams;

            //Set SecondsBack Image
            secondsBack = new Android.Widget.ImageView(Quavorix.AndroidContext);
            // The badge background is decoded from a resource for every new cell. It is not
            // recycled by CleanCell, because only imageView's bitmap is released.
            secondsBack.SetImageBitmap(Android.Graphics.BitmapFactory.DecodeResource(Quavorix.AndroidContext.Resources, Resource.Drawable.saved_time_background));
            secondsBack.SetScaleType(Android.Widget.ImageView.ScaleType.CenterCrop);
            Android.Widget.RelativeLayout.LayoutParams layoutParamsSecondsBack = new LayoutParams(Quavorix.DpiToPixels(20), Quavorix.DpiToPixels(20));
            layoutParamsSecondsBack.AddRule(LayoutRules.AlignParentRight);
            layoutParamsSecondsBack.RightMargin = Quavorix.DpiToPixels(7);
            layoutParamsSecondsBack.TopMargin = Quavorix.DpiToPixels(7);
            secondsBack.LayoutParameters = layoutParamsSecondsBack;

            //Set ImageView
            imageView = new Android.Widget.ImageView(Quavorix.AndroidContext);
            // The "IMAGE" tag marks the cover view. The cell itself is tagged separately by the
            // adapter with a binding counter.
            imageView.Tag = "IMAGE";
            imageView.ClearColorFilter();
            imageView.LayoutParameters = new AbsListView.LayoutParams(tileSize, tileSize);
            imageView.SetScaleType(Android.Widget.ImageView.ScaleType.CenterCrop);


            //Add Views
            AddView(imageView);
            // Children are drawn in the order they are added, so the badge background sits above
            // the cover and the seconds text sits above the badge.
            AddView(secondsBack);
            AddView(txtSeconds);

            // Hides every child so the tile stays blank until SetLayout supplies content.
            CleanCell();
        }


        /// <summary>
        /// Runs the base cleanup first, so the old bitmap is freed before the views are hidden.
        /// </summary>
        public override void CleanCell()
        {
            base.CleanCell();

            txtSeconds.Visibility = Android.Views.ViewStates.Invisible;
            secondsBack.Visibility = Android.Views.ViewStates.Invisible;
            imageView.Visibility = Android.Views.ViewStates.Invisible;
        }

        /// <summary>
        /// Shows the tile's views and fades the tile in. A null bitmap leaves the image view empty,
        /// so the duration badge is shown over a blank tile.
        /// </summary>
        public void SetLayout(Android.Graphics.Bitmap bmp, float duration)
        {
            //First we set the visibility of the main views
            txtSeconds.Visibility = Android.Views.ViewStates.Visible;
            secondsBack.Visibility = Android.Views.ViewStates.Visible;
            imageView.Visibility = Android.Views.ViewStates.Visible;
            if (bmp != null)
                imageView.SetImageBitmap(bmp);


            txtSeconds.Text = GetDurationText(duration);

            // A 700 ms fade from fully transparent to fully opaque. The base CleanCell cancels it
            // if the cell is reused while it is still running.
            Android.Views.Animations.AlphaAnimation animation = new Android.Views.Animations.AlphaAnimation(0f, 1f);
            animation.Duration = 700;
            StartAnimation(animation);
        }
    }

    /// <summary>
    /// Wide tile for automatic stories: the cover dimmed by a tinted overlay, a centered title, a
    /// two-line subtitle with a thin rule, a duration badge on the left, and a corner "new" badge
    /// for unseen stories.
    /// </summary>
    public class AutoStoryCell : StoryCell
    {
        Android.Views.View viewOverlay;
        Android.Widget.TextView txtSeconds;
        Android.Widget.ImageView secondsBack;
        Android.Widget.ImageView ivline;
        Android.Widget.RelativeLayout rlTitles;
        Android.Widget.TextView txtTitle;
        Android.Widget.TextView txtSubTitle;
        Android.Widget.ImageView newBack;
        Android.Widget.TextView txtNew;

        /// <summary>
        /// tileSize is the width and tileHeight is the height. The image and the overlay both fill
        /// that exact rectangle.
        /// </summary>
        public AutoStoryCell(Android.Content.Context context, bool isLargeLayout, int tileSize, int tileHeight) : base(context)
        {
            this.isLargeLayout = isLargeLayout;

            //Set RelativeLayout params
            LayoutParameters = new AbsListView.LayoutParams(tileSize, tileHeight);

            //Set ImageView
            imageView = new Android.Widget.ImageView(Quavorix.AndroidContext);
            imageView.LayoutParameters = new AbsListView.LayoutParams(tileSize, tileHeight);
            imageView.SetScaleType(Android.Widget.ImageView.ScaleType.CenterCrop);
            imageView.Tag = "IMAGE";
            imageView.ClearColorFilter();

            //Set overlay
            viewOverlay = new Android.Views.View(Quavorix.AndroidContext);
            // Color components are red, green, blue and alpha. An alpha of 153 out of 255 keeps
            // the cover partly visible under the dark tint.
            viewOverlay.SetBackgroundColor(new Android.Graphics.Color(30, 40, 60, 153));
            viewOverlay.LayoutParameters = new AbsListView.LayoutParams(tileSize, tileHeight);

            //Set TextView Seconds
            txtSeconds = new Android.Widget.TextView(Quavorix.AndroidContext);
            txtSeconds.TextAlignment = Android.Views.TextAlignment.Center;
            txtSeconds.SetTextColor(Zaltenex.QuavorixSDK_UI.Droid.ZaltenexColors.LightWhite);
            // In the large layout the text is 11 sp and the badge is 25 dp. Otherwise they are 9
            // sp and 20 dp. The badge is vertically centered with a 15 dp left margin.
            txtSeconds.SetTextSize (Android.Util.ComplexUnitType.Sp, isLargeLayout ? 11 : 9);
            txtSeconds.Gravity = Android.Views.GravityFlags.Center;
            var secondSize = isLargeLayout ? 25 : 20;
            Android.Widget.RelativeLayout.LayoutParams tvLayoutParams = new LayoutParams(Quavorix.DpiToPixels(secondSize), Quavorix.DpiToPixels(secondSize));
            tvLayoutParams.AddRule(LayoutRules.CenterVertical);
            tvLayoutParams.LeftMargin = Quavorix.DpiToPixels(15);
            txtSeconds.LayoutParameters = tvLayoutParams;

            //Set SecondsBack Image
            secondsBack = new Android.Widget.ImageView(Quavorix.AndroidContext);
            secondsBack.SetImageBitmap(Android.Graphics.BitmapFactory.DecodeResource(Quavorix.AndroidContext.Resources, Resource.Drawable.saved_time_background));
            secondsBack.SetScaleType(Android.Widget.ImageView.ScaleType.CenterCrop);
            Android.Widget.RelativeLayout.LayoutParams layoutParamsSecondsBack = new LayoutParams(Quavorix.DpiToPixels(secondSize), Quavorix.DpiToPixels(secondSize));
            layoutParamsSecondsBack.AddRule(LayoutRules.CenterVertical);
            layoutParamsSecondsBack.LeftMargin = Quavorix.DpiToPixels(15);
            secondsBack.LayoutParameters = layoutParamsSecondsBack;

            //Set ImageView Below Duration
            ivline = new Android.Widget.ImageView(Quavorix.AndroidContext);
            // A 20 by 1 dp white rule centered in the title block, so it sits between the title at
            // the top and the subtitle below it.
            ivline.SetBackgroundColor(Android.Graphics.Color.White);
            Android.Widget.RelativeLayout.LayoutParams ivlineLayoutParams = new LayoutParams(Quavorix.DpiToPixels(20), Quavorix.DpiToPixels(1));
            ivlineLayoutParams.AddRule(LayoutRules.CenterVertical);
            ivlineLayoutParams.AddRule(LayoutRules.CenterHorizontal);
            ivline.LayoutParameters = ivlineLayoutParams;

            //Set RelativeLayout Titles
            rlTitles = new RelativeLayout(Quavorix.AndroidContext);
            // The title block spans the full width and is vertically centered. It stays hidden
            // until the fade-in animation starts.
            Android.Widget.RelativeLayout.LayoutParams layoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.CenterVertical);
            rlTitles.LayoutParameters = layoutParams;

            //Set TextView Title
            txtTitle = new Android.Widget.TextView(Quavorix.AndroidContext);
            // Single line with a trailing ellipsis and 30 dp side padding, so a long title is cut
            // off rather than wrapping.
            txtTitle.SetTextSize(Android.Util.ComplexUnitType.Sp, isLargeLayout ? 28 : 24);
            txtTitle.SetTextColor(Android.Graphics.Color.White);
            txtTitle.SetSingleLine(true);
            txtTitle.SetPadding(Quavorix.DpiToPixels(30), 0, Quavorix.DpiToPixels(30), 0);
            txtTitle.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
            Android.Widget.RelativeLayout.LayoutParams tvTitleLayoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            tvTitleLayoutParams.AddRule(LayoutRules.CenterHorizontal);
            tvTitleLayoutParams.AddRule(LayoutRules.AlignParentTop);
            txtTitle.LayoutParameters = tvTitleLayoutParams;

            //Set TextView SubTitle
            txtSubTitle = new Android.Widget.TextView(Quavorix.AndroidContext);
            txtSubTitle.SetTextSize(Android.Util.ComplexUnitType.Sp, isLargeLayout ? 16 : 12);
            txtSubTitle.SetTextColor(Android.Graphics.Color.White);
            txtSubTitle.Gravity = Android.Views.GravityFlags.Center;
            // Always reserves two lines, so the block has the same height whether the subtitle is
            // short or long.
            txtSubTitle.SetLines(2);
            Android.Widget.RelativeLayout.LayoutParams tvSubTitleLayoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            tvSubTitleLayoutParams.AddRule(LayoutRules.CenterHorizontal);
            // A fixed 55 dp offset from the top of the title block places the subtitle under the
            // title and the rule.
            tvSubTitleLayoutParams.TopMargin = Quavorix.DpiToPixels(55);
            txtSubTitle.LayoutParameters = tvSubTitleLayoutParams;

            //Set ImageView New
            newBack = new Android.Widget.ImageView(Quavorix.AndroidContext);
            // With no position rules, the "new" image sits in the top-left corner.
            newBack.SetImageBitmap(Android.Graphics.BitmapFactory.DecodeResource(Quavorix.AndroidContext.Resources, Resource.Drawable.new_story));
            newBack.SetScaleType(Android.Widget.ImageView.ScaleType.CenterCrop);
            var layoutParamsLenNew = isLargeLayout ? 48 : 39;
            Android.Widget.RelativeLayout.LayoutParams layoutParamsNew = new LayoutParams(Quavorix.DpiToPixels(layoutParamsLenNew), Quavorix.DpiToPixels(layoutParamsLenNew));
            newBack.LayoutParameters = layoutParamsNew;
            newBack.Tag = "NEW_IMG";
            //Set text New
            txtNew = new Android.Widget.TextView(Quavorix.AndroidContext);
            var fontSizeNew = isLargeLayout ? 12 : 9;
            var maxNewWidth = Quavorix.DpiToPixels(isLargeLayout ? 39 : 30);
            // Starts at 12 sp (large) or 9 sp and shrinks the size until the localized word fits
            // within 39 dp or 30 dp, so a longer translation still fits the badge.
            fontSizeNew = RecalculateFontSize(CommonResources.QuavorixStrings.NEW, fontSizeNew, maxNewWidth);
            txtNew.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSizeNew);
            txtNew.Text = CommonResources.QuavorixStrings.NEW;
            txtNew.Tag = "NEW_TXT";
            txtNew.SetLines(1);
            txtNew.SetTextColor(Zaltenex.QuavorixSDK_UI.Droid.ZaltenexColors.LightWhite);
            // Rotated by 45 degrees so the word lies along the diagonal of the corner badge. The 8
            // dp top margin moves it onto the badge.
            txtNew.Rotation = -45;
            txtNew.Gravity = Android.Views.GravityFlags.Center;
            Android.Widget.RelativeLayout.LayoutParams txtNewLayoutParams = new Android.Widget.RelativeLayout.LayoutParams(maxNewWidth, Quavorix.DpiToPixels(isLargeLayout ? 20 : 15));
            txtNewLayoutParams.TopMargin = Quavorix.DpiToPixels(isLargeLayout ? 8 : 8);
            txtNew.LayoutParameters = txtNewLayoutParams;

            //Add Views
            AddView(imageView);
            // Stacking order from bottom to top: cover, overlay, new badge and its text, duration
            // badge, then the title block.
            AddView(viewOverlay);
            AddView(newBack);
            AddView(txtNew);
            AddView(secondsBack);
            AddView(txtSeconds);
            rlTitles.AddView(ivline);
            rlTitles.AddView(txtTitle);
            rlTitles.AddView(txtSubTitle);
            AddView(rlTitles);

            // Starts with every child hidden, including the title block and the "new" badge.
            CleanCell();
        }

        /// <summary>
        /// Also hides the "new" badge, so a reused cell shows it only if SetLayout finds the next
        /// story unseen.
        /// </summary>
        public override void CleanCell()
        {
            base.CleanCell();

            imageView.Visibility = Android.Views.ViewStates.Invisible;
            viewOverlay.Visibility = Android.Views.ViewStates.Invisible;
            txtSeconds.Visibility = Android.Views.ViewStates.Invisible;
            secondsBack.Visibility = Android.Views.ViewStates.Invisible;
            rlTitles.Visibility = Android.Views.ViewStates.Invisible;
            newBack.Visibility = Android.Views.ViewStates.Invisible;
            txtNew.Visibility = Android.Views.ViewStates.Invisible;
        }

        /// <summary>
        /// Binds a cover bitmap and a story record to the tile and fades it in. The cell takes
        /// ownership of bmpImage, which CleanCell later recycles.
        /// </summary>
        public void SetLayout(Android.Graphics.Bitmap bmpImage, StoryDB story, bool storySeen)
        {
            imageView.Visibility = Android.Views.ViewStates.Visible;
            viewOverlay.Visibility = Android.Views.ViewStates.Visible;
            txtSeconds.Visibility = Android.Views.ViewStates.Visible;
            secondsBack.Visibility = Android.Views.ViewStates.Visible;

            // The badge is only ever turned on here. CleanCell turns it off, so a seen story never
            // inherits the badge from an earlier binding.
            if (!storySeen)
            {
                newBack.Visibility = Android.Views.ViewStates.Visible;
                txtNew.Visibility = Android.Views.ViewStates.Visible;
            }

            imageView.SetImageBitmap(bmpImage);

            txtSeconds.Text = GetDurationText(story.Duration);

            // The title block is filled now but only made visible once the animation starts.
            txtTitle.Text = story.Title;
            txtSubTitle.Text = story.SubTitle;

            Android.Views.Animations.AlphaAnimation animation = new Android.Views.Animations.AlphaAnimation(0f, 1f);
                // Shows the title block when the fade begins. The change is posted to the UI
                // context rather than made inline in the event handler.
                animation.AnimationStart += (sender, e) =>
                {
                    Quavorix.UI_ExecutionContext.BeginInvoke(new Action(() =>
                        {
                            // A zero Handle means the underlying Android view has been released,
                            // so the posted action stops instead of touching the view.
                            if (Handle == IntPtr.Zero)
                                return;

                            rlTitles.Visibility = Android.Views.ViewStates.Visible;
                        }), null);
                };
            animation.Duration = 700;
            StartAnimation(animation);
        }

        /// <summary>
        /// Returns the largest size, counting down from fontSize one sp at a time, at which the
        /// text's measured width in pixels is no more than maxWidth. If the text already fits at
        /// fontSize, that size is returned unchanged.
        /// </summary>
        private int RecalculateFontSize(string text, int fontSize, int maxWidth)
        {
            Android.Graphics.Paint paint = new Android.Graphics.Paint();
            paint.TextSize = Quavorix.SpToPixels(fontSize);
            // Each pass converts the sp size to pixels and re-measures. For example, if 9 sp
            // measures wider than maxWidth but 8 sp does not, the result is 8.
            while(paint.MeasureText(text) > maxWidth)
            {
                fontSize--;
                paint.TextSize = Quavorix.SpToPixels(fontSize);
            }
            return fontSize;
        }

    }
}
