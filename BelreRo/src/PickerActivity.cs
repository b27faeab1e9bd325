/*
 * Lets the user choose a run of photos inside one album and passes them to OpenGlActivity as a new
 * story. The albums come from Quavorix.ClusterMan.AlbumsData, and the albums list adapter holds
 * them in the same order, so the static selectedAlbum index points into both. Opening an album
 * (HandleItemClick) builds an ImageAdapter for the picker list through AddAdapter. That adapter's
 * ItemWasSelected events update the Restart and Next buttons from the shared static
 * PickerSelection state. Cluster manager events add or drop albums and drive a progress overlay
 * while clustering runs, and OnDestroy unsubscribes them. The static TouchEnabled flag makes most
 * handlers ignore taps while a slide animation or navigation is in progress, and saved instance
 * state restores a selection only when the album's photo list is unchanged.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Graphics;
using System.Threading;
using Zaltenex.QuavorixSDK;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Content.PM;
using AndroidViews = Android.Views;
using Android.Provider;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Geographic;
using Zaltenex.Data;
using CommonResources;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.QuavorixSDK_UI.Droid;


namespace BelreRo
{
    /// <summary>
    /// Portrait-only screen that extends QuavorixActivity, from which it takes IsLargeLayout,
    /// SessionDepth and ShowMsgPopup.
    /// </summary>
    [Activity(Label = "PickerActivity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.NoTitleBar")]
    public class PickerActivity : QuavorixActivity
    {
        /// <summary>
        /// View references are filled in OnCreate. Back, restart, geo tag and albums each have a
        /// Button and an ImageButton, and the image version forwards its click to the button
        /// handler.
        /// </summary>
        private Button btnBack;
        private Button btnRestart;
        private Button btnNext;
        private Button btnGeoTag;
        private Button btnAlbums;
        private ImageButton imgBtnGeoTag;
        private ImageButton imgBtnBack;
        private ImageButton imgBtnRestart;
        private ImageButton imgBtnAlbums;
        /// <summary>
        /// picker holds the photo rows (PhotoLineView children) of the open album through an
        /// ImageAdapter. albumsList holds one AlbumInfo per entry of ClusterMan.AlbumsData, in the
        /// same order.
        /// </summary>
        private ListView picker;
        private ListView albumsList;
        private RelativeLayout rlHintPicker;
        private Button btnRemoveHint;
        /// <summary>
        /// The clustering overlay is shown by HandleClusteringProgressChanged and hidden when the
        /// album becomes ready or is opened.
        /// </summary>
        private ProgressBar pbClustering;
        private RelativeLayout rlClustering;
        private TextView txtClustering;
        private TextView hintTxtTextView;
        /// <summary>
        /// Pick-mode toggle made of an icon, a sliding switch and a base image. The switch's left
        /// margin is 0 in single-photo mode and 51 dp (66 dp on large layouts) in timeframe mode.
        /// </summary>
        private Button btnPickMode;
        private ImageView ivPickModeIcon;
        private ImageView ivPickModeSwitch;
        private ImageView ivPickModeBase;
        /// <summary>
        /// False until the first HandleItemClick. That first call skips the slide-up animation,
        /// because HandleAlbumsListLayoutChange has already parked and hidden the list; every later
        /// call animates it away.
        /// </summary>
        private bool albumsHiddenAtStartup;
        /// <summary>
        /// Display width in pixels, read once in OnCreate and handed to each new ImageAdapter.
        /// </summary>
        private int screenWidth;
        /// <summary>
        /// Right padding of btnGeoTag while its checkbox image is shown: 55 dp on large layouts and
        /// 45 dp otherwise. The not-geotagged state uses 15 dp instead.
        /// </summary>
        private int geoPadding;

        /// <summary>
        /// Index into both ClusterMan.AlbumsData and the albums adapter, with -1 meaning no album
        /// has been opened yet. It is static, so every instance shares it, and each OnCreate resets
        /// it to -1.
        /// </summary>
        public volatile static int selectedAlbum = -1;
        /// <summary>
        /// Chooses whether the picker works from the geotagged sections (AlbumImgsPerSectionGeo /
        /// ImgsPerSectionGeo) or from all photos (AlbumImgsPerSectionAll / ImgsPerSectionTime). It
        /// is also sent to the story as GEO_ONLY.
        /// </summary>
        public volatile static bool geoTaggedOnly = true;
        /// <summary>
        /// Held while OnCreate reads AlbumsData and while HandleAlbumClusterIsReady searches or
        /// extends the albums adapter.
        /// </summary>
        private object syncObj = new object();
        /// <summary>
        /// Incremented in OnCreate and decremented in OnDestroy.
        /// </summary>
        private static int countInstances;

        /// <summary>
        /// True while the albums list is slid down. HandleBtnAlbumsClick toggles it and
        /// HandleItemClick clears it.
        /// </summary>
        public static bool AlbumsVisible { get; internal set; }

        /// <summary>
        /// Cleared when an animation or navigation starts and set again when it ends or fails.
        /// Handlers that check it return at once while it is false.
        /// </summary>
        public static bool TouchEnabled { get; set; }

        /// <summary>
        /// Clears Selection
        /// </summary>
        public void ClearSelection()
        {
            // The null check matters because OnCreate calls this before SetContentView, when the
            // view fields of a fresh instance are still null.
            PickerSelection.Clear();
            if (btnNext != null)
            {
                btnNext.Visibility = ViewStates.Invisible;
                btnRestart.Visibility = ViewStates.Invisible;
                imgBtnRestart.Visibility = ViewStates.Invisible;
            }
        }
        /// <summary>
        /// Saves the geo flag, the album index and name, the selected (section, index) pairs, the
        /// pick mode and the open album's photo names in display order. OnRestoreInstanceState uses
        /// the names to tell whether the album's contents changed in the meantime.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean("GEOTAGGED_ONLY", geoTaggedOnly);
            outState.PutInt("SELECTED_ALBUM_INDEX", selectedAlbum);
            string selectedAlbumName = string.Empty;
            // A name is saved only for indexes above 0. Index 0 is saved with an empty name, and
            // restore accepts that pair without comparing names.
            if (selectedAlbum > 0)
            {
                selectedAlbumName = Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumName;
            }
            // Pairs are flattened into one array, so [(2,5),(3,0)] becomes {2,5,3,0}.
            int[] indexGroups = new int[PickerSelection.SelectedIndexes.Count * 2];
            for (int i = 0; i < PickerSelection.SelectedIndexes.Count; i++)
            {
                Tuple<int, int> tuple = PickerSelection.SelectedIndexes[i];
                indexGroups[i * 2] = tuple.Item1;
                indexGroups[(i * 2) + 1] = tuple.Item2;
            }

            outState.PutString("SELECTED_ALBUM_NAME", selectedAlbumName);
            outState.PutIntArray("SELECTED_INDEXES", indexGroups);
            outState.PutBoolean("SINGLE_MODE", PickerSelection.SinglePhotoSelectMode);
            List<string> photos = new List<string>();
            List<List<GeoTimeRecord>> imgs = null;
            // With no album open (-1), the saved photo list stays empty.
            if (selectedAlbum >= 0)
            {
                if (geoTaggedOnly)
                {
                    imgs = Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumImgsPerSectionGeo;
                }
                else
                {
                    imgs = Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumImgsPerSectionAll;
                }

                // Names are appended section by section, in the same order restore uses to rebuild
                // its comparison list.
                foreach (List<GeoTimeRecord> lst in imgs)
                {
                    foreach (GeoTimeRecord rec in lst)
                    {
                        photos.Add(rec.Name);
                    }
                }
            }
            outState.PutStringArray("ALBUM_PHOTOS", photos.ToArray());
        }
        /// <summary>
        /// Restores state only when the saved album is still at the same index with the same name
        /// (or is index 0) and its photo names match the saved ones exactly; otherwise the
        /// selection is dropped. Any exception is reported, followed by a 2-second pause and
        /// Restart.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            try
            {
                base.OnRestoreInstanceState(savedInstanceState);

                string selectedAlbumName = savedInstanceState.GetString("SELECTED_ALBUM_NAME");
                int selectedAlbumIndex = savedInstanceState.GetInt("SELECTED_ALBUM_INDEX");
                // Example: index 0 with an empty name passes without reading AlbumsData. Index 3
                // named "Trip" passes only if AlbumsData has at least 4 entries and entry 3 is
                // named "Trip". A saved -1 fails both branches, so nothing is restored.
                if ((selectedAlbumIndex == 0 && selectedAlbumName == string.Empty) ||
                    (selectedAlbumIndex > 0 &&
                        Quavorix.ClusterMan.AlbumsData != null &&
                        Quavorix.ClusterMan.AlbumsData.Count > selectedAlbumIndex &&
                        Quavorix.ClusterMan.AlbumsData[selectedAlbumIndex].AlbumName == selectedAlbumName))
                {

                    // The geo flag is restored first, because the saved names came from whichever
                    // list it chose at save time.
                    geoTaggedOnly = savedInstanceState.GetBoolean("GEOTAGGED_ONLY");
                    string[] photos = savedInstanceState.GetStringArray("ALBUM_PHOTOS");

                    List<string> photosFromStorage = new List<string>();
                    List<List<GeoTimeRecord>> imgs = null;
                    if (geoTaggedOnly)
                    {
                        imgs = Quavorix.ClusterMan.AlbumsData[selectedAlbumIndex].AlbumImgsPerSectionGeo;
                    }
                    else
                    {
                        imgs = Quavorix.ClusterMan.AlbumsData[selectedAlbumIndex].AlbumImgsPerSectionAll;
                    }

                    foreach (List<GeoTimeRecord> lst in imgs)
                    {
                        foreach (GeoTimeRecord rec in lst)
                        {
                            photosFromStorage.Add(rec.Name);
                        }
                    }

                    // The comparison is order-sensitive and element by element. A null array or a
                    // different count means no match.
                    bool match = (photos != null && photos.Length == photosFromStorage.Count);
                    if (match)
                    {
                        for (int i = 0; i < photos.Length; i++)
                        {
                            if (photos[i] != photosFromStorage[i])
                            {
                                match = false;
                                break;
                            }
                        }
                    }

                    if (match)
                    {
                        PickerSelection.SinglePhotoSelectMode = savedInstanceState.GetBoolean("SINGLE_MODE");
                        int[] indexGroups = savedInstanceState.GetIntArray("SELECTED_INDEXES");
                        List<Tuple<int, int>> selectedIndexes = new List<Tuple<int, int>>();
                        // The loop stops at Length - 1, so a trailing odd value would be dropped.
                        // For example, {2,5,3,0} gives (2,5) and (3,0).
                        for (int i = 0; i < indexGroups.Length - 1; i += 2)
                        {
                            Tuple<int, int> tuple = new Tuple<int, int>(indexGroups[i], indexGroups[i + 1]);
                            selectedIndexes.Add(tuple);
                        }
                        PickerSelection.SelectedIndexes = selectedIndexes;
                        // selectedAlbum is set only after the photo lists match. On a mismatch it
                        // keeps the album OnCreate opened, or -1 while no album has been read yet.
                        selectedAlbum = selectedAlbumIndex;
                        btnAlbums.SetText(GetAlbumNameToDisplay(Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumName), TextView.BufferType.Spannable);
                        AddAdapter(Quavorix.ClusterMan.AlbumsData[selectedAlbum]);
                        picker.InvalidateViews();


                    }

                    // The toggle, the geo button and the navigation buttons are redrawn whether or
                    // not the photo lists matched.
                    ivPickModeIcon.SetImageResource(PickerSelection.SinglePhotoSelectMode ? Resource.Drawable.toggle_photos : Resource.Drawable.toggle_timeframe);

                    RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)ivPickModeSwitch.LayoutParameters;
                    // These are the same margins that HandleBtnPickModeClick and
                    // ClearSwitchAnimation use: 0 for single-photo mode and 66 or 51 dp for
                    // timeframe mode.
                    layoutParams.LeftMargin = PickerSelection.SinglePhotoSelectMode ? 0 : Quavorix.DpiToPixels(IsLargeLayout ? 66 : 51);
                    ivPickModeSwitch.LayoutParameters = layoutParams;

                    // geo check, for the album shown, or for the saved one while no album has
                    // been opened yet.
                    if (!geoTaggedOnly)
                    {
                        bool hasGeo = Quavorix.ClusterMan.AlbumsData[selectedAlbum >= 0 ? selectedAlbum : selectedAlbumIndex].AlbumImgsPerSectionGeo.Count > 0;
                        // Without geotagged photos the button shows NOT_GEOTAGGED and is made
                        // unclickable, the same way HandleItemClick handles such an album.
                        if (hasGeo)
                        {
                            btnGeoTag.SetTextColor(ZaltenexColors.Gray);
                            imgBtnGeoTag.SetImageResource(Resource.Drawable.select_off);
                            imgBtnGeoTag.Visibility = ViewStates.Visible;
                            btnGeoTag.SetText(QuavorixStrings.GEOTAGGED_ONLY, TextView.BufferType.Normal);
                            btnGeoTag.SetPadding(0, 0, geoPadding, 0);
                        }
                        else
                        {
                            btnGeoTag.SetTextColor(ZaltenexColors.Gray);
                            imgBtnGeoTag.SetImageBitmap(null);
                            imgBtnGeoTag.Visibility = ViewStates.Invisible;
                            btnGeoTag.SetText(QuavorixStrings.NOT_GEOTAGGED, TextView.BufferType.Normal);
                            btnGeoTag.SetPadding(0, 0, Quavorix.DpiToPixels(15), 0);
                            btnGeoTag.Clickable = false;
                        }
                    }
                    else
                    {
                        // Geo filter on: blue text and the select_on image.
                        btnGeoTag.SetTextColor(ZaltenexColors.Blue);
                        imgBtnGeoTag.SetImageResource(Resource.Drawable.select_on);
                        imgBtnGeoTag.Visibility = ViewStates.Visible;
                        btnGeoTag.SetText(QuavorixStrings.GEOTAGGED_ONLY, TextView.BufferType.Normal);
                        btnGeoTag.SetPadding(0, 0, geoPadding, 0);
                    }

                    // Buttons are only made visible here, never hidden, since OnCreate's
                    // ClearSelection has already hidden them.
                    if (PickerSelection.HasFirst)
                    {
                        btnRestart.Visibility = ViewStates.Visible;
                        imgBtnRestart.Visibility = ViewStates.Visible;
                    }

                    if (PickerSelection.HasLast)
                    {
                        btnNext.Visibility = ViewStates.Visible;
                    }
                }


            }
            catch (Exception err)
            {
                // Reports the failure, pauses two seconds on the calling thread, then clears the
                // selection and every visible row.
                Analytics.SendBtnClickError("PickerActivity.OnRestoreInstanceState", err);
                System.Threading.Thread.Sleep(2000);
                Restart();
            }
        }
        /// <summary>
        /// Finds the views and wires their handlers, subscribes to cluster manager events and, if
        /// AlbumsData already starts with the all-photos entry, opens it at once. Otherwise the
        /// screen waits for AlbumClusterIsReady. Errors are reported and rethrown after a 2-second
        /// pause.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                this.OverridePendingTransition(Zaltenex.QuavorixSDK_UI.Droid.Resource.Animation.SlideFromRight, Zaltenex.QuavorixSDK_UI.Droid.Resource.Animation.SlideToPartialLeft);

                if (IsLargeLayout)
                {
                    geoPadding = Quavorix.DpiToPixels(55);
                }
                else
                {
                    geoPadding = Quavorix.DpiToPixels(45);
                }


                // TouchEnabled must be true here, because the synthetic HandleItemClick call
                // further down would otherwise return without opening an album.
                TouchEnabled = true;
                countInstances ++;
                // PickerSelection is static, so this wipes any selection left by a previous
                // instance. It runs before the views exist, which is why ClearSelection checks
                // btnNext for null.
                ClearSelection();
                PickerSelection.SinglePhotoSelectMode = false;
                SetContentView(Resource.Layout.PickerLayout);
                // Reset to -1 so HandleAlbumClusterIsReady takes its rebuild-everything branch if
                // no album is opened below.
                selectedAlbum = -1;
                Display display = WindowManager.DefaultDisplay;
                Point displaySize = new Point();
                display.GetSize(displaySize);
                screenWidth = displaySize.X;


                #region Views pointers
                picker = FindViewById<ListView>(Resource.Id.pickerList);
                CheckIfIsNull(picker, "picker");

                albumsList = FindViewById<ListView>(Resource.Id.albumsList);

                CheckIfIsNull(albumsList, "albumsList");
                // Starts with an empty adapter so that GetPosition and the other code that casts
                // albumsList.Adapter to ArrayAdapter<AlbumInfo> works before any album data
                // arrives.
                albumsList.Adapter = new ArrayAdapter<AlbumInfo>(Quavorix.AndroidContext, Resource.Layout.ListViewTextItem, new List<AlbumInfo>());
                albumsList.ItemClick += HandleItemClick;

                btnGeoTag = FindViewById<Button>(Resource.Id.btnGeoTag);
                CheckIfIsNull(btnGeoTag, "btnGeoTag");

                btnGeoTag.Click += HandleBtnGeoTagClick;
                // Hidden until HandleItemClick opens an album.
                btnGeoTag.Visibility = ViewStates.Invisible;

                imgBtnGeoTag = FindViewById<ImageButton>(Resource.Id.imgBtnGeoTag);
                CheckIfIsNull(imgBtnGeoTag, "imgBtnGeoTag");

                imgBtnGeoTag.Click += HandleImgBtnGeoTagClick;
                imgBtnGeoTag.Visibility = ViewStates.Invisible; ;

                imgBtnBack = FindViewById<ImageButton>(Resource.Id.imgBtnBack);
                imgBtnBack.Click += HandleImgBtnBackClick;

                imgBtnRestart = FindViewById<ImageButton>(Resource.Id.imgBtnRestart);
                CheckIfIsNull(imgBtnRestart, "imgBtnRestart");

                imgBtnRestart.Click += HandleImgBtnRestartClick;

                 imgBtnAlbums = FindViewById<ImageButton>(Resource.Id.imgBtnAlbums);
                CheckIfIsNull(imgBtnAlbums, "imgBtnAlbums");
                imgBtnAlbums.Click += HandleImgBtnAlbumsClick;

                geoTaggedOnly = true;

                btnAlbums = FindViewById<Button>(Resource.Id.btnAlbums);
                CheckIfIsNull(btnAlbums, "btnAlbums");

                btnAlbums.Click += HandleBtnAlbumsClick;
                btnBack = FindViewById<Button>(Resource.Id.btnBack);
                CheckIfIsNull(btnBack, "btnBack");
                btnBack.Click += HandleBtnBackClick;
                rlHintPicker = FindViewById<RelativeLayout>(Resource.Id.rlHintPicker);
                CheckIfIsNull(rlHintPicker, "rlHintPicker");

                btnRemoveHint = FindViewById<Button>(Resource.Id.btnRemoveHint);
                CheckIfIsNull(btnRemoveHint, "btnRemoveHint");
                btnRemoveHint.Click += HandleBtnRemoveHintClick;
                // Background of the hint close button: a transparent rounded rectangle with a 10
                // dp corner radius and a 2 dp white border.
                GradientDrawable gd = new GradientDrawable();
                gd.SetCornerRadius(Quavorix.DpiToPixels(10));
                gd.SetStroke(Quavorix.DpiToPixels(2), Color.White);
                gd.SetColor(Color.Transparent);
                btnRemoveHint.SetBackgroundDrawable(gd);

                pbClustering = FindViewById<ProgressBar>(Resource.Id.pbClustering);
                CheckIfIsNull(pbClustering, "pbClustering");

                rlClustering = FindViewById<RelativeLayout>(Resource.Id.rlClustering);
                CheckIfIsNull(rlClustering, "rlClustering");

                txtClustering = FindViewById<TextView>(Resource.Id.txtClustering);
                CheckIfIsNull(txtClustering, "txtClustering");


                btnRestart = FindViewById<Button>(Resource.Id.btnRestart);
                CheckIfIsNull(btnRestart, "btnRestart");

                btnRestart.Click += HandleBtnRestartClick;
                btnRestart.Visibility = ViewStates.Invisible;
                imgBtnRestart.Visibility = ViewStates.Invisible;

                btnNext = FindViewById<Button>(Resource.Id.btnNext);
                CheckIfIsNull(btnNext, "btnNext");
                btnNext.Click += HandleBtnNextClick;

                btnNext.Visibility = ViewStates.Invisible;

                hintTxtTextView = FindViewById<TextView>(Resource.Id.hintTxt);

                btnPickMode = FindViewById<Button>(Resource.Id.btnPickMode);
                btnPickMode.Click += HandleBtnPickModeClick;

                ivPickModeIcon = FindViewById<ImageView>(Resource.Id.ivPickModeIcon);
                ivPickModeSwitch = FindViewById<ImageView>(Resource.Id.ivPickModeSwitch);
                ivPickModeBase = FindViewById<ImageView>(Resource.Id.ivPickModeBase);

                CheckIfIsNull(hintTxtTextView, "hintTxtTextView");
                #endregion Views pointers

                // Fires once the list has a measured height, which the handler needs in order to
                // park the list above its normal place.
                albumsList.LayoutChange += HandleAlbumsListLayoutChange;
                // Hide the list of albums so it can be animated in when selected.

                if (Quavorix.ClusterMan == null)
                {
                    // Thrown before any event is subscribed. The outer catch reports it and
                    // rethrows, and the message includes the number of open activities.
                    throw new Exception("Album Cluster Manager is null. Current number of open Activities = " + this.SessionDepth);
                }

                // Each of these handlers returns early once the activity's Handle is zero or it is
                // destroyed, and OnDestroy removes them all.
                Quavorix.ClusterMan.AlbumClusterIsReady += HandleAlbumClusterIsReady;
                Quavorix.ClusterMan.AlbumRemoved += HandleAlbumRemoved;
                Quavorix.ClusterMan.AlbumReclustering += HandleAlbumReclustering;
                Quavorix.ClusterMan.ProgressChanged += HandleClusteringProgressChanged;
                lock (syncObj)
                {
                    if (Quavorix.ClusterMan.AlbumsData == null)
                    {
                        throw new Exception("Common.ClusterMan.AlbumsData is null");
                    }
                    // Album 0 is opened immediately only when the list is non-empty and its first
                    // entry is the ALL_PHOTOS entry. Otherwise selectedAlbum stays -1 until a
                    // cluster-ready event arrives.
                    if (Quavorix.ClusterMan.AlbumsData.Count > 0 && Quavorix.ClusterMan.AlbumsData[0].AlbumName ==
                      AlbumClusterManager_android.ALL_PHOTOS)
                    {
                        List<AlbumInfo> albumsInfo = new List<AlbumInfo>();
                        foreach (AlbumData ai in Quavorix.ClusterMan.AlbumsData)
                        {
                            albumsInfo.Add(new AlbumInfo(ai.BucketId, GetAlbumNameToDisplay(ai.AlbumName), ai.AlbumPath));
                        }
                        albumsList.Adapter = new ArrayAdapter<AlbumInfo>(Quavorix.AndroidContext, Resource.Layout.ListViewTextItem, albumsInfo);

                        // Synthetic tap on position 0. albumsHiddenAtStartup is still false here,
                        // so HandleItemClick does not animate the list.
                        HandleItemClick(this, new AdapterView.ItemClickEventArgs(null, albumsList, 0, 0));
                    }

                }
                // Hint 1 is the picker hint. HandleBtnRemoveHintClick records it as removed, so it
                // stays hidden on later visits.
                if (HintDB.WasHintRemoved(1))
                {
                    rlHintPicker.Visibility = ViewStates.Invisible;
                }
                rlClustering.Visibility = ViewStates.Invisible;
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("PickerActivity.OnCreate", err);
                System.Threading.Thread.Sleep(2000);
                throw;
            }
        }

        /// <summary>
        /// Runs once. It sets the list's top margin to minus its height, so the list sits just
        /// above its normal spot; then it unsubscribes itself and hides the list.
        /// TopMarginAnimation later slides the margin between that value and 0. Example: a 600 px
        /// tall list gets a top margin of -600.
        /// </summary>
        void HandleAlbumsListLayoutChange(object sender, AndroidViews.View.LayoutChangeEventArgs e)
        {
            if(Handle == IntPtr.Zero || IsDestroyed)
            {
                return;
            }
            RelativeLayout.LayoutParams albListLayoutParams = (RelativeLayout.LayoutParams)albumsList.LayoutParameters;
            albListLayoutParams.TopMargin = albumsList.Height * -1;
            albumsList.LayoutParameters = albListLayoutParams;
            albListLayoutParams.Height = albumsList.Height;
            albumsList.LayoutChange -= HandleAlbumsListLayoutChange;
            albumsList.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Turns a missing view into an exception that names it. OnCreate's catch reports and
        /// rethrows it.
        /// </summary>
        private void CheckIfIsNull(View view, string name)
        {
            if (view == null)
            {
                throw new Exception("View " + name + " is null");
            }
        }


        /// <summary>
        /// Shows the overlay when no album is open yet (-1), or when the event's album path equals
        /// the path of the album at selectedAlbum in the albums adapter. Progress for other albums
        /// is ignored.
        /// </summary>
        void HandleClusteringProgressChanged(object sender, ProgressChangeEventArgs e)
        {
            if (Handle == IntPtr.Zero || IsDestroyed)
            {
                return;
            }
            if (IsDestroyed)
            {
                return;
            }
            bool isSelectedAlbum = selectedAlbum == -1;
            if (!isSelectedAlbum)
            {
                ArrayAdapter<AlbumInfo> adapter = (ArrayAdapter<AlbumInfo>)albumsList.Adapter;
                AlbumInfo selAlbum = adapter.GetItem(selectedAlbum);
                if (selAlbum != null)
                {
                    isSelectedAlbum = selAlbum.AlbumPath.Equals(e.Album.AlbumPath);
                }
            }


            if (isSelectedAlbum)
            {
                // Percentage is scaled by 100 for the bar, so a Percentage of 0.42 sets Progress
                // to 42.
                pbClustering.Progress = Convert.ToInt32(e.Percentage * 100f );
                rlClustering.Visibility = ViewStates.Visible;
                string text = QuavorixStrings.ORGANIZING + " " + GetAlbumNameToDisplay(e.Album.AlbumName) + "..";
                // The text is set only when the message changes, so repeated progress events for
                // the same album skip the two SetText calls.
                if (txtClustering.Text != text)
                {
                    txtClustering.SetText("                                                     ", TextView.BufferType.Spannable);
                    txtClustering.SetText(text, TextView.BufferType.Spannable);
                }
                // Acquired only when not already held. It is released when the album becomes ready
                // in HandleAlbumClusterIsReady, or in OnDestroy.
                if (!Quavorix.WakeLock.IsHeld)
                {
                    Quavorix.WakeLock.Acquire();  // Only spins during syncing and then lets sleeping dogs lay.
                }
            }
        }

        /// <summary>
        /// Records hint 1 as removed, so OnCreate hides it on later visits too.
        /// </summary>
        void HandleBtnRemoveHintClick(object sender, EventArgs e)
        {
            try
            {
                HintDB.InsertRemovedHint(1);
                rlHintPicker.Visibility = ViewStates.Invisible;
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleBtnRemoveHintClick", err);
            }
        }

        

        /// <summary>
        /// Switches between single-photo and timeframe picking. The icon fades in over 800 ms and
        /// the switch slides over 500 ms. When switching to timeframe mode with a start photo
        /// already chosen, PickerSelection receives the ImageAdapter's per-section counts to select
        /// across the time frame. The buttons are then refreshed through HandleItemWasSelected and
        /// every row is redrawn.
        /// </summary>
        void HandleBtnPickModeClick(object sender, EventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }
                PickerSelection.SinglePhotoSelectMode = !PickerSelection.SinglePhotoSelectMode;
                ivPickModeIcon.SetImageResource(PickerSelection.SinglePhotoSelectMode ? Resource.Drawable.toggle_photos : Resource.Drawable.toggle_timeframe);
                AlphaAnimation ani = new AlphaAnimation(0f, 1f);
                ani.Duration = 800;
                ivPickModeIcon.StartAnimation(ani);

                // The target margin matches the new mode: 0 for single-photo mode, and 66 or 51 dp
                // for timeframe mode.
                LeftMarginAnimation animation = new LeftMarginAnimation(ivPickModeSwitch, PickerSelection.SinglePhotoSelectMode ? 0 : Quavorix.DpiToPixels(IsLargeLayout ? 66 : 51));
                animation.Duration = 500;
                ivPickModeSwitch.StartAnimation(animation);
                if (!PickerSelection.SinglePhotoSelectMode && PickerSelection.HasFirst)
                {
                    List<int> sectionCounts = ((ImageAdapter)picker.Adapter).GetNumItemsPerSection();
                    PickerSelection.SelectAllInTimeFrame(sectionCounts);
                }

                HandleItemWasSelected(this, null);
                picker.InvalidateViews();
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleBtnPickModeClick", err);
            }
        }
        void HandleAlbumReclustering(object sender, AlbumListEventArgs e)
        {

        }
        /// <summary>
        /// Removes un-clustered albums from the picker list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HandleAlbumRemoved(object sender, AlbumListEventArgs e)
        {
            // Removes the album from the adapter and keeps selectedAlbum aligned with it. If the
            // removed album was open, the index falls back to 0 and that album is reopened; if it
            // came earlier in the list, the index shifts down by one. Example: with selectedAlbum
            // 4, removing index 2 leaves 3.
            try
            {
                if (Handle == IntPtr.Zero || IsDestroyed)
                {
                    return;
                }

                ((ArrayAdapter<AlbumInfo>)albumsList.Adapter).Remove(e.Album);
                if (selectedAlbum == e.Index)
                {
                    selectedAlbum = 0;
                    // If TouchEnabled is false at this moment, HandleItemClick returns at once, so
                    // selectedAlbum becomes 0 without the picker being rebuilt.
                    HandleItemClick(this, new AdapterView.ItemClickEventArgs(null, albumsList, 0, 0));
                }
                else if (selectedAlbum > e.Index)
                {
                    selectedAlbum--;
                }


            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleAlbumRemoved", err);
            }
        }

        /// <summary>
        /// PhotoLineView.PickerIsVisible is cleared on pause, stop and destroy, and set again in
        /// OnResume.
        /// </summary>
        protected override void OnPause()
        {
            PhotoLineView.PickerIsVisible = false;
            base.OnPause();
        }
        protected override void OnStop()
        {
            PhotoLineView.PickerIsVisible = false;
            base.OnStop();
        }

        /// <summary>
        /// Removes the cluster manager handlers first, so no further event reaches views that are
        /// about to be disposed. It then tears down the picker adapter, unbinds the layout's
        /// drawables, detaches each click handler and disposes every view wrapper. Finally it
        /// releases the wake lock if held and clears the visible bitmaps.
        /// </summary>
        protected override void OnDestroy()
        {
            PhotoLineView.PickerIsVisible = false;
            Quavorix.ClusterMan.AlbumClusterIsReady -= HandleAlbumClusterIsReady;
            Quavorix.ClusterMan.AlbumRemoved -= HandleAlbumRemoved;
            Quavorix.ClusterMan.AlbumReclustering -= HandleAlbumReclustering;
            Quavorix.ClusterMan.ProgressChanged -= HandleClusteringProgressChanged;
            // With null, AddAdapter only detaches and ends the current ImageAdapter and creates no
            // new one.
            AddAdapter(null);

            using (RelativeLayout c = FindViewById<RelativeLayout>(Resource.Id.pickerLayout))
            {
                Quavorix.UnbindDrawables(c);
            }


            if (albumsList != null)
            {
                albumsList.ItemClick -= HandleItemClick;
                albumsList.Dispose();
            }

            if (btnGeoTag != null)
            {
                btnGeoTag.Click -= HandleBtnGeoTagClick;
                btnGeoTag.Dispose();
            }

            if (imgBtnGeoTag != null)
            {
                imgBtnGeoTag.Click -= HandleImgBtnGeoTagClick;
                imgBtnGeoTag.Dispose();
            }

            if (imgBtnBack != null)
            {
                imgBtnBack.Click -= HandleImgBtnBackClick;
                imgBtnBack.Dispose();
            }
            if (imgBtnRestart != null)
            {
                imgBtnRestart.Click -= HandleImgBtnRestartClick;
                imgBtnRestart.Dispose();
            }
            if (imgBtnAlbums != null)
            {
                imgBtnAlbums.Click -= HandleImgBtnAlbumsClick;
                imgBtnAlbums.Dispose();
            }
            if (btnAlbums != null)
            {
                btnAlbums.Click -= HandleBtnAlbumsClick;
                btnAlbums.Dispose();
            }

            if (btnBack != null)
            {
                btnBack.Click -= HandleBtnBackClick;
                btnBack.Dispose();
            }

            if (btnRemoveHint != null)
            {
                btnRemoveHint.Click -= HandleBtnRemoveHintClick;
                btnRemoveHint.Dispose();
            }
            if (rlHintPicker != null)
            {
                rlHintPicker.Dispose();
            }
            if (pbClustering != null)
            {
                pbClustering.Dispose();
            }
            if (rlClustering != null)
            {
                rlClustering.Dispose();
            }
            if (txtClustering != null)
            {
                txtClustering.Dispose();
            }

            if (btnRestart != null)
            {
                btnRestart.Click -= HandleBtnRestartClick;
                btnRestart.Dispose();
            }

            if (imgBtnRestart != null)
            {
                imgBtnRestart.Dispose();
            }

            if (btnNext != null)
            {
                btnNext.Click -= HandleBtnNextClick;
                btnNext.Dispose();
            }

            if (hintTxtTextView != null)
            {
                hintTxtTextView.Dispose();
            }

            if (picker != null)
            {
                picker.Dispose();
            }

            if (btnPickMode != null)
            {
                btnPickMode.Click -= HandleBtnPickModeClick;
                btnPickMode.Dispose();
                // The three pick-mode image views are disposed under btnPickMode's null check,
                // since OnCreate finds all four together.
                ivPickModeIcon.Dispose();
                ivPickModeSwitch.Dispose();
                ivPickModeBase.Dispose();
            }

            // Covers the case where the activity closes while clustering still holds the lock
            // acquired in HandleClusteringProgressChanged.
            if (Quavorix.WakeLock.IsHeld)
            {
                Quavorix.WakeLock.Release();
            }

            PhotoLineView.ClearVisibleBitmaps();
            countInstances --;
            base.OnDestroy();
        }

        /// <summary>
        /// With no album open, it rebuilds the whole albums adapter from AlbumsData, opens position
        /// 0, hides the overlay and releases the wake lock. Otherwise it looks for the event's
        /// album by path: an unknown album is appended to the list, and the open album is reopened
        /// so its fresh clustering is shown.
        /// </summary>
        void HandleAlbumClusterIsReady(object sender, ClusterReadyEventArgs e)
        {
            try
            {
                if (Handle == IntPtr.Zero || IsDestroyed)
                {
                    return;
                }

                if (selectedAlbum == -1)
                {
                    List<AlbumInfo> albumsInfo = new List<AlbumInfo>();
                    foreach (AlbumData ai in Quavorix.ClusterMan.AlbumsData)
                    {
                        albumsInfo.Add(new AlbumInfo(ai.BucketId, GetAlbumNameToDisplay(ai.AlbumName), ai.AlbumPath));
                    }

                    albumsList.Adapter = new ArrayAdapter<AlbumInfo>(Quavorix.AndroidContext, Resource.Layout.ListViewTextItem, albumsInfo);

                    HandleItemClick(this, new AdapterView.ItemClickEventArgs(null, albumsList, 0, 0));

                    rlClustering.Visibility = ViewStates.Invisible;
                    if (Quavorix.WakeLock.IsHeld)
                    {
                        Quavorix.WakeLock.Release();
                    }

                }
                else
                {
                    int position = -1;
                    lock (syncObj)
                    {
                        position = GetPosition(e.Album);
                        if (position < 0)
                        {
                            AlbumInfo ab = new AlbumInfo(e.Album.BucketId, GetAlbumNameToDisplay(e.Album.AlbumName), e.Album.AlbumPath);
                            
                            ((ArrayAdapter<AlbumInfo>)albumsList.Adapter).Add(ab);
                        }
                    }
                    // An appended album leaves position at -1. That can never equal selectedAlbum
                    // in this branch, which runs only when selectedAlbum is not -1, so only an
                    // already-listed album can be reopened.
                    if (position == selectedAlbum)
                    {
                        // Passes the position as both the position and the id of the synthetic
                        // click.
                        HandleItemClick(this, new AdapterView.ItemClickEventArgs(null, albumsList, position, position));
                        rlClustering.Visibility = ViewStates.Invisible;
                        if (Quavorix.WakeLock.IsHeld)
                        {
                            Quavorix.WakeLock.Release();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleAlbumClusterIsReady", err);
            }

        }

        /// <summary>
        /// Linear search by AlbumPath that returns the first match, or -1. Example: with paths [A,
        /// B, C], looking for C returns 2.
        /// </summary>
        private int GetPosition(AlbumInfo album)
        {
            ArrayAdapter<AlbumInfo> adapter = (ArrayAdapter<AlbumInfo>)albumsList.Adapter;
            for (int i = 0; i < adapter.Count; i++)
            {
                AlbumInfo ai = adapter.GetItem(i);
                if (album.AlbumPath.Equals(ai.AlbumPath))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// When Quavorix.RetunToHome is set, the screen closes itself with the slide-right
        /// transition; otherwise it reports a screen event. If a start photo is selected, the
        /// picker scrolls to its section.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            PhotoLineView.PickerIsVisible = true;
            TouchEnabled = true;
            if (Quavorix.RetunToHome)
            {
                Finish();
                this.OverridePendingTransition(Zaltenex.QuavorixSDK_UI.Droid.Resource.Animation.SlideFromPartialLeft, Zaltenex.QuavorixSDK_UI.Droid.Resource.Animation.SlideToRight);
            }
            else
            {
                Analytics.SendScreenEvent(this.GetType().ToString());
            }
            if (picker != null && PickerSelection.HasFirst)
            {
                picker.SetSelection(PickerSelection.FirstSection);
            }
        }

        /// <summary>
        /// The image-button handlers forward to their button handler, so both parts of a control
        /// share one TouchEnabled check and one behaviour. The outer catch here only sees
        /// exceptions that the inner handler lets through.
        /// </summary>
        private void HandleImgBtnAlbumsClick(object sender, EventArgs e)
        {
            try
            {
                HandleBtnAlbumsClick(sender, e);
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleImgBtnAlbumsClick", err);
            }
        }
        private void HandleImgBtnRestartClick(object sender, EventArgs e)
        {
            try
            {
                HandleBtnRestartClick(sender, e);
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleBtnRestartClick", err);
            }
        }

        private void HandleImgBtnBackClick(object sender, EventArgs e)
        {
            try
            {
                HandleBtnBackClick(sender, e);
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleImgBtnBackClick", err);
            }
        }
        /// <summary>
        /// Goes through the same TouchEnabled check and geo toggle as the text button.
        /// </summary>
        private void HandleImgBtnGeoTagClick(object sender, EventArgs e)
        {
            try
            {
                HandleBtnGeoTagClick(sender, e);
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleImgBtnGeoTagClick", err);
            }
        }
        
        /// <summary>
        /// Toggles the albums list. When showing it, the geo, mode and navigation controls are
        /// hidden, the title reads ALBUMS, and the list slides from its parked negative margin to 0
        /// over 500 ms. When hiding it, the controls come back for the open album, the title
        /// returns to the album name (blank if none), and the list slides back up before being
        /// hidden. TouchEnabled stays false until the animation ends, and is restored if an
        /// exception occurs.
        /// </summary>
        private void HandleBtnAlbumsClick(object sender, EventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }
                TouchEnabled = false; // until animation is done.
                if (!AlbumsVisible)
                {
                    AlbumsVisible = true;
                    // A running switch slide is stopped and its final margin written before the
                    // switch is hidden.
                    ClearSwitchAnimation();
                    btnAlbums.SetText("                                                         ", TextView.BufferType.Spannable);
                    btnAlbums.SetText(QuavorixStrings.ALBUMS, TextView.BufferType.Spannable);

                    albumsList.Visibility = ViewStates.Visible;
                    btnGeoTag.Visibility = ViewStates.Invisible;
                    imgBtnGeoTag.Visibility = ViewStates.Invisible;
                    btnNext.Visibility = ViewStates.Invisible;

                    ivPickModeSwitch.Visibility = ViewStates.Invisible;
                    ivPickModeIcon.Visibility = ViewStates.Invisible;
                    ivPickModeBase.Visibility = ViewStates.Invisible;
                    btnPickMode.Visibility = ViewStates.Invisible;

                    btnRestart.Visibility = ViewStates.Invisible;
                    imgBtnRestart.Visibility = ViewStates.Invisible;

                    TopMarginAnimation animation = new TopMarginAnimation(albumsList, 0);
                    animation.Duration = 500;
                    animation.AnimationEnd += delegate
                    {
                        if (Handle == IntPtr.Zero || IsDestroyed)
                        {
                            return;
                        }
                        TouchEnabled = true;
                    };
                    albumsList.StartAnimation(animation);

                }
                else
                {
                    AlbumsVisible = false;
                    // With no album open (-1), the mode and navigation controls stay hidden.
                    if (selectedAlbum >= 0)
                    {
                        ivPickModeSwitch.Visibility = ViewStates.Visible;
                        ivPickModeIcon.Visibility = ViewStates.Visible;
                        ivPickModeBase.Visibility = ViewStates.Visible;
                        btnPickMode.Visibility = ViewStates.Visible;
                        if (PickerSelection.HasFirst)
                        {
                            btnRestart.Visibility = ViewStates.Visible;
                            imgBtnRestart.Visibility = ViewStates.Visible;
                        }
                        if (PickerSelection.HasLast)
                        {
                            btnNext.Visibility = ViewStates.Visible;
                        }

                        btnGeoTag.Visibility = ViewStates.Visible;
                        // The checkbox image is shown only if the album has geotagged photos; the
                        // text button is always shown.
                        imgBtnGeoTag.Visibility = Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumImgsPerSectionGeo.Count > 0 ? 
                            ViewStates.Visible : ViewStates.Invisible;
                        btnAlbums.SetText(GetAlbumNameToDisplay(Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumName), TextView.BufferType.Spannable);
                    }
                    else
                    {
                        btnAlbums.SetText("                                              ", TextView.BufferType.Spannable);
                    }

                    // Slides back to minus the current height, the same parked position
                    // HandleAlbumsListLayoutChange set up.
                    TopMarginAnimation albumsAnimation = new TopMarginAnimation(albumsList, albumsList.Height * -1);
                    albumsAnimation.AnimationEnd += delegate
                    {
                        if (Handle == IntPtr.Zero || IsDestroyed)
                        {
                            return;
                        }
                        TouchEnabled = true;
                        albumsList.Visibility = ViewStates.Invisible;
                    };


                    albumsAnimation.Duration = 500;
                    albumsList.StartAnimation(albumsAnimation);
                }
                // Whichever branch ran, the current title is set again as Spannable.
                btnAlbums.SetText(btnAlbums.Text, TextView.BufferType.Spannable);
            }
            catch (Exception err)
            {
                TouchEnabled = true;
                Analytics.SendBtnClickError("HandleBtnAlbumsClick", err);
            }

        }

        /// <summary>
        /// If a switch slide is still running, it is stopped and the margin for the current mode
        /// (0, or 51/66 dp) is written directly.
        /// </summary>
        private void ClearSwitchAnimation()
        {
            if (ivPickModeSwitch.Animation != null)
            {
                ivPickModeSwitch.ClearAnimation();
                int marginLeft = PickerSelection.SinglePhotoSelectMode ? 0 : Quavorix.DpiToPixels(IsLargeLayout ? 66 : 51);
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)ivPickModeSwitch.LayoutParameters;
                layoutParams.LeftMargin = marginLeft;
                ivPickModeSwitch.LayoutParameters = layoutParams;
            }
        }

        /// <summary>
        /// Clears the bitmaps of the visible photo rows. AddAdapter calls it before ending an old
        /// adapter.
        /// </summary>
        private void RemoveSelections()
        {
            PhotoLineView.ClearVisibleBitmaps();
        }

        /// <summary>
        /// Clears the selection, flips geoTaggedOnly and rebuilds the picker for the same album.
        /// The styling is chosen from the value before the flip: turning the filter off gives gray
        /// text with select_off, and turning it on gives blue text with select_on.
        /// </summary>
        private void HandleBtnGeoTagClick(object sender, EventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }

                Restart();
                if (geoTaggedOnly)
                {
                    btnGeoTag.SetTextColor(ZaltenexColors.Gray);
                    imgBtnGeoTag.SetImageResource(Resource.Drawable.select_off);
                    imgBtnGeoTag.Visibility = ViewStates.Visible;
                    btnGeoTag.SetText(QuavorixStrings.GEOTAGGED_ONLY, TextView.BufferType.Normal);
                    btnGeoTag.SetPadding(0, 0, geoPadding, 0);
                }
                else
                {
                    btnGeoTag.SetTextColor(ZaltenexColors.Blue);
                    imgBtnGeoTag.SetImageResource(Resource.Drawable.select_on);
                    imgBtnGeoTag.Visibility = ViewStates.Visible;
                    btnGeoTag.SetText(QuavorixStrings.GEOTAGGED_ONLY, TextView.BufferType.Normal);
                    btnGeoTag.SetPadding(0, 0, geoPadding, 0);
                }
                geoTaggedOnly = !geoTaggedOnly;
                AddAdapter(Quavorix.ClusterMan.AlbumsData[selectedAlbum]);
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleBtnGeoTagClick", err);
            }
        }

        /// <summary>
        /// Opens the album at e.Position. It clears the selection, turns the geo filter on only
        /// when the album has geotagged photos, builds the picker adapter, sets the title, slides
        /// the albums list away and shows the controls. It is called for real taps and for
        /// synthetic clicks, and it relies on AlbumsData and the albums adapter sharing positions.
        /// </summary>
        private void HandleItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }
                TouchEnabled = false;
                ClearSelection();

                // Example: an album whose geotagged section list is empty starts in all-photos
                // mode, with the geo button disabled.
                geoTaggedOnly = Quavorix.ClusterMan.AlbumsData[e.Position].AlbumImgsPerSectionGeo.Count > 0;
                if (!geoTaggedOnly)
                {
                    // The popup tells that the camera roll (album 0) has no geotagged photos. It
                    // is shown only until the user dismisses it, which records hint 3.
                    if (e.Position == 0 && !HintDB.WasHintRemoved(3))
                    {
                        Analytics.Send("CameraRollInfo", "NoGeographicDataInPhotos", null);
                        ShowMsgPopup(QuavorixStrings.NO_GEO_INFO, QuavorixStrings.ENABLE_LOCATIONS, () =>
                        {
                            HintDB.InsertRemovedHint(3);
                        });
                    }

                    // Without geotagged photos the filter cannot be switched on, so the button
                    // shows NOT_GEOTAGGED with 15 dp padding and is not clickable.
                    btnGeoTag.SetTextColor(ZaltenexColors.Gray);
                    imgBtnGeoTag.SetImageBitmap(null);
                    imgBtnGeoTag.Visibility = ViewStates.Invisible;
                    btnGeoTag.SetText(QuavorixStrings.NOT_GEOTAGGED, TextView.BufferType.Normal);
                    btnGeoTag.SetPadding(0, 0, Quavorix.DpiToPixels(15), 0);
                    btnGeoTag.Clickable = false;
                }
                else
                {
                    btnGeoTag.SetTextColor(ZaltenexColors.Blue);
                    imgBtnGeoTag.SetImageResource(Resource.Drawable.select_on);
                    imgBtnGeoTag.Visibility = ViewStates.Visible;
                    btnGeoTag.SetText(QuavorixStrings.GEOTAGGED_ONLY, TextView.BufferType.Normal);
                    btnGeoTag.SetPadding(0, 0, geoPadding, 0);
                    btnGeoTag.Clickable = true;
                }

                AddAdapter(Quavorix.ClusterMan.AlbumsData[e.Position]);

                btnAlbums.Text = GetAlbumNameToDisplay(Quavorix.ClusterMan.AlbumsData[e.Position].AlbumName); 

                // On the first call the list has already been parked and hidden, so the method
                // only records that later calls must animate. In both branches, TouchEnabled
                // (cleared above) is set again, immediately or when the animation ends.
                if (albumsHiddenAtStartup)
                {
                    TopMarginAnimation animation = new TopMarginAnimation(albumsList, albumsList.Height * -1);
                    animation.Duration = 500;
                    animation.AnimationEnd += delegate
                    {
                        if (Handle == IntPtr.Zero || IsDestroyed)
                        {
                            return;
                        }
                        albumsList.Visibility = ViewStates.Invisible;
                        TouchEnabled = true;
                    };
                    albumsList.StartAnimation(animation);
                }
                else
                {
                    albumsHiddenAtStartup = true;
                    TouchEnabled = true;
                }

                AlbumsVisible = false;
                ivPickModeSwitch.Visibility = ViewStates.Visible;
                ivPickModeIcon.Visibility = ViewStates.Visible;
                ivPickModeBase.Visibility = ViewStates.Visible;
                btnPickMode.Visibility = ViewStates.Visible;
                if (PickerSelection.HasFirst)
                {
                    btnRestart.Visibility = ViewStates.Visible;
                    imgBtnRestart.Visibility = ViewStates.Visible;

                }
                if (PickerSelection.HasLast)
                {
                    btnNext.Visibility = ViewStates.Visible;
                }
                // Assigned late in the method, so an exception in the steps above leaves the
                // previous album index in place.
                selectedAlbum = e.Position;
                btnGeoTag.Visibility = ViewStates.Visible;
                imgBtnGeoTag.Visibility = Quavorix.ClusterMan.AlbumsData[selectedAlbum].AlbumImgsPerSectionGeo.Count > 0 ?
                    ViewStates.Visible : ViewStates.Invisible;
                rlClustering.Visibility = ViewStates.Invisible;
            }
            catch (Exception err)
            {
                TouchEnabled = true;
                Analytics.SendBtnClickError("HandleItemClick", err);
            }
        }

        /// <summary>
        /// Replaces the cluster manager's ALL_PHOTOS name with the localized
        /// QuavorixStrings.ALL_PHOTOS; every other name is returned unchanged.
        /// </summary>
        private string GetAlbumNameToDisplay(string albumName)
        {
            if(albumName == AlbumClusterManager_android.ALL_PHOTOS)
            {
                return QuavorixStrings.ALL_PHOTOS;
            }
            else
            {
                return albumName;
            }
        }


        /// <summary>
        /// Swaps the picker's adapter. The old one loses its ItemWasSelected handler, the visible
        /// bitmaps are cleared and End is called on it. A new ImageAdapter is built from the screen
        /// width and album data, and receives the handler and IsLargeLayout. Passing null only
        /// tears the old adapter down.
        /// </summary>
        private void AddAdapter(AlbumData albumData)
        {
            if (picker.Adapter != null)
            {
                ((ImageAdapter)picker.Adapter).ItemWasSelected -= HandleItemWasSelected;
                RemoveSelections();
                ((ImageAdapter)picker.Adapter).End();
            }
            if (albumData != null)
            {
                picker.Adapter = new ImageAdapter(Quavorix.AndroidContext, screenWidth, albumData);
                ((ImageAdapter)picker.Adapter).ItemWasSelected += HandleItemWasSelected;
                ((ImageAdapter)picker.Adapter).IsLargeLayout = IsLargeLayout;
                // Scrolling friction is doubled compared with the platform default.
                picker.SetFriction(ViewConfiguration.ScrollFriction * 2);
                // Scrolls the picker to its last row.
                picker.SetSelection(picker.Adapter.Count - 1);
            }
        }

        /// <summary>
        /// Copies PickerSelection onto the buttons: Restart is shown once a first photo exists, and
        /// Next once a last photo exists. It is called by adapter events and, with null arguments,
        /// after a mode toggle.
        /// </summary>
        private void HandleItemWasSelected(object sender, EventArgs e)
        {
            try
            {
                if (Handle == IntPtr.Zero || IsDestroyed)
                {
                    return;
                }
                if (PickerSelection.HasFirst)
                {
                    btnRestart.Visibility = ViewStates.Visible;
                    imgBtnRestart.Visibility = ViewStates.Visible;
                }
                else
                {
                    btnRestart.Visibility = ViewStates.Invisible;
                    imgBtnRestart.Visibility = ViewStates.Invisible;
                }

                if (PickerSelection.HasLast)
                {
                    btnNext.Visibility = ViewStates.Visible;
                }
                else
                {
                    btnNext.Visibility = ViewStates.Invisible;
                }
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleItemWasSelected", err);
            }
        }
        /// <summary>
        /// Clears the selection, settles the switch and closes the screen with the slide-right
        /// transition. On success TouchEnabled stays false, so further taps on the closing screen
        /// are ignored; it is set back only if closing throws.
        /// </summary>
        private void HandleBtnBackClick(object sender, EventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }
                TouchEnabled = false;
                ClearSelection();
                ClearSwitchAnimation();
                Finish();
                this.OverridePendingTransition(Zaltenex.QuavorixSDK_UI.Droid.Resource.Animation.SlideFromPartialLeft, Zaltenex.QuavorixSDK_UI.Droid.Resource.Animation.SlideToRight);
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleBtnBackClick", err);
                TouchEnabled = true;
            }
        }

        /// <summary>
        /// The hardware back key follows the same path as the on-screen back button, including the
        /// TouchEnabled check.
        /// </summary>
        public override void OnBackPressed()
        {
            HandleBtnBackClick(this, null);
        }

        private void HandleBtnRestartClick(object sender, EventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }
                Restart();
            }
            catch (Exception err)
            {
                Analytics.SendBtnClickError("HandleBtnRestartClick", err);
            }
        }

        /// <summary>
        /// Clears PickerSelection and each visible row's selections. The cast assumes every child
        /// of picker is a PhotoLineView, and ChildCount covers only the rows currently laid out.
        /// </summary>
        private void Restart()
        {
            ClearSelection();
            for (int i = 0; i < picker.ChildCount; i++)
            {
                PhotoLineView p = (PhotoLineView)picker.GetChildAt(i);
                p.ClearSelections();
            }
        }

        /// <summary>
        /// Checks the selection against the adapter's current section arrays, builds a new-story
        /// Intent for OpenGlActivity and sends analytics. An out-of-range album or index clears the
        /// selection instead. The start photo must be strictly earlier than the end photo,
        /// otherwise a popup is shown. On success TouchEnabled stays false.
        /// </summary>
        private void HandleBtnNextClick(object sender, EventArgs e)
        {
            try
            {
                if (!TouchEnabled)
                {
                    return;
                }
                TouchEnabled = false;
                List<string> selectedPhotoFiles = new List<string>();
                List<double> lats = new List<double>();
                List<double> lons = new List<double>();

                // Example: with 5 albums, only indexes 0 to 4 pass.
                if (selectedAlbum < 0 || Quavorix.ClusterMan.AlbumsData.Count - 1 < selectedAlbum)
                {
                    Restart();
                    TouchEnabled = true;
                    return;
                }
                AlbumData albumData = Quavorix.ClusterMan.AlbumsData[selectedAlbum];

                ImageAdapter imageAdapter = (ImageAdapter)picker.Adapter;

                List<GeoTimeRecord[]> photosPerSection;
                if (geoTaggedOnly)
                    photosPerSection = imageAdapter.ImgsPerSectionGeo;
                else
                    photosPerSection = imageAdapter.ImgsPerSectionTime;

                // Example: with 3 sections, a LastSection of 3 fails the check and the selection
                // is cleared. The first and last indexes are checked against the lengths of their
                // own sections.
                if (photosPerSection.Count - 1 < PickerSelection.LastSection ||
                    photosPerSection[PickerSelection.FirstSection].Length - 1 < PickerSelection.FirstIndex ||
                    photosPerSection[PickerSelection.LastSection].Length - 1 < PickerSelection.LastIndex)
                {
                    Restart();
                    TouchEnabled = true;
                    return;
                }

                GeoTimeRecord start = photosPerSection[PickerSelection.FirstSection][PickerSelection.FirstIndex];
                GeoTimeRecord end = photosPerSection[PickerSelection.LastSection][PickerSelection.LastIndex];
                // Equal times are rejected too, so a start and end with the same timestamp produce
                // the START_END_SAME_DATE popup.
                if (start.Time >= end.Time)
                {
                    TouchEnabled = true;
                    ShowMsgPopup(QuavorixStrings.INVALID_SELECTION, QuavorixStrings.START_END_SAME_DATE, null);
                    return;
                }

                foreach (Tuple<int, int> tuple in PickerSelection.SelectedIndexes)
                {
                    // Null entries in a section array are skipped.
                    if (photosPerSection[tuple.Item1][tuple.Item2] != null)
                    {
                        GeoTimeRecord photo = photosPerSection[tuple.Item1][tuple.Item2];
                        selectedPhotoFiles.Add(photo.OriginalName);

                        // Only photos with geography add coordinates, so LATITUDES and LONGITUDES
                        // can be shorter than PHOTOS and are not aligned with it by index.
                        if (photo.HasGeography)
                        {
                            lats.Add(photo.Lat);
                            lons.Add(photo.Long);
                        }
                    }
                }

                float animDuration = 30f;
                Intent i = new Intent(Quavorix.AndroidContext, typeof(Zaltenex.QuavorixSDK_UI.Droid.OpenGlActivity));
                i.PutExtra("NEW_STORY", true);
                i.PutExtra("STORY_ID", -1);
                i.PutExtra("PHOTOS", selectedPhotoFiles.ToArray());
                i.PutExtra("LATITUDES", lats.ToArray());
                i.PutExtra("LONGITUDES", lons.ToArray());
                i.PutExtra("ALBUM", albumData.AlbumName);
                i.PutExtra("GEO_ONLY", geoTaggedOnly);
                i.PutExtra("DURATION", animDuration);
                i.PutExtra("THEME", 4);
                // Dates are passed as DateTime.ToBinary longs, which DateTime.FromBinary turns
                // back into the same values.
                i.PutExtra("START_DATE", photosPerSection[PickerSelection.FirstSection][PickerSelection.FirstIndex].Time.ToBinary());
                i.PutExtra("END_DATE", photosPerSection[PickerSelection.LastSection][PickerSelection.LastIndex].Time.ToBinary());
                i.PutExtra("BRANDED_THEME", string.Empty);
                StartActivity(i);

                DateTime startDate = photosPerSection[PickerSelection.FirstSection][PickerSelection.FirstIndex].Time;
                DateTime endDate = photosPerSection[PickerSelection.LastSection][PickerSelection.LastIndex].Time;

                ClearSwitchAnimation();
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("Count", selectedPhotoFiles.Count.ToString());
                // Example: a start and end 36 hours apart give "1.5". The decimal separator
                // follows the current culture.
                dic.Add("dt", (endDate - startDate).TotalDays.ToString("0.0"));
                dic.Add("FromNow_dt", (DateTime.Now - endDate).TotalDays.ToString("0.0"));
                dic.Add("Start", startDate.ToShortDateString());
                dic.Add("End", endDate.ToShortDateString());
                dic.Add("MODE", PickerSelection.SinglePhotoSelectMode ? "SINGLE" : "TIMEFRAME");
                Analytics.Send("Picker", "Image Selection", dic);
            }
            catch (Exception err)
            {
                // On any failure, the selection and rows are cleared before the error is reported
                // and touch is re-enabled.
                Restart();
                Analytics.SendBtnClickError("HandleBtnNextClick", err);
                TouchEnabled = true;
            }
        }

    }
}
