/*
 * Lets the user change three story options (chronological order, locations and maps), starting
 * from booleans passed in the launching Intent and returning them as the activity result. OnCreate
 * reads the extras, sets the checkboxes and enables them according to whether the story has space
 * nodes or is geotagged, and any user change shows the Done button. Back always returns Canceled.
 * Done returns Ok with the three values, after a confirmation dialog when the story was edited and
 * the change would regenerate the story or its labels. The static TouchEnabled flag blocks
 * repeated taps while a finish or dialog is pending.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar", Label = "SettingsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : QuavorixActivity
    {
        #region Controls

        // Buttons
        private Button btnBack;
        private Button btnDone;

        // Checkboxes
        private CheckBox cbChronological;
        private CheckBox cbLocation;
        private CheckBox cbMaps;

        // TextViews
        TextView txtChronological;
        TextView txtLocation;
        TextView txtMaps;

        #endregion

        /// <summary>
        /// These three flags come from Intent extras in OnCreate and decide which checkboxes are
        /// usable and whether Done asks for confirmation.
        /// </summary>
        bool hasSpaceNodes;
        bool wasStoryEdited;
        bool geoTaggedOnly;

        // initial values
        bool initialForceChronology;
        bool initialUseLocations;
        bool initialShowMaps;

        protected override void OnCreate (Bundle bundle)
        {
            try
            {
                base.OnCreate (bundle);
                // This slide-in pairs with the slide-to-bottom animation used on every exit path.
                OverridePendingTransition(Resource.Animation.SlideFromBottom, Resource.Animation.None);
                // TouchEnabled is static and may still be false from an earlier instance that
                // finished, so it is reset here.
                TouchEnabled = true;

			    // Incremented here and decremented in OnDestroy.
			    countInstances++;

                // Set the screen layout
                SetContentView (Resource.Layout.SettingsLayout);

				// Buttons
				btnBack = FindViewById<Button>(Resource.Id.btnBack);
				btnBack.Click += HandleBtnBackClick;

				btnDone = FindViewById<Button>(Resource.Id.btnDone);
				btnDone.Click += HandleBtnDoneClick;

				// Checkboxes
				cbChronological = FindViewById<CheckBox>(Resource.Id.cbChronological);
				cbChronological.CheckedChange += HandleChronologicalCheckedChange;

				cbLocation = FindViewById<CheckBox>(Resource.Id.cbLocations);
				cbLocation.CheckedChange += HandleLocationCheckedChange;

				cbMaps = FindViewById<CheckBox>(Resource.Id.cbMaps);
				cbMaps.CheckedChange += HandleMapsCheckedChange;

				// Labels
				txtChronological = FindViewById<TextView>(Resource.Id.txtChronological);
				txtLocation = FindViewById<TextView>(Resource.Id.txtLocations);
				txtMaps = FindViewById<TextView>(Resource.Id.txtMaps);

            	// A missing key reads as false. If the Intent has no extras at all, Extras is
            	// null, and the exception is reported and rethrown below.
            	geoTaggedOnly = Intent.Extras.GetBoolean("GEO_ONLY");
            	hasSpaceNodes = Intent.Extras.GetBoolean("SPACE_NODES");
				wasStoryEdited = Intent.Extras.GetBoolean("EDITED");

    	        // If it doesn't have space nodes, disable and show normal order
                cbChronological.Enabled = hasSpaceNodes;
				if ( !hasSpaceNodes ) {
					txtChronological.Alpha = 0.5f;
				}

				initialForceChronology = Intent.Extras.GetBoolean("CHRONOLOGICAL_ORDER");
                // Setting Checked can fire the CheckedChange handlers wired above; one of them
                // shows Done, which is why Done is hidden at the end of OnCreate.
                cbChronological.Checked = initialForceChronology;

				initialUseLocations = Intent.Extras.GetBoolean("SHOW_LOCATIONS");
                cbLocation.Checked = initialUseLocations;

				// This is overridden just below when the story is not geotagged.
				cbMaps.Enabled = cbLocation.Checked;

				initialShowMaps = Intent.Extras.GetBoolean("SHOW_MAPS");
                cbMaps.Checked = initialShowMaps;

                if ( !geoTaggedOnly ) { // The story is not geolocated.
                    cbLocation.Enabled = false;
                    cbMaps.Enabled = false;
                } else {
                    cbLocation.Enabled = true;
                }

				if ( !cbLocation.Enabled ) {
					txtLocation.Alpha = 0.5f;
				}
				if ( !cbMaps.Enabled ) {
					txtMaps.Alpha = 0.5f;
				}

                // Hidden last, after the programmatic Checked assignments may have made it
                // visible, so Done appears only after the user changes something.
                btnDone.Visibility = ViewStates.Invisible;
            }
            catch (Exception e)
            {
				Analytics.SendBtnClickError("SettingsActivity.OnCreate", e);
				// Pauses two seconds after reporting, then rethrows so that creating the activity
				// still fails.
				System.Threading.Thread.Sleep(2000);
                throw;
            }
        }

		void HandleMapsCheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Ignores events that arrive after the Java peer is released or the activity is
			// destroyed, for example while the checkboxes are disposed in OnDestroy.
			if ( Handle == IntPtr.Zero || IsDestroyed )  return;
			btnDone.Visibility = ViewStates.Visible;
		}

        /// <summary>
        /// These keys differ from the Intent keys and must match the ones read in
        /// OnRestoreInstanceState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Save controls values
            outState.PutBoolean("CHRONOLOGICAL", cbChronological.Checked);
            outState.PutBoolean("MAPS", cbMaps.Checked);
            outState.PutBoolean("LOCATIONS", cbLocation.Checked);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            try
            {
                base.OnRestoreInstanceState(savedInstanceState);

                // Locations is restored before maps, and its handler is called explicitly to
                // recompute the maps state. That handler unchecks maps when locations is off, so
                // maps is set afterwards to keep its saved value. The call also makes Done
                // visible.
                cbChronological.Checked = savedInstanceState.GetBoolean("CHRONOLOGICAL");
                cbLocation.Checked = savedInstanceState.GetBoolean("LOCATIONS");
                HandleLocationCheckedChange(this, null);
                cbMaps.Checked = savedInstanceState.GetBoolean("MAPS");
            }
            catch (Exception e)
            {
				Analytics.SendBtnClickError("SettingsActivity.OnRestoreInstanceState", e);
				System.Threading.Thread.Sleep(2000);
                throw;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Touch is re-enabled each time the screen returns to the foreground.
            TouchEnabled = true;
			Analytics.SendScreenEvent(this.GetType().ToString());
        }

        protected override void OnDestroy()
        {
            // Unbinds the drawables under the root layout; the using block then disposes the
            // managed wrapper.
            using (LinearLayout rl = FindViewById<LinearLayout>(Resource.Id.settingsLayout)) {
                Quavorix.UnbindDrawables(rl);
            }

			// Each handler is detached before its control is disposed, so no event reaches a
			// disposed control.
			if (btnBack != null) {
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose ();
			}
			if (btnDone != null) {
				btnDone.Click -= HandleBtnDoneClick;
				btnDone.Dispose ();
			}

			if (cbChronological != null) {
				cbChronological.CheckedChange -= HandleChronologicalCheckedChange;
                cbChronological.Dispose ();
			}
			if (cbLocation != null) {
				cbLocation.CheckedChange -= HandleLocationCheckedChange;
                cbLocation.Dispose ();
			}
			if (cbMaps != null) {
				cbMaps.CheckedChange -= HandleMapsCheckedChange;
                cbMaps.Dispose ();
			}

			if (txtChronological != null)
				txtChronological.Dispose();
			if (txtLocation != null)
				txtLocation.Dispose();
			if (txtMaps != null)
				txtMaps.Dispose();
            
			countInstances--;
            base.OnDestroy();
        }

        /// <summary>
        /// This keeps maps consistent with locations. Maps is enabled only while locations is
        /// checked and the story is geotagged, and unchecking locations also unchecks maps.
        /// </summary>
        private void HandleLocationCheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
        {
			try {
				btnDone.Visibility = ViewStates.Visible;

				// Enable/disable maps based in the selection of locations
				cbMaps.Enabled = cbLocation.Checked && geoTaggedOnly;
				if ( cbMaps.Enabled ) {
					txtMaps.Alpha = 1.0f;
                }
				else {
					txtMaps.Alpha = 0.5f;
                }

			    if ( !cbLocation.Checked ) {
					// Automatically update the maps if the locations are not being used.
			        cbMaps.Checked = false;
			    }
			}
			catch ( Exception ex ) {
				// Errors are reported and swallowed, so the checkbox change itself stands.
				Analytics.SendBtnClickError("HandleLocationCheckedChange", ex);
			}
        }

        /// <summary>
        /// Uses the same guard as the maps handler, then reveals Done.
        /// </summary>
        private void HandleChronologicalCheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
        {
			if ( Handle == IntPtr.Zero || IsDestroyed )  return;

			btnDone.Visibility = ViewStates.Visible;
        }


        /// <summary>
        /// Goes back to MainActivity
        /// </summary>
        private void HandleBtnBackClick(object sender, EventArgs e)
        {
			try 
			{
				// The first tap clears the static flag, so a second tap or back press cannot
				// finish the activity twice.
				if ( !TouchEnabled ) return;
				TouchEnabled = false;

				// Canceled carries no extras, so the caller keeps its previous settings.
				SetResult(Result.Canceled);
				Finish();
				OverridePendingTransition(Resource.Animation.None, Resource.Animation.SlideToBottom);
			}
			catch ( Exception ex ) 
			{
				Analytics.SendBtnClickError("HandleBtnBackClick", ex);

				// The next click will also fail, se we reset TouchEnabled
				TouchEnabled = true;
			}
        }

		public override void OnBackPressed ()
		{
			// The hardware back key takes the same guarded path as the Back button.
			HandleBtnBackClick(this, null);
		}

        /// <summary>
        /// Notices the MainActivity about the change, if any, and goes back to it.
        /// </summary>
        private void HandleBtnDoneClick(object sender, EventArgs e)
        {
			try 
			{
				if ( !TouchEnabled ) return;
				TouchEnabled = false;

				// Example: the story was edited and chronological order changed from false to
				// true, so both flags are set and the dialog warns that a new story will be
				// generated. If only maps changed from off to on, just anyChange is set and the
				// dialog warns about labels. Turning maps off, or any change to an unedited story,
				// finishes directly.
				bool newStoryMustBeGenerated = false;
				bool anyChange = false;

				if ( wasStoryEdited )
				{
					// Force chronological or use location has changed?
                    if ( cbChronological.Checked != initialForceChronology || cbLocation.Checked != initialUseLocations ) {
						anyChange = true;
						newStoryMustBeGenerated = true;
					}
					// Show maps has changed to enabled?
                    if ( cbMaps.Checked && !initialShowMaps ) {
						anyChange = true;
					}
					if ( anyChange ) {
					    activeDialog = new AlertDialog.Builder(this).Create();
					    // The dialog must be answered through its buttons; a tap outside it does
					    // not close it.
					    activeDialog.SetCanceledOnTouchOutside(false);
					    if ( newStoryMustBeGenerated ) {
							Utils_android.SetLongTitle(activeDialog, CommonResources.QuavorixStrings.NEW_STORY_GENERATED);
							activeDialog.SetMessage(CommonResources.QuavorixStrings.ALL_CHANGES_LOST + "\n" + CommonResources.QuavorixStrings.WISH_CONTINUE);
					    } else {
							Utils_android.SetLongTitle(activeDialog, CommonResources.QuavorixStrings.NEW_LABELS_GENERATED);
							activeDialog.SetMessage(CommonResources.QuavorixStrings.ALL_LABELS_LOST + "\n" + CommonResources.QuavorixStrings.WISH_CONTINUE);
					    }
					    activeDialog.SetButton((int)DialogButtonType.Positive, CommonResources.QuavorixStrings.OK, (s, args) =>
					        {
								FinishWithChanges();
					    });
					    activeDialog.SetButton((int)DialogButtonType.Negative, CommonResources.QuavorixStrings.CANCEL,
					        (s, args) =>
					        {
								TouchEnabled = true;
					    });
					    // Touch is re-enabled on any dismissal, so the screen stays usable after
					    // the dialog closes without finishing.
					    activeDialog.DismissEvent += ((s, ea) =>
					        {
							TouchEnabled = true;
					    });
					    activeDialog.Show();
					} else {
						FinishWithChanges();
					}
				}
				else {
					FinishWithChanges();
				}
			}
			catch ( Exception ex ) {
				Analytics.SendBtnClickError("HandleBtnDoneClick", ex);

				// The next click will also fail, se we reset TouchEnabled
				TouchEnabled = true;
			}
        }

		/// <summary>
		/// Returns Ok with the same keys as the incoming extras, so the caller reads the result the
		/// same way it built the request.
		/// </summary>
		void FinishWithChanges ()
		{
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("CHRONOLOGICAL_ORDER", cbChronological.Checked);
            returnIntent.PutExtra("SHOW_LOCATIONS", cbLocation.Checked);
            returnIntent.PutExtra("SHOW_MAPS", cbMaps.Checked);
			SetResult(Result.Ok, returnIntent);

			Finish();
			OverridePendingTransition(Resource.Animation.None, Resource.Animation.SlideToBottom);
		}


        #region "Utilities"

        /// <summary>
        /// Static, so the value is shared by all instances and carries over from one instance to
        /// the next.
        /// </summary>
        public static bool TouchEnabled {
            get;
            set;
        }

        /// <summary>
        /// Counts live instances: OnCreate increments it and OnDestroy decrements it.
        /// </summary>
        static int countInstances = 0;

        #endregion
    }
}
