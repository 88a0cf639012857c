using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /* Event describing an invitation being received. */
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
