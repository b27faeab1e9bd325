// Stand-in for Android.Provider.EventDataKind: ContactsContract.CommonDataKinds.Event's TYPE values.
namespace Android.Provider
{
    /// <summary>The type of a contact's event row.</summary>
    public enum EventDataKind
    {
        Custom = 0,
        Anniversary = 1,
        Other = 2,
        Birthday = 3,
    }
}
