using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;

public static class Storage
{
	/// <summary>
	/// Resolves a save path: an override folder first, then a local SaveData folder in debug, else
	/// the user's app data folder with a separate folder for the demo.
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
		Stream stream2;
		// Files ending in .gz are read through gzip decompression; anything else is read as plain
		// JSON.
		if (!path.EndsWith(".gz"))
		{
			Stream stream3 = stream;
			stream2 = stream3;
		}
		else
		{
			stream2 = new GZipStream(stream, CompressionMode.Decompress);
		}
		Stream stream4 = stream2;
		using StreamReader reader = new StreamReader(stream4);
		using JsonReader reader2 = new JsonTextReader(reader);
		return JSONSettings.serializer.Deserialize<T>(reader2);
	}

	/// <summary>
	/// Any load failure, such as a missing file or bad JSON, yields a fresh default object; logging
	/// is skipped when failSilently is set.
	/// </summary>
	public static T LoadOrNew<T>(string path, bool failSilently = false) where T : new()
	{
		try
		{
			return Load<T>(path);
		}
		catch (Exception message)
		{
			if (!failSilently)
			{
				Log.Line(message);
			}
			return new T();
		}
	}

	public static void Save<T>(T obj, string path)
	{
		string text = SavePath(path);
		Log.Line("Writing to " + text);
		string directoryName = Path.GetDirectoryName(text);
		if (directoryName != null && directoryName.Length > 0 && !Directory.Exists(directoryName))
		{
			Directory.CreateDirectory(directoryName);
		}
		bool flag = true;
		// Writes to a .tmp file first and then moves it over the real file, so a crash mid-write
		// leaves the previous save intact.
		string text2 = ((!flag) ? text : (text + ".tmp"));
		using (FileStream stream = File.Open(text2, FileMode.Create))
		{
			Stream stream2;
			if (!path.EndsWith(".gz"))
			{
				Stream stream3 = stream;
				stream2 = stream3;
			}
			else
			{
				// The gzip stream must be disposed before the move so the compressed data is fully
				// flushed into the temp file.
				stream2 = new GZipStream(stream, CompressionMode.Compress);
			}
			Stream stream4 = stream2;
			using StreamWriter writer = new StreamWriter(stream4, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
			JSONSettings.serializer.Serialize(writer, obj);
		}
		if (flag)
		{
			File.Move(text2, text, overwrite: true);
		}
	}

	public static void Delete(string path)
	{
		File.Delete(SavePath(path));
	}

	/// <summary>
	/// Errors such as a missing folder are swallowed, so the caller is never told whether the
	/// delete happened.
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
