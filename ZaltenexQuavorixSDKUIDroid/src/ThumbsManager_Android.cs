/*
 * Queues thumbnail requests for views and loads the thumbnails by scheduling work on a background
 * invoker, with no more than four loads running at once. AddRequest enqueues a record, caller view
 * and id, then schedules ProcessRequest. ProcessRequest dequeues under a lock, loads the bitmap,
 * and raises ThumbnailWasRead, on the main-thread invoker when one was given. Each finished load
 * schedules ProcessRequest again, so queued items keep draining.
 */
using System;
using Android.Graphics;
using Zaltenex.Geographic;
using System.ComponentModel;
using Android.Views;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using Zaltenex.QuavorixSDK;
using static Zaltenex.QuavorixSDK.Quavorix;

namespace Zaltenex.QuavorixSDK_UI.Droid
{

	public class ThumbsManager_Android
	{
		#region private variables

		/// <summary>
		/// Guards both the request queue and concurrentRequests, which AddRequest and
		/// ProcessRequest share.
		/// </summary>
		private object syncObject;

		/// <summary>
		/// sincronizador para el hilo de la UI
		/// </summary>
		private ISynchronizeInvoke mainThreadExeContext;

		/// <summary>
		/// sincronizador que usaremos en el hilo de background
		/// </summary>
		private ISynchronizeInvoke backgroundExeContext;

		/// <summary>
		/// The thumb request.
		/// </summary>
		private Queue<Tuple<GeoTimeRecord, View, int>> lstThumbRequests;

		/// <summary>
		/// The max concurrent requests.
		///  
		/// Cores, Max 4.
		/// </summary>
		private int maxConcurrentRequests = 4;

		private int concurrentRequests;

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="Zaltenex.QuavorixSDK_UI.Droid.ThumbsManager_Android"/> class.
		/// </summary>
		/// <param name="mainThreadExeContext">A main thread exe context.</param>
		/// <param name="backgroundExeContext">A background exe context.</param>
		public ThumbsManager_Android(ISynchronizeInvoke mainThreadExeContext,ISynchronizeInvoke backgroundExeContext)
		{
			this.mainThreadExeContext = mainThreadExeContext;
			this.backgroundExeContext = backgroundExeContext;
		
			syncObject = new object();
			lstThumbRequests = new Queue<Tuple<GeoTimeRecord,View,int>>();

			// Caps parallel loads at the core count, with at most 4: for example 8 cores gives 4
			// and 2 cores gives 2.
			maxConcurrentRequests = System.Math.Min(Java.Lang.Runtime.GetRuntime().AvailableProcessors(),4);
		}

	
		#endregion

		#region EVENTS

		public event EventHandler<ThumbnailWasReadEventArgs> ThumbnailWasRead;

		private void OnThumbnailWasRead(Bitmap result,View view,int requestID, Exception error)
		{
			// Copying to a local means a handler removed after the null check is still not called
			// through a null reference.
			var aEventHandler = ThumbnailWasRead;

			if (aEventHandler != null)
			{
				// Without a main-thread context the handler runs on whichever thread finished the
				// load.
				if (mainThreadExeContext != null)
				{
					mainThreadExeContext.BeginInvoke(aEventHandler, 
					                                 new object[] 
				                                 {this,
						new ThumbnailWasReadEventArgs()
						{ 
							BitmapResult = result,
							Caller = view,
							RequestId = requestID,
							Error = error
						}
				                                 });
			
				} else
					aEventHandler(this, new ThumbnailWasReadEventArgs()
				                    { 
						BitmapResult = result,
						Caller = view,
						RequestId = requestID,
						Error = error
					});
			}
		}
	

		
		#endregion

		#region METHODS

		public void AddRequest(GeoTimeRecord record, View caller,int viewID)
		{
			lock (syncObject)
			{
				lstThumbRequests.Enqueue(new Tuple<GeoTimeRecord, View, int>(record, caller, viewID));
			}

			// Each enqueue schedules one processing attempt. If all slots are busy, the attempt
			// returns and the item waits for a finishing load to reschedule.
			backgroundExeContext.BeginInvoke(new Action(() => { ProcessRequest(); }), null);

		}


		private void ProcessRequest()
		{
			Tuple<GeoTimeRecord, View, int> request;
			lock (syncObject)
			{
				// The limit check, counter increment and dequeue share one lock, so two attempts
				// cannot both take the last slot or the same item.
				if (concurrentRequests >= maxConcurrentRequests)
					return;

				if (lstThumbRequests.Count > 0)
				{
					concurrentRequests++;
					request = lstThumbRequests.Dequeue();
				} else
					return;
			}

			Bitmap bitmap = null;
			// A failure in GetThumbnail is passed to subscribers as Error with a null bitmap, so
			// the slot is still released below.
			Exception ex = null;
			try
			{
				bitmap = Utils_android.GetThumbnail(request.Item1, AndroidContext.ContentResolver, false);
			} catch (System.Exception e)
			{
				ex = e;
			}

			OnThumbnailWasRead(bitmap, request.Item2,request.Item3, ex);

			lock (syncObject)
			{
				concurrentRequests--;
			}

			// This is scheduled after the slot is released, so it picks up items whose attempts
			// returned early at capacity.
			backgroundExeContext.BeginInvoke(new Action(() => { ProcessRequest(); }), null);

		}
		#endregion
	}

	public class ThumbnailWasReadEventArgs
	{
		#region properties

		public View Caller { get; set; }

		public Bitmap BitmapResult {
			get;
			set;
		}

		public Exception Error {
			get;
			set;
		}
		
		/// <summary>
		/// Holds the viewID given to AddRequest, so a subscriber can match the result to its
		/// request.
		/// </summary>
		public int RequestId {
			get;
			set;
		}
		
		#endregion
	}
}
