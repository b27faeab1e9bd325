using System;
using Java.Lang.Reflect;
using Android.Net;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Media;
using Android.Content;

using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Zaltenex.QuavorixSDK_UI.Droid;
using Zaltenex.Core;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Java.Nio;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Storytelling;

namespace BelreRo
{
	public class PhotoLineView: LinearLayout
	{
		/// <summary>
		/// One gate shared by every row, so the number of thumbnails decoded at once stays bounded
		/// across the whole list.
		/// </summary>
		static ThreadPoolGate threadPoolGate = new ThreadPoolGate (maxSimultaneousThumbRequests);
		int tileSize, cellCount;

		const int maxSimultaneousThumbRequests = 4;

		bool isLargeLayout;

		RelativeLayout headerView;
		TextView txtTimeframe, 
		txtSpace;
		LinearLayout picturesView;

		PhotoCellView[] cells;

		Guid[] cellRequestIds;

		#region Variables añadidas por me
		int activeCells = 0;
		int sectionIndex;
		int indexInClusterListGeo, indexInClusterListTime;
		ViewGroup parent;
		#endregion

		static Dictionary<string, Bitmap> visibleBitmaps = new Dictionary<string, Bitmap>();
		static MemoryLimitedLruCache memoryCache;
		static bool initialized;
		static System.Threading.ManualResetEvent sem = new System.Threading.ManualResetEvent (false);

		static volatile int simultaneousThumbRequests = 0;

		static int countInstances = 0;

		static volatile int countBmps = 0;

		public static bool PickerIsVisible{ get; set; }

		public PhotoLineView (Context context, int tileSize, int cellCount, bool isLargeLayout) : base (context) 
		{
			Initialize ();

			#region Variables añadidas por me
			this.tileSize = tileSize;
			this.cellCount = cellCount;
			this.isLargeLayout = isLargeLayout;
			#endregion

			Orientation = Orientation.Vertical;
			this.SetBackgroundColor (Color.Transparent);

			#region Initialize headerView
			headerView = new RelativeLayout (context);
			int headerHeight = 0;

			// TextView de más a la derecha y abajo (Fecha del rango)
			txtTimeframe = new TextView (context);
			txtTimeframe.SetTextColor (ZaltenexColors.Gray150);
			txtTimeframe.Text = "Debug";
			txtTimeframe.SetTypeface (null, TypefaceStyle.Bold);

			RelativeLayout.LayoutParams txtTimeframeLayoutParams = new RelativeLayout.LayoutParams (
				                                                       ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);			
			txtTimeframeLayoutParams.AddRule (LayoutRules.AlignParentRight);
			txtTimeframeLayoutParams.AddRule (LayoutRules.AlignParentBottom);

			// TextView de más a la izquierda y abajo (Descripción espacial)
			txtSpace = new TextView(context);
			RelativeLayout.LayoutParams txtSpaceLayoutParams = new RelativeLayout.LayoutParams (
				ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);			
			txtSpaceLayoutParams.AddRule (LayoutRules.AlignParentBottom);
			txtSpace.SetTextColor (ZaltenexColors.DarkerGray);


			// Añadimos los views creados a headerView
			txtTimeframe.LayoutParameters = txtTimeframeLayoutParams;
			txtSpace.LayoutParameters = txtSpaceLayoutParams;
			headerView.AddView (txtTimeframe);
			headerView.AddView (txtSpace);

			// Si el dispositivo tien máy dpi tendrá que tener ajustes especiales
			if (isLargeLayout) {
				headerHeight = Quavorix.DpiToPixels (32);
				txtTimeframe.SetTextSize (ComplexUnitType.Sp, 17);
				txtTimeframeLayoutParams.RightMargin = Quavorix.DpiToPixels (20);
				txtTimeframeLayoutParams.BottomMargin = Quavorix.DpiToPixels (1);
				txtSpaceLayoutParams.LeftMargin = Quavorix.DpiToPixels (20);
				txtSpaceLayoutParams.BottomMargin = Quavorix.DpiToPixels (1);
				txtSpace.SetTextSize (ComplexUnitType.Sp, 17);
			} else {
				headerHeight = Quavorix.DpiToPixels (20);
				txtTimeframe.SetTextSize (ComplexUnitType.Sp, 10);
				txtTimeframeLayoutParams.RightMargin = Quavorix.DpiToPixels (15);
				txtTimeframeLayoutParams.BottomMargin = Quavorix.DpiToPixels (1);
				txtSpaceLayoutParams.LeftMargin = Quavorix.DpiToPixels (15);
				txtSpaceLayoutParams.BottomMargin = Quavorix.DpiToPixels (1);
				txtSpace.SetTextSize (ComplexUnitType.Sp, 10);
			}


			#endregion

			picturesView = new LinearLayout (context);
			picturesView.Orientation = Orientation.Horizontal;

			cells = new PhotoCellView[cellCount];
			cellRequestIds = new Guid[cellCount];

			for (int i = 0; i < cells.Length; i++) 
			{
				PhotoCellView cell = new PhotoCellView (context, tileSize, isLargeLayout);
				cell.Index = i;
				cells [i] = cell;

				// Copies the loop index so each click handler reports its own cell rather than the
				// last value of i.
				var j = i;
				cell.Click += (sender, e) => {
					if (!PickerActivity.TouchEnabled) {
						return;
					}

					this.OnItemSelected(sectionIndex, j, parent );
				};

				RelativeLayout previewCell = new RelativeLayout(context);
				previewCell.AddView(cell);
				picturesView.AddView (previewCell);
			}

			RelativeLayout.LayoutParams headerLayout = new RelativeLayout.LayoutParams (
				ViewGroup.LayoutParams.WrapContent, headerHeight);
			headerView.LayoutParameters = headerLayout;

			this.Clickable = false;
			this.Focusable = false;
			headerView.Clickable = false;
			headerView.Focusable = false;
			picturesView.Clickable = false;
			picturesView.Focusable = false;

			headerView.SetBackgroundColor (Color.Transparent);
			picturesView.SetBackgroundColor (Color.Transparent);
			DrawingCacheBackgroundColor = Color.Transparent;

			AddView (picturesView);
			InitializeMemoryCache ();
		}

