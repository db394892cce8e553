using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Patrols random waypoints, stops to break doors tagged doorLocked or doorRclosed, and chases the
/// player while seeplayer4 is set. Chase speed comes from the Difficulty setting.
/// </summary>
public class EnemyAIGranny : MonoBehaviour
{
    public float hizYolunda = 2f; // Düşmanın hızı
    public float yaklasmaMesafesi = 65f; // Yaklaşma mesafesi
    public float opacity2; // Opaklık değerini saklamak için genel değişken
    public float yenidenYolSecmeBeklemeMin = 0f; // Yeniden rota seçme beklemesi minimum süre
    public float yenidenYolSecmeBeklemeMax = 0f; // Yeniden rota seçme beklemesi maksimum süre
    public Transform[] hedefNoktalari; // Düşmanın gitmesi gereken hedef noktaları
    public Transform oyuncu; // Oyuncunun transformu
    public GameObject MomRay;
	public GameObject Arrow;
	public Image MomBlood;
    public GameObject GameController;

    public Transform cameraTransform; // Kamera Transform'u
    public Transform headTransform; // Kafa Transform'u
    private Quaternion initialHeadRotation; // Başlangıçtaki kafa rotasyonu
    public bool isAttacking; // Oyuncuyu saldırıyor mu kontrolü
    public bool isAttacking2; // Saldırı başlatma kontrolü
    private bool broke; // Kapının kırılıp kırılmadığını kontrol eder
    private Dictionary<GameObject, bool> doorStates = new Dictionary<GameObject, bool>(); // Kapıların durumunu saklar
    public bool seeplayer4; // oyuncunun arkadasini gorunce kosacak
    public bool IdleTime; // aranme zamani
    private float NavMeshOldSpeed; // NavMesh'in eski hızı

    private NavMeshAgent navMeshAgent;
    private GameObject SeeObject;
    private OpenCloseObjects OCO;
    private Animation SeeObjectAnim;
	public Animation MomAnimation;

    private Transform sonHedef; // Gidilen son hedef noktasını saklamak için

    void Start()
    {
        Color newColor = MomBlood.color; newColor.a = 0.0f; MomBlood.color = newColor;
        initialHeadRotation = headTransform.rotation; // Başlangıçtaki kafa rotasyonunu kaydet
        navMeshAgent = GetComponent<NavMeshAgent>();
        // hedefNoktalari must not be empty. The integer Random.Range excludes its upper bound, so
        // the index runs from 0 to Length - 1.
        sonHedef = hedefNoktalari[Random.Range(0, hedefNoktalari.Length)]; // Rastgele bir hedef seç
        StartCoroutine("YolculukKontrol");
    }

    void Update()
    {
        // While chasing, the destination is reset to the player's position every frame.
        if (seeplayer4)
        {
            headTransform.LookAt(cameraTransform); // Kafayı kameraya doğru çevir
			Arrow.SetActive(true);
            navMeshAgent.SetDestination(oyuncu.position);
        }
        else
        {
            headTransform.rotation = initialHeadRotation; // Kafayı başlangıçtaki rotasyona döndür
            Arrow.SetActive(false);
        }
        RaycastHit hit;
        // The ray is 4 units long. BreakDoor casts the same ray, so the door must still be in
        // front 4 seconds later.
        if (Physics.Raycast(MomRay.transform.position, MomRay.transform.forward, out hit, 4f)) 
        {
            // Eğer dokunulan nesne "doorLocked" veya "doorRclosed" etiketlerinden birine sahipse
            if (hit.collider.CompareTag("doorLocked") || hit.collider.CompareTag("doorRclosed"))
            {
                GameObject door = hit.collider.gameObject; // Dokunulan nesneyi al
                
                // doorStates holds false for a door that has been seen but not broken, and true
                // once this enemy has broken it.
                if (!doorStates.ContainsKey(door))
                {
                    doorStates.Add(door, false); // Kapı durumunu false olarak ekle
                }
                if (doorStates[door] == false) // Kapı henüz kırılmadıysa
                {

                    // Kapı sınıfının bulunduğu script'e erişim sağlayın ve kırılmasına izin verin
                    OpenCloseObjects openCloseObjects = door.GetComponent<OpenCloseObjects>();
                    if (openCloseObjects != null && !openCloseObjects.isBroked)
                    {
                        NavMeshOldSpeed = navMeshAgent.speed; // NavMesh hızını kaydet
                        navMeshAgent.speed = 0f; // NavMesh hızını sıfırla
                        StopCoroutine("YolculukKontrol"); // Coroutine'i durdur
                        MomAnimation.Stop("Walk");
                        MomAnimation.Play("Hit");
                        // BreakDoor finds the door again by raycast instead of keeping this
                        // reference.
                        Invoke("BreakDoor", 4f); // 4 saniye sonra kapıyı kır
                    }
                }
            }
            
        }
    }

