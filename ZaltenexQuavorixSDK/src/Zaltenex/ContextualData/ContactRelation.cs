namespace Zaltenex.ContextualData
{
    /// <summary>A person related to a contact: their name and the relation.</summary>
    public class ContactRelation
    {
        public string Description { get; set; }
        public ContactRelationType Type { get; set; }
    }
}
