namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// ReadCacheOrNetwork is the zero value, so it is the default when nothing is chosen.
  /// </summary>
  public enum DataSource
  {
        /// <summary>
        /// Indicates the data should be returned from cache if possible, falling back to
        /// network.
        /// </summary>
    ReadCacheOrNetwork,

        /// <summary>
        /// Forces a re-fetch of the data from the server, skipping the cache.
        /// <para>
        /// Please use this option very carefully, as making three calls to this
        /// each second uses up the API quota on at least some platforms.
        /// </para>
        /// </summary>
    ReadNetworkOnly,
  }
}
