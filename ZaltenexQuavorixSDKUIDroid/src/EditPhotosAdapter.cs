/*
 * Backs a photo-picking grid. The grid shows every candidate record, taken from allRecords through
 * indexesFromAllRecords, while entryPhotos holds the currently chosen photos ordered by
 * Record.Time. Tapping an EditPhotoCell selects or deselects it, up to maxPhotos. Selecting
 * inserts a new PhotoInformation and starts an asynchronous title lookup, whose result arrives
 * through the static GotPhotoTitle event. Selection changes raise NumSelectedPhotosChanged with +1
 * or -1, and title arrivals raise it with 0. Thumbnails load asynchronously, and a cell stays
 * invisible until its bitmap fades in. Reaching the limit dims unselected cells. End unsubscribes
 * both event handlers and frees cell bitmaps; because GotPhotoTitle is static, End must be called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Zaltenex;
using Zaltenex.AI;
using Zaltenex.Drawing;
using Zaltenex.Geographic;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	public class EditPhotosAdapter : BaseAdapter
	{
		Context context;
		PhotoInformation[] entryPhotos;
		bool isLargeLayout;
		ThumbsManager_Android thumbsManager;
		/// <summary>
		/// The argument is the change in selection count: 1, -1, or 0 when only a title changed.
		/// </summary>
		public event EventHandler<int> NumSelectedPhotosChanged;

		int tileSize;
		List<GeoTimeRecord> entryRecords;
		List<int> indexesFromAllRecords;
		bool useLocations;
		int maxPhotos;
		List<RelativeLayout> createdViews;

		int countSelected;
		int countID;

		TimeScale timeScale;
		bool showTime;
		FieldNames mapLevel;

		const string THUMBNAIL_TAG = "thmb";

		void HandleGotPhotoTitle (object sender, GotPhotoTitleEventArgs e)
		{
			if (this.Handle == IntPtr.Zero)
				return;

			foreach (var photoInfo in entryPhotos) {
				if (photoInfo == e.PhotoInfo) {
					
					// Titles the user set are kept; only generated ones are replaced.
					if (photoInfo.IsUserTitle == false) {
						photoInfo.MiddleTitle = new string [] { e.Title };
						OnNumSelectedPhotosChanged (0);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Example: indexes [3, 7] make entryRecords hold allRecords[3] and allRecords[7], so Count
		/// is 2. The countSelected argument is taken as given and is not recomputed from
		/// entryPhotos.
		/// </summary>
		public EditPhotosAdapter (Context c, int screenWidth, PhotoInformation[] entryPhotos, List<GeoTimeRecord> allRecords, List<int> indexesFromAllRecords, bool useLocations, int maxPhotos, int countSelected, TimeScale timeScale, bool showTime, FieldNames mapLevel)
		{
			this.context = c;
			this.entryPhotos = entryPhotos;
			this.useLocations = useLocations;
			this.maxPhotos = maxPhotos;

			createdViews = new List<RelativeLayout> ();
			// Integer division, so four tiles fit the screen width with any remainder dropped.
			tileSize = screenWidth / 4;
			this.countSelected = countSelected;

			this.timeScale = timeScale;
			this.showTime = showTime;
			this.mapLevel = mapLevel;

			thumbsManager = new ThumbsManager_Android (Quavorix.UI_ExecutionContext, Quavorix.BackgroundExContext);
			thumbsManager.ThumbnailWasRead += HandleThumbnailWasRead;

			this.indexesFromAllRecords = indexesFromAllRecords;
			this.entryRecords = new List<GeoTimeRecord> ();
			for (int i = 0; i < indexesFromAllRecords.Count; i++) {
				int idx = indexesFromAllRecords [i];
				entryRecords.Add (allRecords [idx]);
			}

			countID = 0;

			TimelineTitleCreation_V1_0.GotPhotoTitle += HandleGotPhotoTitle;
		}

		#region implemented abstract members of BaseAdapter

		void HandleThumbnailWasRead (object sender, ThumbnailWasReadEventArgs e)
		{
			if (this.Handle == IntPtr.Zero)
				return;
			
			if (e.Error == null && e.BitmapResult != null) {
				
				try {
					var cell = (EditPhotoCell)e.Caller;
					// The cell may have been reused for another position since the request, and
					// GetView then gives it a new CellId. A result whose id no longer matches is
					// freed instead of shown.
					if (cell.Handle != IntPtr.Zero && cell.CellId == e.RequestId) {
						cell.SetImageBitmap (e.BitmapResult);

						StartAnimating (cell);
						
					} else {
						e.BitmapResult.Recycle ();
						e.BitmapResult.Dispose ();
					}
				} catch (Exception) {
					e.BitmapResult.Recycle ();
					e.BitmapResult.Dispose ();
				}
			}
		}

		/// <summary>
		/// The count is updated before listeners run, so they read the new CountSelected.
		/// </summary>
		internal void OnNumSelectedPhotosChanged (int delta)
		{
			countSelected += delta;
			var handler = NumSelectedPhotosChanged;
			if (handler != null)
				handler (this, delta);
		}

		public int CountSelected { get { return countSelected; } }
		public override int Count {
			get { return entryRecords.Count;
			}
		}

		public override Java.Lang.Object GetItem (int position)
		{
			return null;
		}

		public override long GetItemId (int position)
		{
			return 0;
		}

		/// <summary>
		/// Fades in from fully transparent to the view's own alpha over 400 ms; SetLayout leaves
		/// cells invisible until this runs.
		/// </summary>
		public void StartAnimating (View view)
		{
			view.Visibility = ViewStates.Visible;
			var alphaUp = new AlphaAnimation (0f, view.Alpha);
			alphaUp.Duration = 400;
			view.StartAnimation (alphaUp);
		}

		/// <summary>
		/// Stops a fade still running on a cell being reused.
		/// </summary>
		public void StopAnimating (View view)
		{
			if (view.Animation != null) {
				view.Animation.Cancel ();
				view.Animation.Reset ();
				view.Animation = null;
			}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// android smartly recycles your old views, so you might get one that was already inflated
			// and you just need to set it's data
			EditPhotoCell editableRelLayout = null;

			if (convertView == null) {

				editableRelLayout = new EditPhotoCell (context);
				// The handler is attached once per cell and reads the cell's current Position when
				// tapped, so it stays correct after reuse.
				editableRelLayout.Click += (sender, e) => HandleClick (editableRelLayout, parent);

				createdViews.Add (editableRelLayout);

			} else {
				editableRelLayout = (EditPhotoCell)convertView;
				// Cleanup frees the old bitmap and removes the children so SetLayout can add fresh
				// ones.
				editableRelLayout.Cleanup ();
				StopAnimating (editableRelLayout);
			}
				
			// Selection is matched by record Name, so every record sharing a selected name shows
			// as selected.
			bool isTheSelectedPhoto = false;
			foreach (var photoInfo in entryPhotos) {
				if (photoInfo.Record.Name == entryRecords [position].Name) {
					isTheSelectedPhoto = true;
					break;
				}
			}

			// Dims only unselected cells; see EditPhotoCell.SetAlpha.
			bool isDimmed = countSelected >= maxPhotos;

			editableRelLayout.SetLayout (isLargeLayout, tileSize, isTheSelectedPhoto, position, isDimmed);
			countID++;
			if (countID >= int.MaxValue)
				countID = 0;
			editableRelLayout.CellId = countID;

			thumbsManager.AddRequest (entryRecords [position], editableRelLayout, countID);

			return editableRelLayout;
		}

		public void End()
		{
			thumbsManager.ThumbnailWasRead -= HandleThumbnailWasRead;
			TimelineTitleCreation_V1_0.GotPhotoTitle -= HandleGotPhotoTitle;

			for (int i = 0; i < createdViews.Count; i++) {
				var rel = createdViews [i];
				((EditPhotoCell)rel).Cleanup ();
			}
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}

		#endregion

		/// <summary>
		/// Selects an unselected cell if below maxPhotos, deselects a selected one, and does
		/// nothing for an unselected cell at the limit. In every case it then refreshes dimming for
		/// the visible cells.
		/// </summary>
		void HandleClick (EditPhotoCell cell, ViewGroup viewGroup)
		{
			try {
				if (EditPhotosActivity.TouchEnabled == false)
					return;

				int position = cell.Position;
				int idxInAllRecords = indexesFromAllRecords [position];

				if (cell.IsSelected == false && countSelected < maxPhotos) {

					var photoInfo = new PhotoInformation (entryRecords [position], idxInAllRecords);
						
					// save photoInfo in correct position
					int idx;
					// Finds the first photo with a strictly later time; with times [10, 20, 30], a
					// new photo at 20 gets idx 2, after the existing 20.
					for (idx = 0; idx < entryPhotos.Length; idx++) {
						if (photoInfo.Record.Time < entryPhotos [idx].Record.Time)
							break;
					}

					var allInfos = entryPhotos.ToList ();
					allInfos.Insert (idx, photoInfo);
					entryPhotos = allInfos.ToArray ();

					// The title arrives later through HandleGotPhotoTitle, which fills
					// MiddleTitle.
					TimelineTitleCreation_V1_0.GetPhotoTitle (photoInfo, useLocations,
															  new LocationInfoReader_Android (Quavorix.UI_ExecutionContext, Quavorix.AndroidContext),
					                            			  new ImageFeaturesAsyncReader_Android (null),
					                                          timeScale, showTime, mapLevel);

					cell.Select ();
					if (PhotoRanking.Manager != null)
						PhotoRanking.Manager.SelectedByUser (photoInfo.Record.Name);
					OnNumSelectedPhotosChanged (1);

				} else if (cell.IsSelected) {

					// Looks up the chosen photo by Name, matching how GetView decides selection.
					PhotoInformation photoInfo = null;
					foreach (var info in entryPhotos) {
						if (info.Record.Name == entryRecords [position].Name) {
							photoInfo = info;
							break;
						}
					}

					if (photoInfo != null) {
						var allInfos = entryPhotos.ToList ();
						allInfos.Remove (photoInfo);
						entryPhotos = allInfos.ToArray ();
					}

					cell.DeSelect ();
					// A cell shown selected through a duplicate name may have no photo of its own.
					if (photoInfo != null) {
						if (PhotoRanking.Manager != null)
							PhotoRanking.Manager.DeselectedByUser (photoInfo.Record.Name);
						OnNumSelectedPhotosChanged (-1);
					}
				}
				// Every child of the grid is cast to EditPhotoCell.
				for (int i = 0; i < viewGroup.ChildCount; i++) {
					var child = (EditPhotoCell)viewGroup.GetChildAt (i);
					child.SetAlpha (countSelected >= maxPhotos);
				}
			} catch (Exception ex) {
				Analytics.SendBtnClickError ("EditPhotosAdapter.HandleClick", ex);
			}
		}

		public PhotoInformation[] EntryPhotos {
			get {
				return entryPhotos;
			}

			set {
				entryPhotos = value;
			}
		}

		/// <summary>
		/// Replacing this list does not rebuild entryRecords, which the constructor derived from
		/// the earlier list.
		/// </summary>
		public List<int> IndexesFromAllRecords {
			get {
				return indexesFromAllRecords;
			}

			set {
				indexesFromAllRecords = value;
			}
		}

		public bool IsLargeLayout {
			get {
				return isLargeLayout;
			}

			internal set {
				isLargeLayout = value;
			}
		}
	}

	/// <summary>
	/// A grid cell holding the thumbnail and, when selected, a check overlay; a cell counts as
	/// selected exactly when the overlay exists.
	/// </summary>
	public class EditPhotoCell : RelativeLayout
	{
		ImageView ivPic;
		ImageView ivOverlay;
		int position;
		int cellId;
		bool isLargeLayout;

		public EditPhotoCell (Context context) : base (context)
		{
		}

		/// <summary>
		/// Adds a new picture view each time, so a reused cell needs Cleanup first. The cell is
		/// left invisible until StartAnimating shows it.
		/// </summary>
		public void SetLayout (bool isLargeLayout, int tileSize, bool isSelected, int position, bool dimmed)
		{
			this.position = position;
			this.isLargeLayout = isLargeLayout;

			ivPic = new ImageView (Context);
			ivPic.LayoutParameters = new AbsListView.LayoutParams (tileSize, tileSize);
			ivPic.SetScaleType (ImageView.ScaleType.CenterCrop);
			AddView (ivPic);

			if (isSelected) {
				Select ();
			} 

			SetAlpha (dimmed);

			Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Overlay is 28 dp, or 35 dp in the large layout, pinned to the cell's right edge.
		/// </summary>
		public void Select ()
		{
			ivOverlay = new ImageView (Context);

			int width = Quavorix.DpiToPixels(28);
			if (isLargeLayout)
				width = Quavorix.DpiToPixels (35);

			RelativeLayout.LayoutParams lytP = new RelativeLayout.LayoutParams (width, width);
			lytP.AddRule (LayoutRules.AlignParentRight);
			ivOverlay.LayoutParameters = lytP;
			ivOverlay.SetScaleType (ImageView.ScaleType.CenterCrop);
			ivOverlay.SetImageDrawable (Context.Resources.GetDrawable (Resource.Drawable.select_photo_on_android));
			ivOverlay.Tag = null;
			AddView (ivOverlay);
		}

		public void DeSelect ()
		{
			if (ivOverlay != null) {
				RemoveView (ivOverlay);
				ivOverlay = null;
			}
		}

		/// <summary>
		/// Example: an unselected cell at the limit gets alpha 0.3; a selected cell always stays at
		/// 1.
		/// </summary>
		public void SetAlpha (bool dimmed)
		{
			if (ivOverlay == null && dimmed) {
				ivPic.Alpha = 0.3f;
			} else {
				ivPic.Alpha = 1f;
			}
		}

		/// <summary>
		/// Recycles the shown bitmap unless it is already recycled, then drops both views, so
		/// IsSelected becomes false until SetLayout or Select runs again.
		/// </summary>
		public void Cleanup()
		{
			if (ivPic != null) {
				var drawable = (BitmapDrawable)ivPic.Drawable;
				if (drawable != null && drawable.Bitmap != null && !drawable.Bitmap.IsRecycled) {
					drawable.Bitmap.Recycle ();
					drawable.Bitmap.Dispose ();
					ivPic.SetImageBitmap (null);
				}

				ivPic = null;
				ivOverlay = null;
			}
			Utils_android.RemoveChildren (this, false);
		}

		/// <summary>
		/// Needs SetLayout to have run since the last Cleanup, or ivPic is null.
		/// </summary>
		public void SetImageBitmap (Bitmap bmp)
		{
			ivPic.SetImageBitmap (bmp);
		}

		public int CellId {
			get {
				return cellId;
			}

			set {
				cellId = value;
			}
		}

		public int Position {
			get {
				return position;
			}
		}

		public bool IsSelected {
			get {
				return ivOverlay != null;
			}
		}
	}
}
