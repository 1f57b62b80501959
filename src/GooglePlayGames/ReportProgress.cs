namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// Reports progress towards an achievement.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
