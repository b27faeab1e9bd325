// Stand-in for Android.Text.Style.CharacterStyle: present so that the namespace exists (005 imports
// it); nothing styles text here.
namespace Android.Text.Style
{
    /// <summary>Base of the character spans.</summary>
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }
}
