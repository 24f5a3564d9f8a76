// Replacement for the GoKit tween library, written from its callers: a tween eases properties of its
// target, by name, over the frames passed to Go.update.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, ExpoOut }

public enum GoShakeType { Eulers }

public class GoTweenProperty
{
	readonly string name;
	readonly Func<object, float, object> valueAt;
	PropertyInfo property;
	object start;

	public GoTweenProperty(string name, Func<object, float, object> valueAt) => (this.name, this.valueAt) = (name, valueAt);

	internal void apply(object target, float t)
	{
		if (property == null)
		{
			property = target.GetType().GetProperty(name);
			start = property.GetValue(target);
		}
		property.SetValue(target, valueAt(start, t));
	}
}

public class IntTweenProperty : GoTweenProperty
{
	public IntTweenProperty(string name, int end, bool isRelative)
		: base(name, (start, t) => (int)Math.Round((int)start + ((isRelative ? 0 : -(int)start) + end) * t)) { }
}

public class GoTweenConfig
{
	internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	internal GoEaseType easeType;

	public GoTweenConfig setEaseType(GoEaseType type) { easeType = type; return this; }
	public GoTweenConfig addTweenProperty(GoTweenProperty property) { properties.Add(property); return this; }
}

public class GoTween
{
	readonly object target;
	readonly float duration;
	readonly GoTweenConfig config;
	Action<GoTween> onComplete;
	float elapsed;
	public GoEaseType easeType;

	public GoTween(object target, float duration, GoTweenConfig config, Action<GoTween> onComplete = null)
	{
		(this.target, this.duration, this.config, easeType, this.onComplete) = (target, duration, config, config.easeType, onComplete);
	}

	public GoTween setOnCompleteHandler(Action<GoTween> handler) { onComplete = handler; return this; }

	public void destroy() => Go.tweens.Remove(this);

	internal bool update(float deltaTime)
	{
		float time = Math.Min((elapsed += deltaTime) / duration, 1);
		float eased = easeType == GoEaseType.ExpoOut && time < 1 ? 1 - (float)Math.Pow(2, -10 * time) : time;
		config.properties.ForEach(p => p.apply(target, eased));
		if (time == 1) onComplete?.Invoke(this);
		return time == 1;
	}
}

public static class Go
{
	internal static readonly List<GoTween> tweens = new List<GoTween>();
	static readonly Random random = new Random();

	public static void addTween(GoTween tween) => tweens.Add(tween);

	/// <summary>
	/// The host calls this with its own step, while in GoKit the Go object advances tweens from
	/// Unity's update loop.
	/// </summary>
	public static void update(float deltaTime)
	{
		foreach (var tween in tweens.ToArray())
			if (tween.update(deltaTime)) tweens.Remove(tween);
	}

	/// <summary>
	/// shakeType, frameMod and useLocalProperties are ignored and only eulerAngles shake, while
	/// GoKit uses the shake type to choose position, scale or eulers.
	/// </summary>
	public static GoTween shake(this Transform transform, float duration, Vector3 magnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties)
	{
		return start(transform, duration, new GoTweenProperty("eulerAngles", (from, t) =>
			(Vector3)from + new Vector3(magnitude.x * jiggle(), magnitude.y * jiggle(), magnitude.z * jiggle()) * (1 - t)));
	}

	public static GoTween positionTo(this Transform transform, float duration, Vector3 end, bool isRelative)
	{
		return start(transform, duration, new GoTweenProperty("position", (from, t) =>
			(Vector3)from + (isRelative ? end : end - (Vector3)from) * t));
	}

	static float jiggle() => (float)random.NextDouble() * 2 - 1;

	static GoTween start(Transform transform, float duration, GoTweenProperty property)
	{
		var tween = new GoTween(transform, duration, new GoTweenConfig().addTweenProperty(property));
		tweens.Add(tween);
		return tween;
	}
}
