using Newtonsoft.Json;

/// <summary>
/// One cell of a ship: its role (type), its look (skin, a key of DB.parts / DB.partsOff), and how
/// hits and stuns treat it. Enemy AIs set intent on the part that acts.
/// </summary>
public class Part
{
	public PType type;

	public string? skin;

	public string? key;

	public bool flip;

	public bool active = true;

	public bool invincible;

	public PDamMod damageModifier;

	/// <summary>
	/// Replaces damageModifier while the part is active (null: no change).
	/// </summary>
	public PDamMod? damageModifierOverrideWhileActive;

	public PStunMod stunModifier;

	/// <summary>
	/// A brittle part hides its trait until it is first hit.
	/// </summary>
	public bool brittleIsHidden;

	public Intent? intent;

	public int uuid = Mutil.NextRandInt();

	/// <summary>
	/// Extra draw offset in pixels, towards the other ship.
	/// </summary>
	public Vec offset;

	[JsonIgnore]
	public bool hilight;

	[JsonIgnore]
	public bool hilightToggle;

	[JsonIgnore]
	public double pulse;

	/// <summary>
	/// The local x the part is drawn at while sliding to its slot; null until first drawn.
	/// </summary>
	[JsonIgnore]
	public double? xLerped;

	public PDamMod GetDamageModifier()
	{
		if (active && damageModifierOverrideWhileActive is PDamMod mod)
		{
			return mod;
		}
		return damageModifier;
	}
}
