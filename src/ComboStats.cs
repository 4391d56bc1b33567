/*
 * Run, win and best winning difficulty counts, stored under one-letter JSON names.
 */
using Newtonsoft.Json;

public class ComboStats
{
    [JsonProperty("r")]
    public int runs;

    [JsonProperty("w")]
    public int wins;

    [JsonProperty("d", NullValueHandling = NullValueHandling.Ignore)]
    public int? maxDifficultyWin;
}
