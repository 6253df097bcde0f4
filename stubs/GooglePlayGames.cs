// Stand-in for the Google Play Games plug-in (namespace GooglePlayGames): Activate and the saved-game
// calls that GooglePlayGamesManager makes. The "cloud" is one file per saved game beside the
// PlayerPrefs file (CloudSave_<name>.bin); a missing file reads as empty data and an I/O failure
// answers InternalError. Callbacks are called inside the call.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames
{
    public enum DataSource { ReadCacheOrNetwork }

    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public enum SavedGameRequestStatus { Success, AuthenticationError, InternalError }

    // An opened saved game.
    public sealed class SavedGameMetadata
    {
        public string Filename { get; }

        internal SavedGameMetadata(string filename) { Filename = filename; }
    }

    // Description, image and play time are not kept, so an update carries nothing.
    public sealed class SavedGameMetadataUpdate { }

    public sealed class SavedGameClient
    {
        static string PathOf(SavedGameMetadata meta)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath));
            return Path.Combine(folder, "CloudSave_" + meta.Filename + ".bin");
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
            Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            if (!Social.localUser.authenticated)
                callback(SavedGameRequestStatus.AuthenticationError, null);
            else
                callback(SavedGameRequestStatus.Success, new SavedGameMetadata(filename));
        }

        public void ReadBinaryData(SavedGameMetadata meta, Action<SavedGameRequestStatus, byte[]> callback)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(PathOf(meta));
            }
            catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
            {
                data = new byte[0];
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Console.WriteLine("[PlayGames] read " + meta.Filename + " failed: " + e.Message);
                callback(SavedGameRequestStatus.InternalError, null);
                return;
            }
            Console.WriteLine("[PlayGames] read " + meta.Filename + " (" + data.Length + " bytes)");
            callback(SavedGameRequestStatus.Success, data);
        }

        public void CommitUpdate(SavedGameMetadata meta, SavedGameMetadataUpdate update, byte[] data,
            Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            try
            {
                File.WriteAllBytes(PathOf(meta), data);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Console.WriteLine("[PlayGames] write " + meta.Filename + " failed: " + e.Message);
                callback(SavedGameRequestStatus.InternalError, meta);
                return;
            }
            Console.WriteLine("[PlayGames] wrote " + meta.Filename + " (" + data.Length + " bytes)");
            callback(SavedGameRequestStatus.Success, meta);
        }
    }

    public sealed class PlayGamesPlatform
    {
        // Set by Activate.
        public static PlayGamesPlatform Instance { get; private set; }

        public SavedGameClient SavedGame { get; } = new SavedGameClient();

        public static void Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
        }
    }
}
