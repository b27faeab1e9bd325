namespace Zaltenex.ContextualData
{
    /// <summary>How a related person is related to a contact; other for a custom or unknown relation.</summary>
    public enum ContactRelationType
    {
        other,
        assistant,
        brother,
        child,
        domesticPartner,
        father,
        friend,
        manager,
        mother,
        parent,
        partner,
        referredBy,
        relative,
        sister,
        spouse,
    }
}
