/*
 * Lets a touch on this object open or close it with an animation and sound, using the first touch
 * each frame and a ray from the camera through its screen point. A locked object checks the key
 * count shown in the Keys text. At "0" it shows Text for 2.5 seconds; otherwise it spends a key
 * from TakeKeysUnlock or TakeDRKeysUnlock, unlocks and toggles. An object with canClose off opens
 * once through PlayAnimation2 and is then marked broken.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCloseObjects : MonoBehaviour
{
    public Camera Camera;
    public AudioClip Open, Close;
    public float activationDistance = 3.0f;
    public string openAnimationName = "lodaUt"; // Kapak açma animasyonunun adı
    public string closeAnimationName = "lodaIn"; // Kapak kapatma animasyonunun adı
    public string interactableTag = "drawerInne"; // Etkileşimde bulunulabilecek nesnelerin etiketi

    public GameObject Text, KeyUsedText, Keys, GameController; // Yeni GameObject
    private AudioSource sesKaynagi;
    private Animation doorAnimator;
    private bool isOpen = false;
    private GameObject Obje;
    /// <summary>
    /// This is cleared while an animation or the no-key message plays, and set back by CanUse or
    /// CanUse2. Any touch phase counts, so a held finger acts again as soon as it is true.
    /// </summary>
    public bool canUs = true;
    public bool canUs2 = true;
    /// <summary>
    /// When false, the object takes the one-way open path at the end of Update instead of toggling.
    /// </summary>
    public bool canClose = true;
    public bool ExtraLocksDoor;
    /// <summary>
    /// isBroked is set only by PlayAnimation2 and is never cleared here; isLocked is cleared once a
    /// key opens the object.
    /// </summary>
    public bool isBroked, isLocked;

    void Start()
    {
        // isOpen starts true, so the first tap takes the branch that plays openAnimationName with
        // the Open clip, and later taps alternate.
        isOpen = !isOpen;
        Obje = gameObject;
        doorAnimator = Obje.GetComponent<Animation>();
        sesKaynagi = Obje.GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 touchPosition = touch.position;
            RaycastHit hit;

            if (Physics.Raycast(Camera.GetComponent<Camera>().ScreenPointToRay(touchPosition), out hit)) // Tıklama noktasına doğru ışın gönder
            {
                if (hit.collider.gameObject == Obje.gameObject && canUs == true && isBroked == false) // Objeye tıklarsa
                {
                    if (canClose == true && isLocked == false)
                    {
                        if (isOpen == true)
                        {
                            isOpen = !isOpen;
                            PlayAnimation(openAnimationName);
                        }
                        else
                        {
                            isOpen = true;
                            PlayAnimation(closeAnimationName);
                        }
                    }
                    else
                    {
                        // The key count is read from the Keys label, so only the exact text "0"
                        // counts as having none.
                        if (canClose == true && isLocked == true && Keys.GetComponent<Text>().text.Equals("0"))
                        {
                            Text.SetActive(true);
                            canUs = false;
                            Invoke("CanUse2", 2.5f);
                        }
                        else
                        {
                            if (canClose == true && isLocked == true && !Keys.GetComponent<Text>().text.Equals("0"))
                            {
                                Text.SetActive(false);
                                KeyUsedText.SetActive(true);
                                Invoke("CanUse3", 3.0f);
                                isLocked = false;

                                // ExtraLocksDoor picks which counter gives up the key, and that
                                // counter's label is refreshed straight after.
                                if (ExtraLocksDoor == false)
                                {
                                    GameController.GetComponent<TakeKeysUnlock>().Keys -= 1;
                                    GameController.GetComponent<TakeKeysUnlock>().GuncelleKitapSayisi();
                                }
                                else
                                {
                                    GameController.GetComponent<TakeDRKeysUnlock>().Keys -= 1;
                                    GameController.GetComponent<TakeDRKeysUnlock>().GuncelleKitapSayisi();
                                }

                                if (isOpen == true)
                                {
                                    isOpen = !isOpen;
                                    PlayAnimation(openAnimationName);
                                }
                                else
                                {
                                    isOpen = true;
                                    PlayAnimation(closeAnimationName);
                                }
                            }
                        }
                    }
                    // With canClose false, none of the branches above act, so only this one runs.
                    // It sets isBroked and clears canUs2, so the object never answers again and no
                    // CanUse is scheduled.
                    if (canClose == false && canUs2 == true && isLocked == false)
                    {
                        isOpen = !isOpen;
                        PlayAnimation2(openAnimationName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the sound picked by isOpen after the flip (false when opening), starts the animation
    /// and blocks touches for the clip's length.
    /// </summary>
    void PlayAnimation(string animationName)
    {
        sesKaynagi.clip = isOpen ? Close : Open;
        sesKaynagi.Play();
        doorAnimator.Play(animationName);
        // Touches stay blocked for the clip's length; for example, a 1.2-second clip re-enables
        // canUs 1.2 seconds later.
        Invoke("CanUse", doorAnimator.GetClip(animationName).length);
        canUs = false;
    }

    void PlayAnimation2(string animationName)
    {
        sesKaynagi.clip = isOpen ? Close : Open;
        sesKaynagi.Play();
        isBroked = true;
        doorAnimator.Play(animationName);
        canUs2 = false;
    }

    void CanUse()
    {
        KeyUsedText.SetActive(false);
        Text.SetActive(false);
        canUs = true;
    }
    void CanUse2()
    {
        KeyUsedText.SetActive(false);
        Text.SetActive(false);
        canUs = true;
    }

    /// <summary>
    /// Only hides the messages; canUs is restored by the CanUse that PlayAnimation scheduled.
    /// </summary>
    void CanUse3()
    {
        KeyUsedText.SetActive(false);
        Text.SetActive(false);
    }
}
