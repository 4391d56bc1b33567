/*
 * Maps relative save names to one save folder and reads and writes JSON there, gzip-compressed
 * when the name ends in ".gz". Writes go to a ".tmp" file that is then moved over the target.
 * LoadOrNew turns any load failure into a fresh default object, and the folder helpers ignore
 * every exception.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;

public static class Storage
{
	/// <summary>
	/// Order of precedence: an override folder, then "SaveData" relative to the working directory
	/// in debug builds, then the user's application data folder under a name that differs when any
	/// demo mode is set.
	/// </summary>
	public static string SavePath(params string[] fileName)
	{
		if (FeatureFlags.OverrideSaveLocation != null)
		{
			return Path.Combine(FeatureFlags.OverrideSaveLocation, Path.Combine(fileName));
		}
		if (FeatureFlags.Debug)
		{
			return Path.Combine("SaveData", Path.Combine(fileName));
		}
		string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		DemoMode? demo = FeatureFlags.Demo;
		return Path.Combine(folderPath, (!demo.HasValue) ? "CobaltCore" : "CobaltCoreDemo", Path.Combine(fileName));
	}

	public static T Load<T>(string path) where T : new()
	{
		using FileStream stream = File.OpenRead(SavePath(path));
		Stream readStream;
		// Compression is chosen by the suffix of the name alone, not by the file's contents.
		if (!path.EndsWith(".gz"))
		{
			readStream = stream;
		}
		else
		{
			readStream = new GZipStream(stream, CompressionMode.Decompress);
		}
		using StreamReader reader = new StreamReader(readStream);
		using JsonReader jsonReader = new JsonTextReader(reader);
		return JSONSettings.serializer.Deserialize<T>(jsonReader);
	}

	/// <summary>
	/// A missing file, bad JSON or any other exception yields new T(), logged unless failSilently
	/// is true.
	/// </summary>
	public static T LoadOrNew<T>(string path, bool failSilently = false) where T : new()
	{
		try
		{
			return Load<T>(path);
		}
		catch (Exception e)
		{
			if (!failSilently)
			{
				Log.Line(e);
			}
			return new T();
		}
	}

	public static void Save<T>(T data, string path)
	{
		string savePath = SavePath(path);
		Log.Line("Writing to " + savePath);
		string directoryName = Path.GetDirectoryName(savePath);
		if (directoryName != null && directoryName.Length > 0 && !Directory.Exists(directoryName))
		{
			Directory.CreateDirectory(directoryName);
		}
		bool useTempFile = true;
		string writePath = ((!useTempFile) ? savePath : (savePath + ".tmp"));
		// The using block closes the file before the move, so all data, compressed or not, is
		// flushed first.
		using (FileStream stream = File.Open(writePath, FileMode.Create))
		{
			Stream writeStream;
			if (!path.EndsWith(".gz"))
			{
				writeStream = stream;
			}
			else
			{
				writeStream = new GZipStream(stream, CompressionMode.Compress);
			}
			using StreamWriter writer = new StreamWriter(writeStream, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
			JSONSettings.serializer.Serialize(writer, data);
		}
		if (useTempFile)
		{
			// Replacing the target only after a full write means a failed serialize leaves the
			// earlier save file as it was.
			File.Move(writePath, savePath, overwrite: true);
		}
	}

	public static void Delete(string path)
	{
		File.Delete(SavePath(path));
	}

	/// <summary>
	/// Any failure, including a missing folder, is ignored.
	/// </summary>
	public static void DeleteFolder(string path)
	{
		try
		{
			Directory.Delete(SavePath(path), recursive: true);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Any failure, including an existing target, is ignored and nothing moves.
	/// </summary>
	public static void MoveDirectory(string from, string to)
	{
		try
		{
			Directory.Move(SavePath(from), SavePath(to));
		}
		catch (Exception)
		{
		}
	}

	public static bool Exists(string path)
	{
		return File.Exists(SavePath(path));
	}
}
