/*
 * Builds a fixed-size tile for one branded theme. The tile starts invisible. Once it has a size,
 * it shows a light panel with the theme name in upper case. If the theme has a button image URL,
 * that panel is then replaced by the image. The image comes from the WebImageDB cache when
 * present; otherwise it is downloaded through a shared ThreadPoolGate, stored back into the cache
 * as JPEG and applied on the UI execution context. Each UI post first checks that the native
 * handle still exists and the view is still attached. Select and DeSelect toggle a bottom border
 * and the enabled state.
 */
using System;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Net;
using Zaltenex.Core;
using Zaltenex.Data;
using Zaltenex.OpenGL;
using Zaltenex.OpenGL.Extensions;
using Zaltenex.QuavorixSDK;
using System.IO;
using Android.Views.Animations;
using Android.Graphics.Drawables;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	public class BrandedThemeButton : RelativeLayout
	{
		BrandedThemeDB brandedThemeObj;
		ImageView solidColor;
		TextView tvTitle;
		Context context;
		bool hasImage;
		bool isLargeLayout;
		bool isLowAspectRatio;
		/// <summary>
		/// Whether this tile is the chosen theme. It is read again when an image arrives, so a
		/// selection made while the image loads still gets its border.
		/// </summary>
		volatile bool selected;

		/// <summary>
		/// Created with 2 and shared by every button, so image downloads from all tiles queue
		/// through this one gate.
		/// </summary>
		static ThreadPoolGate tpGate = new ThreadPoolGate (2);
		/// <summary>
		/// selectedBrandedTheme defaults to empty, so a tile starts selected only when its ObjectID
		/// equals the given id. Tile size in dp is 115×55 on large layouts, 81×38 on
		/// low-aspect-ratio ones and 92×44 otherwise, set as LinearLayout params.
		/// </summary>
		public BrandedThemeButton(Context context, bool isLargeLayout, bool isLowAspectRatio, BrandedThemeDB brandedThemeObj, bool first, bool last, string selectedBrandedTheme = "") : base(context) {
			this.context = context;
			this.brandedThemeObj = brandedThemeObj;
			this.isLargeLayout = isLargeLayout;
			this.isLowAspectRatio = isLowAspectRatio;

			this.selected = (selectedBrandedTheme == BrandedThemeId);

			// Hidden until one of the SetButton methods has content to show; those methods make it
			// visible.
			this.Visibility = ViewStates.Invisible;

			LinearLayout.LayoutParams layoutParams = null;
			if (isLargeLayout) {
				layoutParams = new LinearLayout.LayoutParams(Quavorix.DpiToPixels(115), Quavorix.DpiToPixels(55));
			} else if(isLowAspectRatio) {
				layoutParams = new LinearLayout.LayoutParams (Quavorix.DpiToPixels (81), Quavorix.DpiToPixels (38));
			} else {
				layoutParams = new LinearLayout.LayoutParams (Quavorix.DpiToPixels(92), Quavorix.DpiToPixels(44));
			}
			layoutParams.Gravity = GravityFlags.CenterVertical;

			this.LayoutParameters = layoutParams;
		}

		/// <summary>
		/// Content is built here, in a UI post, because both SetButton methods return early while
		/// Width is 0. Each size change rebuilds the text panel and starts the image load again.
		/// </summary>
		protected override void OnSizeChanged (int w, int h, int oldw, int oldh)
		{
			base.OnSizeChanged (w, h, oldw, oldh);

			Quavorix.UI_ExecutionContext.BeginInvoke (() => {
				if(!Handle.Equals(IntPtr.Zero) && Parent != null) {
					SetButtonWithoutImage();
					if(!String.IsNullOrEmpty(BrandedThemeObj.ButtonImageUrl)) {
						AsyncGetImage();
					}
				}
			});
		}

		/// <summary>
		/// A failure in GetImage is retried with a new UI post a second later, for as long as the
		/// button is attached.
		/// </summary>
		void AsyncGetImage() {
			try {
				GetImage();
			} catch(Exception ex) {
				System.Threading.Tasks.Task.Delay (1000).ContinueWith (t => Quavorix.UI_ExecutionContext.BeginInvoke (() => {
					if(!Handle.Equals(IntPtr.Zero) && Parent != null) {
						AsyncGetImage();
					}
				}));
			}
		}

		/// <summary>
		/// On a cache hit, the stored bytes are decoded at once and applied in a UI post; bytes
		/// that do not decode leave the text panel in place. On a miss, the download runs through
		/// the gate with 10-second connect and read timeouts.
		/// </summary>
		void GetImage() {
			Bitmap bmp = null;
			var webImageDB = WebImageDB.GetWebImage (BrandedThemeObj.ButtonImageUrl);
			if (webImageDB == null) {
				tpGate.AddRequest (new AsyncCallback ((result) => {
					HttpURLConnection conn = (HttpURLConnection)new URL(BrandedThemeObj.ButtonImageUrl).OpenConnection();
					conn.ConnectTimeout = 10000;
					conn.ReadTimeout = 10000;
					conn.Connect ();
					using (Stream s = conn.InputStream) {
						bmp = BitmapFactory.DecodeStream(s);
					}
					// The decoded bitmap is re-encoded as JPEG at quality 100 and cached with its
					// pixel size and UTC time, so later tiles for the same URL skip the network.
					if(bmp!=null) {
						using (var memoryStream = new MemoryStream ()) {
							bmp.Compress (Bitmap.CompressFormat.Jpeg, 100, memoryStream);
							memoryStream.Flush ();
							var webImageCacheDB = new WebImageDB {
								Bitmap = memoryStream.ToArray (),
								URL = BrandedThemeObj.ButtonImageUrl,
								Timestamp = DateTime.UtcNow,
								Width = bmp.Width,
								Height = bmp.Height
							};
							WebImageDB.InsertWebImage (webImageCacheDB);
						}

						Quavorix.UI_ExecutionContext.BeginInvoke (() => {
							if(!Handle.Equals(IntPtr.Zero) && Parent != null) {
								this.SetButtonWithImage(bmp, selected, true);
							}
						});
					} else {
						// A stream that does not decode to a bitmap raises WebException inside the
						// gate callback.
						throw new WebException("Returned image is null");
					}
				}));
			} else {
				bmp = BitmapFactory.DecodeByteArray (webImageDB.Bitmap, 0, webImageDB.Bitmap.Length);
				Quavorix.UI_ExecutionContext.BeginInvoke(() => {
					if(!Handle.Equals(IntPtr.Zero) && Parent != null) {
						if (bmp == null) {
							SetButtonWithoutImage();
						} else {
							SetButtonWithImage(bmp, selected, true);
						}
					}
				});
			}
		}

		/// <summary>
		/// Returns with no change while the view has no width. Otherwise the bitmap becomes the
		/// tile background and replaces the text panel entirely; hasImage records which kind of
		/// content is shown. Every call here passes animated as true, and that branch is also what
		/// makes the view visible.
		/// </summary>
		void SetButtonWithImage(Bitmap bmp, bool selected, bool animated) {
			if (Width <= 0) {
				return;
			}

			for (int i = 0; i < ChildCount; i++) {
				View child = GetChildAt (i);
				if (child.Animation != null) {
					child.Animation = null;
				}
			}

			RemoveAllViews ();
			hasImage = true;

			this.SetBackgroundDrawable (new BitmapDrawable (bmp));

			// A selected tile gets the border and is disabled, so it ignores further taps.
			if (selected) {
				AddBorder ();
				this.Enabled = false;
				this.Invalidate ();
			}

			if (animated) {
				AlphaAnimation fadeIn = new AlphaAnimation(0, 1);
				fadeIn.Duration = 1000;
				StartAnimation (fadeIn);
				this.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Adds a blue strip along the bottom edge, tagged BORDER so RemoveBorder can find it. Its
		/// size follows the same three size classes as the tile: 115×10, 81×7 or 100×8 dp.
		/// </summary>
		void AddBorder() {
			ImageView border = new ImageView (context);
			RelativeLayout.LayoutParams layoutParams = null;
			if (isLargeLayout) {
				layoutParams = new LayoutParams (Quavorix.DpiToPixels(115), Quavorix.DpiToPixels(10));
			} else if (isLowAspectRatio) {
				layoutParams = new LayoutParams (Quavorix.DpiToPixels(81), Quavorix.DpiToPixels(7));
			} else {
				layoutParams = new LayoutParams (Quavorix.DpiToPixels(100), Quavorix.DpiToPixels(8));
			}
			layoutParams.AddRule (LayoutRules.AlignParentBottom);
			border.LayoutParameters = layoutParams;
			border.Tag = "BORDER";
			border.SetBackgroundColor (ZaltenexColors.Blue);
			AddView (border);
		}

		/// <summary>
		/// Removes only the first ImageView whose tag reads BORDER, then stops.
		/// </summary>
		void RemoveBorder() {
			for (int i = 0; i < ChildCount; i++) {
				if(GetChildAt(i) is ImageView && (GetChildAt(i).Tag != null) && (GetChildAt(i).Tag.ToString() == "BORDER")) {
					RemoveViewAt (i);
					break;
				}
			}
		}

		/// <summary>
		/// Builds the fallback tile: a light panel sized by layout class, with the theme name
		/// centered in gray text at 16, 11 or 12 sp. Only the title fades in; the view itself
		/// becomes visible at once.
		/// </summary>
		void SetButtonWithoutImage() {
			if (Width <= 0) {
				return;
			}

			RemoveAllViews ();
			hasImage = false;
	
			solidColor = new ImageView (context);
			if (isLargeLayout) {
				solidColor.LayoutParameters = new RelativeLayout.LayoutParams (Quavorix.DpiToPixels(115), Quavorix.DpiToPixels(55));
			} else if (isLowAspectRatio) {
				solidColor.LayoutParameters = new RelativeLayout.LayoutParams (Quavorix.DpiToPixels(81), Quavorix.DpiToPixels(38));
			} else {
				solidColor.LayoutParameters = new RelativeLayout.LayoutParams (Quavorix.DpiToPixels(100), Quavorix.DpiToPixels(48));
			}

			tvTitle = new TextView (context);
			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent);
			layoutParams.AddRule(LayoutRules.CenterInParent);
			tvTitle.LayoutParameters = layoutParams;
			tvTitle.SetText(BrandedThemeName.ToUpper(), TextView.BufferType.Spannable);
			tvTitle.SetTextSize(Android.Util.ComplexUnitType.Sp, (isLargeLayout ? 16 : (isLowAspectRatio ? 11 : 12)));
			solidColor.SetBackgroundColor(ZaltenexColors.LightWhite);
			tvTitle.SetTextColor (ZaltenexColors.Gray);

			AddView(solidColor);
			AddView(tvTitle);

			if(selected) {
				AddBorder();
				this.Enabled = false;
				selected = true;
				this.Invalidate();
			}

			AlphaAnimation animation = new AlphaAnimation(0, 1);
			animation.Duration = 1000;
			tvTitle.StartAnimation(animation);
			this.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Crops bmp to a centered strip whose width is its height divided by aspectRatio, then
		/// draws that strip into a new ARGB bitmap with rounded corners. For a 400×200 source,
		/// aspectRatio 1 gives width 200 taken from x 100, and aspectRatio 0.5 gives width 400
		/// taken from x 0. The source bitmap is recycled, so callers must not use it afterwards.
		/// </summary>
		Bitmap GetRoundedBitmap(Bitmap bmp, float cornerRadius, float aspectRatio) {
			int width = (int)((float)bmp.Height / aspectRatio);
			Bitmap output = Bitmap.CreateBitmap (width, bmp.Height, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas (output);

			Bitmap sourceBmp = Bitmap.CreateBitmap (bmp, (bmp.Width - width) / 2, 0, width, bmp.Height);
			bmp.Recycle ();

			BitmapShader shader = new BitmapShader (sourceBmp, Shader.TileMode.Repeat, Shader.TileMode.Repeat);
			Paint paint = new Paint ();
			paint.AntiAlias = true;
			paint.SetShader (shader);

			RectF rectF = new RectF(0, 0, width, sourceBmp.Height);
			canvas.DrawRoundRect (rectF, cornerRadius, cornerRadius, paint);

			return output;
		}

		public BrandedThemeDB BrandedThemeObj { 
			get {
				return brandedThemeObj;
			}
		}

		public string BrandedThemeName {
			get { 
				return brandedThemeObj.Name;
			}
		}

		public string BrandedThemeId {
			get {
				return brandedThemeObj.ObjectID;
			}
		}

		/// <summary>
		/// True only strictly between StartsAt and EndsAt, compared with the current UTC time; both
		/// ends are excluded.
		/// </summary>
		public bool IsValid {
			get {
				return (brandedThemeObj.EndsAt > DateTime.UtcNow && brandedThemeObj.StartsAt < DateTime.UtcNow); 
			}
		}

		/// <summary>
		/// Maps the stored lowercase key to a ThemeName. Any other value, including null or
		/// different casing, falls back to Matik.
		/// </summary>
		public ThemeName MainTheme {
			get {
				switch (brandedThemeObj.MainTheme) {
				case "matik":
					return ThemeName.Matik;
				case "blurd":
					return ThemeName.Blurd;
				case "blunote":
					return ThemeName.Blunote;
				case "noir":
					return ThemeName.Noir;
				case "flip":
					return ThemeName.Flip;
				case "parallax":
					return ThemeName.Parallax;
				default:
					return ThemeName.Matik;
				}
			}
		}

		/// <summary>
		/// Marking the tile selected also makes a later rebuild or image arrival draw the border
		/// again; the border is added here right away.
		/// </summary>
		public void Select() {
			this.Enabled = false;
			selected = true;
			AddBorder ();
		}

		/// <summary>
		/// Re-enables the tile and removes one BORDER child.
		/// </summary>
		public void DeSelect() {
			this.Enabled = true;
			selected = false;
			RemoveBorder();
		}
	}
}
