namespace GooglePlayGames.BasicApi
{
  // Mapping of common::ResponseStatus see
  // gpg/internal/status.h
  public enum ResponseStatus {

    // API response status codes.
    
    Success = 1,  // Success.
    
    /// <summary>
    /// Success codes are positive and error codes negative, so a sign test separates them.
    /// </summary>
    SuccessWithStale = 2, // Returned from cache.

    // API error codes.
    
    LicenseCheckFailed = -1, // Failed to authenticate the user.
    
    InternalError = -2,  // The API had an internal error.
    
    NotAuthorized = -3,  // The user is not authorized to use the API.
    
    VersionUpdateRequired = -4, // A game update is required to use the API.
    
    Timeout = -5 // A timeout occurred.
  };


  /// <summary>
  /// Reuses ResponseStatus numbers where the meaning matches, so those codes convert by cast. The
  /// UI-only codes -6 and -12 avoid the ranges ResponseStatus uses.
  /// </summary>
  public enum UIStatus {
        
        // Mapping of ui::Status::UIStatus in
        // gpg/internal/status.h
    
    Valid = ResponseStatus.Success, // valid UI response

    // Error codes.  We reuse codes from ResponseStatus when it applies.

    // An internal error occurred.
    
    InternalError = ResponseStatus.InternalError,

    // The user is not authorized to use the API.
    
    NotAuthorized = ResponseStatus.NotAuthorized,

    // The game is not up to date and needs to be updated before interacting
    // with services.
    
    VersionUpdateRequired =  ResponseStatus.VersionUpdateRequired,

    // The UI flow timed out.
    
    Timeout = ResponseStatus.Timeout,

    UserClosedUI = -6,  // The user closed the UI flow without selecting actions  (cancels)
    
    UiBusy = -12  // The UI flow could not be displayed because another UI flow already displayed, or a callback has not been acknowledged.
  };

}
