namespace CYBEREL.DomainModel.Core
{
    /// <summary>
    /// A row owned by one required user.
    /// </summary>
    public interface IRestrictedByUser
    {
        long UserId { get; set; }
    }

    /// <summary>
    /// A row that may be owned by a user; null means the whole organization.
    /// </summary>
    public interface IRestrictedByUserOptional
    {
        long? UserId { get; set; }
    }
}
