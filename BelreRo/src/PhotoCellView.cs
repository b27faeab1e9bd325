/*
 * Draws one square photo tile that can show a selection state over its picture. The constructor
 * stacks five children in a RelativeLayout, from bottom to top: the picture, a full-size overlay,
 * a small badge in the top-right corner, a centred block of title, day and time text, and a debug
 * text view. Text and badge sizes depend on isLargeLayout. SetLayout chooses which layers are
 * visible for a CellLayout value and fills in the text, but until Record is set it only stops
 * animations. StartAnimating fades in whichever layers SetLayout left visible, and StopAnimating
 * cancels those fades.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Runtime;
using Android.Provider;


using Zaltenex.QuavorixSDK_UI;
using Zaltenex.Geographic;
using Zaltenex.Storytelling.SpaceTime;
using Android.Media;
using System.Timers;
using Java.Lang;
using Zaltenex.QuavorixSDK;

namespace BelreRo
{
    public class PhotoCellView : RelativeLayout
    {
        /// <summary>
        /// These drawables are static and loaded through Quavorix.AndroidContext when the type is
        /// first used, so that context must be set before any cell is created.
        /// </summary>
        static Drawable timeframeSelectionEdgeDrawable = Quavorix.AndroidContext.Resources.GetDrawable(Resource.Drawable.timeframe_from_to);
        static Drawable timeframeSelectionDrawable = Quavorix.AndroidContext.Resources.GetDrawable(Resource.Drawable.timeframe_selection);
        static Drawable singleSelectionDrawable = Quavorix.AndroidContext.Resources.GetDrawable(Resource.Drawable.select_photo_on_android);

        #region fields

        GeoTimeRecord record;

        ImageView picture;
        ImageView overlay;
        ImageView overlaySingleSelect;

        RelativeLayout rl;
        LinearLayout textsLayout;

        TextView title;
        TextView day;
        TextView time;

        TextView debugInfo;

        int tileSize;
        int index;
        /// <summary>
        /// Side of the badge in pixels: 35 dp for the large layout and 28 dp otherwise, converted
        /// with Quavorix.DpiToPixels.
        /// </summary>
        int overlaySingleSelectSize;

        /// <summary>
        /// Holds the last value applied by SetLayout with a non-null record, and keeps its default
        /// value until then.
        /// </summary>
        CellLayout layout;

        #endregion

        /// <summary>
        /// The cell, the picture and the overlay all share one tileSize square, and images are
        /// cropped to fill it. The overlay, the badge and the text block start invisible, so a
        /// fresh cell shows just its picture until SetLayout runs.
        /// </summary>
        public PhotoCellView(Context context, int tileSize, bool isLargeLayout) : base(context)
        {
            this.tileSize = tileSize;
            LayoutParameters = new LinearLayout.LayoutParams(tileSize, tileSize);

            picture = new ImageView(context);
            picture.LayoutParameters = new RelativeLayout.LayoutParams(tileSize, tileSize);
            picture.SetScaleType(ImageView.ScaleType.CenterCrop);

            overlay = new ImageView(context);
            overlay.LayoutParameters = new RelativeLayout.LayoutParams(tileSize, tileSize);
            overlay.SetScaleType(ImageView.ScaleType.CenterCrop);
            overlay.Tag = null;
            
            textsLayout = new LinearLayout(context);
            // WrapContent combined with CenterInParent keeps the text block centred over the tile,
            // whatever the length of its text.
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.CenterInParent);
            textsLayout.LayoutParameters = layoutParams;
            textsLayout.Orientation = Orientation.Vertical;
            
            title = new TextView(context);
            title.SetTypeface(null, TypefaceStyle.Bold);
            title.SetTextColor(Color.White);
            
            day = new TextView(context);
            var culture = QuavorixCulture.GetCulture();
            day.SetTextColor(Color.White);
            day.SetTypeface(null, TypefaceStyle.Bold);

            time = new TextView(context);

            debugInfo = new TextView(context);
            time.SetTextColor(Color.White);
            debugInfo.SetTextColor(Color.White);

            // The large layout uses 22 sp for the title and 17 sp for the other texts; the small
            // one uses 14 sp and 10 sp. The day line gets 3 dp of top padding in both layouts.
            if (isLargeLayout)
            {
                title.SetTextSize(ComplexUnitType.Sp, 22.0f);
                
                day.SetPadding(Quavorix.DpiToPixels(0), Quavorix.DpiToPixels(3), 0, 0);
                day.SetTextSize(ComplexUnitType.Sp, 17.0f);

                time.SetTextSize(ComplexUnitType.Sp, 17.0f);

                overlaySingleSelectSize = Quavorix.DpiToPixels(35);
                debugInfo.SetTextSize(ComplexUnitType.Sp, 17.0f);
            }
            else
            {
                title.SetTextSize(ComplexUnitType.Sp, 14.0f);

                day.SetPadding(Quavorix.DpiToPixels(0), Quavorix.DpiToPixels(3), 0, 0);
                day.SetTextSize(ComplexUnitType.Sp, 10.0f);

                time.SetTextSize(ComplexUnitType.Sp, 10.0f);

                overlaySingleSelectSize = Quavorix.DpiToPixels(28);
                debugInfo.SetTextSize(ComplexUnitType.Sp, 10.0f);
            }

            overlaySingleSelect = new ImageView(context);
            overlaySingleSelect.LayoutParameters = new RelativeLayout.LayoutParams(overlaySingleSelectSize, overlaySingleSelectSize);
            ((RelativeLayout.LayoutParams)overlaySingleSelect.LayoutParameters).AddRule(LayoutRules.AlignParentRight);
            overlaySingleSelect.SetScaleType(ImageView.ScaleType.CenterCrop);
            overlaySingleSelect.Tag = null;

            textsLayout.AddView(title);
            textsLayout.AddView(day);
            textsLayout.AddView(time);
            
            overlaySingleSelect.Visibility = ViewStates.Invisible;
            overlay.Visibility = ViewStates.Invisible;
            textsLayout.Visibility = ViewStates.Invisible;

            // The order of adding sets the drawing order: later children draw over earlier ones,
            // so the overlay covers the picture and the text sits above both.
            AddView(picture);
            AddView(overlay);
            AddView(overlaySingleSelect);
            AddView(textsLayout);
            AddView(debugInfo);
        }

        /// <summary>
        /// Stops running fades first, so an animation started for an earlier state does not keep
        /// playing over the new one. A null record returns before anything changes, which leaves
        /// the previous visuals and Layout as they were.
        /// </summary>
        public void SetLayout(CellLayout layout)
        {
            StopAnimating();

            if (record == null)
            {
                return;
            }

            var culture = QuavorixCulture.GetCulture();
            DateTime timeRelativeToUI = record.Time;
            
            debugInfo.Visibility = ViewStates.Visible;

            switch (layout)
            {
                // The start and end cells show the edge overlay with a FROM or TO label, a date
                // and a time. Cells between them show only the fill overlay, with no text.
                case CellLayout.TimeFrameStart:
                    title.Text = CommonResources.QuavorixStrings.FROM.ToUpper();
                    // The date uses the app culture from QuavorixCulture, while the time uses the
                    // thread's current culture.
                    day.Text = timeRelativeToUI.ToString("MMM dd yyyy", culture).ToUpper();
                    time.Text = timeRelativeToUI.ToShortTimeString();
                    overlay.SetImageDrawable(timeframeSelectionEdgeDrawable);
                    overlaySingleSelect.SetImageDrawable(null);

                    textsLayout.Visibility = ViewStates.Visible;
                    overlay.Visibility = ViewStates.Visible;
                    overlaySingleSelect.Visibility = ViewStates.Invisible;
                    picture.Alpha = 1.0f;
                    break;
                case CellLayout.TimeFrame:
                    overlay.SetImageDrawable(timeframeSelectionDrawable);
                    overlaySingleSelect.SetImageDrawable(null);

                    overlaySingleSelect.Visibility = ViewStates.Invisible;
                    overlay.Visibility = ViewStates.Visible;
                    textsLayout.Visibility = ViewStates.Invisible;
                    picture.Alpha = 1.0f;
                    break;
                case CellLayout.TimeFrameEnd:
                    title.Text = CommonResources.QuavorixStrings.TO.ToUpper();
                    day.Text = timeRelativeToUI.ToString("MMM dd yyyy", culture).ToUpper();
                    time.Text = timeRelativeToUI.ToShortTimeString();
                    overlay.SetImageDrawable(timeframeSelectionEdgeDrawable);
                    overlaySingleSelect.SetImageDrawable(null);

                    textsLayout.Visibility = ViewStates.Visible;
                    overlay.Visibility = ViewStates.Visible;
                    overlaySingleSelect.Visibility = ViewStates.Invisible;
                    picture.Alpha = 1.0f;
                    break;
                // Clears both overlay images and dims the picture to 30% opacity; the badge keeps
                // its visibility but, with no image, draws nothing.
                case CellLayout.NotInTimeFrame:
                    overlay.SetImageDrawable(null);
                    overlaySingleSelect.SetImageDrawable(null);

                    overlay.Visibility = ViewStates.Invisible;
                    textsLayout.Visibility = ViewStates.Invisible;

                    picture.Alpha = 0.3f;
                    break;
                case CellLayout.SingleSelectInside:
                    overlay.SetImageDrawable(null);
                    overlaySingleSelect.SetImageDrawable(singleSelectionDrawable);

                    textsLayout.Visibility = ViewStates.Invisible;
                    overlay.Visibility = ViewStates.Invisible;
                    overlaySingleSelect.Visibility = ViewStates.Visible;
                    picture.Alpha = 1.0f;
                    break;
                // Empty and Normal look the same: every layer above the picture is hidden and the
                // picture is at full opacity.
                case CellLayout.Empty:
                case CellLayout.Normal:
                    overlay.SetImageDrawable(null);
                    overlaySingleSelect.SetImageDrawable(null);

                    overlaySingleSelect.Visibility = ViewStates.Invisible;
                    overlay.Visibility = ViewStates.Invisible;
                    textsLayout.Visibility = ViewStates.Invisible;
                    picture.Alpha = 1.0f;

                    break;
            }

            // This is stored only after the views are updated, so Layout reflects what the cell
            // shows.
            this.layout = layout;
        }

        /// <summary>
        /// Fades from transparent to opaque over 400 ms. One AlphaAnimation instance is shared by
        /// the picture and by whichever of the overlay, badge and text block are visible at call
        /// time, so SetLayout should run first to choose those layers.
        /// </summary>
        public void StartAnimating()
        {
            StopAnimating();

            AlphaAnimation anim = new AlphaAnimation(0f, 1f);
            anim.Duration = 400;

            picture.StartAnimation(anim);

            if (overlay.Visibility == ViewStates.Visible)
            {
                overlay.StartAnimation(anim);
            }
            
            if (overlaySingleSelect.Visibility == ViewStates.Visible)
            {
                overlaySingleSelect.StartAnimation(anim);
            }

            if (textsLayout.Visibility == ViewStates.Visible)
            {
                textsLayout.StartAnimation(anim);
            }
        }

        /// <summary>
        /// For each of the four animated views, it cancels the animation, resets it, disposes its
        /// Java peer and detaches it, so a later StartAnimating begins on a clean view. Views with
        /// no animation are skipped, so this may be called when nothing is running.
        /// </summary>
        public void StopAnimating()
        {
            if (picture.Animation != null)
            {
                picture.Animation.Cancel();
                picture.Animation.Reset();
                picture.Animation.Dispose();
                picture.Animation = null;
            }

            if (overlay.Animation != null)
            {
                overlay.Animation.Cancel();
                overlay.Animation.Reset();
                overlay.Animation.Dispose();
                overlay.Animation = null;
            }

            if (overlaySingleSelect.Animation != null)
            {
                overlaySingleSelect.Animation.Cancel();
                overlaySingleSelect.Animation.Reset();
                overlaySingleSelect.Animation.Dispose();
                overlaySingleSelect.Animation = null;
            }

            if (textsLayout.Animation != null)
            {
                textsLayout.Animation.Cancel();
                textsLayout.Animation.Reset();
                textsLayout.Animation.Dispose();
                textsLayout.Animation = null;
            }
        }

        #region Getters/Setters

        /// <summary>
        /// SetLayout reads this record; assign it before calling SetLayout, or that call returns
        /// without changing the visuals.
        /// </summary>
        public GeoTimeRecord Record
        {
            get
            {
                return record;
            }

            set
            {
                record = value;
            }
        }

        public ImageView Picture
        {
            get
            {
                return picture;
            }
        }

        public ImageView Overlay
        {
            get
            {
                return overlay;
            }
        }

        public int TileSize
        {
            get
            {
                return tileSize;
            }
        }

        /// <summary>
        /// The cell's position within its line, assigned from outside this class; ImageAdapter
        /// passes it to PickerSelection.GetCellLayout.
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }

            internal set
            {
                index = value;
            }
        }

        public CellLayout Layout
        {
            get
            {
                return layout;
            }
        }

        #endregion
    }
}
