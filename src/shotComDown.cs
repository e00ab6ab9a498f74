/*
 * Closes the combination panel: Shutter hides downer, unfreezes the player and sets StartCombi
 * Active again. For the final element, once combinationCtrl reports solved, it also swaps the
 * locked and unlocked effects, hides StartCombi's prompt and object and enables finalColl.
 */
using UnityEngine;

public class shotComDown : MonoBehaviour
{
    public GameObject downer;
    StartCombi starter;
    CharCtrl ctrlChar;
    public bool isFinal;
    public GameObject finalColl;
    public GameObject lockedEffect;
    public GameObject unlockedEffect;
    combinationCtrl comb;
    // Use this for initialization
    void Start()
    {
        ctrlChar = FindObjectOfType<CharCtrl>();
        // FindObjectOfType returns one instance, so with several StartCombi or combinationCtrl
        // objects this links to just one of them.
        starter = FindObjectOfType<StartCombi>();
        comb = FindObjectOfType<combinationCtrl>();
        // As the last sibling this element is drawn above its sibling UI elements.
        transform.SetAsLastSibling();
    }

    public void Shutter()
    {

        if (!isFinal)
        {
            downer.SetActive(false);
        }
        else
        {
            if (comb.solved)
            {
                lockedEffect.SetActive(false);
                unlockedEffect.SetActive(true);
                starter.spot.SetActive(false);
                starter.gameObject.SetActive(false);
                finalColl.SetActive(true);
            }
        }
        downer.SetActive(false);
        ctrlChar.stop = false;
        starter.Active = true;
    }
}
