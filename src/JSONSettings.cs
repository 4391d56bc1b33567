using Newtonsoft.Json;

/// <summary>
/// How saves are written: public fields, with each object's type recorded wherever it is not the
/// declared one, so routes, cards, actions and AIs come back as what they were.
/// </summary>
public static class JSONSettings
{
	public static JsonSerializerSettings settings = new JsonSerializerSettings
	{
		TypeNameHandling = TypeNameHandling.Auto,
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		NullValueHandling = NullValueHandling.Ignore,
		Formatting = Formatting.None
	};

	public static JsonSerializer serializer = JsonSerializer.Create(settings);
}
