using Newtonsoft.Json;

/// <summary>
/// Maths, easing, hashing and randomness helpers.
/// </summary>
public static class Mutil
{
	private static readonly Random rng = new Random();

	public static double NowMs() => System.Diagnostics.Stopwatch.GetTimestamp() * 1000.0 / System.Diagnostics.Stopwatch.Frequency;

	/// <summary>
	/// Unseeded randomness, for effects that no save needs to repeat.
	/// </summary>
	public static double NextRand() => rng.NextDouble();

	public static int NextRandInt() => rng.Next();

	/// <summary>
	/// A random direction scaled to at most 1 in each axis.
	/// </summary>
	public static Vec RandVel() => new Vec(NextRand() * 2.0 - 1.0, NextRand() * 2.0 - 1.0);

	/// <summary>
	/// A fixed pseudo-random value from 0 to 1 for a seed: the same seed always gives the same value.
	/// </summary>
	public static double Rand(double seed)
	{
		double scaled = Math.Sin(seed * 12.9898 + 78.233) * 43758.5453;
		return scaled - Math.Floor(scaled);
	}

	public static double Clamp(double v, double min, double max) => Math.Max(min, Math.Min(max, v));

	public static int Clamp(int v, int min, int max) => Math.Max(min, Math.Min(max, v));

	/// <summary>
	/// A modulo that stays positive for negative values.
	/// </summary>
	public static double Mod(double a, double b) => a - b * Math.Floor(a / b);

	public static int Mod(int a, int b) => (a % b + b) % b;

	public static double Remap(double inMin, double inMax, double outMin, double outMax, double v) => outMin + (v - inMin) / (inMax - inMin) * (outMax - outMin);

	public static double RemapClamped(double inMin, double inMax, double outMin, double outMax, double v) => Remap(inMin, inMax, outMin, outMax, Clamp(v, Math.Min(inMin, inMax), Math.Max(inMin, inMax)));

	/// <summary>
	/// The share of distance left after dt seconds at the given rate, for frame-rate-independent
	/// smoothing.
	/// </summary>
	public static double DeltaRate(double rate, double dt) => Math.Exp(-rate * dt);

	public static double LerpDelta(double from, double to, double rate, double dt) => to + (from - to) * DeltaRate(rate, dt);

	/// <summary>
	/// Smooths toward the target, then snaps once within a tenth of a pixel.
	/// </summary>
	public static double SnapLerp(double from, double to, double rate, double dt)
	{
		double lerped = LerpDelta(from, to, rate, dt);
		return (Math.Abs(lerped - to) < 0.1) ? to : lerped;
	}

	public static double MoveTowards(double from, double to, double maxStep) => (Math.Abs(to - from) <= maxStep) ? to : (from + Math.Sign(to - from) * maxStep);

	/// <summary>
	/// 0 at 0 and 1, 1 at 0.5.
	/// </summary>
	public static double Parabola(double t) => 4.0 * t * (1.0 - t);

	public static double PingPong(double t, double length)
	{
		double phase = Mod(t, length * 2.0);
		return length - Math.Abs(phase - length);
	}

	/// <summary>
	/// Eases from `from` to `to` as t runs over `duration` milliseconds, starting after `delay`
	/// seconds.
	/// </summary>
	public static double AnimHelper(double t, double from, double to, double duration, double delay)
	{
		double progress = Clamp((t - delay) * 1000.0 / duration, 0.0, 1.0);
		double eased = 1.0 - Math.Pow(1.0 - progress, 3.0);
		return from + (to - from) * eased;
	}

	/// <summary>
	/// Picks one of the weighted options with a roll from 0 to 1 (the weights add up to 1).
	/// </summary>
	public static T Roll<T>(this double roll, params (double, T)[] options)
	{
		double cumulative = 0.0;
		foreach ((double, T) option in options)
		{
			cumulative += option.Item1;
			if (roll < cumulative)
			{
				return option.Item2;
			}
		}
		return options[^1].Item2;
	}

	/// <summary>
	/// The same pick over an AI's weighted fight modifiers, written as a list (its entries give no
	/// type to infer T from).
	/// </summary>
	public static FightModifier? Roll(double roll, List<(double, FightModifier?)> options) => Roll(roll, options.ToArray());

	/// <summary>
	/// A full copy through the save serializer, types included.
	/// </summary>
	public static T DeepCopy<T>(T obj) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj, typeof(T), JSONSettings.settings), JSONSettings.settings);
}
