/*
 * Drives a NavMesh enemy that walks between random waypoints, chases and attacks the player, and
 * breaks doors in its path. Start launches the YolculukKontrol coroutine, which runs every frame
 * to patrol, idle, start attacks and set chase speed from the saved difficulty. Update follows the
 * player during a chase and watches a short forward ray for closed doors. A door stops the patrol
 * coroutine, and BreakDoor restarts it through Invoke. The chase flag seeplayer2 is shared by both
 * loops and only LostPlayer clears it, while isAttacking ties the patrol loop to
 * DecreaseHealthOverTime and Attack, which clear it so the next attack can begin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class EnemyAIBaby : MonoBehaviour
{
    /// <summary>
    /// Agent speed for walking between waypoints; a broken door sets 2.3 instead, and a chase
    /// replaces both with the difficulty speed.
    /// </summary>
    public float hizYolunda = 2f;
    public float opacity2;
    /// <summary>
    /// Bounds of the random wait at each waypoint; YolculukKontrol overwrites them with 0 and 0, or
    /// 2 and 5, so inspector values hold only until a pass sets them.
    /// </summary>
    public float yenidenYolSecmeBeklemeMin;
    public float yenidenYolSecmeBeklemeMax;
    /// <summary>
    /// Must hold at least one entry: with an empty array Random.Range(0, 0) returns 0 and the index
    /// throws.
    /// </summary>
    public Transform[] hedefNoktalari;
    public Transform oyuncu;
    /// <summary>
    /// Distance within which an idle enemy turns its head to the camera and zeroes its waypoint
    /// wait.
    /// </summary>
    public float yaklasmaMesafesi = 65f;
    public GameObject PlayerObject;
    /// <summary>
    /// Its position and forward give the 4 unit ray used by both Update and BreakDoor, so the two
    /// look at the same spot.
    /// </summary>
    public GameObject MomRay;
    /// <summary>
    /// Its alpha follows opacity2; hidden at Start and whenever the player is lost.
    /// </summary>
    public Image MomBlood;
    public GameObject GameController;
    public Transform cameraTransform;
    public Transform headTransform;
    private Quaternion initialHeadRotation;
    public GameObject Head_1;
    public Transform SeePH;
    public Transform NormalPH;
    public GameObject Arrow;
    public bool isAttacking; public bool isAttacking2;
private bool broke;
    /// <summary>
    /// Maps each door the ray has met to whether this enemy has broken it; entries are added as
    /// false once and never removed.
    /// </summary>
    private  Dictionary<GameObject, bool> doorStates = new Dictionary<GameObject, bool>();
    /// <summary>
    /// While set, Update repaths to the player every frame and shows Arrow.
    /// </summary>
    public bool seeplayer2;

    /// <summary>
    /// Set when the enemy starts waiting at a waypoint, cleared by the approach branch in
    /// YolculukKontrol.
    /// </summary>
    public bool IdleTime;

    float NavMeshOldSpeed;
    private NavMeshAgent navMeshAgent;
    private GameObject SeeObject;
    private Animation SeeObjectAnim;
    public Animation MomAnimation;
    private Transform sonHedef;
    private OpenCloseObjects OCO;

    

    void Start()
    {
        // Alpha 0 keeps the overlay hidden until the first attack pass raises opacity2.
        Color newColor = MomBlood.color;
        newColor.a = 0f;
        MomBlood.color = newColor;

        // Kept so the head can be turned back after the approach branch pointed it at the camera.
        initialHeadRotation = headTransform.rotation;
        navMeshAgent = GetComponent<NavMeshAgent>();
        // Integer Random.Range excludes the top, so three waypoints give an index of 0, 1 or 2.
        sonHedef = hedefNoktalari[Random.Range(0, hedefNoktalari.Length)];
        // Started by name so that StopCoroutine("YolculukKontrol") in Update and in the coroutine
        // itself can stop it.
        StartCoroutine("YolculukKontrol");
    }

    void Update()
    {
        if(seeplayer2)
        {
            Arrow.SetActive(true);
            // Setting the destination each frame keeps the path on the player's current position.
            navMeshAgent.SetDestination(oyuncu.position);
        }
        else
        {
            Arrow.SetActive(false);
        }

        // Only hits within 4 units in front of MomRay count, so the enemy must be right at the
        // door.
        if (Physics.Raycast(MomRay.transform.position, MomRay.transform.forward, out RaycastHit hit, 4f))
        {
            if (hit.collider.CompareTag("doorLocked") || hit.collider.CompareTag("doorRclosed"))
            {
                GameObject door = hit.collider.gameObject;

                if (!doorStates.ContainsKey(door))
                {
                    doorStates.Add(door, false);
                }

                // A door this enemy has broken is ignored for good; one already marked isBroked is
                // skipped by the next check.
                if (!doorStates[door])
                {
                    OpenCloseObjects OCO = door.GetComponent<OpenCloseObjects>();

                    if (OCO != null && !OCO.isBroked)
                    {
                        NavMeshOldSpeed = navMeshAgent.speed;
                        // Speed 0 holds the agent in place while the attack clip plays on the
                        // door.
                        navMeshAgent.speed = 0f;
                        
                        
                        // YolculukKontrol is started by name, so this stops it until BreakDoor
                        // starts it again.
                        StopCoroutine("YolculukKontrol");
                        MomAnimation.Stop("Walk_Baby");
                        MomAnimation.Play("attack_Baby");

                        // While the ray stays on the door this is scheduled again each frame; the
                        // first BreakDoor marks the door broken, so the later calls find it done
                        // and do nothing.
                        Invoke("BreakDoor", 4f);
                    }
                }
            }
        }
    }

    void BreakDoor()
    {
        // Casts again because the door is whatever the ray meets 4 seconds later; if nothing
        // recorded and unbroken is there, the call does nothing.
        if (Physics.Raycast(MomRay.transform.position, MomRay.transform.forward, out RaycastHit hit, 4f))
        {
            GameObject door = hit.collider.gameObject;

            if (doorStates.ContainsKey(door) && !doorStates[door])
            {
                
                // Setting isBroked on the door itself makes the Update check of every enemy script
                // skip it from now on.
                door.GetComponent<OpenCloseObjects>().isBroked = true;
                doorStates[door] = true;
                Animation doorAnim = door.GetComponent<Animation>();

                // The patrol restarts only when the door has an Animation; the speed below is set
                // either way.
                if (doorAnim != null)
                {
                    doorAnim.Play("DoorDead");
                    MomAnimation.Stop("attack_Baby");

                    StartYolculukKontrolCoroutine();

                }
                
                navMeshAgent.speed = 2.3f;
            }
        }
    }

    void StartYolculukKontrolCoroutine()
    {
       
        // Through Invoke the new YolculukKontrol starts 0.3 seconds after the StopCoroutine that
        // precedes each call here.
        Invoke("Again",0.3f);
    }

    void Again()
    {
        // A fresh run starts the loop from the top with whatever wait bounds are current.
        StartCoroutine("YolculukKontrol");
    }

    IEnumerator YolculukKontrol()
    {
        while (true)
        {
            // Runs at the top of every pass, so during a chase the walk speed set below replaces
            // 0.85 in the same frame.
            MomAnimation.CrossFade("Walk_Baby");
            MomAnimation["Walk_Baby"].speed = 0.85f;

            // Reaching the waypoint while not chasing: stand still, idle for a random time, then
            // walk to a newly picked waypoint.
            if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance && !seeplayer2)
            {
                // Turns the head back from the camera before idling.
                headTransform.rotation = initialHeadRotation;
                navMeshAgent.speed = 0f;
                sonHedef = hedefNoktalari[Random.Range(0, hedefNoktalari.Length)];
                MomAnimation.CrossFade("idle_Baby");
                IdleTime = true;
                // Float Random.Range includes both ends: with bounds 2 and 5 the wait may be 3.4
                // seconds; with 0 and 0 it is zero.
                float bekleme = Random.Range(yenidenYolSecmeBeklemeMin, yenidenYolSecmeBeklemeMax);
                yield return new WaitForSeconds(bekleme);
                MomAnimation.CrossFade("Walk_Baby");
                MomAnimation["Walk_Baby"].speed = 0.85f;
                navMeshAgent.SetDestination(sonHedef.position);
                navMeshAgent.speed = hizYolunda;
            }

            // Reached after an idle wait while IdleTime is still set; the patrol is stopped and
            // restarted 0.3 seconds later through Invoke.
            if (Vector3.Distance(transform.position, oyuncu.position) < yaklasmaMesafesi && IdleTime)
            {
                headTransform.LookAt(cameraTransform);
                yenidenYolSecmeBeklemeMin = 0f;
                yenidenYolSecmeBeklemeMax = 0f;
                IdleTime = false;
                StopCoroutine("YolculukKontrol");
                StartYolculukKontrolCoroutine();
            }

            // Within 2.5 units the attack starts and the chase flag is set, so an attacked player
            // is always being chased. One attack runs at a time: the next starts once
            // DecreaseHealthOverTime clears isAttacking after its 1.5 second step.
            if(Vector3.Distance(transform.position, oyuncu.position) < 2.5f)
            {
                
                MomAnimation.Play("attack_Baby");
                seeplayer2 = true;

                if (!isAttacking)
                {
                    isAttacking = true;
                    // Attack first runs once the attack clip has played through at normal speed.
                    Invoke("Attack", MomAnimation["attack_Baby"].length);
                    StartCoroutine("DecreaseHealthOverTime");
                }
            }
            else
            {
                // Out of attack range the waypoint wait goes back to 2 to 5 seconds.
                yenidenYolSecmeBeklemeMin = 2f;
                yenidenYolSecmeBeklemeMax = 5f;
                // Leaving range ends a running damage pass and frees isAttacking, so coming back
                // within 2.5 units starts a new attack.
                StopCoroutine("DecreaseHealthOverTime");
                isAttacking = false;
            }

            // Within 6.5 units the chase starts even without an attack.
            if(Vector3.Distance(transform.position, oyuncu.position) < 6.5f)
            {
                seeplayer2 = true;
            }

            if(seeplayer2 == true)
            {
                // Scheduled every frame of the chase, so it ends about 3 seconds after the player
                // gets more than 15 units away; several LostPlayer calls can be pending at once.
                Invoke("LostPlayer", 3f);
                
             
                // A missing key counts as difficulty 1; difficulty 3, for example, sets agent
                // speed 4 with the walk clip at 1.55 times.
                if (PlayerPrefs.GetInt("Difficulty", 1) == 1)
                {
                    MomAnimation.CrossFade("Walk_Baby");
                    MomAnimation["Walk_Baby"].speed = 1.05f;
                    navMeshAgent.speed = 2.5f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 2)
                {
                    MomAnimation.CrossFade("Walk_Baby");
                    MomAnimation["Walk_Baby"].speed = 1.25f;
                    navMeshAgent.speed = 3.25f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 3)
                {
                    MomAnimation.CrossFade("Walk_Baby");
                    MomAnimation["Walk_Baby"].speed = 1.55f;
                    navMeshAgent.speed = 4f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 4)
                {
                    MomAnimation.CrossFade("Walk_Baby");
                    MomAnimation["Walk_Baby"].speed = 2.05f;
                    navMeshAgent.speed = 4.5f;
                }
                else if (PlayerPrefs.GetInt("Difficulty", 1) == 5)
                {
                    MomAnimation.CrossFade("Walk_Baby");
                    MomAnimation["Walk_Baby"].speed = 3.45f;
                    navMeshAgent.speed = 8.5f;
                }
                else
                {
                    // Any saved value outside 1 to 5 falls back to agent speed 2.75 and clip speed
                    // 1.05.
                    MomAnimation.CrossFade("Walk_Baby");
                    MomAnimation["Walk_Baby"].speed = 1.05f;
                    navMeshAgent.speed = 2.75f;
                }
            }
         else
            {
                // Not chasing, so any attack clip still playing is stopped.
                MomAnimation.Stop("attack_Baby");
            }


            yield return null;
        }
    }

    void LostPlayer()
    {
        // The distance is read when the call runs, so a call scheduled while the player was close
        // still ends the chase if the player is now beyond 15 units.
        if(seeplayer2 == true && Vector3.Distance(transform.position, oyuncu.position) > 15f)
        {
            seeplayer2 = false;
            Color newColor = MomBlood.color;
            newColor.a = 0f;
            MomBlood.color = newColor;
            opacity2 = 0f;
        }
    }

    IEnumerator DecreaseHealthOverTime()
    {
        // Each pass deepens the overlay by 0.05 alpha, so 20 passes reach full opacity; opacity2
        // is reset only by LostPlayer.
        while (isAttacking && GameController.GetComponent<Health>().currentHealth > 0f)
        {
            // The body ends by clearing isAttacking, so each start runs one pass; the next pass
            // comes when YolculukKontrol starts the coroutine again.
            opacity2 += 0.05f;
            Color newColor = MomBlood.color;
            newColor.a = opacity2;
            MomBlood.color = newColor;
            // Replaces any pending Attack call with one repeating schedule, starting after 3.3
            // seconds and repeating every 2 seconds.
            CancelInvoke("Attack");
            InvokeRepeating("Attack", 3.3f, 2f);
            // isAttacking stays set for these 1.5 seconds, so YolculukKontrol cannot start a
            // second attack meanwhile.
            yield return new WaitForSeconds(1.5f);
            isAttacking2 = false;
            isAttacking = false;
        }
    }

    void Attack()
    {
        // Runs after the clip length and then every 2 seconds from InvokeRepeating, and frees the
        // attack flags only while the player is within 3.5 units.
        if (isAttacking && Vector3.Distance(transform.position, oyuncu.position) < 3.5f)
        {
            isAttacking = false;
            isAttacking2 = false;
        }
    }
}
