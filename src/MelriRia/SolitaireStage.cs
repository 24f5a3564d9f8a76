/*
 * Resource names; Program registers the win popup under RESOURCE_SOLITAIRE and
 * RESOURCE_ADS_ANIMATOR joined by a slash, and the tests expect the first seven, in order, as the
 * required prefabs.
 */
namespace MelriRia
{
	public static class SolitaireStage
	{
		public const string RESOURCE_SPRITE = "Sprite";
		public const string RESOURCE_SLOTS_COMPONENTS = "SlotsComponents";
		public const string RESOURCE_SPRITE_ANIMATOR = "SpriteAnimator";
		public const string RESOURCE_SOLITAIRE = "Solitaire";
		public const string RESOURCE_TUTORIAL = "Tutorial";
		public const string RESOURCE_ADS_PREFAB = "AdsPrefab";
		public const string RESOURCE_FOOTERS_PREFAB = "FootersPrefab";
		public const string RESOURCE_ADS_ANIMATOR = "AdsAnimator";
	}
}
