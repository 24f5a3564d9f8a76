/*
 * Win popup. Create loads and instantiates the prefab, then Construct counts the shown score up
 * over two seconds and, when the count ends, starts looped applause and both fireworks. The
 * new-game button stops the count and the applause, closes the screen and runs the callback given
 * to Create.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class SolitaireWinPopUp : MonoBehaviour
    {
        public GameObject m_ScoreGameObject;
        public tk2dUIItem m_NewGameButton;
        public ParticleSystem m_fireworkLeft;
        public ParticleSystem m_fireworkRight;
        public AudioClip applause;

        ITextComponent m_ScoreTextComponent;
        int displayedScore;
        Action m_onButtonPressed;
        Screen m_Screen;
        AudioSource m_AudioSource;
        GoTween m_CountTween;

        /// <summary>
        /// This is the tween's target: each value the tween writes is shown in the score text at
        /// once.
        /// </summary>
        public int displayedScoreProp
        {
            get { return displayedScore; }
            set
            {
                displayedScore = value;
                m_ScoreTextComponent.text = value.ToString();
            }
        }

        void Awake()
        {
            m_ScoreTextComponent = (ITextComponent)m_ScoreGameObject.GetComponent(typeof(ITextComponent));
            m_NewGameButton.OnClick += closeWindow;
            m_Screen = GetComponent<Screen>();
        }
		
		public static void Create(int score, Action onButtonPressed)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(SolitaireStage.RESOURCE_SOLITAIRE, SolitaireStage.RESOURCE_ADS_ANIMATOR);
			GameObject gameObject = Instantiate(prefab);
			SolitaireWinPopUp win = gameObject.GetComponent<SolitaireWinPopUp>();
			win.Construct(score, onButtonPressed);
		}

        public void Construct(int score, Action onButtonPressed)
        {
			m_ScoreTextComponent.text = "0";
			m_onButtonPressed = onButtonPressed;
			
			GoTweenConfig config = new GoTweenConfig();
			// The count goes from the current value, zero in a new popup, to the score. With
			// ExpoOut, a score of 500 climbs most of the way early and then creeps up to 500.
			config
				.setEaseType(GoEaseType.ExpoOut)
				.addTweenProperty(new IntTweenProperty("displayedScoreProp", score, false));
			
			GoTween tween = new GoTween(this, 2f, config, t =>
			{
                m_AudioSource = SoundManager.sharedManager().PlayEffectLooped(applause);
                m_fireworkLeft.Play();
                m_fireworkRight.Play();
            });
			
			Go.addTween(tween);
			m_CountTween = tween;
        }

        void closeWindow()
        {
            // The count is stopped, so that its completion handler cannot start the applause after
            // the window has closed.
            m_CountTween.destroy();
            // Applause starts only when the count completes, so the audio source is still null if
            // the window closes earlier.
            if (m_AudioSource != null)
            {
                SoundManager.sharedManager().StopEffect(m_AudioSource);
            }
            m_Screen.Close();
            m_onButtonPressed();
        }

        private void OnDestroy()
        {
            // Unsubscribes on destroy so the button no longer calls into the destroyed popup.
            m_NewGameButton.OnClick -= closeWindow;
        }
    }
}
