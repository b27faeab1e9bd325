// Stand-in for Xamarin.Android's Android.Runtime.ResourceIdManager: resource ids keep their values here.
namespace Android.Runtime
{
    /// <summary>Would renumber library resource ids at start-up; the ids stay as the designers give them.</summary>
    public static class ResourceIdManager
    {
        /// <summary>Does nothing: the designers' ids are already final.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
