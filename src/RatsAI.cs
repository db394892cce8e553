/*
 * Moves a rat between random Paths points with a NavMeshAgent. While IsRunning is set, Update
 * drives the agent toward Paths[Point] at RatSpeeed with the Run animation; otherwise it stops the
 * agent and plays Idle. The AI coroutine clears IsRunning on arrival, waits, picks a new point and
 * restarts itself. Touching the player shakes the camera, plays the rat sound, deals damage by
 * difficulty, picks a new point and restarts the coroutine.
 */
using System.Collections;
using UnityEngine;

public class RatsAI : MonoBehaviour
{
    public Animation Shake;
    public bool IsRunning;
    public GameObject Player;
    public float RatSpeeed = 4.5f;
    public AudioClip RatSound;
    public Transform[] Paths;
    private UnityEngine.AI.NavMeshAgent Agent;
    public Animator Anim;
    public int Point;
    private AudioSource Audio;
    public Health HealthGame;

    // Start is called before the first frame update
    void Start()
    {
        // The first point is drawn from 1 upward, so index 0 is reached only by later picks.
        Point = Random.Range(1, Paths.Length);
        Agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        Audio = GetComponent<AudioSource>();

        IsRunning = true;

        StartCoroutine(AI());
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Shake.Play("CameraHit");
            // The running AI coroutine is stopped, since each hit below starts a new one.
            StopAllCoroutines();
            IsRunning = true;
            // Damage per hit by difficulty (default 1) is 2.5, 5, 10, 1.75 and 30 for 1 to 5. With
            // any other value the coroutines stay stopped, so IsRunning stays true and no new
            // point is picked.
            if (PlayerPrefs.GetInt("Difficulty", 1) == 1)
            {
                Point = Random.Range(0, Paths.Length);
                Audio.clip = RatSound;
                Audio.Play();
                HealthGame.currentHealth -= 2.5f;

                IsRunning = true;

                // Each hit starts the coroutine anew.
                StartCoroutine(AI());
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 2)
            {
                Point = Random.Range(0, Paths.Length);
                Audio.clip = RatSound;
                Audio.Play();
                HealthGame.currentHealth -= 5f;

                IsRunning = true;

                StartCoroutine(AI());
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 3)
            {
                Point = Random.Range(0, Paths.Length);
                Audio.clip = RatSound;
                Audio.Play();
                HealthGame.currentHealth -= 10f;

                IsRunning = true;

                StartCoroutine(AI());
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 4)
            {
                Point = Random.Range(0, Paths.Length);
                Audio.clip = RatSound;
                Audio.Play();
                HealthGame.currentHealth -= 1.75f;

                IsRunning = true;

                StartCoroutine(AI());
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 5)
            {
                Point = Random.Range(0, Paths.Length);
                Audio.clip = RatSound;
                Audio.Play();
                HealthGame.currentHealth -= 30f;

                IsRunning = true;

                StartCoroutine(AI());
            }
        }
    }

    IEnumerator AI()
    {
        IsRunning = true;

        // Waits until the agent has reached its target, then pauses there.
        while (Agent.remainingDistance > Agent.stoppingDistance) yield return null;
        IsRunning = false;
        // The rat pauses for 3 to 7 seconds, for example 4.2, with speed 0 and Idle playing.
        float Sleep = Random.Range(3f, 7f);
        yield return new WaitForSeconds(Sleep);

        Point = Random.Range(0, Paths.Length);
        // Set now, so the coroutine started below waits for this point, not the last one.
        Agent.SetDestination(Paths[Point].position);

        IsRunning = true;
        // The current coroutine ends after this line, so one loop runs at a time.
        StartCoroutine(AI());
    }

    private void Update()
    {
        if (IsRunning == true)
        {
            // The destination is re-sent every frame while running, so a changed Point takes
            // effect at once.
            Agent.SetDestination(Paths[Point].position);
            Anim.Play("Run");
            Agent.speed = RatSpeeed;
        }
        else
        {
            Anim.Play("Idle");
            Agent.speed = 0;

        }
    }
}
