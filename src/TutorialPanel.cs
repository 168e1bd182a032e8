/*
 * Drives two tutorial text boxes, top and center. Say sets one box's prompt text and speaker icon.
 * FadeIn and FadeOut set the Visible bool on that box's animator. Start must run before any fade
 * call, because it looks up both animators from the prompts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour
{
    public enum Characters
    {
        NONE,
        GIRL,
        BIGMAC,
        ACHIEVEMENT
    }
    
    public enum Panels
    {
        TopBox,
        CenterBox,
    }

    public Image TopBoxCharacterIcon;
    public Text TopBoxPrompt;

    public Image CenterBoxCharacterIcon;
    public Text CenterBoxPrompt;

    public Sprite GirlSprite;
    public Sprite BigMacSprite;
    public Sprite AchievementSprite;

    Animator _topBoxAnimator;
    Animator _centerBoxAnimator;

    void Start()
    {
        // GetComponentInParent searches the prompt itself first, then its ancestors.
        _topBoxAnimator = TopBoxPrompt.GetComponentInParent<Animator>();
        _centerBoxAnimator = CenterBoxPrompt.GetComponentInParent<Animator>();
    }

    public void Say(string what, Characters who, Panels whichPanel)
    {
        // Any panel other than TopBox is treated as the center box.
        if(whichPanel == Panels.TopBox)
        {
            TopBoxPrompt.text = what;
            switch (who)
            {
                case Characters.BIGMAC:
                    TopBoxCharacterIcon.sprite = BigMacSprite;
                    break;
                case Characters.GIRL:
                    TopBoxCharacterIcon.sprite = GirlSprite;
                    break;
                case Characters.ACHIEVEMENT:
                    TopBoxCharacterIcon.sprite = AchievementSprite;
                    break;
                // NONE, or any unlisted value, clears the icon.
                default:
                    TopBoxCharacterIcon.sprite = null;
                    break;
            }
        }
        else
        {
            CenterBoxPrompt.text = what;
            switch (who)
            {
                case Characters.BIGMAC:
                    CenterBoxCharacterIcon.sprite = BigMacSprite;
                    break;
                case Characters.GIRL:
                    CenterBoxCharacterIcon.sprite = GirlSprite;
                    break;
                // The center box has no achievement case, so ACHIEVEMENT lands here and clears the
                // icon.
                default:
                    CenterBoxCharacterIcon.sprite = null;
                    break;
            }
        }
    }

    public void FadeIn(Panels whichPanel)
    {
        if(whichPanel == Panels.TopBox)
        {
            // Only the bool is set here; how the box appears depends on the animator's controller.
            _topBoxAnimator.SetBool("Visible", true);
        }
        else
        {
            _centerBoxAnimator.SetBool("Visible", true);
        }
    }

    public void FadeOut(Panels whichPanel)
    {
        if (whichPanel == Panels.TopBox)
        {
            _topBoxAnimator.SetBool("Visible", false);
        }
        else
        {
            _centerBoxAnimator.SetBool("Visible", false);
        }
    }
}
