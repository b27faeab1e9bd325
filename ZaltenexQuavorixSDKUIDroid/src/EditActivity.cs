/*
 * Runs an editing screen for a story timeline that another screen passes in through intent extras,
 * mostly as paths of serialized temp files. OnCreate rebuilds the timeline, a clustering manager
 * over the original records, the map tile reader and the settings. OnResume, or
 * OnRestoreInstanceState after a restore, binds the timeline to a list adapter. Tapping a photo
 * chapter opens the photo editor, and tapping any other entry opens the label editor;
 * OnActivityResult applies what they return. Emptying a photo chapter starts an asynchronous
 * reclustering whose state, progress, map and title events rebuild the timeline and the adapter.
 * Done returns the edited timeline and any new clustering, while Back cancels; the static
 * TouchEnabled flag blocks a second tap while one is being handled.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;

using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations.Easy;
using Zaltenex.Storytelling.SpaceTime.Photo;
using Zaltenex.Storytelling.SpaceTime.TimeDelegation;

using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK.IO;

using Zaltenex.Serialization;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.DataMining.SpaceTimeClustering;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;

using Zaltenex.ContextualData.Social;
using Zaltenex.Core.Threading;
using Zaltenex.OpenGL.Extensions.Maps;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	/// <summary>
	/// Portrait screen without a title bar; its state lives in the fields below and in the static
	/// TouchEnabled and ShouldDrawLines flags.
	/// </summary>
	[Activity(Label = "EditActivity",Theme="@android:style/Theme.NoTitleBar",ScreenOrientation=ScreenOrientation.Portrait)]			
	public class EditActivity : QuavorixActivity
	{
		//********************* ATTRIBUTES
    
		//activity constants
		const int EDIT_PHOTOS_ACTIVITY = 1;
		const int EDIT_LABEL_ACTIVITY = 2;
		
		private Button btnBack;
		private Button btnDone;
        private ListView lvTimeline;        
		private RelativeLayout rlReclustering;
		private ProgressBar pbReclustering;
		private ImageButton imgBtnBack;
        
		/// <summary>
		/// Story length in seconds, read from the intent and turned into a TimeSpan when a
		/// reclustered timeline is built.
		/// </summary>
		private float duration;
		/// <summary>
		/// Clustering rebuilt in OnCreate from the first entry's cluster node and the records file;
		/// a reclustering removes records from the list its Records property returns.
		/// </summary>
		private IClusteringTreeExecutionManager clustering;
		private TimelineAdapter timelineAdapter;

		private AnimationTemplateTimeline timeline;
		/// <summary>
		/// Index of the entry whose editor is open, set on selection and read in OnActivityResult
		/// to know which entry the result belongs to; it is saved and restored with the instance
		/// state.
		/// </summary>
		private int selectedEntry;

		/// <summary>
		/// Side of the square canvas in pixels, used for both width and height of map readers and
		/// templates; OnCreate overwrites the initial value with the CANVAS_WIDTH extra.
		/// </summary>
		private int sizeInPixels =640;
		private int screenWidth;
		private bool hasChanges;
		private bool wasReclustered;
		/// <summary>
		/// True from the start of a reclustering until title creation completes; while set,
		/// OnSaveInstanceState leaves the new clustering out of the saved state.
		/// </summary>
		private bool isReclustering;
		private bool showLocations;
		
		/// <summary>
		/// Null until a reclustering starts; once set, Done returns it and the photo editor
		/// receives its records instead of those of the first clustering.
		/// </summary>
		private IClusteringTreeExecutionManager newCluster;
		/// <summary>
		/// Photos selected before a reclustering, handed to TryToKeepPreviousSelected once the new
		/// timeline exists.
		/// </summary>
		private List<string> selectedPhotos;
		/// <summary>
		/// Tile base URL, image extension and content URLs from the intent, kept so map readers can
		/// be built again after a reclustering.
		/// </summary>
		private string baseUrl;
		private string extension;
		private string[]lstUrls;
		
		/// <summary>
		/// Source of the token given to the clustering and to timeline creation; Back and each new
		/// reclustering cancel it.
		/// </summary>
		private CancellationTokenSource reclusteringCtSrc;
		/// <summary>
		/// Raised in OnCreate and lowered in OnDestroy, so it counts instances whose creation got
		/// that far and that are not yet destroyed.
		/// </summary>
		private static int countInstances = 0;
		private AsyncMapTileReaderAndCompositor mapReader;
		
		/// <summary>
		/// Set when an editor returns without Ok, so the next OnResume skips adapter setup and
		/// invalidation once.
		/// </summary>
		private bool doNothingOnAppear;
		/// <summary>
		/// Set after a restore and cleared in OnActivityResult together with doNothingOnAppear.
		/// </summary>
		private bool activityRestored;
		/// <summary>
		/// Deserialized from the SETTINGS byte array; its UseLocations, ForceChronology, ShowMaps
		/// and ShowDates choose how a reclustering runs.
		/// </summary>
		private StorySettings storySettings = null;
		private int maximumPhotos;

		//********************** PROPERTIES		

		public static bool TouchEnabled { get; set; }
		
		//********************** METHODS
		
		//***************************** INITIALIZATION

		protected override void OnCreate (Bundle bundle)
		{
            try
            {
			    base.OnCreate (bundle);
			
				// This slide-in pairs with the SlideToBottom transition used when Back or Done
				// finishes the screen.
				OverridePendingTransition(Resource.Animation.SlideFromBottom, Resource.Animation.None);
				// TouchEnabled is static, so this resets it for every screen that reads it, not
				// only for this instance.
				TouchEnabled = true;

				EditActivity.countInstances++;
			
                SetContentView (Resource.Layout.EditLayout);

				// The display width in pixels is kept for the TimelineAdapter, which receives it
				// on every rebuild.
				Display display = WindowManager.DefaultDisplay;
				Point size = new Point ();
				display.GetSize (size);
				screenWidth = size.X;
			
				this.btnBack = FindViewById<Button>(Resource.Id.btnBack);
				this.btnBack.Click += HandleBtnBackClick;
              
				this.btnDone = FindViewById<Button> (Resource.Id.btnDone);
				btnDone.Click += new EventHandler (HandleBtnDoneClick);
            
				imgBtnBack = FindViewById<ImageButton>(Resource.Id.imgBtnBack);
				imgBtnBack.Click += HandleBtnBackClick;
			
                this.lvTimeline = FindViewById<ListView>(Resource.Id.lvTimeline);

				// Bottom padding of 7 dp in pixels, doubled on large layouts; with clipping to
				// padding off, rows scroll through the padding instead of being cut at its edge.
				int padding = Quavorix.DpiToPixels(7);
				if(IsLargeLayout)
					padding *= 2;

				lvTimeline.SetPadding(0,0,0,padding);
				lvTimeline.SetClipToPadding(false);

                rlReclustering = FindViewById<RelativeLayout>(Resource.Id.rlReclustering);
                pbReclustering = FindViewById<ProgressBar>(Resource.Id.pbReclustering);

                // The reclustering overlay stays hidden until ProcessReclustering shows it.
                rlReclustering.Visibility = ViewStates.Invisible;

                // The TIMELINE extra is a file path, not the timeline itself; the same pattern is
                // used for the records and for results sent back.
                timeline = (AnimationTemplateTimeline)Utils_android.DeserializeFromFile(Intent.Extras.GetString("TIMELINE"));
            
				// The root cluster is read from the first entry, so the timeline must hold at
				// least one entry.
				var rootCluster = timeline.GetEntry(0).AnimationTemplate.ClusterNode;
				var recordsFile = Intent.Extras.GetString("CLUSTERING_RECORDS");
				var records = (List<GeoTimeRecord>)Utils_android.DeserializeFromFile(recordsFile);
				clustering = new SpaceTimeClusteringTree_ExecutionManager(rootCluster, records, Quavorix.UI_ExecutionContext);
				// The clustering options travel as separate extras and are copied onto the rebuilt
				// manager so that it matches the one that built the timeline.
				clustering.ClusteringBy = (ClusteringBy)Intent.Extras.GetInt("CLUSTERING_BY");
				clustering.AtLeastOneNodeClusteringBySpace = Intent.Extras.GetBoolean("CLUSTERING_ONE_SPACE_NODE");
				clustering.OriginalAtLeastOneNodeClusteringBySpace = Intent.Extras.GetBoolean("CLUSTERING_ORIGINAL_ONE_SPACE_NODE");

                showLocations = Intent.Extras.GetBoolean("SHOW_LOCATIONS");
			
				duration = Intent.Extras.GetFloat("DURATION");
				sizeInPixels = Intent.Extras.GetInt("CANVAS_WIDTH");
			
				this.baseUrl = Intent.Extras.GetString("MAPS_READER_BASE_URL");
				this.extension = Intent.Extras.GetString("MAPS_READER_EXTENSION");
				this.lstUrls = Intent.Extras.GetStringArray("MAPS_READER_URLS");
				// The reader is created once here and filled with every URL from the intent; after
				// a reclustering it is replaced by a reader filled from the new timeline.
				mapReader = new AsyncMapTileReaderAndCompositor(Quavorix.UI_ExecutionContext, sizeInPixels, sizeInPixels, 3, new TextureLoader_android(256,256), baseUrl);
				mapReader.TileImageExtension = extension;
            
				foreach (string contentUrl in lstUrls)
				{
					mapReader.Add(contentUrl);
				}			
				
				// Unlike the other payloads, the settings arrive as a byte array inside the extras
				// and are deserialized in memory.
				storySettings = (StorySettings)SerializationTools.DeSerializeBinarySerializer(Intent.Extras.GetByteArray("SETTINGS"));					

                hasChanges = false;
                wasReclustered = false;
			
				// Done stays hidden until an edit or a reclustering makes it visible.
				btnDone.Visibility = ViewStates.Invisible;

                // The static flag is true only when the root cluster's child split relevance is
                // No.
                EditActivity.ShouldDrawLines = timeline.GetEntry(0).AnimationTemplate.ClusterNode.GetChildSplitRelevance() == SplitRelevance.No;
            }
            catch (Exception ex)
            {
                // The exception is reported, the thread waits two seconds, and the exception is
                // rethrown, so creation still fails.
                Analytics.SendBtnClickError("EditActivity.OnCreate", ex);
                Thread.Sleep(2000);
                throw;
            }
        }

		/// <summary>
		/// Static and volatile, so one value is shared by all instances and every thread reads the
		/// latest write.
		/// </summary>
		internal static volatile bool ShouldDrawLines = false;	

		//***************************** EVENT HANDLERS

		void HandleBtnBackClick (object sender, EventArgs e)
		{
			try
			{
				// Returns when another tap is already being handled, so the screen is finished
				// only once.
				if(!TouchEnabled)
					return;
				
				// Detaching both handlers first keeps late clustering events from reaching a
				// finishing screen; newCluster is cleared as well.
				if(newCluster!=null)
				{ 
					newCluster.ProgressChanged -= HandleProgressChanged;
					newCluster.AsyncClusteringTree_StateChanged -= HandleAsyncSpaceTimeClusteringTree_StateChanged;
					newCluster = null;
				}
				
				if(reclusteringCtSrc!=null)
				{
					// Cancelling stops a running reclustering and the timeline creation that
					// shares its token.
					reclusteringCtSrc.Cancel();
					reclusteringCtSrc = null;
				}
				
				// TouchEnabled stays false after finishing; only an OnResume or the catch below
				// sets it back.
				TouchEnabled = false;
				
				// Canceled tells the caller to keep its own timeline; no intent data is returned
				// on this path.
				this.SetResult(Result.Canceled);   
				Finish();       
				OverridePendingTransition(Resource.Animation.None, Resource.Animation.SlideToBottom);
			}
            catch (Exception ex)
            {
                // On failure the screen stays open and touch is re-enabled so the user can try
                // again.
                Analytics.SendBtnClickError("HandleBtnBackClick", ex);	
				TouchEnabled = true;			
			}
		}
	  
		public override void OnBackPressed ()
		{
			// The hardware back key takes the same path as both back buttons, with null event
			// arguments.
			HandleBtnBackClick(this, null);
		}
	  	
		async void HandleBtnDoneClick(object sender, EventArgs e)
		{
			try
			{	
				// The cache space check runs before the touch guard, so a failing check leaves
				// TouchEnabled unchanged.
				if (!NotifyUser_EnoughSpaceInCacheFolder ("Edit"))
					return;
				
				if(!TouchEnabled)
					return;
				
				// Touch stays disabled across the awaits below, so no other tap starts while the
				// metadata is read.
				TouchEnabled = false;

				Intent returnIntent = new Intent ();				
				// The returned timeline is the adapter's timeline with photo durations redefined
				// from the duration of its last entry, so the timeline must not be empty.
				AnimationTemplateTimeline returnTimeline = timelineAdapter.Timeline.RedefinePhotoDuration(timelineAdapter.Timeline.GetEntry(timelineAdapter.Timeline.Count - 1).Duration);

				var imageReader = new ImageFeaturesAsyncReader_Android (null);
				// The metadata read is awaited without cancellation and with a fresh pause token,
				// so nothing here stops it before the result is set.
				await returnTimeline.AddPhotoMetaInformation(imageReader, CancellationToken.None, new PauseTokenSource().Token);

				returnTimeline.UpdatePOIsInMapEntries ();
				
				// Empty entries are removed only from the copy being returned, and the returned
				// flag tells the caller whether that changed the data set.
				bool dataSetChanged = returnTimeline.RemoveTimelineEmptyEntries();
				returnIntent.PutExtra ("TIMELINE", Utils_android.SerializeToTempFile("Timeline.intent", returnTimeline));
				returnIntent.PutExtra ("DATASET_CHANGED", dataSetChanged);
				if(newCluster != null)
				{
					// The manager is copied field by field into a ProcessedClusterTree, the same
					// set of fields OnSaveInstanceState saves, and sent as a temp file path.
					ProcessedClusterTree newCluster2 = new ProcessedClusterTree ();
					newCluster2.BaseNode = newCluster.BaseNode;
					newCluster2.AlwaysSameClusteringType = newCluster.AlwaysSameClusteringType;
					newCluster2.ClusteringBy = newCluster.ClusteringBy;
					newCluster2.ForceChronology = newCluster.ForceChronology;
					newCluster2.Records = newCluster.Records;
					newCluster2.AtLeastOneNodeClusteringBySpace = newCluster.AtLeastOneNodeClusteringBySpace;
					newCluster2.OriginalAtLeastOneNodeClusteringBySpace = newCluster.OriginalAtLeastOneNodeClusteringBySpace;
					returnIntent.PutExtra ("NEWCLUSTER", Utils_android.SerializeToTempFile("NewCluster.intent", newCluster2));
				}
				else
				{
					// An empty NEWCLUSTER extra tells the caller that no reclustering took place.
					returnIntent.PutExtra ("NEWCLUSTER", string.Empty);
				}

				this.SetResult(Result.Ok, returnIntent);
				
				Analytics.Send("Edit", "Done");			
                
				// Handlers are detached after the result is set, so a late event cannot alter the
				// screen while it finishes.
				if(newCluster!=null)
				{ 
					newCluster.ProgressChanged -= HandleProgressChanged;
					newCluster.AsyncClusteringTree_StateChanged -= HandleAsyncSpaceTimeClusteringTree_StateChanged;
					newCluster = null;
				}
				
				Finish();       
				OverridePendingTransition(Resource.Animation.None, Resource.Animation.SlideToBottom);
			}
            catch (Exception ex)
            {
                // Any failure leaves the screen open and touch re-enabled.
                Analytics.SendBtnClickError("SendBtnClickError", ex);
                TouchEnabled = true;
			}
		}
        
        protected override void OnStop ()
		{
			base.OnStop ();
		}
        
		protected override void OnDestroy ()
		{			
			// Drawables are unbound from the root layout before the views are disposed.
			var layout = FindViewById<LinearLayout>(Resource.Id.editLayout);
			Quavorix.UnbindDrawables(layout);
			layout.Dispose();
			
			// The adapter is detached and ended only if one was built, because OnResume may never
			// have run.
			if(this.timelineAdapter != null)
			{
				((TimelineAdapter)lvTimeline.Adapter).ItemWasSelected -= HandleItemWasSelected;
				this.timelineAdapter.End();
				this.lvTimeline.Adapter = null;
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
			
			if (imgBtnBack != null)
			{
				imgBtnBack.Click -= HandleBtnBackClick;
				imgBtnBack.Dispose();
			}
			
			if(lvTimeline != null)
			{				
				lvTimeline.Dispose();
			}	
		
			if(rlReclustering != null)
			{				
				rlReclustering.Dispose();
			}	
			
			if(pbReclustering != null)
			{				
				pbReclustering.Dispose();
			}				

			// Only the event handlers are detached here; the clustering itself is neither
			// cancelled nor disposed.
			if(newCluster != null)
			{
				newCluster.ProgressChanged -= HandleProgressChanged;
				newCluster.AsyncClusteringTree_StateChanged -= HandleAsyncSpaceTimeClusteringTree_StateChanged;
			}
		
			// A full collection is forced after the Java views are disposed.
			System.GC.Collect();			

			EditActivity.countInstances--;
            base.OnDestroy();
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			
			// Touch is re-enabled on every return to the screen, which also ends the block set by
			// a tap that opened an editor.
			TouchEnabled = true;
			
			// After a cancelled editor the adapter already shows the right data, so setup and
			// invalidation are skipped once and the flag is cleared.
			if(doNothingOnAppear)
			{
				doNothingOnAppear = false;
				return;
			}

			// The adapter is built once; when OnRestoreInstanceState has already built it, this
			// block is skipped.
			if(this.timelineAdapter == null)
			{
				this.timelineAdapter = new TimelineAdapter (Quavorix.AndroidContext, screenWidth, showLocations, timeline);
				this.timelineAdapter.IsLargeLayout = IsLargeLayout;
				this.lvTimeline.Adapter = timelineAdapter;
				
				((TimelineAdapter)lvTimeline.Adapter).ItemWasSelected += HandleItemWasSelected; 
			}

			// Redraws the visible rows so that changes made by OnActivityResult are shown.
			this.lvTimeline.InvalidateViews ();
			
			Analytics.SendScreenEvent (this.GetType().ToString());
		}

		void HandleItemWasSelected (object sender, EntrySelectedEventArgs e)
		{
			try
			{
			// Returns when the Java peer is gone or the activity is destroyed, since events can
			// arrive after teardown.
			if(Handle == System.IntPtr.Zero || this.IsDestroyed)
				return;
			
			if (!NotifyUser_EnoughSpaceInCacheFolder ("Edit"))
				return;

			if(!TouchEnabled)
				return;
			
			TouchEnabled = false;
			
			// The index is kept so that OnActivityResult can apply the editor's result to this
			// entry.
			selectedEntry = e.Index;

			// Photo chapters of either kind open the photo editor; every other entry type opens
			// the label editor in the else branch.
			if (e.Entry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || e.Entry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe) 
			{
				int totalSelected = 0;
				for (TemplateAnimationEntry i = timeline.GetEntry(0); i != null; i = i.NextEntry) 
				{
					if (i.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || i.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe) 
					{
						// Totals the photos already selected across all photo chapters, so the photo
						// editor can weigh a change against the ideal and maximum counts sent with
						// it.
						totalSelected += i.Photos.Length;
					}
				}

				var photosActivity = new Intent (Quavorix.AndroidContext, typeof(EditPhotosActivity));
				
				// Photo chapters left without photos are skipped in both directions, so chapters the
				// user emptied count as merged into their neighbours.
				var prevEntry = e.Entry.PreviousEntry;
				while(prevEntry != null && 
					(prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
					&& prevEntry.Photos.Length == 0) 
				{
					prevEntry = prevEntry.PreviousEntry;
				}//to detect user merged days
				
				var nextEntry = e.Entry.NextEntry;
				while(nextEntry != null && 
					(nextEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || nextEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
					&& nextEntry.Photos.Length == 0) 
				{
					nextEntry = nextEntry.NextEntry;
				}//to detect user merged days

				// For example, a lone photo chapter between two map entries gets true, while one
				// next to another photo chapter that still has photos gets false.
				bool selectionLimit;
				// The chapter is limited to a full selection only when no photo chapter with photos
				// exists on either side of it.
				if (prevEntry != null && (prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe) || 
				    nextEntry != null && (nextEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || nextEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)) 
				{
					selectionLimit = false;
				} 
				else 
				{
					selectionLimit = true;
				}

				prevEntry = e.Entry.PreviousEntry;
				int count = 0;
				string firstDayTitle = string.Empty;
				string lastDayTitle = string.Empty;

				// Walks back through at most the photo chapters holding the two photos before this
				// one, taking the label of the last photo as the first label and of the one before
				// it as the second.
				while (prevEntry != null && (prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe) && count<2) 
				{
					// Example: if the previous chapter holds photos A, B and C, the first label
					// comes from C and the second from B, and count becomes 3, ending the walk. If
					// it holds only D, D gives the first label, count is 1, and the last photo of
					// the chapter before gives the second. Only the first line of a MiddleTitle is
					// used.
					if(prevEntry.Photos.Length>1)
					{
						if (count == 0)
						{
							if (prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle != null)
								firstDayTitle = prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle[0];
							
							if (prevEntry.Photos[prevEntry.Photos.Length - 2].MiddleTitle != null)
								lastDayTitle = prevEntry.Photos[prevEntry.Photos.Length - 2].MiddleTitle[0];
						} 
						else 
						{
							if (prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle != null)
								lastDayTitle = prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle[0];
						}
					}
					else if(prevEntry.Photos.Length>0)
					{
						if (count == 0 && prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle!=null)
							firstDayTitle = prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle[0];
						else if (prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle!=null)
							lastDayTitle = prevEntry.Photos[prevEntry.Photos.Length - 1].MiddleTitle[0];
					}
									
					count+=prevEntry.Photos.Length;
					prevEntry = prevEntry.PreviousEntry;
				}

				int countR = 0;
				// Example: if the chapters before this one are empty and a later chapter holds 4
				// photos, countR reaches 4 after the forward walk and canDelete is true.
				bool canDelete=false;					
			
				prevEntry = e.Entry.PreviousEntry;
				// The chapter may be deleted only if at least one photo remains in some other photo
				// chapter before or after it; the walks stop at the first one found.
				while (prevEntry != null && countR < 1) 
				{
					if (prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || prevEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe) 
					{
						countR += prevEntry.Photos.Length;
					}
					
					prevEntry = prevEntry.PreviousEntry;
				}
				
				nextEntry = e.Entry.NextEntry;
				while (nextEntry != null && countR < 1) 
				{
					if (nextEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || nextEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe) 
					{
						countR += nextEntry.Photos.Length;
					}
					
					nextEntry = nextEntry.NextEntry;
				}

				if (countR >= 1)
					canDelete = true;
				
				// The time scale is taken from the span of the root cluster, reached by walking
				// parents up from the entry's node.
				var entryCluster = e.Entry.AnimationTemplate.ClusterNode;
				while(entryCluster.Parent != null)
				{
					entryCluster = entryCluster.Parent;
				}
				var timeScale = TimelineTitleCreation_V1_0.GetTimeScale(entryCluster.Cluster.MaxDate - entryCluster.Cluster.MinDate);
				
				// Time is shown whenever locations are off, or when the title rules say this
				// slideshow shows time; otherwise the map level comes from the previous map's tag.
				var showTime = !showLocations || TimelineTitleCreation_V1_0.ShowTimeInPhotoSlideShow(e.Entry);
				var mapLevel = FieldNames.Time;
				if (!showTime) 
				{
					//was showingLocation in timeline intro
					//need to get the previous map to set the level
					var previousMap = TimelineTitleCreation_V1_0.GetPreviousMapInTimeline(e.Entry);
					// Only a tag that is a FieldNames value is used; anything else leaves the
					// level at Time.
					if (previousMap != null && previousMap.Tag != null && previousMap.Tag is FieldNames)
						mapLevel = (FieldNames)previousMap.Tag;
				}
				
				// The photos go as a temp file path, while labels, flags and indexes go directly
				// in the extras.
				photosActivity.PutExtra ("ENTRY_PHOTOS", Utils_android.SerializeToTempFile("EntryPhotos.intent", e.Entry.Photos));
				photosActivity.PutExtra ("FULL_CHAPTER", selectionLimit);
				photosActivity.PutExtra ("LAST_LABEL", firstDayTitle);
				photosActivity.PutExtra ("UNLAST_LABEL", lastDayTitle);
				photosActivity.PutExtra ("CAN_DELETE_CLUSTER", canDelete);
				photosActivity.PutExtra ("INDEXES_FROM_ALL_RECORDS", e.Entry.AnimationTemplate.ClusterNode.Cluster.ClusterRecordsIndexesFromOriginalData);
				
				photosActivity.PutExtra ("TIME_SCALE", (int) timeScale);
			
				photosActivity.PutExtra ("SHOW_TIME", showTime);
				photosActivity.PutExtra ("MAP_LEVEL", (int) mapLevel);
				
				// After a reclustering the editor must see the reduced record list, so it gets the
				// new clustering's records.
				if(newCluster != null)
                {
					photosActivity.PutExtra ("RECORDS", Utils_android.SerializeToTempFile("Records.intent", this.newCluster.Records));
				}
                else
                {
					photosActivity.PutExtra ("RECORDS", Utils_android.SerializeToTempFile("Records.intent", this.clustering.Records));
				}
				
                photosActivity.PutExtra ("USE_LOCATIONS", storySettings.UseLocations);
				
				// Together with TOTAL_SELECTED, these let the photo editor compare a new selection
				// with the timeline-wide ideal and maximum counts.
				photosActivity.PutExtra ("IDEAL_NUM_PHOTOS", timeline.IdealPhotosSelected);
				photosActivity.PutExtra ("MAX_PHOTOS", timeline.MaxPhotosSelected);
				photosActivity.PutExtra ("TOTAL_SELECTED", totalSelected);

				// The result comes back in OnActivityResult under EDIT_PHOTOS_ACTIVITY.
				this.StartActivityForResult (photosActivity, EditActivity.EDIT_PHOTOS_ACTIVITY);
			} else 
			{
				var locReader = new LocationInfoReader_Android(Quavorix.UI_ExecutionContext, Quavorix.AndroidContext);
				var minDate = e.Entry.AnimationTemplate.ClusterNode.Cluster.MinDate;
				var maxDate = e.Entry.AnimationTemplate.ClusterNode.Cluster.MaxDate;

				List<GeoTimeRecord> POIList = null;	
				// A missing POI list stays null rather than becoming an empty list when passed to
				// the suggestions.
				if(e.Entry.POIList != null)
					POIList = e.Entry.POIList.ToList();

				// Suggestions come from the entry's POIs, its type and the date range of its
				// cluster.
				var suggestions = Zaltenex.QuavorixSDK.Suggestions.GetSuggestionsForEntry(POIList, e.Entry.TemplateAnimationType, locReader, minDate, maxDate);
		
				var labelIntent = new Intent (Quavorix.AndroidContext, typeof(EditLabelTextActivity));
				// The entry's current three title parts and whether the user wrote them go with
				// the suggestions, so the label editor can start from them.
				labelIntent.PutExtra ("SUGGESTIONS", suggestions.ToArray ());
				labelIntent.PutExtra ("TYPE", (int)e.Entry.TemplateAnimationType);
				labelIntent.PutExtra ("UPPER", e.Entry.UpperTitle);
				labelIntent.PutExtra ("MIDDLE", e.Entry.MiddleTitle);
				labelIntent.PutExtra ("LOWER", e.Entry.LowerTitle);
				labelIntent.PutExtra ("USER_TITLE", e.Entry.IsUserTitle);

				// Only calendar entries get an icon resource; this reads the parent cluster, so a
				// calendar entry's node needs a parent.
				if (e.Entry.TemplateAnimationType == TemplateAnimationType.CalendarFromTimeframe) 
				{
					// For a calendar chapter the icon depends on whether its parent cluster spans
					// hours or longer.
					TimeScale timeScale = TimelineTitleCreation_V1_0.GetTimeScale(e.Entry.AnimationTemplate.ClusterNode.Parent.Cluster.MaxDate - e.Entry.AnimationTemplate.ClusterNode.Parent.Cluster.MinDate);
					if (timeScale == TimeScale.ShortTime) 
					{
						labelIntent.PutExtra ("RES_ID", Resource.Drawable.calendar_hours);
					} 
					else 
					{
						labelIntent.PutExtra ("RES_ID", Resource.Drawable.calendar_days);
					}
				}

				// The result comes back in OnActivityResult under EDIT_LABEL_ACTIVITY.
				this.StartActivityForResult (labelIntent, EditActivity.EDIT_LABEL_ACTIVITY);
			}		
			}
            catch (Exception ex)
            {
                Analytics.SendBtnClickError("HandleItemWasSelected", ex);
				TouchEnabled = true;
			}
		}
        
        #region OnSaveInstanceState methods
        protected override void OnSaveInstanceState(Bundle outState)
        {
			base.OnSaveInstanceState (outState);
			
			outState.PutInt ("SELECTED_ENTRY", this.selectedEntry);
			// The selected index, the timeline, Done's state and a finished new clustering are
			// saved; a reclustering in progress is not part of the saved state.
			outState.PutByteArray("TIMELINE", SerializationTools.SerializeBinarySerializer(this.timeline));
			// Done's visibility is saved because it is the only view state here that records
			// whether edits exist.
			outState.PutBoolean("DONE_VISIBLE", btnDone.Visibility == ViewStates.Visible);
			if(newCluster != null && !isReclustering)
			{
				// The in-progress check above keeps a half-built clustering out of the bundle.
				outState.PutByteArray("NEWCLUSTER", SerializationTools.SerializeBinarySerializer(new ProcessedClusterTree { BaseNode = newCluster.BaseNode, AlwaysSameClusteringType = newCluster.AlwaysSameClusteringType, ClusteringBy = newCluster.ClusteringBy, ForceChronology = newCluster.ForceChronology, Records = newCluster.Records, AtLeastOneNodeClusteringBySpace = newCluster.AtLeastOneNodeClusteringBySpace, OriginalAtLeastOneNodeClusteringBySpace = newCluster.OriginalAtLeastOneNodeClusteringBySpace }));
			}
        }
        #endregion
		
        #region OnRestoreInstanceState methods
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            try
            {
			    base.OnRestoreInstanceState(savedInstanceState);

			    // The restored index matches the saved timeline, so a pending editor result still
			    // applies to the right entry.
			    selectedEntry = savedInstanceState.GetInt("SELECTED_ENTRY");
			    // The timeline, a finished new clustering and Done's state are restored from the
			    // bundle; the first clustering and the settings are rebuilt in OnCreate from the
			    // launching intent.
			    timeline = (AnimationTemplateTimeline)SerializationTools.DeSerializeBinarySerializer(savedInstanceState.GetByteArray("TIMELINE"));
				// The key is absent when no finished clustering was saved, and newCluster then
				// stays null.
				if(savedInstanceState.GetByteArray("NEWCLUSTER") != null)
				{
					newCluster = new SpaceTimeClusteringTree_ExecutionManager((ProcessedClusterTree)SerializationTools.DeSerializeBinarySerializer(savedInstanceState.GetByteArray("NEWCLUSTER")), Quavorix.UI_ExecutionContext);
				}
				btnDone.Visibility = savedInstanceState.GetBoolean("DONE_VISIBLE") ? ViewStates.Visible : ViewStates.Invisible;

				// Marks the restore so that OnActivityResult can clear a doNothingOnAppear it sets
				// afterwards.
				activityRestored = true;
			
			    // Building the adapter here makes the OnResume that follows skip its own setup.
			    if (this.timelineAdapter == null)
			    {
				    this.timelineAdapter = new TimelineAdapter (Quavorix.AndroidContext, screenWidth, showLocations, timeline);
					this.timelineAdapter.IsLargeLayout = IsLargeLayout;
				    this.lvTimeline.Adapter = timelineAdapter;
				    ((TimelineAdapter)lvTimeline.Adapter).ItemWasSelected += HandleItemWasSelected; 
			    }
            }
            catch (Exception ex)
            {
                // As in OnCreate, the exception is reported, the thread waits two seconds, and the
                // exception is rethrown.
                Analytics.SendBtnClickError("EditActivity.OnRestoreInstanceState", ex);
                Thread.Sleep(2000);
                throw;
            }
        }
        #endregion
		
		
        #region OnActivityResult methods
		
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
			base.OnActivityResult (requestCode, resultCode, data);
			
			// Results can arrive for a torn-down instance, and then they are ignored.
			if(Handle == System.IntPtr.Zero || this.IsDestroyed)
				return;
			
			switch(requestCode)
			{
				case EDIT_PHOTOS_ACTIVITY:
				{
					if(resultCode == Result.Ok)
					{
						// RECLUSTER marks that the user emptied the chapter; a reclustering then
						// replaces the timeline instead of updating one entry.
						bool recluster = data.Extras.GetBoolean("RECLUSTER");
						
						if(recluster)
						{
							ProcessReclustering(timeline.GetEntry(selectedEntry));
						}
						else
						{
							// Without reclustering, only the selected entry's photos are replaced,
							// from a file whose path the editor returns.
							var photos = (PhotoInformation[])Utils_android.DeserializeFromFile(data.Extras.GetString("ENTRY_PHOTOS"));
						
							if(this.lvTimeline.Adapter != null)
							{
								this.timelineAdapter.SetEntryPhotosAt(photos, selectedEntry);
							}
						
							this.btnDone.Visibility = ViewStates.Visible;
						}
						
						// Both Ok paths set hasChanges; on the reclustering path Done becomes
						// visible only when title creation completes.
						hasChanges = true;
					}
					else
					{
						// A cancelled editor makes the next OnResume skip its redraw.
						doNothingOnAppear = true;
					}
					
					break;
				}
				
				case EDIT_LABEL_ACTIVITY:
				{
					if(resultCode == Result.Ok)
					{
						// The text is split on newlines into MiddleTitle lines, upper and lower
						// titles are cleared, and the entry is marked as titled by the user.
						var newLabel = data.Extras.GetString("TEXT");
						var entry = this.timeline.GetEntry(selectedEntry);
						entry.UpperTitle = null;
						entry.LowerTitle = null;
						entry.MiddleTitle = newLabel.Split('\n');
						entry.IsUserTitle = true;
						
						// The text template ID is chosen only from the entry type: map entries,
						// the time intro and all other types each get their own value.
						if(entry.TemplateAnimationType == TemplateAnimationType.MapFromLocation || entry.TemplateAnimationType == TemplateAnimationType.MapFromTimeframe)
						{
							entry.TextTemplateID = 12;
						}
						else if(entry.TemplateAnimationType == TemplateAnimationType.FromTimeIntro)
						{
							entry.TextTemplateID = 1;
						}
                        else
                        {
                            entry.TextTemplateID = 11;
                        }

                        hasChanges = true;
                        btnDone.Visibility = ViewStates.Visible;
					}
					else
					{
						doNothingOnAppear = true;
					}
					
					break;
				}
				
				default:
				{
					break;
				}
			}
			
			// After a restore, a cancelled result clears the skip flag again, so the OnResume that
			// follows runs its full path.
			if(activityRestored && doNothingOnAppear)
			{
				doNothingOnAppear = false;
				activityRestored = false;
			}
        }
		
		private void ProcessReclustering(TemplateAnimationEntry entry)
		{
			// A running reclustering is cancelled before a new source replaces it, so only the
			// latest run keeps a live token.
			if(this.reclusteringCtSrc != null)
			{
				reclusteringCtSrc.Cancel();
			}
			
			this.reclusteringCtSrc = new CancellationTokenSource();
			
            // The current selection is captured before records are removed, so the new timeline
            // can try to keep it.
            this.selectedPhotos = timelineAdapter.Timeline.GetAllSelectedPhotos();			
			List<GeoTimeRecord> listRecords = clustering.Records;
			// The indexes start with the records of the chapter being removed; the loop below adds
			// the records of every other photo chapter that already has no photos, so all emptied
			// chapters leave the record list together and no index is counted twice.
			List<int>listIndexes = entry.AnimationTemplate.ClusterNode.Cluster.ClusterRecordsIndexesFromOriginalData.ToList();
			
			// The walk starts at the first entry and stops at the one whose NextEntry is null, so
			// that last entry is not examined.
			var tempEntry = timelineAdapter.Timeline.GetEntry(0);
			int otherPhotosCount=0;
			while(tempEntry.NextEntry != null)
			{
				if (tempEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || tempEntry.TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe)
				{
					if(tempEntry.Photos.Length == 0 && tempEntry != entry)
					{
						listIndexes.AddRange(tempEntry.AnimationTemplate.ClusterNode.Cluster.ClusterRecordsIndexesFromOriginalData.ToList());
					}
					else if(tempEntry!=entry)
					{
						// Counts photos still selected in the other photo chapters; with fewer
						// than 2 left the reclustering is abandoned and the screen is cancelled.
						otherPhotosCount+=tempEntry.Photos.Length;
					}
				}
				
				tempEntry = tempEntry.NextEntry;
			}	
			
			// Example: if the other chapters still hold 1 photo in total, the screen is cancelled
			// through the Back path and nothing is reclustered.
			if(otherPhotosCount < 2)
			{
				HandleBtnBackClick(this, null);
				return;
			}
			
			listIndexes.Sort();
			
			// Indexes are removed from the highest down so that each RemoveAt leaves the positions
			// of the indexes still to be removed unchanged; after the ascending sort this walk
			// never shifts a pending index.
			for(int i = listIndexes.Count - 1; i >= 0; --i)
			{
				// Each index refers to a position in the original data, so the positions must
				// still match the list read from clustering.Records.
				listRecords.RemoveAt(listIndexes[i]);
			}
        
			// Records are counted by reading clustering.Records again after the removals; with
			// none left, the screen is cancelled.
			var recordsLeft = 0;
			foreach(GeoTimeRecord r in clustering.Records)
			{
				recordsLeft++;
			}
			
			if(recordsLeft < 1)
			{
				HandleBtnBackClick(this, null);
				return;
			}
			
            // The overlay hides the list and shows the progress bar from 0 until title creation
            // completes.
            rlReclustering.Visibility = ViewStates.Visible;
            lvTimeline.Visibility = ViewStates.Invisible;
			pbReclustering.Progress = 0;
            isReclustering = true;

			var imageReader = new ImageFeaturesAsyncReader_Android (null, FeatureExtractionType.ColorHistogram);
			
			// Without locations, records are clustered by time; with locations, by space and time,
			// with ForceChronology taken from the settings.
			if(!storySettings.UseLocations)
			{
				newCluster = new SpaceTimeClusteringTree_ExecutionManager(null,
				                                                          imageReader,
				                                                          clustering.Records, 
				                                                          Quavorix.UI_ExecutionContext,
				                                                          ClusteringBy.Time,
				                                                          true,
				                                                          true);
			}
			else
			{
				newCluster = new SpaceTimeClusteringTree_ExecutionManager(null,
				                                                          imageReader,
				                                                          clustering.Records, 
				                                                          Quavorix.UI_ExecutionContext,
				                                                          ClusteringBy.SpaceAndTime,
				                                                          false,
				                                                          storySettings.ForceChronology);
			}
			
			this.btnDone.Visibility = ViewStates.Invisible;
			// The new manager takes the first clustering's
			// OriginalAtLeastOneNodeClusteringBySpace, so that value survives from the first run.
			newCluster.OriginalAtLeastOneNodeClusteringBySpace = clustering.OriginalAtLeastOneNodeClusteringBySpace; 
			
			// Handlers are attached before Execute starts, so no progress or state event is
			// missed.
			newCluster.ProgressChanged += HandleProgressChanged;
            newCluster.AsyncClusteringTree_StateChanged += HandleAsyncSpaceTimeClusteringTree_StateChanged;
			
			// The async lambda is not awaited; ProcessReclustering returns as soon as Execute
			// yields, and the result arrives through the state handler.
			Action func = async () => 
			{
				await newCluster.Execute(reclusteringCtSrc.Token, new PauseTokenSource().Token);
			};
			func();
		}
		
		private void HandleProgressChanged(object sender, ProgressChangedEventArgs progress)
		{
			if(Handle == System.IntPtr.Zero || IsDestroyed)
				return;
			
			// Clustering fills the first 70 percent of the bar: a Progress of 0.5 gives 35, then
			// timeline creation sets 85 and title creation 100.
			pbReclustering.Progress = (int)(progress.Progress * 0.7f * 100);
			this.pbReclustering.Invalidate ();
		}
		
		private async void HandleAsyncSpaceTimeClusteringTree_StateChanged (object sender, AsyncClusteringTree_StateChangedEventArgs e)
		{
			if(Handle == System.IntPtr.Zero || IsDestroyed)
				return;
			
			// Only the Completed state is handled; every other state is ignored.
			if(e.State == ClusteringExecutionState.Completed)
			{
                // A clustering without a base node cancels the whole screen.
                if (newCluster.BaseNode == null)
                {
                    HandleBtnBackClick(this, null);
                    return;
                }
             
                // After the run, the new manager's original flag is set to its own result.
                newCluster.OriginalAtLeastOneNodeClusteringBySpace = newCluster.AtLeastOneNodeClusteringBySpace;
			
				// With no source the creation runs without cancellation; otherwise Back or a new
				// reclustering can stop it.
				CancellationToken ct = CancellationToken.None;
				if(reclusteringCtSrc != null)
				{
					ct = reclusteringCtSrc.Token;
				}
				
				var factory = new TemplateFactory_Easy (sizeInPixels, sizeInPixels, 1f);
				
				var timelinefactory = TimelineFactory.Create(string.Empty,
					new TimeAndColorHistogramPhotoSelector(),
					new DHondtDistribution(),
					typeof(SingleUser_WeightBasedOnVariability),
					Quavorix.SmartAlbumsManager);
				
				// The new tree and its records are turned into one template, which the timeline
				// factory expands into entries.
				var template = (TextureAnimationTemplate)factory.Create(this.newCluster.BaseNode, this.newCluster.Records, string.Empty);
				AnimationTemplateTimeline newTimeline = null;
				
				try
				{
				
					newTimeline = await timelinefactory.Create (template,
				                                            storySettings.UseLocations,
				                                            TimeSpan.FromSeconds(duration),
				                                            this.newCluster.Records ,
				                                            null,
				                                            new ImageFeaturesAsyncReader_Android (null),
				                                            null,
				                                            ct,
				                                            new PauseTokenSource().Token);

					// A cancelled run returns before any map or title work, leaving the overlay as
					// it is.
					if (ct.IsCancellationRequested)
						return;

					// When maps are off, map entries are replaced by text references and photo
					// durations are redefined with the story end animation duration.
					if (!storySettings.ShowMaps)
					{
						newTimeline = newTimeline.ReplaceMaps_By_AlfanumericGeographicReference();
						newTimeline = newTimeline.RedefinePhotoDuration(TimelineFactory.StoryEndAnimationDuration);
					}
				}
				catch (TimelineCreationAbortedException ex)
				{
					return;
				}
				catch (AggregateException ex)
				{
					foreach(var innerEx in ex.InnerExceptions)
					{
						if(!(innerEx is TimelineCreationAbortedException))
						{
							throw new Exception("Error Processing a Parallel Loop",ex);
						}
					}
					return;
				}
				
				// Previous selections are matched against the records of the first clustering,
				// since selectedPhotos came from that timeline.
				newTimeline.TryToKeepPreviousSelected (this.selectedPhotos, this.clustering.Records);
			
				pbReclustering.Progress = 85;	
			
				var urlsReader = new AsyncMapTileReaderAndCompositor(Quavorix.UI_ExecutionContext, sizeInPixels, sizeInPixels, 3, new TextureLoader_android(256,256), baseUrl);
				urlsReader.TileImageExtension = extension;			
				
	            // Map URLs are attached at a fixed 640 by 640 pixels, regardless of sizeInPixels.
	            newTimeline.AddMapUrls(urlsReader, 640, 640);
			
				var titlesEntry = newTimeline.GetEntry (0);
                
            
                // mapReader is replaced by a reader on the same context as urlsReader and then
                // filled only with the URLs chosen below.
                mapReader = new AsyncMapTileReaderAndCompositor(urlsReader.Context, sizeInPixels, sizeInPixels, 3, new TextureLoader_android(256,256), baseUrl);
                mapReader.TileImageExtension = extension;
				mapReader.InvokeEventsOnContext = true;
				// A map URL is added to the map reader only when the map entry it walks to
				// is not followed directly by another map entry. This walk assumes every
				// URL has such an entry after the one before, and a NextEntry after it; otherwise
				// it dereferences null.
				for(int i = 0; i < urlsReader.ContentUrl.Length; i++)
				{
					titlesEntry = titlesEntry.NextEntry;
					while(titlesEntry.TemplateAnimationType != TemplateAnimationType.MapFromTimeframe && titlesEntry.TemplateAnimationType != TemplateAnimationType.MapFromLocation)
					{
						titlesEntry = titlesEntry.NextEntry;
					}
					
					if(titlesEntry.NextEntry.TemplateAnimationType != TemplateAnimationType.MapFromTimeframe && titlesEntry.NextEntry.TemplateAnimationType != TemplateAnimationType.MapFromLocation)
					{
						mapReader.Add(urlsReader.ContentUrl[i]);
					}
				}
            
				// Title creation runs on the new timeline, and its completion event finishes the
				// reclustering in HandleExecutionStateChanged.
				ITimelineTitleCreation titles = new TimelineTitleCreation_V1_0(urlsReader.Context, storySettings.UseLocations, storySettings.ShowDates, new LocationInfoReader_Android(null, Quavorix.AndroidContext), new ImageFeaturesAsyncReader_Android (Quavorix.UI_ExecutionContext, FeatureExtractionType.Faces));
                titles.ExecutionStateChanged += HandleExecutionStateChanged;
                titles.Start (newTimeline);
			}
		}

        private void HandleExecutionStateChanged(object sender, ExecutionStateChangedEventArgs e)
        {
            if (Handle == System.IntPtr.Zero || IsDestroyed)
                return;

            // Only completion is handled; the rest of the reclustering happens here.
            if (e.State == AsyncExecutionState.Completed)
			{
				pbReclustering.Progress = 100;
				isReclustering = false;
	            
				// The finished timeline is taken from the title creator that raised the event, not
				// from the local variable in the state handler.
				AnimationTemplateTimeline timeline = ((TimelineTitleCreation_V1_0)sender).Timeline;

				// The old adapter is detached and ended before its replacement takes over the
				// list.
				if(timelineAdapter != null)
				{
					((TimelineAdapter)lvTimeline.Adapter).ItemWasSelected -= HandleItemWasSelected; 
                  	this.timelineAdapter.End();
                  	this.timelineAdapter = null;
				}
				
				timelineAdapter = new TimelineAdapter(Quavorix.AndroidContext, screenWidth, showLocations, timeline);
				timelineAdapter.ItemWasSelected += HandleItemWasSelected;
				timelineAdapter.IsLargeLayout = IsLargeLayout;
				
				lvTimeline.Adapter = timelineAdapter;
				this.lvTimeline.InvalidateViews ();

				// Done appears only now, after the full clustering, timeline and titles chain has
				// completed.
				hasChanges = true;
				wasReclustered = true;
				btnDone.Visibility = ViewStates.Visible;
				
				rlReclustering.Visibility = ViewStates.Invisible;
				lvTimeline.Visibility = ViewStates.Visible;

	            // The field is updated last, so later selections, editor results and saved state
	            // all use the reclustered timeline.
	            this.timeline = timelineAdapter.Timeline;
            }
        }
		#endregion
    }
}
