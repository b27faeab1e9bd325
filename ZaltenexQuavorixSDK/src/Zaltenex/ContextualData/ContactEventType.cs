namespace Zaltenex.ContextualData
{
    /// <summary>The kind of a contact's event.</summary>
    public enum ContactEventType
    {
        other,
        birthday,
        anniversary,
    }
}
