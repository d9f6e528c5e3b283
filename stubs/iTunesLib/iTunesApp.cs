// Stand-in for the iTunes COM library (iTunesLib), written for the Adapter project.
// iTunes is not on this machine, so the library and its playlists are kept in memory for the
// life of the process, and each added track is reported on the console.
using System;
using System.Collections.Generic;
using System.IO;

namespace iTunesLib
{
    public interface IITUserPlaylist
    {
        IITOperationStatus AddFile(string filePath);
    }

    public interface IITOperationStatus
    {
        /// <summary>The paths of the tracks added.</summary>
        IList<string> Tracks { get; }
    }

    public class iTunesApp
    {
        // Static, so every new iTunesApp sees the same library and playlists.
        private static readonly Playlist library = new Playlist("Library");
        private static readonly PlaylistCollection playlists = new PlaylistCollection();

        public PlaylistSource LibrarySource
        {
            get { return new PlaylistSource(playlists); }
        }

        public Playlist LibraryPlaylist
        {
            get { return library; }
        }

        public Playlist CreatePlaylist(string name)
        {
            return playlists.Add(name);
        }
    }

    public class PlaylistSource
    {
        internal PlaylistSource(PlaylistCollection playlists)
        {
            Playlists = playlists;
        }

        public PlaylistCollection Playlists { get; private set; }
    }

    public class PlaylistCollection
    {
        private readonly List<Playlist> items = new List<Playlist>();

        /// <summary>The playlist with this name, or null when there is none.</summary>
        public Playlist get_ItemByName(string name)
        {
            lock (items)
            {
                return items.Find(p => p.Name == name);
            }
        }

        internal Playlist Add(string name)
        {
            Playlist playlist = new Playlist(name);
            lock (items)
            {
                items.Add(playlist);
            }
            return playlist;
        }
    }

    public class Playlist : IITUserPlaylist
    {
        internal Playlist(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Adds the file when it exists; otherwise the status lists no tracks.</summary>
        public IITOperationStatus AddFile(string filePath)
        {
            OperationStatus status = new OperationStatus();
            if (File.Exists(filePath))
            {
                status.Tracks.Add(filePath);
                Console.WriteLine("iTunes: added to " + Name + ": " + filePath);
            }
            return status;
        }
    }

    internal class OperationStatus : IITOperationStatus
    {
        private readonly List<string> tracks = new List<string>();

        public IList<string> Tracks
        {
            get { return tracks; }
        }
    }
}