		static void Initialize()
		{
			if(initialized) return;
			// Background work paused by RequestThumbnail resumes only once every queued thumbnail
			// is done and the picker is still visible.
			threadPoolGate.AllRequestsProcessed += (sender, e) => 
			{
				if (PickerIsVisible) {
					Quavorix.PauseBackgroundExecutions = false;
				}
			};

			initialized = true;
		}

		/// <summary>
		/// Clears the visible bitmaps when the activity is closing and the bitmaps are destroyed.
		/// </summary>
		public static void ClearVisibleBitmaps()
		{
			// Bitmaps still held by the cache are left for the cache's eviction handler; only
			// those no longer cached are recycled here. The handler runs on a worker thread, so
			// visibleBitmaps is read under its lock.
			lock (visibleBitmaps)
			{
				foreach (var recName in visibleBitmaps.Keys) 
				{
					// Hay visible bitmaps que no son referenciados por las celdas, y que no estan en cache.
					// Deben ser estas imagenes de alto fps que pueden ser detectadas aqui y reciclarlas.

					var bmp = Quavorix.ThumbsMemoryCache.Get(recName);
					if(bmp == null)
					{
						// La imagen no se encuentra en cache.
						Bitmap olderBitmap = null;
						visibleBitmaps.TryGetValue(recName, out olderBitmap);
						if (olderBitmap != null) 
						{
							olderBitmap.Recycle ();// .. y por tanto hay que hacer dispose ahora.
							olderBitmap.Dispose ();
							countBmps--;
						}
					}
				}

				visibleBitmaps.Clear ();
			}
		}

