/*
 * Defines each playable starting ship by its key: hull, shield, chassis and ordered parts, plus
 * the artifacts and cards that come with it. Every ship starts at full hull (hull equals hullMax)
 * with x set to 7 and the player flag set, and each carries ShieldPrep. Gemini and boat also set
 * baseEnergy to 3. Each starting set holds four colorless cards except gemini, which adds a fifth,
 * BasicSpacer.
 */
using System.Collections.Generic;

public class StarterShip
{
	/// <summary>
	/// Built once as shared static instances; the keys match each ship's own key field.
	/// </summary>
	public static Dictionary<string, StarterShip> ships = new Dictionary<string, StarterShip>
	{
		{
			"artemis",
			new StarterShip
			{
				ship = new Ship
				{
					key = "artemis",
					x = 7,
					hull = 12,
					hullMax = 12,
					shieldMaxBase = 4,
					isPlayerShip = true,
					chassisUnder = "chassis_boxy",
					parts = 
					{
						new Part
						{
							// Artemis: five parts with the missiles, cannon and cockpit between
							// two wings, the second marked flip; hull 12, shield 4.
							type = PType.wing,
							skin = "wing_player",
							key = "wing1"
						},
						new Part
						{
							type = PType.missiles,
							skin = "missiles_artemis",
							key = "missiles"
						},
						new Part
						{
							type = PType.cannon,
							skin = "cannon_artemis",
							key = "cannon"
						},
						new Part
						{
							type = PType.cockpit,
							skin = "cockpit_artemis",
							key = "cockpit"
						},
						new Part
						{
							type = PType.wing,
							skin = "wing_player",
							key = "wing2",
							flip = true
						}
					}
				},
				artifacts = 
				{
					new ShieldPrep(),
					new CargoHold()
				},
				cards = 
				{
					new CannonColorless(),
					new CannonColorless(),
					new DodgeColorless(),
					new BasicShieldColorless()
				}
			}
		},
		{
			"ares",
			new StarterShip
			{
				ship = new Ship
				{
					key = "ares",
					x = 7,
					hull = 9,
					hullMax = 9,
					shieldMaxBase = 5,
					isPlayerShip = true,
					chassisUnder = "chassis_lawless",
					parts = 
					{
						new Part
						{
							// Ares: hull 9, shield 5. Both cannons carry armor that, going by the
							// field name, is overridden to none while the part is active; only the
							// second cannon starts active.
							type = PType.cannon,
							skin = "wing_ares",
							active = false,
							damageModifier = PDamMod.armor,
							damageModifierOverrideWhileActive = PDamMod.none,
							key = "cannon1"
						},
						new Part
						{
							type = PType.cockpit,
							skin = "cockpit_lawless",
							key = "cockpit"
						},
						new Part
						{
							type = PType.missiles,
							skin = "missiles_lawless",
							key = "missiles"
						},
						new Part
						{
							type = PType.cannon,
							skin = "wing_ares",
							active = true,
							damageModifier = PDamMod.armor,
							damageModifierOverrideWhileActive = PDamMod.none,
							flip = true,
							key = "cannon2"
						}
					}
				},
				artifacts = 
				{
					new ShieldPrep(),
					new AresCannon(),
					new ControlRods()
				},
				cards = 
				{
					new CannonColorless(),
					new CannonColorless(),
					new DodgeColorless(),
					new BasicShieldColorless()
				}
			}
		},
		{
			"jupiter",
			new StarterShip
			{
				ship = new Ship
				{
					key = "jupiter",
					x = 7,
					hull = 10,
					hullMax = 10,
					shieldMaxBase = 3,
					isPlayerShip = true,
					chassisUnder = "chassis_jupiter",
					parts = 
					{
						new Part
						{
							// Jupiter: hull 10, shield 3. One slot is an empty scaffolding part,
							// and the comms part is marked weak.
							type = PType.wing,
							skin = "wing_jupiter_c",
							key = "wing1"
						},
						new Part
						{
							type = PType.empty,
							skin = "scaffolding_jupiter",
							key = "empty"
						},
						new Part
						{
							type = PType.comms,
							skin = "wing_jupiter_b",
							key = "wing2",
							damageModifier = PDamMod.weak
						},
						new Part
						{
							type = PType.missiles,
							skin = "missiles_jupiter",
							key = "missiles"
						},
						new Part
						{
							type = PType.cockpit,
							skin = "cockpit_jupiter",
							key = "cockpit"
						},
						new Part
						{
							type = PType.wing,
							skin = "wing_jupiter_d",
							key = "wing3",
							flip = true
						}
					}
				},
				artifacts = 
				{
					new ShieldPrep(),
					new JupiterDroneHub()
				},
				cards = 
				{
					new CannonColorless(),
					new DodgeColorless(),
					new BasicShieldColorless(),
					new DroneshiftColorless()
				}
			}
		},
		{
			"gemini",
			new StarterShip
			{
				ship = new Ship
				{
					key = "gemini",
					baseEnergy = 3,
					x = 7,
					hull = 11,
					hullMax = 11,
					shieldMaxBase = 4,
					isPlayerShip = true,
					chassisUnder = "chassis_gemini",
					parts = 
					{
						new Part
						{
							// Gemini: hull 11, shield 4. The red cannon and missiles start active
							// and the flipped blue pair starts inactive, with the cockpit between
							// them.
							type = PType.missiles,
							skin = "missiles_gemini",
							key = "missilesRed",
							active = true
						},
						new Part
						{
							type = PType.cannon,
							skin = "cannon_gemini",
							key = "cannonRed",
							active = true
						},
						new Part
						{
							type = PType.cockpit,
							skin = "cockpit_gemini",
							key = "cockpit"
						},
						new Part
						{
							type = PType.cannon,
							skin = "cannon_geminiB",
							key = "cannonBlue",
							active = false,
							flip = true
						},
						new Part
						{
							type = PType.missiles,
							skin = "missiles_geminiB",
							key = "missilesBlue",
							active = false,
							flip = true
						}
					}
				},
				artifacts = 
				{
					new ShieldPrep(),
					new GeminiCore()
				},
				cards = 
				{
					new CannonColorless(),
					new CannonColorless(),
					new DodgeColorless(),
					new BasicShieldColorless(),
					new BasicSpacer()
				}
			}
		},
		{
			"boat",
			new StarterShip
			{
				ship = new Ship
				{
					key = "boat",
					baseEnergy = 3,
					x = 7,
					hull = 8,
					hullMax = 8,
					shieldMaxBase = 3,
					isPlayerShip = true,
					chassisUnder = "chassis_tiderunner",
					parts = 
					{
						new Part
						{
							// Boat: hull 8, shield 3. Two empty scaffolding slots sit between the
							// missiles and the cannon, and the single wing is flipped; it starts
							// with two TideRunner artifacts besides ShieldPrep.
							type = PType.cockpit,
							skin = "cockpit_tiderunner",
							key = "cockpit"
						},
						new Part
						{
							type = PType.missiles,
							skin = "missiles_boat",
							key = "missiles",
							active = true
						},
						new Part
						{
							type = PType.empty,
							skin = "scaffolding_boat",
							key = "empty1"
						},
						new Part
						{
							type = PType.empty,
							skin = "scaffolding_boat",
							key = "empty2"
						},
						new Part
						{
							type = PType.cannon,
							skin = "cannon_boat",
							key = "cannon",
							active = true
						},
						new Part
						{
							type = PType.wing,
							skin = "wing_tiderunner",
							key = "wing",
							flip = true
						}
					}
				},
				artifacts = 
				{
					new ShieldPrep(),
					new TideRunner(),
					new TideRunnerAnchor()
				},
				cards = 
				{
					new CannonColorless(),
					new CannonColorless(),
					new DodgeColorless(),
					new BasicShieldColorless()
				}
			}
		}
	};

	/// <summary>
	/// Set by every entry in ships; a new StarterShip leaves it null.
	/// </summary>
	public Ship ship;

	public List<Artifact> artifacts = new List<Artifact>();

	public List<Card> cards = new List<Card>();
}
