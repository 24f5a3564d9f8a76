/*
 * Names the resources a solitaire stage needs by overriding the AbstractStageSetting list
 * properties. It returns a fixed prefab list, two lists that start empty and two lists taken from
 * serialized fields.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class SolitaireStageSettings : AbstractStageSetting
    {
        public string Tag;

    	public List<string> 	_extraPrefabs;
        public List<string> 	_requiredScenes;
        
        private List<string> _requiredSounds = new List<string>();
        private List<string> _requiredTextAssets = new List<string>();

        public override List<string> requiredPrefabs
        {
            get
            {
                // A new list of seven resource names is built on every read, so changes a caller
                // makes to it never reach later reads.
                return new List<string>{SolitaireStage.RESOURCE_SPRITE, SolitaireStage.RESOURCE_SLOTS_COMPONENTS, SolitaireStage.RESOURCE_SPRITE_ANIMATOR, SolitaireStage.RESOURCE_SOLITAIRE, SolitaireStage.RESOURCE_TUTORIAL, SolitaireStage.RESOURCE_ADS_PREFAB, SolitaireStage.RESOURCE_FOOTERS_PREFAB};
            }
        }

        public override List<string> requiredSounds
        {
            get
            {
                return _requiredSounds;
            }
        }

        public override List<string> requiredTextAssets
        {
            get
            {
                return _requiredTextAssets;
            }
        }

        public override List<string> extraPrefabs
        {
            get
            {
                // Returns the serialized list itself, not a copy, so a caller's changes show up in
                // later reads. requiredScenes works the same way.
                return _extraPrefabs;
            }
        }

        public override List<string> requiredScenes
        {
            get
            {
                return _requiredScenes;
            }
        }
    }
}