		/// <summary>
		/// Se inicializa el cache de memoria.
		/// </summary>
		static void InitializeMemoryCache()
		{
			if (memoryCache == null) {
				memoryCache = Quavorix.ThumbsMemoryCache;
				memoryCache.CachedBitmapWasRemoved += (sender, e) => 
					{

					try
					{
						// Condiciones:
						// 1) El bitmap tiene que ser válido
						// 2) Y No puede formar parte de los visibleBitmaps, ya que esta referenciado ahora mismo en la cell.

						// A bitmap evicted from the cache may still be shown by a cell through
						// visibleBitmaps; recycling it then would break the view, so only bitmaps
						// not in use are released. Eviction runs on the worker that filled the
						// cache, so visibleBitmaps is read under its lock.
						lock (visibleBitmaps)
						{
							var handle = e.CachedBitmap.Handle;
							if(handle != IntPtr.Zero && !visibleBitmaps.ContainsValue(e.CachedBitmap)) 
							{
								e.CachedBitmap.Recycle ();								
								e.CachedBitmap.Dispose();
								countBmps --;

							}
						}
					}
					catch(System.Exception ex)
					{
						Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError ("CachedBitmapWasRemoved", ex);
					}

				};

			}
		}

		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		void OnItemSelected(int sectionIndex, int cellIndex, ViewGroup parent)
		{
			EventHandler<ItemSelectedEventArgs> handler = ItemSelected;
			if (handler != null) 
			{
				handler (this, new ItemSelectedEventArgs() { SectionIndex = sectionIndex, CellIndex = cellIndex, Parent = parent });
			}
		}

		void RemoveOldData()
		{
			if (visibleBitmaps == null) 
			{
				throw new Exception ("visibleBitmaps is Null");
			}

			// Clearing the request ids under the same lock as the workers makes any pending
			// request for this row drop its result.
			lock (visibleBitmaps) 
			{
				for (int i = 0; i < cells.Length; i++)
					cellRequestIds [i] = Guid.Empty;
			}

			if (cells == null) 
			{
				throw new Exception ("cells is Null");
			}

			for (int i = 0; i < cells.Length; i++)
			{
				if (cells[i].Picture == null) 
				{
					throw new Exception ("Picture " + i + " is null");
				}


				Bitmap olderBitmap = null;

				if (cells [i].Picture.Drawable != null) 
				{
					try
					{
						cells[i].Picture.SetImageBitmap(null);
					}
					catch(Exception ex) 
					{
						Zaltenex.QuavorixSDK.Stats.Analytics.SendError ("PickerActivity-RemoveOldData", ex);
					}
				}

				if (cells [i].Record != null) 
				{
					lock (visibleBitmaps)
					{
						visibleBitmaps.TryGetValue (cells [i].Record.Name, out olderBitmap);
						visibleBitmaps.Remove (cells [i].Record.Name);

						// The old bitmap is released only when the cache does not own it and its
						// handle is still live; otherwise the cache eviction handler releases it
						// later.
						if (olderBitmap != null && memoryCache.Get(cells[i].Record.Name) != olderBitmap && olderBitmap.Handle != System.IntPtr.Zero) 
						{
							olderBitmap.Recycle ();
							olderBitmap.Dispose ();
							countBmps--;
						}
					}

					cells [i].Record = null;
				}

			}
		}

		public void SetSectionLine(GeoTimeRecord[] section, int sectionIndex, ViewGroup parent, bool firstLine, List<GeoTimeRecord> allSectionRecords)
		{   // section es solo la fila actual 
			// en cambio AllSectionRecords son todas las filas con todas las fotos
			
			this.sectionIndex = sectionIndex;
			this.parent = parent;		
			RemoveOldData ();
			if (cells != null) 
			{
				for (int i = 0; i < section.Length; i++)
				{
					if (section [i] != null) 
					{
						cells [i].Record = section [i];
						// Cells stay hidden until their bitmap is set on the UI thread.
						cells [i].Visibility = ViewStates.Invisible;

						var reqId = Guid.NewGuid ();

						lock (visibleBitmaps) 
						{
							cellRequestIds [i] = reqId;
						}

						RequestThumbnail (section [i], i, reqId);
					}
					else 
					{
						cells [i].Record = null;
						cells [i].Visibility = ViewStates.Invisible;
						cells [i].StopAnimating ();
					}
				}

				// Si es la primera linea, ponemos la informacion de cabecera
				if (firstLine) {
					// The header range uses the first and last records of the whole section, so
					// allSectionRecords must be non-empty and in time order.
					DateTime from = allSectionRecords[0].Time;
					DateTime until = allSectionRecords[allSectionRecords.Count - 1].Time;

					var strings = Zaltenex.Storytelling.SpaceTime.Timeline.TimelineTitleCreation_V1_0.GetCalendarTimeRangeText (from, until, from, until);

					txtTimeframe.Text = string.Join (" ", strings).ToUpper ();
				
					txtSpace.Text = GetSpaceDefinitionForSection (allSectionRecords);


				

					// The header goes in at index 0 so it sits above the picture row, and only the
					// first line of a section carries it.
					if (headerView.Parent != this)
						AddView (headerView, 0);

				
				}
				else 
				{
					if (headerView.Parent == this)
						RemoveView (headerView);
				}
			}
		}



