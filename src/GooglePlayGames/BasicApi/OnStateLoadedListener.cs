/*
 * Callbacks for per-slot data loads and saves; OnStateConflict gets local and server bytes and
 * returns bytes.
 */
namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
        // Mapping of StateCallBack functions in gpg/cloud_save_client.h

        void OnStateLoaded(bool success, int slot, byte[] data);

        byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);

        void OnStateSaved(bool success, int slot);
    }
}
