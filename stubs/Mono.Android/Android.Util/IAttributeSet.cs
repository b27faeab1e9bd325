// Stand-in for Android.Util.IAttributeSet: a layout element's attributes.
namespace Android.Util
{
    /// <summary>The attributes of a layout element.</summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);
    }
}