		// startAnimating 
		public void StartAnimating()
		{
			if (cells != null) {
				for (int i = 0; i < cells.Length; i++)
				{
					if (cells [i].Record != null && cells [i].Picture != null) {
						cells [i].StopAnimating ();
						cells [i].Visibility = ViewStates.Visible;
						cells [i].StartAnimating ();
					}
				}
			}
		}


		/// <summary>
		/// Este metodo hace un request de thumbnails y los guarda en cache de memoria
		/// </summary>
		/// <param name="section">Section.</param>
		public void CacheLines(GeoTimeRecord[] section)
		{
			if (cells != null) {
				for (int i = 0; i < section.Length; i++) {
					if (section [i] != null) {

						// A cached hit only releases the managed wrapper here; the cache keeps its
						// own reference.
						var thumb = memoryCache.Get (section [i].Name);
						if (thumb == null) {
							RequestThumbnailToBeCached (section [i], i);
						} 
						else {
							thumb.Dispose ();
						}
					}
				}
			}

		}


		/// <summary>
		/// Requests the thumbnail and puts it into the memory cache.
		/// </summary>
		/// <param name="record">Record.</param>
		/// <param name="cellIndex">Cell index.</param>
		void RequestThumbnailToBeCached(GeoTimeRecord record, int cellIndex)	
		{
			// 1 thread
			threadPoolGate.AddRequest (delegate (IAsyncResult result) 
				{

					var bmp = Utils_android.GetThumbnail (record, Quavorix.AndroidContext.ContentResolver, false);

					int squaredWidth, squaredHeight;
					// Same crop-to-square steps as RequestThumbnail. The result only goes to the
					// cache, with no cell or request id involved.
					if(bmp.Width > bmp.Height)
					{
						var factor = (double)bmp.Width / (double)bmp.Height;

						squaredWidth = (int)(factor * tileSize);
						squaredHeight = tileSize;
					}
					else
					{
						var factor = (double)bmp.Height / (double)bmp.Width;

						squaredWidth = tileSize;
						squaredHeight = (int)(factor * tileSize);
					}

					var scaledBmp = Bitmap.CreateScaledBitmap (bmp, squaredWidth, squaredHeight, true);
					if (scaledBmp != bmp) 
					{
						bmp.Recycle ();
						bmp.Dispose();
						bmp = scaledBmp;
						scaledBmp = null;
					}

					var recSide = tileSize;
					var scaledBmpOffsetX = (squaredWidth - recSide) / 2;
					var scaledBmpOffsetY = (squaredHeight - recSide) / 2;

					var srcBmpRec = new Rect(scaledBmpOffsetX, scaledBmpOffsetY, scaledBmpOffsetX + recSide, scaledBmpOffsetY + recSide);
					var dstBmpRec = new Rect(0, 0, tileSize, tileSize);
					var squaredBmp = Bitmap.CreateBitmap (tileSize, tileSize, bmp.GetConfig());
					using (Android.Graphics.Canvas cv = new Android.Graphics.Canvas (squaredBmp)) {
						cv.DrawBitmap (bmp, srcBmpRec, dstBmpRec, new Paint());
						bmp.Recycle ();
						bmp.Dispose ();
					}


					memoryCache.Put (record.Name, squaredBmp);
				
					squaredBmp.Dispose ();

				});
				
		}


