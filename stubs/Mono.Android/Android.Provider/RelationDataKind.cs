// Stand-in for Android.Provider.RelationDataKind: ContactsContract.CommonDataKinds.Relation's TYPE values.
namespace Android.Provider
{
    /// <summary>The type of a contact's relation row.</summary>
    public enum RelationDataKind
    {
        Custom = 0,
        Assistant = 1,
        Brother = 2,
        Child = 3,
        DomesticPartner = 4,
        Father = 5,
        Friend = 6,
        Manager = 7,
        Mother = 8,
        Parent = 9,
        Partner = 10,
        ReferredBy = 11,
        Relative = 12,
        Sister = 13,
        Spouse = 14,
    }
}
