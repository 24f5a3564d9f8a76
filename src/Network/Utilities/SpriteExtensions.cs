using UnityEngine;

namespace Network.Utilities
{
	public static class SpriteExtensions
	{
		// A tween of the sprite's colour to the alpha, for the caller to add.
		public static GoTween Fade(this tk2dSprite sprite, float duration, float alpha)
		{
			var property = new GoTweenProperty("color", (start, t) =>
			{
				var color = (Color)start;
				return new Color(color.r, color.g, color.b, color.a + (alpha - color.a) * t);
			});
			return new GoTween(sprite, duration, new GoTweenConfig().addTweenProperty(property));
		}
	}
}
