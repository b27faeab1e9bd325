/*
 * Holds the app's shared colors as static RGB values. The label editor uses LightWhite for
 * suggestion backgrounds and DarkerGray for their text.
 */
using Android.Graphics;
using Zaltenex.QuavorixSDK;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	public class ZaltenexColors
	{
		public ZaltenexColors ()
		{
		}
		/// <summary>
		/// These fields are static and not readonly, so assigning one changes the color for every
		/// later reader.
		/// </summary>
		public static Color VeryLightGray = Color.Rgb (230, 230, 230);
		public static Color LighterGray = Color.Rgb (215, 215, 215);
		public static Color LightGray = Color.Rgb(203,203,203);
		public static Color LightWhite = Color.Rgb(250,250,250);

		public static Color Blue = Color.Rgb(0, 122, 255);
		public static Color DarkerGray = Color.Rgb (50, 50, 50);
		public static Color VeryDarkGray = Color.Rgb (36, 36, 36);
		public static Color Gray = Color.Rgb (130, 130, 130);

		public static Color Gray150 = Color.Rgb(150,150,150);
		public static Color DarkGray = Color.Rgb(100,100,100);
		public static Color Red = Color.Rgb (255, 56, 36);
		public static Color GrayBlue = Color.Rgb (30, 40, 60);
	}
}
