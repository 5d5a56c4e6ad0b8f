namespace CYBEREL.DomainModel.Core.Enums
{
    /// <summary>
    /// How a message is shown to the user.
    /// </summary>
    public enum EnumMessageShowType
    {
        Notification = 0
    }

    /// <summary>
    /// Which side a row's data comes from.
    /// </summary>
    public enum EnumSyncStrategy
    {
        AsaasToFv = 0
    }

    /// <summary>
    /// Whether the data of a row is still being pulled or already in step.
    /// </summary>
    public enum EnumDataState
    {
        Synchronizing = 0,
        Synchronized = 1
    }
}
