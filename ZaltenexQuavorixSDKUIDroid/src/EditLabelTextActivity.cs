/*
 * Shows a full-screen editor for one piece of text, set up from intent extras. The integer "TYPE"
 * extra chooses the thumbnail and whether the field is one line of up to 30 characters or up to
 * three lines of up to 60. Suggestions from "SUGGESTIONS" become buttons in rows that wrap to the
 * screen width, and tapping one replaces the text. Done returns the text under "TEXT" with
 * Result.Ok, while Back and the system back key return Result.Canceled. The static TouchEnabled
 * flag is cleared by either button, so a second tap before the screen closes does nothing. For
 * Label and AUTHOR_CREDITS, a ThumbsManager_Android loads the thumbnail bitmap in the background,
 * and it is recycled on destroy.
 */
using System;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using Zaltenex.QuavorixSDK;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Android.Util;
using Zaltenex.Geographic;
using Android.Views.InputMethods;
using Zaltenex.QuavorixSDK.Stats;
using Android.Content.PM;
using Zaltenex.Serialization;
using System.Threading;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	[Activity (Label = "EditLabelText",Theme="@android:style/Theme.NoTitleBar",ScreenOrientation = ScreenOrientation.Portrait)]			
	public class EditLabelTextActivity : QuavorixActivity
	{
		/// <summary>
		/// Incremented in OnCreate and decremented in OnDestroy, so it counts instances created and
		/// not yet destroyed.
		/// </summary>
		private static int countInstances=0;
		Button btnBack, btnDone;
		ImageButton imgBtnBack;
		EditText etText;
		ImageView ivThumb;
		RelativeLayout rlEdit;
		/// <summary>
		/// Last accepted text and cursor position, written back by HandleTextChanged when an edit
		/// would make a fourth line.
		/// </summary>
		string lastText;
		/// <summary>
		/// Side of the thumbnail in pixels, a fifth of 80% of the screen width. It also sets the
		/// text field's height and margins.
		/// </summary>
		int thumbSize;
		int lastSelection;
		/// <summary>
		/// True only for Label and AUTHOR_CREDITS, whose bitmap is loaded at run time. Cleanup
		/// recycles the bitmap only when this is set and leaves resource drawables alone.
		/// </summary>
		bool isBitmapDisposable;
		ThumbsManager_Android thumbsManager;

		LinearLayout llSuggestions;
		TextView tvSuggested;
		String[] suggestions;
		/// <summary>
		/// Suggestions longer than this many characters are skipped rather than shown.
		/// </summary>
		const int MAX_LEN_SUGGESTED = 22;

		/// <summary>
		/// Shared by all instances and gates the Back, Done and suggestion handlers.
		/// </summary>
		public static bool TouchEnabled{ get; set; }
		protected override void OnCreate (Bundle bundle)
		{
			try
			{
				base.OnCreate (bundle);

				OverridePendingTransition (Resource.Animation.SlideFromBottom, Resource.Animation.None);

				EditLabelTextActivity.TouchEnabled = true;

				countInstances++;
				Display displayLocal = this.WindowManager.DefaultDisplay;

				Point size = new Point();
				displayLocal.GetSize(size);

				// For example, a 1080 px wide screen gives 1080 * 0.8 / 4 = 216.
				thumbSize = Convert.ToInt32(((float)size.X * 0.8f) / 4);
				isBitmapDisposable = false;
				SetContentView (Resource.Layout.EditLabelTextLayout);

				imgBtnBack = FindViewById<ImageButton> (Resource.Id.imgBtnBack);
				imgBtnBack.Click += HandleBtnBackClick;

				btnBack = FindViewById<Button> (Resource.Id.btnBack);
				btnBack.Click += HandleBtnBackClick;

				btnDone = FindViewById<Button> (Resource.Id.btnDone);
				btnDone.Click += HandleBtnDoneClick;
				btnDone.Visibility = ViewStates.Invisible;

				rlEdit = FindViewById<RelativeLayout> (Resource.Id.rlEdit);
				ivThumb = FindViewById<ImageView> (Resource.Id.ivThumb);

				llSuggestions = FindViewById<LinearLayout> (Resource.Id.llSuggestions);
				tvSuggested = FindViewById<TextView> (Resource.Id.tvSuggested);

				// Intent.Extras is read without a null check, so the caller must always pass a
				// bundle.
				TemplateAnimationType type = (TemplateAnimationType)this.Intent.Extras.GetInt ("TYPE");
				suggestions = this.Intent.Extras.GetStringArray ("SUGGESTIONS");

				bool isUserTitle = this.Intent.Extras.GetBoolean ("USER_TITLE");
				string[] upper = this.Intent.Extras.GetStringArray ("UPPER");
				string[] middle = this.Intent.Extras.GetStringArray ("MIDDLE");
				string[] lower = this.Intent.Extras.GetStringArray ("LOWER");

				RelativeLayout.LayoutParams paramsThumb = new RelativeLayout.LayoutParams (thumbSize, thumbSize);
				ivThumb.LayoutParameters = paramsThumb;
				ivThumb.SetScaleType (ImageView.ScaleType.FitStart);
				// The text field is built in code and added to rlEdit, so its size can follow
				// thumbSize.
				etText = new EditText (Quavorix.AndroidContext);
				etText.InputType = InputTypes.TextFlagMultiLine;
				etText.SetSingleLine (false);
				etText.SetLines (3);
				etText.ImeOptions = ImeAction.None;
				etText.SetTextColor (Color.Black);

				RelativeLayout.LayoutParams paramsDesc = new RelativeLayout.LayoutParams (RelativeLayout.LayoutParams.MatchParent, thumbSize);

				// The text starts past the thumbnail plus a gap of a tenth of its size. With
				// thumbSize 216 the left margin is 216 + 22 = 238, and the right margin is 108.
				paramsDesc.LeftMargin = thumbSize + Convert.ToInt32 (thumbSize * 0.1f);
				paramsDesc.RightMargin = thumbSize / 2;
				paramsDesc.AddRule (LayoutRules.CenterVertical);
				etText.LayoutParameters = paramsDesc;

				etText.SetBackgroundColor (Color.Transparent);

				if (IsLargeLayout)
					etText.SetTextSize(Android.Util.ComplexUnitType.Sp,20);
				else
					etText.SetTextSize (Android.Util.ComplexUnitType.Sp, 14);

				rlEdit.AddView (etText);

				// Stays null except for Label and AUTHOR_CREDITS, which is why OnDestroy checks it
				// before unhooking.
				thumbsManager = null;
				switch (type)
				{
					case TemplateAnimationType.FromTimeIntro:

						ivThumb.SetImageResource (Resource.Drawable.title);
						// paramsThumb is the same object already set on ivThumb, so changing its
						// margin here takes effect at layout.
						paramsThumb.LeftMargin = thumbSize / 4;
						break;
					case TemplateAnimationType.LocationFromPlace:

						ivThumb.SetImageResource (Resource.Drawable.location);
						paramsThumb.LeftMargin = thumbSize / 4;

						break;
					case TemplateAnimationType.MapFromTimeframe:
					case TemplateAnimationType.MapFromLocation:

						ivThumb.SetImageResource (Resource.Drawable.location);
						paramsThumb.LeftMargin = thumbSize / 4;


						break;

					case TemplateAnimationType.CalendarFromTimeframe:
						// For calendar types the caller picks the image by passing its resource id
						// in "RES_ID".
						int resId = this.Intent.Extras.GetInt ("RES_ID");
						ivThumb.SetImageResource (resId);
						paramsThumb.LeftMargin = thumbSize / 4;


						break;
					case TemplateAnimationType.Label:
					case TemplateAnimationType.AUTHOR_CREDITS:
						isBitmapDisposable = true;

						GeoTimeRecord record;

						// "RECORD" holds a binary-serialized GeoTimeRecord. Its thumbnail is
						// requested asynchronously, and HandleThumbnailWasRead sets the bitmap on
						// ivThumb when it arrives.
						record = (GeoTimeRecord)SerializationTools.DeSerializeBinarySerializer (Intent.Extras.GetByteArray ("RECORD"));

						thumbsManager = new ThumbsManager_Android (Quavorix.UI_ExecutionContext, Quavorix.BackgroundExContext);
						thumbsManager.ThumbnailWasRead += HandleThumbnailWasRead;
						ivThumb.Tag = (int)EXEC_TYPE.THUMB;
						thumbsManager.AddRequest (record, ivThumb, (int)EXEC_TYPE.THUMB);

						ivThumb.SetScaleType (ImageView.ScaleType.CenterCrop);
						break;
				}

				etText.SetMaxLines (3);
				etText.SetLines (3);

				if (upper == null
				    && type == TemplateAnimationType.CalendarFromTimeframe)
				{
					upper = new string[2];
				} else if (upper == null)
				{
					upper = new string[1];
				}


				// Label and credits are edited as one line capped at 30 characters, starting from
				// middle[0] when middle is present.
				if (type == TemplateAnimationType.AUTHOR_CREDITS
				    || type == TemplateAnimationType.Label)
				{
					if (middle != null)
					{
						etText.Text = middle [0];
					}
					etText.SetMaxLines (1);
					etText.SetLines (1);
					etText.SetSingleLine (true);

					int maxLength = 30;
					etText.SetFilters (new IInputFilter[]{new InputFilterLengthFilter (maxLength)});

				} else if (type == TemplateAnimationType.MapFromTimeframe
				           || type == TemplateAnimationType.LocationFromPlace
				           || type == TemplateAnimationType.MapFromLocation)
				{
					// Map and location types also start from middle[0], but middle is read here
					// without a null check.
					etText.Text = middle [0];
					etText.SetMaxLines (1);
					etText.SetLines (1);
					etText.SetSingleLine (true);

					int maxLength = 30;
					etText.SetFilters (new IInputFilter[]{new InputFilterLengthFilter (maxLength)});

				} else
				{
					// The remaining types allow three lines and 60 characters. The given lines are
					// shown only when USER_TITLE is set. HandleTextChanged is hooked only here to
					// enforce the line limit.
					if (isUserTitle)
					{
						etText.Text = string.Join ("\n", middle);
					} else
					{
						etText.Text = string.Empty;
					}
					etText.SetMaxLines (3);
					etText.SetLines (3);

					int maxLength = 60;
					etText.SetFilters (new IInputFilter[]{new InputFilterLengthFilter (maxLength)});

					etText.TextChanged += HandleTextChanged;
				}

				// lastText is seeded before any edit, so the first revert has a value to fall back
				// to.
				lastText = etText.Text;
				lastSelection = etText.SelectionStart;
				etText.SetSelection (etText.Text.Length);
				etText.SetCursorVisible (true);

				// Called after etText is set up, because suggestion clicks write into it.
				CreateSuggestions (size.X);

				// Done starts invisible and appears on the first change, including a suggestion
				// tap.
				etText.TextChanged += (object sender, TextChangedEventArgs e) =>
				{
					btnDone.Visibility = ViewStates.Visible;
				};
				InputMethodManager inputMethodManager = (InputMethodManager)this.GetSystemService (Context.InputMethodService);
				// The keyboard is forced open so typing can start at once.
				inputMethodManager.ToggleSoftInput (ShowFlags.Forced, HideSoftInputFlags.None);
			} catch (Exception e)
			{
				Analytics.SendBtnClickError ("EditLabelTextActivity.OnRestoreInstanceState", e);
				Thread.Sleep (2000);
				throw;
			}
		}
		void HandleSuggestionClick (object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled)
					return;

				// Setting Text raises TextChanged, so Done becomes visible and the line-limit
				// check runs.
				etText.Text = ((Button)sender).Text;
			} catch (Exception ex)
			{
				Analytics.SendBtnClickError ("HandleSuggestionClick", ex);
			}
		}
		/// <summary>
		/// Removes earlier suggestion rows first, unhooking each button's click handler. Only
		/// LinearLayout children are removed, so tvSuggested stays in place.
		/// </summary>
		void CreateSuggestions (int screenWidth)
		{
			for (int i = this.llSuggestions.ChildCount - 1; i >= 0; i--)
			{
				View v = this.llSuggestions.GetChildAt (i);
				if (v is LinearLayout)
				{
					LinearLayout llSug = (LinearLayout)v;
					for (int j = llSug.ChildCount - 1; j >= 0; j--)
					{
						if (llSug.GetChildAt (j) is Button)
						{
							View btn = llSug.GetChildAt (j);
							(btn as Button).Click -= HandleSuggestionClick;
							llSug.RemoveView (btn);
						}
					}
					this.llSuggestions.RemoveView (llSug);
				}
			}

			// With no suggestions the "suggested" label is hidden and no rows are built.
			if (this.suggestions.Length == 0)
			{
				this.tvSuggested.Visibility = ViewStates.Invisible;

				return;

			} else
				this.tvSuggested.Visibility = ViewStates.Visible;

			LinearLayout llCurrent = null;

			int accumulatedWidth = 0;
			int padding = IsLargeLayout ? Quavorix.DpiToPixels (12) : Quavorix.DpiToPixels (10);
			int spacing = IsLargeLayout ? Quavorix.DpiToPixels (18) : Quavorix.DpiToPixels (15);

			foreach (String sugg in suggestions)
			{
				if (sugg.Length > MAX_LEN_SUGGESTED)
				{
					continue;
				}

				Button btSuggestion = new Button (Quavorix.AndroidContext);
				btSuggestion.Text = sugg;

				btSuggestion.SetPadding (0, 0, 0, 0);
				btSuggestion.SetBackgroundColor (ZaltenexColors.LightWhite);
				btSuggestion.SetTextSize (Android.Util.ComplexUnitType.Sp, IsLargeLayout ? 17f : 14f);
				btSuggestion.SetTextColor (ZaltenexColors.DarkerGray);
				btSuggestion.Typeface = Typeface.Create (Typeface.Default, TypefaceStyle.Normal);
				btSuggestion.SetSingleLine (true);

				Rect bounds = new Rect ();
				Paint textPaint = btSuggestion.Paint;
				// The appended "|" is measured along with the text, so the button's width and
				// height include it.
				textPaint.GetTextBounds (sugg + "|", 0, sugg.Length + 1, bounds);
				int width = bounds.Width () + padding * 2;
				int height = bounds.Height () + padding * 2;

				var paramsBtn = new LinearLayout.LayoutParams (width,height);
				paramsBtn.MarginEnd = padding;
				btSuggestion.LayoutParameters = paramsBtn;

				// Wrapping example, with spacing 45 on a 1080 px screen: usable width is 990.
				// Buttons 300 wide with padding 30 reach 330 after the first, 660 after the second
				// and 990 after the third, since 660 + 300 ≤ 990. A fourth gives 990 + 300 > 990
				// and starts a new row.
				btSuggestion.Click += HandleSuggestionClick;
				// Wrapping happens before the button is added, so a button wider than the whole
				// row still goes into a new row of its own. Before the first button there is no
				// row to close.
				if (llCurrent != null && accumulatedWidth + width > screenWidth - 2 * spacing)
				{
					this.llSuggestions.AddView (llCurrent);

					llCurrent = null;
					accumulatedWidth = 0;
				}
				if (llCurrent == null)
				{
					llCurrent = new LinearLayout (Quavorix.AndroidContext);
					llCurrent.SetPadding (spacing, padding, 0, 0);
					llCurrent.Orientation = Orientation.Horizontal;
				}


				llCurrent.AddView (btSuggestion);
				// The running width also counts the button's end margin.
				accumulatedWidth += width + padding;
			}

			// The last row is never closed inside the loop, so it is added here.
			if (llCurrent != null)
			{
				this.llSuggestions.AddView (llCurrent);
			}
		}
		/// <summary>
		/// Rejects any edit that brings the text to three line breaks, which would be a fourth
		/// line. For example, "a\nb\nc" is kept, while "a\nb\nc\n" reverts to the previous text and
		/// cursor.
		/// </summary>
		void HandleTextChanged (object sender, Android.Text.TextChangedEventArgs e)
		{
			// Skips events that arrive after the Java object is gone or the activity is destroyed.
			if (base.Handle == System.IntPtr.Zero || IsDestroyed)
				return;

			int numLineBreaks = 0;
			bool needRevert = false;
			string text = etText.Text;
			for (int i = 0; i < text.Length; i++)
			{
				if (text [i] == '\n')
					numLineBreaks++;
				if (numLineBreaks >= 3)
				{
					needRevert = true;
					break;
				}
			}
			if (needRevert)
			{
				// Writing lastText back raises this handler again. The restored text has fewer
				// than three breaks, so it is simply stored again.
				etText.Text = lastText;
				etText.SetSelection (lastSelection);
			} else
			{
				lastText = etText.Text;
				lastSelection = etText.SelectionStart;
			}
		}
		/// <summary>
		/// Text and selection are saved here and restored after OnCreate has rebuilt the field.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			outState.PutString ("TEXT", etText.Text);
			outState.PutInt ("SEL_START", etText.SelectionStart);
			outState.PutInt ("SEL_END", etText.SelectionEnd);
		}
		protected override void OnRestoreInstanceState (Bundle savedInstanceState)
		{
			try
			{
				base.OnRestoreInstanceState (savedInstanceState);
				etText.Text = savedInstanceState.GetString ("TEXT");
				etText.SetSelection (savedInstanceState.GetInt ("SEL_START"), savedInstanceState.GetInt ("SEL_END"));
			} catch (Exception e)
			{
				Analytics.SendBtnClickError ("EditLabelTextActivity.OnRestoreInstanceState", e);
				Thread.Sleep (2000);
				throw;
			}
		}
		protected override void OnResume ()
		{
			base.OnResume ();

			// Re-enabled here so the buttons work again after returning to this screen.
			EditLabelTextActivity.TouchEnabled = true;

			Analytics.SendScreenEvent (this.GetType ().ToString ());
		}
		void HandleThumbnailWasRead (object sender, ThumbnailWasReadEventArgs e)
		{
			// The thumbnail can arrive after the screen is closed, in which case it is ignored.
			if (base.Handle == System.IntPtr.Zero || IsDestroyed)
				return;

			if (e.Error == null
			    && e.BitmapResult != null)
			{
				// e.Caller is the ImageView that was passed to AddRequest.
				ImageView iv = (ImageView)e.Caller;
				try
				{
					iv.SetImageBitmap(e.BitmapResult);
				}
				catch (Exception ex) {
					Analytics.SendBtnClickError ("HandleThumbnailWasRead", ex);
				}
			}
		}
		/// <summary>
		/// Disables touch, returns Canceled, hides the keyboard, then finishes with a slide-down
		/// animation. If any step throws, touch is re-enabled so the user can try again.
		/// </summary>
		void HandleBtnBackClick (object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled)
					return;

				EditLabelTextActivity.TouchEnabled = false;

				this.SetResult (Result.Canceled);

				InputMethodManager imm = (InputMethodManager)GetSystemService (Context.InputMethodService);
				imm.HideSoftInputFromWindow (etText.WindowToken, 0);

				this.Finish ();

				OverridePendingTransition (Resource.Animation.None, Resource.Animation.SlideToBottom);
			} catch (Exception ex)
			{
				Analytics.SendBtnClickError ("HandleBtnBackClick", ex);
				EditLabelTextActivity.TouchEnabled = true;
			}
		}
		public override void OnBackPressed ()
		{
			// The system back key takes the same path as the Back button.
			HandleBtnBackClick (this, null);
		}
		protected override void OnStop ()
		{
			base.OnStop ();


		}

		protected override void OnDestroy ()
		{
			// Cleanup runs first, while ivThumb still holds its drawable and before the views are
			// unbound and disposed.
			Cleanup ();
			using (var view = FindViewById<LinearLayout>(Resource.Id.editLabelTextLayout))
			{
				Quavorix.UnbindDrawables (view);
			}

			if (imgBtnBack != null)
			{
				imgBtnBack.Click -= HandleBtnBackClick;
				imgBtnBack.Dispose ();
			}
			if (btnBack != null)
			{
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose ();
			}

			if (btnDone != null)
			{
				btnDone.Click -= HandleBtnDoneClick;
				btnDone.Dispose ();
			}

			if (rlEdit != null)
			{
				rlEdit.Dispose ();
			}

			if (ivThumb != null)
				ivThumb.Dispose ();
			
			if (thumbsManager != null)
			{
				thumbsManager.ThumbnailWasRead -= HandleThumbnailWasRead;
			}


			countInstances--;

			base.OnDestroy ();

		}
		void HandleBtnDoneClick (object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled)
					return;
				
				EditLabelTextActivity.TouchEnabled = false;

				Intent result = new Intent ();
				result.PutExtra ("TEXT", etText.Text);
				this.SetResult (Result.Ok, result);



				InputMethodManager imm = (InputMethodManager)GetSystemService (Context.InputMethodService);
				imm.HideSoftInputFromWindow (etText.WindowToken, 0);

				this.Finish ();

				OverridePendingTransition (Resource.Animation.None, Resource.Animation.SlideToBottom);
			} catch (Exception ex)
			{
				Analytics.SendBtnClickError ("HandleBtnDoneClick", ex);
				EditLabelTextActivity.TouchEnabled = true;
			}
		}
		/// <summary>
		/// Recycles the loaded bitmap only for the types that load one. A null drawable, meaning
		/// the thumbnail never arrived, is skipped.
		/// </summary>
		void Cleanup ()
		{
			if (isBitmapDisposable) {
				BitmapDrawable bdThumb = (BitmapDrawable)ivThumb.Drawable;
				if (bdThumb != null)
				{
					bdThumb.Bitmap.Recycle ();
					bdThumb.Bitmap.Dispose ();
					ivThumb.SetImageBitmap (null);
				}
			}
		}

	}
}
