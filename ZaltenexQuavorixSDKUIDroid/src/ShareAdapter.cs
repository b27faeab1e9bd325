/*
 * Supplies the rows of a share list. Row 0 is a fixed save-to-device entry, and each later row
 * shows the icon and label of one resolved activity from items, offset by one. Each row is a
 * RelativeLayout holding an icon on the left, a title and an arrow on the right. A recycled row is
 * emptied and filled again on each call. Row height and text size follow IsLargeLayout, which only
 * code in the same assembly can set.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Java.Net;

using Zaltenex.Core;
using Zaltenex.Data;
using Zaltenex.OpenGL;
using Zaltenex.OpenGL.Extensions;
using Zaltenex.QuavorixSDK;

using CommonResources;

namespace Zaltenex.QuavorixSDK_UI.Droid 
{
	public class ShareAdapter : BaseAdapter
	{
		IList<ResolveInfo> items;
		bool isLargeLayout;

		public ShareAdapter(IList<ResolveInfo> items) {
			this.items = items;
		}
			

		public override int Count {
			get { return items.Count + 1; } // +1 for save video button
		}

		/// <summary>
		/// Row 0 has no backing item and returns null. Other positions map to items[position - 1],
		/// so position 3 returns items[2].
		/// </summary>
		public override Java.Lang.Object GetItem(int position) {
			if (position == 0)
				return null;
			
			return items[position - 1];
		}

		/// <summary>
		/// Every row reports the id 0.
		/// </summary>
		public override long GetItemId(int position) {
			return 0;
		}

		/// <summary>
		/// Only a new row gets its height here: 60 dp on large layouts, 48 dp otherwise. A recycled
		/// convertView keeps the height it was created with.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent) {
			System.Console.WriteLine ("------------------------> GETVIEW <-------------------");
			RelativeLayout layout = null;
			if (convertView == null) {
				layout = new RelativeLayout (Quavorix.AndroidContext);
				int height = 0;
				if (isLargeLayout) {
					height = Quavorix.DpiToPixels (60);
				} else {
					height = Quavorix.DpiToPixels(48);
				}
				layout.LayoutParameters = new AbsListView.LayoutParams (ViewGroup.LayoutParams.MatchParent, height);
			} else {
				layout = (RelativeLayout)convertView;
				// Children are removed from the last index down, so each removal does not shift
				// the indices still to be visited. Image views have their bitmap cleared and are
				// disposed first.
				for (int i = layout.ChildCount - 1; i >= 0; i--) {
					if (layout.GetChildAt (i) is ImageView) {
						ImageView iv = (ImageView)layout.GetChildAt (i);
						iv.SetImageBitmap (null);
						iv.Dispose ();
					}
					layout.RemoveViewAt (i);
				}
			}

			ImageView imgShare = new ImageView (Quavorix.AndroidContext);
			RelativeLayout.LayoutParams imgShareParams = new RelativeLayout.LayoutParams (Quavorix.DpiToPixels(40), Quavorix.DpiToPixels(40));
			imgShareParams.LeftMargin = Quavorix.DpiToPixels(15);
			imgShareParams.AddRule (LayoutRules.CenterVertical);
			imgShare.LayoutParameters = imgShareParams;
			imgShare.SetScaleType (ImageView.ScaleType.FitCenter);

			// Rows above 0 use the activity's own icon from the package manager; row 0 decodes the
			// bundled save icon.
			if (position > 0) {
				imgShare.SetImageDrawable (items [position-1].ActivityInfo.LoadIcon (Quavorix.AndroidContext.PackageManager));
			} else {
				imgShare.SetImageBitmap (BitmapFactory.DecodeResource (Quavorix.AndroidContext.Resources, Resource.Drawable.save_to_device_icon));
			}
			layout.AddView (imgShare);

			TextView tvTitle = new TextView (Quavorix.AndroidContext);
			if (position > 0) {
				tvTitle.Text = items [position-1].ActivityInfo.LoadLabel (Quavorix.AndroidContext.PackageManager).ToString();
			} else {
				tvTitle.Text = CommonResources.QuavorixStrings.SAVE_VIDEO_DEVICE;
				tvTitle.SetTypeface (null, TypefaceStyle.Bold);
			}
			tvTitle.SetTextColor (Android.Graphics.Color.Black);
			RelativeLayout.LayoutParams tvTitleParams = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			// The 78 dp left margin clears the 15 dp icon margin plus the 40 dp icon, leaving a 23
			// dp gap before the text.
			tvTitleParams.LeftMargin = Quavorix.DpiToPixels(78);
			tvTitleParams.AddRule (LayoutRules.CenterVertical);
			tvTitle.LayoutParameters = tvTitleParams;
			if (isLargeLayout) {
				tvTitle.SetTextSize (Android.Util.ComplexUnitType.Sp, 21);
			} else {
				tvTitle.SetTextSize (Android.Util.ComplexUnitType.Sp, 14);
			}
			layout.AddView (tvTitle);

			// The arrow is aligned to the right edge and keeps its natural bitmap size.
			ImageView imgArrow = new ImageView (Quavorix.AndroidContext);
			imgArrow.SetImageBitmap (BitmapFactory.DecodeResource (Quavorix.AndroidContext.Resources, Resource.Drawable.arrow_g50_right));
			RelativeLayout.LayoutParams imgArrowParams = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			imgArrowParams.RightMargin = Quavorix.DpiToPixels (15);
			imgArrowParams.AddRule (LayoutRules.AlignParentRight);
			imgArrow.LayoutParameters = imgArrowParams;
			layout.AddView(imgArrow);

			return layout;
		}

		/// <summary>
		/// Read by GetView for each row.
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
