// Stand-in for Android.Views.InputMethods.ImeAction.
namespace Android.Views.InputMethods
{
    /// <summary>The keyboard's action key.</summary>
    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }
}