		/// <summary>
		/// Requests the thumbnail and puts into cell.
		/// </summary>
		/// <param name="record">Record.</param>
		/// <param name="cellIndex">Cell index.</param>
		void RequestThumbnail(GeoTimeRecord record, int cellIndex, Guid requestId)	
		{
			// Other background work is held off while thumbnails load; the AllRequestsProcessed
			// handler set in Initialize lifts the pause.
			Quavorix.PauseBackgroundExecutions = true;

			var rec = record;
			var index = cellIndex;
			var reqId = requestId;

			threadPoolGate.AddRequest (
				delegate (IAsyncResult result) 
				{

					// The request id is checked before any work so a cell that has already been
					// rebound to another record skips decoding entirely.
					lock (visibleBitmaps) 
					{
						if(reqId != cellRequestIds[index])
							return;
					}

					var bmp = memoryCache.Get (rec.Name);
					if (bmp == null) 
					{
						Bitmap dbmp = null;
						try 
						{
							dbmp = Utils_android.GetThumbnail (rec, Quavorix.AndroidContext.ContentResolver, false);
						}
						catch(Exception ex) 
						{
							Zaltenex.QuavorixSDK.Stats.Analytics.SendError ("PhotoLineView-GetThumbnail", ex);
							return;
						}

						lock (visibleBitmaps) 
						{
							// Checked again after the slow decode, because the cell may have been
							// rebound while the thumbnail was loading; the decoded bitmap is
							// released here since nothing else holds it.
							if(reqId != cellRequestIds[index])
							{
								// Cancel
								dbmp.Recycle ();
								dbmp.Dispose ();
								return;
							}
						}

						int squaredWidth, squaredHeight;
						// The shorter side is scaled to tileSize and the longer side keeps the
						// aspect ratio. For example, 400x300 with tileSize 100 gives a factor of
						// 1.333, so the bitmap is scaled to 133x100.
						if(dbmp.Width > dbmp.Height)
						{
							var factor = (double)dbmp.Width / (double)dbmp.Height;

							squaredWidth = (int)(factor * tileSize);
							squaredHeight = tileSize;
						}
						else
						{
							var factor = (double)dbmp.Height / (double)dbmp.Width;

							squaredWidth = tileSize;
							squaredHeight = (int)(factor * tileSize);
						}

						Bitmap sbmp = null;

						try
						{
							sbmp = Bitmap.CreateScaledBitmap (dbmp, squaredWidth, squaredHeight, true);
						}
						catch(Exception ex)
						{
							Zaltenex.QuavorixSDK.Stats.Analytics.SendError ("PhotoLineView-CreateScaledBitmap", ex);
							return;
						}
						finally
						{
							// CreateScaledBitmap can return the same instance when the size is
							// unchanged, so the source is released only when a new bitmap was
							// made.
							if (sbmp != dbmp) 
							{
								dbmp.Recycle ();
								dbmp.Dispose ();
								dbmp = sbmp;
								sbmp = null;
							}
						}
						var recSide = tileSize;
						// Centres the square crop on the scaled bitmap. For 133x100 with tileSize
						// 100 this gives offsets of 16 and 0, so the source rectangle is
						// (16,0)-(116,100).
						var scaledBmpOffsetX = (squaredWidth - recSide) / 2;
						var scaledBmpOffsetY = (squaredHeight - recSide) / 2;

						var srcBmpRec = new Rect(scaledBmpOffsetX, scaledBmpOffsetY, scaledBmpOffsetX + recSide, scaledBmpOffsetY + recSide);
						var dstBmpRec = new Rect(0, 0, tileSize, tileSize);
						bmp = Bitmap.CreateBitmap (tileSize, tileSize, dbmp.GetConfig());
						using (Android.Graphics.Canvas cv = new Android.Graphics.Canvas (bmp)) {
							cv.DrawBitmap (dbmp, srcBmpRec, dstBmpRec, new Paint());
							dbmp.Recycle ();
							dbmp.Dispose ();
						}

						countBmps ++;

						// Another request for the same record may have filled the cache during the
						// decode; the cached bitmap is then preferred and the duplicate released.
						lock (visibleBitmaps) 
						{
							// Ocurria que alguien venia antes y ponia el bitmap en cache
							var bmpReplace = memoryCache.Get (rec.Name);
							if (bmpReplace == null) {
								// No esta en cache.
							} 
							else {
								// Ya esta en cache, y hemos hecho un trabajo duplicado. 
								// Hay que reciclar el actual de bmp y usar el de cache.
								bmp.Recycle ();
								bmp.Dispose ();
								bmp = bmpReplace;
							}
						}
					}
					
					// Bitmaps may only be set on views from the UI thread, so the final step is
					// posted there and repeats the request id check, since the cell may change
					// between posting and running.
					Action act = delegate() {

						lock (visibleBitmaps) {
							if (reqId != cellRequestIds [index]) {
								return;
							}
						}

						// Para poder setear el bitmap en la thread de UI
						Bitmap olderBitmap = null;
						lock (visibleBitmaps) {
							visibleBitmaps.TryGetValue (rec.Name, out olderBitmap);
							// When another cell already shows a bitmap for this record name, that one
							// is reused and the new one is released, so visibleBitmaps keeps one
							// bitmap per name. A bitmap that is the shown one or the cache's own is
							// kept, since the cache may hand it out again.
							if (olderBitmap != null) { // si habían imágenes visibles, no hay que cargar la nueva
								cells [index].Picture.SetImageBitmap (olderBitmap);
								if (bmp != null && bmp != olderBitmap && memoryCache.Get (rec.Name) != bmp) {
									bmp.Recycle ();
									bmp.Dispose ();
								}
							} else {
								cells [index].Picture.SetImageBitmap (bmp);
								visibleBitmaps.Add(rec.Name, bmp);
							}
						}

						cells [index].Visibility = ViewStates.Visible;
						cells [index].StartAnimating ();
					};
					Quavorix.UI_ExecutionContext.Invoke (act, null);
				}
			);
			
		}

		
		/// <summary>
		/// Lists up to three distinct localities separated by ", ", and adds ETC when a fourth
		/// distinct one appears. A null record ends the scan early.
		/// </summary>
		string GetSpaceDefinitionForSection(List<GeoTimeRecord> lstRecords)
		{
			// sección de las localizaciones
			List<string> localities = new List<string>();

			string localityDescription = string.Empty;
			
			foreach (var rec in lstRecords)
			{
				if (rec == null)
					return localityDescription;
				
				string locality = string.Empty;
				if(rec.PlaceInfo != null)
				{
					if(rec.PlaceInfo.Locality != null)
						locality = rec.PlaceInfo.Locality;
				}
				
				if(!string.IsNullOrEmpty(locality))
				{
					if(!localities.Contains(locality))
					{
						// Already 3 stored. Breaking..
						if (localities.Count > 2)
						{
							localityDescription += CommonResources.QuavorixStrings.ETC;
							break;
						}
						
						
						if (localities.Count == 1 || localities.Count == 2) {
							localityDescription += ", ";
						}
						
						localityDescription += locality;
						localities.Add (locality);
					}
				}
			}

			return localityDescription;
		}

		/// <summary>
		/// Clears the row selections.
		/// </summary>
		public void ClearSelections()
		{
			foreach (var cell in cells) 
			{
				cell.SetLayout (CellLayout.Empty);
			}
		}

		public void Clear()
		{
			ClearSelections ();

			foreach (var cell in cells) {
				cell.Record = null;
				cell.Picture.SetImageBitmap (null);
				cell.Visibility = ViewStates.Invisible;	
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		public PhotoCellView GetCell(int index)
		{
			return cells [index];
		}

		#region Getters
		public ViewGroup Parent{
			get {
				return parent;
			}
		}

		public int SectionIndex{
			get {
				return sectionIndex;
			}
		}

		public int IndexInClusterListGeo{
			get {
				return indexInClusterListGeo;
			}
		}

		public int IndexInClusterListTime{
			get {
				return indexInClusterListTime;
			}
		}
		#endregion

	}

	public class ItemSelectedEventArgs: EventArgs 
	{
		public int SectionIndex {
			get;
			internal set;
		}

		public int CellIndex {
			get;
			internal set;
		}

		public ViewGroup Parent {
			get;
			internal set;
		}
	}
}