    void BreakDoor()
    {
        // Raycast ile kapıyı tespit etme işlemi burada gerçekleşecek
        RaycastHit hit;
        if (Physics.Raycast(MomRay.transform.position, MomRay.transform.forward, out hit, 4f))
        {
            GameObject door = hit.collider.gameObject; // Dokunulan nesneyi al
            
            // Only doors already recorded by Update and not yet broken are handled here. isBroked
            // and doorStates are set together.
            if (doorStates.ContainsKey(door) && doorStates[door] == false) // Kapı durumu false ise
            {
                door.GetComponent<OpenCloseObjects>().isBroked = true;
                doorStates[door] = true; // Kapı durumu değiştirildi, true olarak işaretle
                                         // Kapı animasyonunu da oynatın
                Animation doorAnimation = door.GetComponent<Animation>();
                // The patrol restarts only if the door has an Animation. The speed is set to 2
                // either way.
                if (doorAnimation != null)
                {
                    doorAnimation.Play("DoorDead");
                    MomAnimation.Stop("Hit");
                    StartYolculukKontrolCoroutine();
                }
                navMeshAgent.speed = 2f; // NavMesh hızını 2'ye ayarla
            }
        }
    }

    void StartYolculukKontrolCoroutine()
    {
        // The patrol loop starts again 0.3 seconds later, through Again.
        Invoke("Again", 0.3f); // Yeni bir coroutine başlat
    }

