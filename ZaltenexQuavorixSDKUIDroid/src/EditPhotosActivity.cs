/*
 * Lets the user change which photos belong to a story entry and edit each photo's label, then
 * hands the result back to the screen that launched it. OnCreate reads the photos, records and
 * limits from intent extras and builds the photo grid adapter, whose selection changes drive the
 * counter and the progress bar. The labels tab rebuilds a list adapter from the grid's current
 * photos, and a tapped label opens EditLabelTextActivity, whose result is written into the photo
 * at selectedItem. Done returns the photos through a temp file, or asks for reclustering; Back
 * cancels. The static TouchEnabled flag blocks a second action while one is still running.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using Android.Runtime;
using Zaltenex.QuavorixSDK;
using Zaltenex.Storytelling;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using CommonResources;
using Zaltenex.Geographic;
using Android.Content.PM;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	/// <summary>
	/// Carries one TemplateAnimationEntry together with its position in a list.
	/// </summary>
	public class EntrySelectedEventArgs
	{
		public EntrySelectedEventArgs()
		{
		}

		public TemplateAnimationEntry Entry { get; set; }
		public int Index { get; set; }
	}


	[Activity(Label = "EditPhotosActivity", Theme="@android:style/Theme.NoTitleBar", ScreenOrientation=ScreenOrientation.Portrait)]			
	public class EditPhotosActivity : QuavorixActivity
	{
		Button btnBack, btnDone, btnPhotos, btnLabels;
        ImageButton imgBtnBack;
		LinearLayout layoutPhotos;
		GridView gvPhotos;
		ListView lvLabels;
		ProgressBar barMax;
		TextView txtNumSelected, txtMaximum, txtMaxReached, tvLabels, tvPhotos;
		int idealNumPhotos, maxPhotos;
		bool isFullChapter, canDeleteCluster;
		/// <summary>
		/// Request code for EditLabelTextActivity; OnActivityResult ignores results that come back
		/// with any other code.
		/// </summary>
		const int EDIT_LABEL_ACTIVITY = 2;
		/// <summary>
		/// Index of the photo whose label is being edited; OnActivityResult writes into this slot,
		/// and it is kept across state saves.
		/// </summary>
		int selectedItem;
		int screenWidth;
		/// <summary>
		/// Passed unchanged into each new EditLabelsAdapter.
		/// </summary>
		String lastLabel = String.Empty, unlastLabel = String.Empty;
		/// <summary>
		/// Static, so it counts live instances across the process: incremented in OnCreate and
		/// decremented in OnDestroy.
		/// </summary>
		static int countInstances = 0;
		/// <summary>
		/// Backgrounds for the two tab buttons: white marks the active tab and gray the inactive
		/// one, and both have the same gray stroke.
		/// </summary>
		GradientDrawable whiteShape, grayShape;

		/// <summary>
		/// Static gate shared by every instance: handlers that open, finish or show something set
		/// it false, and errors, dialog dismissal and OnResume set it true again.
		/// </summary>
		public static bool TouchEnabled { get; set; }

		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);

				OverridePendingTransition (Resource.Animation.SlideFromRight, Resource.Animation.SlideToPartialLeft);
				TouchEnabled = true;
				countInstances++;


				SetContentView(Resource.Layout.EditPhotosLayout);
				Display display = this.WindowManager.DefaultDisplay;
				Point size = new Point();
				display.GetSize(size);
				// Screen width in pixels, handed to both adapters.
				screenWidth = size.X;
				imgBtnBack = FindViewById<ImageButton>(Resource.Id.imgBtnBack);
				imgBtnBack.Click += HandleBtnBackClick;
				btnBack = FindViewById<Button>(Resource.Id.btnBack);
				btnBack.Click += HandleBtnBackClick;
				btnDone = FindViewById<Button>(Resource.Id.btnDone);
				btnDone.Visibility = ViewStates.Invisible;
				btnDone.Click += HandleBtnDoneClick;
				btnPhotos = FindViewById<Button>(Resource.Id.btnPhotos);
				btnPhotos.Click += HandleBtnPhotosClick;
				btnLabels = FindViewById<Button>(Resource.Id.btnLabels);
				btnLabels.Click += HandleBtnLabelsClick;
				layoutPhotos = FindViewById<LinearLayout>(Resource.Id.layoutPhotos);
				gvPhotos = FindViewById<GridView>(Resource.Id.gvPhotos);
				lvLabels = FindViewById<ListView>(Resource.Id.lvLabels);
				barMax = FindViewById<ProgressBar>(Resource.Id.barMax);
				txtNumSelected = FindViewById<TextView>(Resource.Id.txtNumSelected);
				txtMaximum = FindViewById<TextView>(Resource.Id.txtMaximum);
				txtMaxReached = FindViewById<TextView>(Resource.Id.txtMaxReached);
				tvLabels = FindViewById<TextView>(Resource.Id.tvLabels);
				tvPhotos = FindViewById<TextView>(Resource.Id.tvPhotos);
				lvLabels.Visibility = ViewStates.Invisible;

				PhotoInformation[] entryPhotos = (PhotoInformation[])Zaltenex.QuavorixSDK.Utils_android.DeserializeFromFile(Intent.Extras.GetString("ENTRY_PHOTOS"));
				isFullChapter = Intent.Extras.GetBoolean("FULL_CHAPTER");

				lastLabel = Intent.Extras.GetString("LAST_LABEL");
				unlastLabel = Intent.Extras.GetString("UNLAST_LABEL");
				canDeleteCluster = Intent.Extras.GetBoolean("CAN_DELETE_CLUSTER");
				TimeScale timeScale = (TimeScale)Intent.Extras.GetInt("TIME_SCALE");
				var showTime = Intent.Extras.GetBoolean("SHOW_TIME");
				FieldNames mapLevel = (FieldNames)Intent.Extras.GetInt("MAP_LEVEL");
				List<GeoTimeRecord> allOriginalRecords = (List<GeoTimeRecord>)Zaltenex.QuavorixSDK.Utils_android.DeserializeFromFile(Intent.Extras.GetString("RECORDS"));
				bool useLocations = Intent.Extras.GetBoolean("USE_LOCATIONS");
				idealNumPhotos = Intent.Extras.GetInt("IDEAL_NUM_PHOTOS");
				maxPhotos = Intent.Extras.GetInt("MAX_PHOTOS");
				int totalSelected = Intent.Extras.GetInt("TOTAL_SELECTED");
				List<int> reverseMap = Intent.Extras.GetIntArray("INDEXES_FROM_ALL_RECORDS").ToList();

				// Appends the limit to the label's existing text instead of replacing it.
				txtMaximum.Text += " " + maxPhotos;

				gvPhotos.Adapter = new EditPhotosAdapter(Zaltenex.QuavorixSDK.Quavorix.AndroidContext, screenWidth, entryPhotos, allOriginalRecords, reverseMap, useLocations, maxPhotos, totalSelected, timeScale, showTime, mapLevel);
				((EditPhotosAdapter)gvPhotos.Adapter).NumSelectedPhotosChanged += HandleNumSelectedPhotosChanged;
				((EditPhotosAdapter)gvPhotos.Adapter).IsLargeLayout = IsLargeLayout;
				// A delta of 0 fills in the counter and bar for the initial selection without
				// revealing Done.
				HandleNumSelectedPhotosChanged(this, 0);

				whiteShape = new GradientDrawable();
				whiteShape.SetCornerRadius(9.DpiToPixels());
				whiteShape.SetColor((int)ZaltenexColors.LightWhite);
				whiteShape.SetStroke(2.DpiToPixels(), ZaltenexColors.DarkerGray);

				grayShape = new GradientDrawable();
				grayShape.SetCornerRadius(9.DpiToPixels());
				grayShape.SetColor((int)ZaltenexColors.DarkerGray);
				grayShape.SetStroke(2.DpiToPixels(), ZaltenexColors.DarkerGray);

				tvLabels.SetTextColor(ZaltenexColors.LightWhite);
				tvPhotos.SetTextColor(ZaltenexColors.DarkerGray);

				btnLabels.SetBackgroundDrawable(grayShape);
				btnPhotos.SetBackgroundDrawable(whiteShape);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("EditPhotosActivity.OnCreate", ex);
				// Waits two seconds after reporting, then rethrows, so creation still fails.
				System.Threading.Thread.Sleep(2000);
				throw;
			}
		}

		protected override void OnStop()
		{
            base.OnStop();
		}

		protected override void OnDestroy()
		{
			// The using block disposes the managed wrapper for the root layout once its drawables
			// are unbound.
			using (LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.editPhotosLayout))
			{
				layout.UnbindDrawables();
			}
			// Detaches this handler before ending the adapter so a late selection event cannot
			// call back into a destroyed activity.
			if (gvPhotos.Adapter != null)
			{
				((EditPhotosAdapter)gvPhotos.Adapter).NumSelectedPhotosChanged -= HandleNumSelectedPhotosChanged;
				((EditPhotosAdapter)gvPhotos.Adapter).End();
			}
			if (lvLabels.Adapter != null)
			{
				((EditLabelsAdapter)lvLabels.Adapter).ItemWasClicked -= HandleItemWasClicked;
				((EditLabelsAdapter)lvLabels.Adapter).End();
				lvLabels.Adapter = null;
			}
			if (imgBtnBack != null)
			{
				imgBtnBack.Click -= HandleBtnBackClick;
				imgBtnBack.Dispose();
			}
			if (btnBack != null)
			{
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose();
			}
			if (btnDone != null)
			{
				btnDone.Click -= HandleBtnDoneClick;
				btnDone.Dispose();
			}
			if (btnPhotos != null)
			{
				btnPhotos.Click -= HandleBtnPhotosClick;
				btnPhotos.Dispose();
			}
			if (btnLabels != null)
			{
				btnLabels.Click -= HandleBtnLabelsClick;
				btnLabels.Dispose();
			}
			if (layoutPhotos != null)
			{
				layoutPhotos.Dispose();
			}
			if (gvPhotos != null)
			{
				gvPhotos.Dispose();
			}
			if (lvLabels != null)
			{
				lvLabels.Dispose();
			}
			if (barMax != null)
			{
				barMax.Dispose();
			}
			if (txtNumSelected != null)
			{
				txtNumSelected.Dispose();
			}
			if (txtMaximum != null)
			{
				txtMaximum.Dispose();
			}
			if (txtMaxReached != null)
			{
				txtMaxReached.Dispose();
			}

			countInstances--;
			base.OnDestroy();
		}

		protected override void OnResume()
		{
			base.OnResume();

			TouchEnabled = true;
			Analytics.SendScreenEvent(GetType().ToString());
		}

		void HandleNumSelectedPhotosChanged (object sender, int delta)
		{
			// Returns if the Java peer is gone or the activity is destroyed, because touching
			// views after that would fail.
			if (this.Handle == IntPtr.Zero || IsDestroyed)
				return;

			// Only a real change shows Done, which is why the initial call passes 0.
			if (delta != 0)
				btnDone.Visibility = ViewStates.Visible;
			var numSelected = ((EditPhotosAdapter)gvPhotos.Adapter).CountSelected;
			txtNumSelected.Text = QuavorixStrings.TOTAL_PHOTOS_SELECTED + " " + numSelected;
			// Up to the ideal count the bar stays empty; between ideal and max it fills in
			// proportion.
			if (numSelected <= idealNumPhotos)
			{
				barMax.Progress = 0;
				txtMaxReached.Visibility = ViewStates.Invisible;
			}
			else if (numSelected < maxPhotos)
			{
				// Example: ideal 10, max 20, 15 selected gives (15 - 10) / (20 - 10) * 100 = 50.
				// This branch only runs when numSelected is above idealNumPhotos and below
				// maxPhotos, so the divisor is at least 2.
				barMax.Progress = Convert.ToInt32((Convert.ToDouble(numSelected - idealNumPhotos) / Convert.ToDouble(maxPhotos - idealNumPhotos)) * 100.0);
				txtMaxReached.Visibility = ViewStates.Invisible;
			}
			else
			{
				// At or above the maximum the bar is full and the warning shows.
				barMax.Progress = 100;
				txtMaxReached.Visibility = ViewStates.Visible;
			}
		}


		void HandleItemWasClicked (object sender, int idx)
		{
			try
			{
			if (!TouchEnabled)
				return;
			// Stays false while the label editor is open; OnResume or the catch block turns it
			// back on.
			TouchEnabled = false;
			selectedItem = idx;
			PhotoInformation[] entryPhotos = ((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos;
			LocationInfoReader_Android liReader = new LocationInfoReader_Android(QuavorixSDK.Quavorix.UI_ExecutionContext, QuavorixSDK.Quavorix.AndroidContext);
			List<GeoTimeRecord> records = new List<GeoTimeRecord>();
			records.Add(entryPhotos[idx].Record);
			// Suggestions are computed for this single record, using its own time as both the
			// start and the end of the range.
			var suggestions = QuavorixSDK.Suggestions.GetSuggestionsForEntry(records, TemplateAnimationType.Label,
				                  liReader, entryPhotos[idx].Record.Time, entryPhotos[idx].Record.Time);
			Intent intent = new Intent(Quavorix.AndroidContext, typeof(EditLabelTextActivity));
			intent.PutExtra("SUGGESTIONS", suggestions.ToArray());
			intent.PutExtra("TYPE", (int)TemplateAnimationType.Label);
			intent.PutExtra("UPPER", entryPhotos[idx].UpperTitle);
			intent.PutExtra("MIDDLE", entryPhotos[idx].MiddleTitle);
			intent.PutExtra("USER_TITLE", entryPhotos[idx].IsUserTitle);
			intent.PutExtra("RECORD", Serialization.SerializationTools.SerializeBinarySerializer(entryPhotos[idx].Record));
			// Takes the text after the last slash of OriginalName as a numeric id, for example
			// "a/b/42" gives 42. Text that is not a number makes Convert throw, and the catch
			// block then re-enables touch.
			long id = Convert.ToInt64(entryPhotos[idx].Record.OriginalName.Substring(entryPhotos[idx].Record.OriginalName.LastIndexOf("/") + 1));
			intent.PutExtra("ID", id);
			StartActivityForResult(intent, EDIT_LABEL_ACTIVITY);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleItemWasClicked", ex);
				TouchEnabled = true;
			}
		}

		void HandleBtnBackClick (object sender, EventArgs e)
		{
			try
			{
			if (!TouchEnabled)
				return;
			TouchEnabled = false;
			// Canceled tells the caller to keep its own photos, since nothing is sent back.
			SetResult(Result.Canceled);
			Finish ();
			OverridePendingTransition (Resource.Animation.SlideFromPartialLeft, Resource.Animation.SlideToRight);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnBackClick", ex);
				TouchEnabled = true;
			}
		}

        public override void OnBackPressed()
        {
            // Routes the hardware back key through the same gated handler, so it cancels the same
            // way.
            HandleBtnBackClick(this, null);
        }

		void HandleBtnDoneClick (object sender, EventArgs e)
		{
			try
			{
				// The cache space check runs before the touch gate, so a failed check leaves
				// TouchEnabled unchanged.
				if (!NotifyUser_EnoughSpaceInCacheFolder("Edit"))
					return;
				if (!TouchEnabled)
					return;	
					TouchEnabled = false;
				var entryPhotos = ((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos;
				// Removing every photo from a full chapter cannot simply be returned: the user
				// either confirms a recluster or is told that at least one photo must stay.
				if ((entryPhotos.Length == 0) && isFullChapter)
				{
					if (canDeleteCluster)
					{
						activeDialog = new AlertDialog.Builder (this).Create ();
						activeDialog.SetCanceledOnTouchOutside (false);
						activeDialog.SetLongTitle (QuavorixStrings.NEW_STORY_GENERATED);
						activeDialog.SetMessage (QuavorixStrings.ALL_CHANGES_LOST);
						activeDialog.SetButton ((int)DialogButtonType.Positive, QuavorixStrings.OK, (s, args) => {
							Intent intent = new Intent ();
							intent.PutExtra ("RECLUSTER", true);
							SetResult (Result.Ok, intent);
							Finish ();
							OverridePendingTransition (Resource.Animation.SlideFromPartialLeft, Resource.Animation.SlideToRight);
						});
						activeDialog.SetButton ((int)DialogButtonType.Negative, QuavorixStrings.CANCEL, (s, args) => {
							TouchEnabled = true;
						});
						// Dismissal also follows OK and Cancel, so touch is restored whichever way
						// the dialog closes.
						activeDialog.DismissEvent += (s, ea) => {
							TouchEnabled = true;
						};
						activeDialog.Show ();
					}
					else
					{
						ShowMsgPopup(QuavorixStrings.CANT_REMOVE_ALL, QuavorixStrings.AT_LEAST_PHOTO, () => {
							TouchEnabled = true;
						});
					}
					return;
				}
				Intent intent1 = new Intent ();
				// The edited photos go back through a temp file, and the intent carries only the
				// path.
				intent1.PutExtra ("ENTRY_PHOTOS", Utils_android.SerializeToTempFile ("EntryPhotos.intent", ((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos));
				// False tells the caller to apply these photos instead of reclustering.
				intent1.PutExtra ("RECLUSTER", false);
				SetResult (Result.Ok, intent1);
				Finish ();
				OverridePendingTransition (Resource.Animation.SlideFromPartialLeft, Resource.Animation.SlideToRight);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnDoneClick", ex);
				TouchEnabled = true;
			}
		}

		void HandleBtnPhotosClick(object sender, EventArgs e)
		{
			try
			{
				// Switching back to the photos tab does not clear TouchEnabled, because it opens
				// nothing.
				if (!TouchEnabled)
					return;
				// The photos tab becomes active: its button gets the white shape and the labels
				// button gets the gray one, with text colors swapped to match.
				btnLabels.SetBackgroundDrawable(grayShape);
				btnPhotos.SetBackgroundDrawable(whiteShape);
				tvLabels.SetTextColor(ZaltenexColors.LightWhite);
				tvPhotos.SetTextColor(ZaltenexColors.DarkerGray);
				layoutPhotos.Visibility = ViewStates.Visible;
				lvLabels.Visibility = ViewStates.Invisible;
				gvPhotos.InvalidateViews();
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnPhotosClick", ex);
			}
		}

		void HandleBtnLabelsClick(object sender, EventArgs e)
		{
			try
			{
			if (!TouchEnabled)
				return;
				// Leaves the tab as it is if it is already showing, so the adapter is not rebuilt
				// for nothing.
				if (lvLabels.Visibility == ViewStates.Visible)
				return;
				// The old adapter is unhooked and ended before its replacement, so clicks reach
				// HandleItemWasClicked only once.
				if (lvLabels.Adapter != null)
				{
					((EditLabelsAdapter)lvLabels.Adapter).ItemWasClicked -= HandleItemWasClicked;
					((EditLabelsAdapter)lvLabels.Adapter).End();
					lvLabels.Adapter = null;
				}
				var entryPhotos = ((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos;
				// Rebuilt from the grid's current photos each time, so the labels match any
				// selection made on the photos tab.
				lvLabels.Adapter = new EditLabelsAdapter(Zaltenex.QuavorixSDK.Quavorix.AndroidContext, screenWidth, entryPhotos, unlastLabel, lastLabel);
                ((EditLabelsAdapter)lvLabels.Adapter).ItemWasClicked += HandleItemWasClicked;
                ((EditLabelsAdapter)lvLabels.Adapter).IsLargeLayout = IsLargeLayout;

				btnLabels.SetBackgroundDrawable(whiteShape);
				btnPhotos.SetBackgroundDrawable(grayShape);
				tvLabels.SetTextColor(ZaltenexColors.DarkerGray);
				tvPhotos.SetTextColor(ZaltenexColors.LightWhite);
				layoutPhotos.Visibility = ViewStates.Invisible;
				lvLabels.Visibility = ViewStates.Visible;
				lvLabels.InvalidateViews();
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnLabelsClick", ex);
			}
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			// selectedItem is saved so that a label result arriving after recreation still targets
			// the right photo.
			outState.PutInt("SELECTED_ITEM", selectedItem);
			// The photos and index map are stored as serialized bytes, because the adapter may
			// hold a different set than the launching intent.
			outState.PutByteArray("ENTRY_PHOTOS", Zaltenex.Serialization.SerializationTools.SerializeBinarySerializer(((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos));
			outState.PutByteArray("INDEXES_FROM_ALL_RECORDS", Zaltenex.Serialization.SerializationTools.SerializeBinarySerializer(((EditPhotosAdapter)gvPhotos.Adapter).IndexesFromAllRecords));
			outState.PutBoolean("LABELS_VISIBLE", lvLabels.Visibility == ViewStates.Visible);
			outState.PutBoolean("DONE_VISIBLE", btnDone.Visibility == ViewStates.Visible);
		}
			
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			try
			{
				base.OnRestoreInstanceState(savedInstanceState);
				selectedItem = savedInstanceState.GetInt("SELECTED_ITEM");
				// This runs after OnCreate, so the adapter already exists, built from the intent,
				// and only its data is replaced here.
				PhotoInformation[] entryPhotos = (PhotoInformation[])Zaltenex.Serialization.SerializationTools.DeSerializeBinarySerializer(savedInstanceState.GetByteArray("ENTRY_PHOTOS"));
				var reverseMap = (List<int>)Zaltenex.Serialization.SerializationTools.DeSerializeBinarySerializer(savedInstanceState.GetByteArray("INDEXES_FROM_ALL_RECORDS"));
				// The count was made from the launching intent's photos: it moves by what the
				// restored selection adds or removes, and the counters show it.
				int restoredDelta = entryPhotos.Length - ((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos.Length;
				((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos = entryPhotos;
				((EditPhotosAdapter)gvPhotos.Adapter).IndexesFromAllRecords = reverseMap;
				((EditPhotosAdapter)gvPhotos.Adapter).OnNumSelectedPhotosChanged(restoredDelta);
				// A labels adapter that already exists gets the same restored array, so both tabs
				// show the same photos.
				if (lvLabels.Adapter != null)
					((EditLabelsAdapter)lvLabels.Adapter).EntryPhotos = entryPhotos;
				var labelsVisible = savedInstanceState.GetBoolean("LABELS_VISIBLE");
				// Set after the adapter update, so the saved flag decides whether Done is shown.
				btnDone.Visibility = savedInstanceState.GetBoolean("DONE_VISIBLE") ? ViewStates.Visible : ViewStates.Invisible;
				// lvLabels is invisible after OnCreate, so this call passes its visibility check
				// and builds the labels tab from the restored photos.
				if (labelsVisible)
					HandleBtnLabelsClick(this, null);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("EditPhotosActivity.OnRestoreInstanceState", ex);
				System.Threading.Thread.Sleep(2000);
				throw;
			}
		}

		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Only results from the label editor are handled; any other request code is ignored.
			if (requestCode != EDIT_LABEL_ACTIVITY)
				return;

			if (resultCode == Result.Ok)
			{
				// TEXT is split on newlines into the middle title: "a\nb" becomes ["a", "b"].
				var res = data.Extras.GetString("TEXT");
				var entryPhotos = ((EditPhotosAdapter)gvPhotos.Adapter).EntryPhotos;
				// Upper and lower titles are cleared, so the text the user entered is the whole
				// label.
				entryPhotos[selectedItem].UpperTitle = null;
				entryPhotos[selectedItem].LowerTitle = null;
				entryPhotos[selectedItem].MiddleTitle = res.Split('\n');
				// Marks the label as entered by the user.
				entryPhotos[selectedItem].IsUserTitle = true;
				lvLabels.InvalidateViews();
				// An edited label counts as a change, so Done becomes visible. TouchEnabled is
				// turned back on by OnResume, not here.
				btnDone.Visibility = ViewStates.Visible;
			}
		}
	}
}
