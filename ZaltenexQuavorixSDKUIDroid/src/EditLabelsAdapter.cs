/*
 * Backs a list where each row shows a photo thumbnail tile and, to its right, the first string of
 * that photo's MiddleTitle. GetView builds or rebuilds each row and queues an asynchronous
 * thumbnail request with a ThumbsManager_Android, whose ThumbnailWasRead callback puts the bitmap
 * into the requesting ImageView. A label is drawn in light gray when it equals the two labels
 * before it, with unlastLabel and lastLabel standing in for the labels before the first rows. A
 * row tap raises ItemWasClicked with the row position. End should be called when the list is
 * finished, to unsubscribe and free thumbnail bitmaps.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

using Zaltenex;
using Zaltenex.Drawing;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	public class EditLabelsAdapter : BaseAdapter
	{
		Context context;
		PhotoInformation[] entryPhotos;

		ThumbsManager_Android thumbsManager;

		int tileSize;
		string unlastLabel;
		string lastLabel;
		List<RelativeLayout> createdViews;
		int countID;
		bool isLargeLayout;

		public EditLabelsAdapter (Context c, int screenWidth, PhotoInformation[] entryPhotos, string unlastLabel, string lastLabel)
		{
			this.context = c;
			this.entryPhotos = entryPhotos;
			this.unlastLabel = unlastLabel;
			this.lastLabel = lastLabel;

			createdViews = new List<RelativeLayout> ();
			// Integer division happens first: a 1080-pixel width gives 270, then 216 after the 0.8
			// factor.
			tileSize = Convert.ToInt32((screenWidth / 4) * 0.8f);
			thumbsManager = new ThumbsManager_Android (Quavorix.UI_ExecutionContext, Quavorix.BackgroundExContext);
			thumbsManager.ThumbnailWasRead += HandleThumbnailWasRead;

			countID = 0;
		}

		#region implemented abstract members of BaseAdapter

		void HandleThumbnailWasRead(object sender, ThumbnailWasReadEventArgs e)
		{
			// A zero Handle means the adapter's Java peer is gone, so the result is ignored.
			if (this.Handle == IntPtr.Zero)
				return;

			if (e.Error == null && e.BitmapResult != null) {
				try {
					var cell = (ImageView)e.Caller;
					cell.SetImageBitmap (e.BitmapResult);
				} catch (Exception) {
					e.BitmapResult.Recycle ();
					e.BitmapResult.Dispose ();
				}
			}
		}

		public override int Count { get { return entryPhotos.Length; } }

		public override Java.Lang.Object GetItem (int position)
		{
			return null;
		}

		public override long GetItemId (int position)
		{
			return 0;
		}

		/// <summary>
		/// Recycles the bitmap of each ImageView child that carries a Tag, which GetView sets on
		/// every thumbnail view; the label TextView is never touched.
		/// </summary>
		void DestroyThumbBitmap (RelativeLayout view)
		{
			for (int j = 0; j < view.ChildCount; j++) {
				View child = view.GetChildAt (j);
				if (child is ImageView && ((ImageView)child).Tag != null) {
					var drawable = (BitmapDrawable)((ImageView)child).Drawable;
					if (drawable != null) {
						drawable.Bitmap.Recycle ();
						drawable.Bitmap.Dispose ();
						((ImageView)child).SetImageBitmap (null);
					}
				}
			}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// android smartly recycles your old views, so you might get one that was already inflated
			// and you just need to set it's data
			RelativeLayout rel = null;

			int textSize;

			if (isLargeLayout)
				textSize = 20;
			else
				textSize = 14;

			// New rows are kept in createdViews so End can free their bitmaps, and they get the
			// click handler only once, at creation.
			if (convertView == null) {
				
				rel = new RelativeLayout (this.context);
				rel.SetBackgroundColor (Android.Graphics.Color.White);
				rel.Click += HandleClick;

				createdViews.Add (rel);

			} else {

				rel = (RelativeLayout)convertView;
				// A reused row is stripped of its old bitmap and children and then rebuilt from
				// scratch below.
				DestroyThumbBitmap (rel);
				Utils_android.RemoveChildren (rel, false);
			}

			ImageView picture = new ImageView (this.context);
			picture.LayoutParameters = new AbsListView.LayoutParams (tileSize, tileSize);
			picture.SetScaleType (ImageView.ScaleType.CenterCrop);

			// Each request gets a new id, wrapping back to 0 before int.MaxValue, passed to
			// AddRequest and stored as the view's Tag.
			countID++;
			if (countID >= int.MaxValue)
				countID = 0;
			picture.Tag = countID;

			thumbsManager.AddRequest (entryPhotos [position].Record, picture, countID);

			rel.AddView (picture);

			TextView tv = new TextView (context);

			tv.Gravity = GravityFlags.CenterVertical;
			var lytP = new RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, tileSize);
			// Leaves room for the tile plus a quarter-tile gap, e.g. 216 + 54 = 270 pixels.
			lytP.LeftMargin = tileSize + Convert.ToInt32 (tileSize * 0.25f);

			tv.SetTextSize (ComplexUnitType.Sp, textSize);
			tv.SetTypeface (null, TypefaceStyle.Bold);

			tv.LayoutParameters = lytP;
			tv.SetTextColor (ZaltenexColors.DarkerGray);

			if (entryPhotos [position].MiddleTitle != null)
				tv.Text = entryPhotos [position].MiddleTitle [0];

			// Example: labels "A", "A", "A" in rows 0 to 2 make row 2 gray; row 1 is compared with
			// row 0 and lastLabel, row 0 with unlastLabel and lastLabel.
			if (position == 0) {
				if (tv.Text == unlastLabel && tv.Text == lastLabel) {
					tv.SetTextColor (ZaltenexColors.LightGray);
				}
			} else if (position == 1) {
				if (entryPhotos [position - 1].MiddleTitle != null && tv.Text == entryPhotos [position - 1].MiddleTitle [0] && tv.Text == lastLabel) {
					tv.SetTextColor (ZaltenexColors.LightGray);
				}
			} else {
				if (entryPhotos [position - 1].MiddleTitle != null && entryPhotos [position - 2].MiddleTitle != null &&
				    tv.Text == entryPhotos [position - 1].MiddleTitle [0] && tv.Text == entryPhotos [position - 2].MiddleTitle [0])
				{
					tv.SetTextColor (ZaltenexColors.LightGray);
				}
			}
			rel.AddView (tv);

			// HandleClick reads this position back from the Tag.
			rel.Tag = position;

			return rel;
		}

		public void End ()
		{
			thumbsManager.ThumbnailWasRead -= HandleThumbnailWasRead;

			for (int i = 0; i < createdViews.Count; i++) {
				var rel = createdViews [i];
				DestroyThumbBitmap (rel);
			}
		}

		/// <summary>
		/// Setting this does not redraw existing rows by itself; BaseAdapter rows refresh on
		/// NotifyDataSetChanged.
		/// </summary>
		public PhotoInformation[] EntryPhotos {
			set {
				entryPhotos = value;
			}
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}

		#endregion

		public event EventHandler<int> ItemWasClicked;

		void OnItemWasClicked (int idx)
		{
			EventHandler<int> handler = ItemWasClicked;
			if (handler != null)
				handler(this, idx);
		}

		void HandleClick (object sender, EventArgs e)
		{
			try {
				// Any failure here, such as a missing Tag, is reported to Analytics instead of
				// being raised.
				OnItemWasClicked ((int)((RelativeLayout)sender).Tag);
			} catch (Exception ex) {
				Analytics.SendBtnClickError ("EditLabelsAdapter.HandleClick", ex);
			}
		}

		/// <summary>
		/// Chooses a 20 sp label in the large layout and 14 sp otherwise, read on each GetView.
		/// </summary>
		public bool IsLargeLayout {
			get {
				return isLargeLayout;
			}

			internal set {
				isLargeLayout = value;
			}
		}
	}
}
