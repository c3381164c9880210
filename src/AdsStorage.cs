using System;
using System.IO;

/// <summary>
/// Reads and writes a named alternate data stream of a file. On NTFS the stream of a file is
/// addressed as "path:stream"; the host file is created empty when it does not exist yet, so a
/// store that checks for the file before reading finds it after the first save.
/// </summary>
internal static class AdsStorage
{
	/// <summary>
	/// Returns the stream's content in memory, or null when the stream does not exist or can't be
	/// read (the failure is logged).
	/// </summary>
	public static Stream ReadStream(string path, string streamName)
	{
		try
		{
			string streamPath = GetStreamPath(path, streamName);
			if (!File.Exists(streamPath))
			{
				return null;
			}

			MemoryStream content = new MemoryStream();
			using (FileStream file = new FileStream(streamPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				file.CopyTo(content);
			}
			content.Position = 0;
			return content;
		}
		catch (Exception ex)
		{
			DebugLog.LogExceptionFormat("Reading stream {1} of {0}", ex, path, streamName);
		}
		return null;
	}

	/// <summary>
	/// Replaces the stream's content with the whole of the given memory stream, whatever its
	/// position; a failure is logged and leaves the old content.
	/// </summary>
	public static void WriteStream(MemoryStream content, string path, string streamName)
	{
		try
		{
			if (!File.Exists(path))
			{
				using (new FileStream(path, FileMode.CreateNew, FileAccess.Write))
				{
				}
			}

			using (FileStream file = new FileStream(GetStreamPath(path, streamName), FileMode.Create, FileAccess.Write, FileShare.None))
			{
				content.WriteTo(file);
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogExceptionFormat("Writing stream {1} of {0}", ex, path, streamName);
		}
	}

	private static string GetStreamPath(string path, string streamName)
	{
		return path + ":" + streamName;
	}
}
