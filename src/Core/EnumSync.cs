namespace CYBEREL.DomainModel.Core
{
    /// <summary>
    /// Where a local row stands against the gateway.
    /// </summary>
    public enum EnumSyncStatus
    {
        WaitingToSync = 0,
        Syncing = 1,
        Synced = 2,
        NotFound = 3,
        Synchronized = 4
    }

    /// <summary>
    /// What the next sync must do with a local row.
    /// </summary>
    public enum EnumSyncCommand
    {
        None = 0,
        Insert = 1,
        Restore = 2,
        Nothing = 3
    }
}
