namespace Tiny
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Windows.Forms;

	// Derives from CollectionBase which supports IEnumerable.

	/// <summary>
	/// Class to support a list of recently used TVM files.
	/// </summary>
	public class CRecentFiles : System.Collections.CollectionBase 
	{
        private readonly string FILE_NAME;

		private const int RECENT_FILE_COUNT = 5;

		public CRecentFiles()
		{
			// Get the user profile folder.
			String sUserDirectory = Environment.GetEnvironmentVariable( "USERPROFILE" ) + 
				"\\My Documents";

			// Create the "My Documents" folder if if does not exist, i.e. C:\Documents and Settings\User
			if ( ! Directory.Exists( sUserDirectory ) )
			{
				Directory.CreateDirectory( sUserDirectory );
			}

			// The list is stored per user, so each Windows profile keeps its own recent files.
			FILE_NAME = sUserDirectory + "\\RecentFiles.txt";

			// Entries are loaded exactly as stored; the count is not trimmed to RECENT_FILE_COUNT
			// until Add runs.
			ReadFromFile();
		}

		public void Remove( string FileName )
		{
			if ( List.Contains( FileName ) )
			{
				int n = List.IndexOf( FileName );
				List.RemoveAt( n );
			}
		}

		/// <summary>
		/// The list is most recent first; re-adding a name moves it to the top instead of
		/// duplicating it.
		/// </summary>
		public void Add( string FileName )
		{
			// Name matching is case-sensitive, so paths that differ only in case are kept as
			// separate entries.
			if ( List.Contains( FileName ) )
			{
				int n = List.IndexOf( FileName );
				List.RemoveAt( n );
			}
			else
				if ( Count >= RECENT_FILE_COUNT )
			{
				// When the list is full, the oldest entry at the end is dropped to make room at
				// the front.
				RemoveAt( Count - 1 );
			}
			
			List.Insert( 0, FileName );
		}

		/// <summary>
		/// Read recent files from a file in the 'My Documents' folder.
		/// </summary>
		private void ReadFromFile()
		{
			// A missing or unreadable file just leaves the list empty, for example on first run.
			try
			{
				StreamReader In = new StreamReader( FILE_NAME );

				String InLine;

                // Read the file until we get null indicating end of file.
				do
				{
					InLine = In.ReadLine();

					if ( null != InLine )
					{
						List.Add( InLine );
					}
				}
				while ( null != InLine );

				In.Close();

			}
			catch
			{
				// Do nothing. 
			}
		}

		/// <summary>
		/// Write recent files to a file in the 'My Documents' folder.
		/// </summary>
		public void WriteToFile()
		{
			try
			{
				// Overwrites the whole file, in list order, so the next ReadFromFile restores the
				// same order.
				StreamWriter Out = new StreamWriter( FILE_NAME );

				foreach ( String fileName in List )
				{
					Out.WriteLine( fileName );
				}

				Out.Close();
			}
			catch
			{
				MessageBox.Show("Unable to write RecentFiles.txt.  TIDE needs write permissions to 'My Documents' folder.");
			}
		}
	}
}
