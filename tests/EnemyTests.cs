using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : EngineTest
{
    private GameObject player;
    private Health health;
    private Image blood;

    /// <summary>An enemy at the origin with two waypoints along X and all its clips; MomRay is the enemy itself, so it looks where it walks.</summary>
    private MonoBehaviour Enemy(Type type, string walk, string idle, string attack)
    {
        player = new GameObject("Player");
        player.transform.position = new Vector3(0, 0, 100);
        health = new GameObject("GameController").AddComponent<Health>();
        blood = new GameObject("MomBlood").AddComponent<Image>();
        var enemy = new GameObject(type.Name);
        enemy.AddComponent<NavMeshAgent>();
        // The component type is only known at run time, so the generic AddComponent is closed over
        // it by reflection.
        var script = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(enemy, null);
        var waypoint = new GameObject("Waypoint").transform;
        waypoint.position = new Vector3(8, 0, 0);
        // Both waypoints are the same point, so whichever one the enemy picks it heads for x = 8.
        // The door test expects it to stop exactly there.
        Set(script, "hedefNoktalari", new[] { waypoint, waypoint });
        Set(script, "oyuncu", player.transform);
        Set(script, "MomRay", enemy);
        Set(script, "Arrow", Hidden("Arrow"));
        Set(script, "MomBlood", blood);
        Set(script, "GameController", health.gameObject);
        Set(script, "cameraTransform", player.transform);
        Set(script, "headTransform", new GameObject("Head").transform);
        Set(script, "MomAnimation", Clips(enemy, 10f, walk, idle, attack, "Hit", "MomAttack"));
        return script;
    }

    /// <summary>
    /// Columns are the enemy type, the name of its "sees the player" flag, its walk, idle and
    /// attack clips, its notice distance and its chase speed. The tests probe the notice distance
    /// at 0.2 either side.
    /// </summary>
    public static TheoryData<Type, string, string, string, string, float, float> Enemies => new TheoryData<Type, string, string, string, string, float, float>
    {
        { typeof(EnemyAIGranny), "seeplayer4", "Walk", "idle", "Hit", 4.5f, 4.25f },
        { typeof(EnemyAIMom), "seeplayer", "Walk", "idle", "MomAttack", 3.5f, 4f },
        { typeof(EnemyAIBaby), "seeplayer2", "Walk_Baby", "idle_Baby", "attack_Baby", 6.5f, 4f },
        { typeof(EnemyAISpiderMom), "seeplayer3", "walk", "idle", "MomSpiderAttack", 6.5f, 5.25f },
    };

    [Theory]
    [MemberData(nameof(Enemies))]
    public void An_enemy_patrols_notices_and_chases_the_player_attacks_close_by_and_gives_up_far_away(
        Type type, string seeing, string walk, string idle, string attack, float notice, float chaseSpeed)
    {
        // Set before the enemy is built, so the chase speeds in the table are the ones expected at
        // difficulty 3.
        PlayerPrefs.SetInt("Difficulty", 3);
        MonoBehaviour enemy = Enemy(type, walk, idle, attack);
        NavMeshAgent agent = enemy.GetComponent<NavMeshAgent>();
        // One frame lets the enemy start. The blood overlay begins fully transparent.
        Engine.Frame();
        Assert.Equal(0f, blood.color.a);

        // After a second of patrol it moves at its patrol speed and has covered more than one unit
        // toward the waypoint at x = 8.
        Engine.Run(1f);
        Assert.Equal(Get<float>(enemy, "hizYolunda"), agent.speed);
        Assert.True(enemy.transform.position.x > 1f);

        // Standing 0.2 beyond the notice distance for a full second goes unnoticed, and only one
        // routine runs.
        player.transform.position = enemy.transform.position + new Vector3(0, 0, notice + 0.2f);
        Engine.Run(1f);
        Assert.False(Get<bool>(enemy, seeing));
        Assert.Equal(1, Engine.Routines(enemy));
        // At 0.2 inside the distance a single frame is enough to switch to the chase speed.
        player.transform.position = enemy.transform.position + new Vector3(0, 0, notice - 0.2f);
        Engine.Frame();
        Assert.True(Get<bool>(enemy, seeing));
        Assert.Equal(chaseSpeed, agent.speed);

        // One unit away is close enough to attack. The overlay alpha is 0.05 after 0.1 s and 0.3
        // after 8 s.
        player.transform.position = enemy.transform.position + new Vector3(0, 0, 1f);
        Engine.Run(0.1f);
        Assert.Equal(0.05f, blood.color.a, 3);
        Engine.Run(7.9f);
        float alpha = blood.color.a;
        Assert.Equal(0.3f, alpha, 3);
        // With health at zero the overlay stops changing.
        health.currentHealth = 0f;
        Engine.Run(2f);
        Assert.Equal(alpha, blood.color.a);

        // At 200 units it gives up within 0.2 s and the overlay is cleared to 0.
        player.transform.position = new Vector3(0, 0, 200);
        Engine.Run(0.2f);
        Assert.False(Get<bool>(enemy, seeing));
        Assert.Equal(0f, blood.color.a);
    }

#pragma warning disable xUnit1026 // the door needs only the enemy and its clips
    [Theory]
    [MemberData(nameof(Enemies))]
    public void An_enemy_stops_at_a_locked_door_breaks_it_four_seconds_later_and_walks_on_to_idle_at_its_waypoint(
        Type type, string seeing, string walk, string idle, string attack, float notice, float chaseSpeed)
    {
        MonoBehaviour enemy = Enemy(type, walk, idle, attack);
        // The door at x = 5 lies on the path from the origin to the waypoint at x = 8.
        GameObject door = Box("Door", "doorLocked", new Vector3(5, 0, 0));
        Clips(door, 10f, "DoorDead");
        OpenCloseObjects lockedDoor = door.AddComponent<OpenCloseObjects>();
        // By 1.5 s the enemy has reached the door, stopped with speed 0 and is playing its attack
        // clip.
        Engine.Run(1.5f);
        float stoppedAt = enemy.transform.position.x;
        Assert.Equal(0f, enemy.GetComponent<NavMeshAgent>().speed);
        Assert.True(enemy.GetComponent<Animation>().IsPlaying(attack));

        // It stays put and the door holds for another 2 s, then breaks within the next 2.2 s.
        Engine.Run(2f);
        Assert.Equal(stoppedAt, enemy.transform.position.x);
        Assert.False(lockedDoor.isBroked);
        Engine.Run(2.2f);
        Assert.True(lockedDoor.isBroked);
        Assert.True(door.GetComponent<Animation>().IsPlaying("DoorDead"));
        Engine.Run(1f);
        Assert.True(enemy.transform.position.x > stoppedAt + 1f);
        // Breaking the door leaves a single routine running.
        Assert.Equal(1, Engine.Routines(enemy));

        // It ends exactly on the waypoint, stopped, playing its idle clip.
        Engine.Run(4f);
        Assert.Equal(new Vector3(8, 0, 0), enemy.transform.position);
        Assert.Equal(0f, enemy.GetComponent<NavMeshAgent>().speed);
        Assert.True(enemy.GetComponent<Animation>().IsPlaying(idle));
    }
#pragma warning restore xUnit1026

    [Fact]
    public void A_rat_idles_then_runs_to_a_path_point_and_bites_the_player_by_difficulty()
    {
        PlayerPrefs.SetInt("Difficulty", 3);
        health = new GameObject("GameController").AddComponent<Health>();
        // The rat's box is a trigger, so the player overlapping it counts as a contact.
        GameObject rat = Box("Rat", "Untagged", Vector3.zero, trigger: true);
        NavMeshAgent agent = rat.AddComponent<NavMeshAgent>();
        AudioSource sound = rat.AddComponent<AudioSource>();
        RatsAI ai = rat.AddComponent<RatsAI>();
        ai.Anim = rat.AddComponent<Animator>();
        ai.Shake = Clips(new GameObject("CameraHolder"), 1f, "CameraHit");
        ai.RatSound = new AudioClip();
        ai.HealthGame = health;
        ai.Paths = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            ai.Paths[i] = new GameObject("Path" + i).transform;
            ai.Paths[i].position = new Vector3(20 + i, 0, 0);
        }
        GameObject player = Box("Player", "Player", new Vector3(0, 0, 30));

        // For at least 2.9 s the rat idles in place. By 7.1 s it runs at RatSpeeed.
        Engine.Run(2.9f);
        Assert.Equal("Idle", ai.Anim.currentState);
        Assert.Equal(0f, agent.speed);
        Assert.Equal(Vector3.zero, rat.transform.position);
        Engine.Run(4.2f);
        Assert.Equal("Run", ai.Anim.currentState);
        Assert.Equal(ai.RatSpeeed, agent.speed);
        Assert.True(rat.transform.position.x > 0f);
        // Five seconds more take it to its chosen path point, one of x = 20, 21 or 22, where it
        // idles again.
        Engine.Run(5f);
        Assert.Equal("Idle", ai.Anim.currentState);
        Assert.Equal(ai.Paths[ai.Point].position, rat.transform.position);

        // One frame on top of the rat shakes the camera, plays its sound and takes 10 health at
        // difficulty 3 (100 to 90).
        player.transform.position = rat.transform.position;
        Engine.Frame();
        Assert.True(ai.Shake.IsPlaying("CameraHit"));
        Assert.Same(ai.RatSound, sound.clip);
        Assert.Equal(90f, health.currentHealth);
        Assert.Equal(1, Engine.Routines(ai));
    }

    [Fact]
    public void The_flashlight_switches_by_F_and_the_dark_lets_Baby_and_Mom_come_closer()
    {
        OnOffFlashlight flashlight = new GameObject("Flashlight").AddComponent<OnOffFlashlight>();
        flashlight.FlashlightOff = Hidden("FlashlightOff");
        flashlight.FlashlightOn = new GameObject("FlashlightOn");
        flashlight.Flashlight = new GameObject("Light");
        flashlight.Baby = Hidden("Baby");
        flashlight.Mom = Hidden("Mom");
        EnemyAIBaby baby = flashlight.Baby.AddComponent<EnemyAIBaby>();
        EnemyAIMom mom = flashlight.Mom.AddComponent<EnemyAIMom>();

        // Turning the light off lowers the approach distances from 18 and 16 to 9 and 7.
        Input.PressKey(KeyCode.F);
        Engine.Frame();
        Assert.True(flashlight.FlashlightOff.activeSelf);
        Assert.False(flashlight.Flashlight.activeSelf || flashlight.FlashlightOn.activeSelf);
        Assert.Equal((9f, 7f), (baby.yaklasmaMesafesi, mom.yaklasmaMesafesi));

        Input.PressKey(KeyCode.F);
        Engine.Frame();
        Assert.False(flashlight.FlashlightOff.activeSelf);
        Assert.True(flashlight.Flashlight.activeSelf && flashlight.FlashlightOn.activeSelf);
        Assert.Equal((18f, 16f), (baby.yaklasmaMesafesi, mom.yaklasmaMesafesi));

        // With Darker at 0 the light still turns off, but the distances keep their lit values.
        PlayerPrefs.SetInt("Darker", 0);
        Input.PressKey(KeyCode.F);
        Engine.Frame();
        Assert.False(flashlight.Flashlight.activeSelf);
        Assert.Equal((18f, 16f), (baby.yaklasmaMesafesi, mom.yaklasmaMesafesi));
    }
}
