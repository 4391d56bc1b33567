/*
 * Holds one spoken dialogue line and reveals it a letter at a time. Update counts down the start
 * delay, then advances progress at LETTERS_PER_SECOND and plays a character babble sound every few
 * letters, unless the line is silent. The printing checks count letters with the colour tags
 * removed, while GetText and GetChoices cache their localized results until the current locale
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FMOD;
using FSPRO;

public class Shout
{
	/// <summary>
	/// Matches only opening colour tags such as "&lt;c=boldPink&gt;" and their closing
	/// "&lt;/c&gt;", in any case; other markup stays in the text.
	/// </summary>
	private static readonly Regex simpleStripTags = new Regex("(<c=[a-z0-9]+>)|(<\\/c>)", RegexOptions.IgnoreCase);

	public const double LETTERS_PER_SECOND = 50.0;

	public const double TIMEOUT_AFTER_DONE_PRINTING = 4.0;

	public const double BABBLE_INTERVAL_LETTERS = 4.0;

	public bool flipped;

	public double progress;

	public double delay;

	public string who = "";

	public string loopTag = "neutral";

	public string key = "";

	/// <summary>
	/// Starts one interval below zero, so the first frame with any progress already passes the
	/// babble check.
	/// </summary>
	public double lastBabble = -BABBLE_INTERVAL_LETTERS;

	/// <summary>
	/// When null, GetChoices returns null and the line offers no choices.
	/// </summary>
	public string choiceFunc;

	private List<Choice> _choicesCache;

	private string _lastLocaleChoices;

	private string _textCache;

	private string _lastLocaleText;

	public List<Choice> GetChoices(G g)
	{
		if (choiceFunc == null)
		{
			return null;
		}
		// A locale switch drops the cache, so the choices are rebuilt from g.state in the new
		// language on the next call.
		if (_lastLocaleChoices != DB.currentLocale.locale)
		{
			_choicesCache = null;
			_lastLocaleChoices = DB.currentLocale.locale;
		}
		if (_choicesCache == null)
		{
			_choicesCache = Choice.BuildChoices(g.state, choiceFunc);
		}
		return _choicesCache;
	}

	public string GetText()
	{
		if (_lastLocaleText != DB.currentLocale.locale)
		{
			_textCache = null;
			_lastLocaleText = DB.currentLocale.locale;
		}
		if (_textCache == null)
		{
			_textCache = Loc.GetLocString(key);
			// The loop-count placeholder is swapped for a fixed value once per cached lookup, not
			// at each read.
			_textCache = _textCache.Replace("%lore_loopcount%", "517");
		}
		return _textCache;
	}

	public double AnimationFrame()
	{
		if (IsSilentLine())
		{
			return 0.0;
		}
		// Animates for at least 12 letters' worth of progress even on shorter lines, then returns
		// 0. Example: progress 25 on a 40-letter line gives 25 * 12 / 50 = 6.0.
		if (!(progress <= Math.Max(GetTextWithoutTags().Length, 12.0)))
		{
			return 0.0;
		}
		return progress * 12.0 / LETTERS_PER_SECOND;
	}

	/// <summary>
	/// True only when the stripped text is exactly "...", "...!", "...?" or "???"; these lines
	/// never babble or animate.
	/// </summary>
	public bool IsSilentLine()
	{
		string textWithoutTags = GetTextWithoutTags();
		if (!(textWithoutTags == "..."))
		{
			if (!(textWithoutTags == "...!"))
			{
				if (!(textWithoutTags == "...?"))
				{
					return textWithoutTags == "???";
				}
				return true;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Strictly greater: progress equal to the length, as SkipToEnd leaves it, still counts as not
	/// done.
	/// </summary>
	public bool IsDonePrinting()
	{
		return progress > GetTextWithoutTags().Length;
	}

	public void SkipToEnd()
	{
		progress = GetTextWithoutTags().Length;
	}

	private string GetTextWithoutTags()
	{
		return simpleStripTags.Replace(GetText(), "");
	}

	public void Update(global::G g)
	{
		// The delay is clamped at zero, so the exact comparison below holds from then on.
		delay -= g.dt;
		if (delay <= 0.0)
		{
			delay = 0.0;
		}
		if (delay == 0.0)
		{
			progress += g.dt * LETTERS_PER_SECOND;
			// Babbles only while letters remain, and only after more than BABBLE_INTERVAL_LETTERS
			// since the last one. With dt 0.02, progress grows 1 per frame: sounds play at about
			// 1, 6, 11 and so on.
			if (progress <= GetTextWithoutTags().Length && progress > lastBabble + BABBLE_INTERVAL_LETTERS)
			{
				lastBabble = progress;
				string voice = who;
				// A "peri" line whose loopTag contains "baby" uses the periBaby voice.
				if (who == "peri" && loopTag.Contains("baby"))
				{
					voice = "periBaby";
				}
				if (!IsSilentLine())
				{
					Audio.Play(GetCharBabble(voice));
				}
			}
		}
	}

	/// <summary>
	/// "goat" shares the riggs sound, several names share the chunk sound, and any unlisted name
	/// gets the default.
	/// </summary>
	public static GUID GetCharBabble(string name)
	{
		return name switch
		{
			"dizzy" => Event.Babble_dizzy, 
			"goat" => Event.Babble_riggs, 
			"peri" => Event.Babble_peri, 
			"periBaby" => Event.Babble_periBaby, 
			"riggs" => Event.Babble_riggs, 
			"nerd" => Event.Babble_nerd, 
			"chunk" => Event.Babble_chunk, 
			"scrap" => Event.Babble_scrap, 
			"void" => Event.Babble_chunk, 
			"tentacle" => Event.Babble_chunk, 
			"sensorError" => Event.Babble_chunk, 
			"chunkFriendly" => Event.Babble_chunk, 
			"crystalBeing" => Event.Babble_chunk, 
			"goose" => Event.Babble_chunk, 
			_ => Event.Babble_default, 
		};
	}
}
