/*
 * Holds a constant analytics API key string.
 */
namespace BelreRo
{
	internal class XamarinInsights
	{
		public const string ApiKey = "YOUR_XAMARIN_INSIGHTS_API_KEY";
	}
}
