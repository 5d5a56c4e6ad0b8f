namespace CYBEREL.DomainModel.Core
{
    /// <summary>
    /// Base of every stored entity: the key and the audit fields.
    /// </summary>
    public class BaseEntity
    {
        public long Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public long? CreatedBy { get; set; }

        public long? UpdatedBy { get; set; }
    }
}