    void Again()
    {
        StartCoroutine("YolculukKontrol");
    }
    /// <summary>
    /// Steps once per frame. At a waypoint it pauses for a random time, then heads to a random
    /// waypoint, which may be the same one.
    /// </summary>
    IEnumerator YolculukKontrol()
    {
        while (true)
        {
            MomAnimation.CrossFade("Walk");
            MomAnimation["Walk"].speed = 0.85f;

            if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance && !seeplayer4)
            {
                navMeshAgent.speed = 0f;
                // Düşman hedefe ulaştıysa, rastgele bir sonraki hedef noktası seç
                sonHedef = hedefNoktalari[Random.Range(0, hedefNoktalari.Length)];
				
				MomAnimation.CrossFade("idle");
                IdleTime = true;

                // Both bounds start at 0, so the first pause is zero. Out of hitting range they
                // become 2 and 5, so the pause is 2 to 5 seconds.
                float bekleme2 = Random.Range(yenidenYolSecmeBeklemeMin, yenidenYolSecmeBeklemeMax); // Rastgele bir süre boyunca bekle
                yield return new WaitForSeconds(bekleme2);

                MomAnimation.CrossFade("Walk");
                MomAnimation["Walk"].speed = 0.85f;

                navMeshAgent.SetDestination(sonHedef.position); // Yeni hedef noktasına git
                navMeshAgent.speed = hizYolunda;
            }

            // If the player is within yaklasmaMesafesi (65 by default) during a pause, the pause
            // bounds are zeroed and the patrol restarts 0.3 seconds later.
            if (Vector3.Distance(transform.position, oyuncu.position) < yaklasmaMesafesi && IdleTime)
            {
                headTransform.LookAt(cameraTransform);
                yenidenYolSecmeBeklemeMin = 0f;
                yenidenYolSecmeBeklemeMax = 0f;
                IdleTime = false;
                StopCoroutine("YolculukKontrol");
                StartYolculukKontrolCoroutine();
            }
            // Distance thresholds: under 2.5 the enemy hits, under 4.5 it starts chasing, and
            // LostPlayer ends the chase beyond 15.
            if (Vector3.Distance(transform.position, oyuncu.position) < 2.5f)
            {
                MomAnimation.Play("Hit");
                seeplayer4 = true;
                // One attack runs at a time: isAttacking is set before the damage coroutine tests
                // it, and the next attack starts once that coroutine clears it after 1.5 seconds.
                if (!isAttacking)
                {
                    isAttacking = true;
                    Invoke("Attack", MomAnimation["Hit"].length); // Vuruş animasyonu bitince Attack fonksiyonunu çağır

                    // Started by name so that the StopCoroutine call below can stop it by name.
                    StartCoroutine("DecreaseHealthOverTime");
                }
            }
            else
            {
                // Oyuncu ile düşman arasındaki mesafe belirlenen eşiğin dışına çıktıysa
                isAttacking = false;
                StopCoroutine("DecreaseHealthOverTime");

                yenidenYolSecmeBeklemeMin = 2f;
                yenidenYolSecmeBeklemeMax = 5f;
            }

            if (Vector3.Distance(transform.position, oyuncu.position) < 4.5f)
            {
                seeplayer4 = true;
            }
            if (seeplayer4)
            {
                // When it runs 3 seconds later, LostPlayer ends the chase only if the player is
                // more than 15 units away; it is scheduled every frame of the chase.
                Invoke("LostPlayer", 3f);
                // Difficulty is read from PlayerPrefs with a default of 1. Levels 1 to 5 set the
                // agent speed to 2.95, 3.25, 4.25, 5.5 and 9.5. Any other value uses the level 1
                // settings.
                if (PlayerPrefs.GetInt("Difficulty", 1) == 1)
                {
                    MomAnimation.CrossFade("Walk");
                    MomAnimation["Walk"].speed = 1.25f;
                    navMeshAgent.speed = 2.95f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 2)
                {
                    MomAnimation.CrossFade("Walk");
                    MomAnimation["Walk"].speed = 1.25f;
                    navMeshAgent.speed = 3.25f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 3)
                {
                    MomAnimation.CrossFade("Walk");
                    MomAnimation["Walk"].speed = 1.75f;
                    navMeshAgent.speed = 4.25f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 4)
                {
                    MomAnimation.CrossFade("Walk");
                    MomAnimation["Walk"].speed = 3.15f;
                    navMeshAgent.speed = 5.50f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 5)
                {
                    MomAnimation.CrossFade("Walk");
                    MomAnimation["Walk"].speed = 4.15f;
                    navMeshAgent.speed = 9.50f;
                }
                else
                {
                    MomAnimation.CrossFade("Walk");
                    MomAnimation["Walk"].speed = 1.25f;
                    navMeshAgent.speed = 2.95f;
                }
            }
            else
            {
                MomAnimation.Stop("MomAttack");
            };
            


            

            yield return null; // Sonraki kare için bekle
        }
    }
        void LostPlayer()
        {
            if (seeplayer4)
            {
                if (Vector3.Distance(this.transform.position, oyuncu.position) > 15f)
                {
                    seeplayer4 = false;

                    Color newColor = MomBlood.color; newColor.a = 0.0f; MomBlood.color = newColor;
                    opacity2 = 0f;
                }
            }
        }

    IEnumerator DecreaseHealthOverTime()
    {
        // Stops when isAttacking is false or health reaches 0. opacity2 carries over between runs
        // until LostPlayer resets it: after 20 steps of 0.05 the alpha is 1.0.
        while (isAttacking && GameController.GetComponent<Health>().currentHealth > 0)
        {
            
                opacity2 += 0.05f;
                Color newColor = MomBlood.color; // Mevcut rengin kopyasını al
                newColor.a = opacity2; // Opaklık değerini güncelle
                MomBlood.color = newColor; // Yeni rengi ata
                CancelInvoke("Attack"); // Any pending Attack call gives way to the one schedule below
                InvokeRepeating("Attack", 3.3f, 2f); // Saldırı fonksiyonunu 3.3 saniye sonra 2 saniyede bir tekrarla


                yield return new WaitForSeconds(1.5f); // 1.5 saniye bekle
            isAttacking2 = false;
            isAttacking = false;
        }
    }

    

    void Attack()
    {
        // Clears both attack flags, but only while the player is within 3.5 units.
        if (isAttacking && Vector3.Distance(transform.position, oyuncu.position) < 3.5f)
        {
            
            isAttacking = false;
            
            isAttacking2 = false;
            
        }
    }
}
