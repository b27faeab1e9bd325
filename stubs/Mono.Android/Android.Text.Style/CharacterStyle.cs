// Stand-in for Android.Text.Style.CharacterStyle: present so that the namespace exists (the SDK
// screens import it); nothing styles text here.
namespace Android.Text.Style
{
    /// <summary>Base of the character spans.</summary>
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }
}
