using UnityEngine;
using WelnoLio.RagdollTemplate.Scripts.Charachter;
using WelnoLio.RagdollTemplate.Scripts.Tools;
using Xunit;

public class LevelObjectTests : EngineTest
{
    /// <summary>
    /// The plank starts kinematic in front of the eye. Mom and Baby wait 50 units away, too far to
    /// break it.
    /// </summary>
    private BreakPlanks Plank(GameObject camera, GameObject crowbarImage)
    {
        GameObject plank = Box("Plank", "Plank", new Vector3(0, 1.5f, 3));
        plank.AddComponent<Rigidbody>().isKinematic = true;
        plank.AddComponent<AudioSource>();
        BreakPlanks script = plank.AddComponent<BreakPlanks>();
        script.Camera = camera;
        script.CrowbarImage = crowbarImage;
        script.Mom = new GameObject("Mom").transform;
        script.Baby = new GameObject("Baby").transform;
        script.Mom.position = script.Baby.position = new Vector3(0, 0, 50);
        return script;
    }

    [Fact]
    public void The_crowbar_is_taken_by_tap_and_then_a_tap_breaks_the_plank()
    {
        GameObject camera = Eye().gameObject;
        TakeCrowbar take = new GameObject("GameController").AddComponent<TakeCrowbar>();
        take.Camera = camera;
        take.CrowbarImage = Hidden("CrowbarImage");
        GameObject crowbar = Box("Crowbar", "Crowbar", new Vector3(-1, 1.5f, 3));
        BreakPlanks plank = Plank(camera, take.CrowbarImage);
        Rigidbody body = plank.GetComponent<Rigidbody>();

        // Without the crowbar a tap on the plank does nothing.
        Engine.Tap(400, 300);
        Assert.True(body.isKinematic);

        // This tap is aimed at the crowbar one unit left of the plank. Taking it destroys it and
        // shows its image.
        Engine.Tap(227, 300);
        Assert.True(crowbar == null);
        Assert.True(take.CrowbarImage.activeSelf);

        // With the crowbar a tap frees the plank and plays its sound once. The plank is destroyed
        // between 4.9 s and 5.1 s later.
        Engine.Tap(400, 300);
        Assert.False(body.isKinematic);
        Assert.True(plank.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, plank.GetComponent<AudioSource>().playCount);
        Engine.Run(4.9f);
        Assert.False(plank == null);
        Engine.Run(0.2f);
        Assert.True(plank == null);
    }

    [Fact]
    public void Mom_or_Baby_close_by_break_the_plank_and_it_goes_seven_seconds_later()
    {
        BreakPlanks plank = Plank(Eye().gameObject, Hidden("CrowbarImage"));
        // Baby two units from the plank breaks it within one frame. The plank goes about seven
        // seconds later.
        plank.Baby.position = new Vector3(0, 1.5f, 1);
        Engine.Frame();
        Assert.False(plank.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(1f);
        Assert.Equal(1, plank.GetComponent<AudioSource>().playCount);
        Engine.Run(5.9f);
        Assert.False(plank == null);
        Engine.Run(0.2f);
        Assert.True(plank == null);
    }

    [Fact]
    public void The_map_is_taken_by_tap_and_then_R_opens_and_closes_it()
    {
        GameObject controller = new GameObject("GameController");
        TakeMap take = controller.AddComponent<TakeMap>();
        take.Camera = Eye().gameObject;
        take.Map = new GameObject("Map");
        take.MapOff = Hidden("MapOff");
        OpenCloseMap map = new GameObject("MapUI").AddComponent<OpenCloseMap>();
        map.GameController = controller;
        map.MapOpen = Hidden("MapOpen");
        map.MapCamera = Hidden("MapCamera");
        map.MapClose = new GameObject("MapClose");
        Box("Table", "mapTable", new Vector3(0, 1.5f, 3));

        // R does nothing while the map has not been taken.
        Input.PressKey(KeyCode.R);
        Engine.Frame();
        Assert.False(map.MapOpen.activeSelf);

        // A tap on the table takes the map, destroys it and shows MapOff.
        Engine.Tap(400, 300);
        Assert.True(take.Map == null);
        Assert.True(take.MapOff.activeSelf);
        Assert.True(take.isTaked);

        Input.PressKey(KeyCode.R);
        Engine.Frame();
        Assert.True(map.MapOpen.activeSelf && map.MapCamera.activeSelf);
        Assert.False(map.MapClose.activeSelf);
        Input.PressKey(KeyCode.R);
        Engine.Frame();
        Assert.False(map.MapOpen.activeSelf || map.MapCamera.activeSelf);
        Assert.True(map.MapClose.activeSelf);
    }

    private static GameObject[] Variants(int count)
    {
        var variants = new GameObject[count];
        for (int i = 0; i < count; i++) variants[i] = Hidden("Variant" + i);
        return variants;
    }

    private static int Active(GameObject[] variants) => System.Array.FindAll(variants, v => v.activeSelf).Length;

    [Fact]
    public void The_random_layout_puts_each_thing_at_one_of_its_places()
    {
        // Each seed starts from a restarted scene, so only this round's objects are counted.
        // Seeding makes every round repeatable.
        for (int seed = 0; seed < 12; seed++)
        {
            Restart();
            Random.InitState(seed);
            RandomSpawn spawn = new GameObject("Key").AddComponent<RandomSpawn>();
            spawn.SpawnPoints = new[] { new GameObject("A").transform, new GameObject("B").transform };
            spawn.SpawnPoints[0].position = new Vector3(1, 0, 0);
            spawn.SpawnPoints[1].position = new Vector3(2, 0, 0);
            RandomOP pairs = new GameObject("Pairs").AddComponent<RandomOP>();
            GameObject[] ops = Variants(4), partners = Variants(4);
            (pairs.Op1, pairs.Op2, pairs.Op3, pairs.Op4) = (ops[0], ops[1], ops[2], ops[3]);
            (pairs.Op1DK, pairs.Op2DK, pairs.Op3DK, pairs.Op4DK) = (partners[0], partners[1], partners[2], partners[3]);
            RandomizedOP randomized = new GameObject("Randomized").AddComponent<RandomizedOP>();
            randomized.Ops = Variants(4);
            CrowbarROP crowbar = new GameObject("Crowbar").AddComponent<CrowbarROP>();
            GameObject[] places = Variants(5);
            (crowbar.Op1, crowbar.Op2, crowbar.Op3, crowbar.Op4, crowbar.Op5) = (places[0], places[1], places[2], places[3], places[4]);
            Engine.Frame();

            Assert.Contains(spawn.transform.position.x, new[] { 1f, 2f });
            Assert.Equal(1, Active(ops));
            // The partner shown always has the same index as the option shown.
            Assert.Equal(System.Array.FindIndex(ops, o => o.activeSelf), System.Array.FindIndex(partners, o => o.activeSelf));
            // Across these seeds the fourth option and the first randomized variant are never
            // chosen.
            Assert.False(ops[3].activeSelf);
            Assert.Equal(1, Active(randomized.Ops));
            Assert.False(randomized.Ops[0].activeSelf);
            Assert.Equal(1, Active(places));
        }
    }

    [Fact]
    public void Pushing_drives_a_free_body_away_from_the_pusher_and_leaves_a_kinematic_one()
    {
        Box("Player", "Player", Vector3.zero).AddComponent<PushRigidbody>();
        GameObject crate = Box("Crate", "Untagged", new Vector3(0.8f, 0, 0));
        Rigidbody body = crate.AddComponent<Rigidbody>();
        body.mass = 2f;
        GameObject pillar = Box("Pillar", "Untagged", new Vector3(-0.8f, 0, 0));
        Rigidbody fixedBody = pillar.AddComponent<Rigidbody>();
        fixedBody.isKinematic = true;
        Engine.Frame();

        // The crate 0.8 units along +x is driven further along +x. The kinematic pillar gets no
        // velocity.
        Assert.Equal(new Vector3(2.75f, 0, 0), body.velocity);
        Assert.Equal(Vector3.zero, fixedBody.velocity);
    }

    private SlendrinaAI Ghost(Health health)
    {
        var player = new GameObject("Player");
        player.AddComponent<FirstPersonController>();
        GameObject ghost = Box("Slendrina", "Untagged", new Vector3(0, 1.5f, 8));
        SlendrinaAI ai = ghost.AddComponent<SlendrinaAI>();
        ai.player = player.transform;
        ai.cameraTransform = Eye().transform;
        ai.HealthCs = health;
        // Sight checks only consider layer 8.
        ai.collisionMask = 1 << 8;
        return ai;
    }

    [Fact]
    public void The_ghost_drains_health_while_seen_unless_the_menu_is_open_and_turns_the_camera_to_her()
    {
        Health health = new GameObject("GameController").AddComponent<Health>();
        SlendrinaAI ghost = Ghost(health);
        // She is put on layer 8 so the sight check can hit her. The camera starts 20 degrees off
        // her.
        ghost.gameObject.layer = 8;
        ghost.cameraTransform.rotation = Quaternion.Euler(0, 20, 0);

        // Being seen drains 2 health per second (100, 98, then 96 once the menu is hidden). It
        // also turns the camera toward her.
        Engine.Run(1f);
        Assert.Equal(98f, health.currentHealth, 3);
        Assert.True(Vector3.Angle(ghost.cameraTransform.forward, Vector3.forward) < 19f);

        // An active menu assigned to the player pauses the drain.
        GameObject menu = new GameObject("PauseMenu");
        ghost.player.GetComponent<FirstPersonController>().Menu = menu;
        Engine.Run(1f);
        Assert.Equal(98f, health.currentHealth, 3);

        menu.SetActive(false);
        Engine.Run(1f);
        Assert.Equal(96f, health.currentHealth, 3);

        // Out of the camera's view she is not seen, and is sent back to her start.
        ghost.transform.position = new Vector3(1, 1.5f, 8);
        // Facing away leaves the camera where it is, and she returns to her start.
        ghost.cameraTransform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Run(1f);
        Assert.Equal(96f, health.currentHealth, 3);
        Assert.Equal(new Vector3(0, 1.5f, 8), ghost.transform.position);
        Assert.True(Vector3.Angle(ghost.cameraTransform.forward, Vector3.forward) > 179.9f);
    }

    [Fact]
    public void The_ghost_teleports_near_the_player_to_a_free_spot_else_back_to_her_start()
    {
        SlendrinaAI ghost = Ghost(new GameObject("GameController").AddComponent<Health>());
        // With a one-second interval she has moved within 1.05 s. Each new spot is within 20 units
        // of the player horizontally, keeps her height of 1.5, and lies at least 30 degrees off
        // the camera's view.
        ghost.teleportInterval = 1f;
        Engine.Run(1.05f);
        Vector3 spot = ghost.transform.position;
        Assert.NotEqual(new Vector3(0, 1.5f, 8), spot);
        Assert.True(Vector3.Distance(new Vector3(spot.x, 0, spot.z), Vector3.zero) <= 20f);
        Assert.Equal(1.5f, spot.y);
        for (int i = 0; i < 20; i++)
        {
            Engine.Run(1f);
            Assert.True(Vector3.Angle(ghost.cameraTransform.forward, ghost.transform.position - ghost.cameraTransform.position) >= 30f);
        }

        // A 100-unit box on layer 8 leaves no free spot, so she goes back to her start.
        GameObject walls = Box("Walls", "Untagged", Vector3.zero);
        walls.layer = 8;
        walls.transform.localScale = new Vector3(100, 100, 100);
        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 1.5f, 8), ghost.transform.position);
    }

    [Fact]
    public void Looking_at_the_ghost_sounds_drains_by_difficulty_and_holds_the_camera()
    {
        PlayerPrefs.SetInt("Difficulty", 3);
        Health health = new GameObject("GameController").AddComponent<Health>();
        Camera camera = Eye();
        GameObject ghost = Box("Slendrina", "Untagged", new Vector3(0.5f, 1.5f, 8));
        ghost.layer = 8;
        LookingSlendrina looking = ghost.AddComponent<LookingSlendrina>();
        looking.MainCamera = camera;
        looking.Camera = camera.transform;
        looking.GameController = health;
        looking.Sound = Hidden("Sound");
        // Both masks point at layer 8, the layer the ghost is on.
        looking.Look = looking.lendrina = 1 << 8;

        looking.Slendrina = Ghost(health);
        // Looking at her for one frame turns on the sound and snaps the camera onto her within 0.1
        // degrees.
        Engine.Frame();
        // Slendrina is a second ghost. It is moved away here so that looking away can be seen to
        // send it back to its start.
        looking.Slendrina.transform.position = new Vector3(5, 1.5f, 5);
        Assert.True(looking.Sound.activeSelf);
        Assert.True(looking.Looking);
        Assert.True(Vector3.Angle(camera.transform.forward, ghost.transform.position - camera.transform.position) < 0.1f);
        // Together with the frame above this makes one second, which drains 7.5 health at
        // difficulty 3 (100 to 92.5).
        Engine.Run(1f - 1 / 60f);
        Assert.Equal(92.5f, health.currentHealth, 3);

        camera.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frame();
        Assert.False(looking.Sound.activeSelf);
        Assert.False(looking.Looking);
        Assert.Equal(92.5f, health.currentHealth, 3);
        Assert.Equal(new Vector3(0, 1.5f, 8), looking.Slendrina.transform.position);
    }

    [Fact]
    public void The_crawl_trigger_wakes_the_crawler_when_the_player_enters_and_goes()
    {
        GameObject trigger = Box("CrawlTrigger", "Untagged", new Vector3(0, 0, 5), trigger: true);
        SlendrinaCrawlTrigger crawl = trigger.AddComponent<SlendrinaCrawlTrigger>();
        crawl.crawlMan = Hidden("CrawlMan");
        GameObject rat = Box("Rat", "Untagged", new Vector3(0, 0, 2));
        GameObject player = Box("Player", "Player", new Vector3(0, 0, 2));
        // Everything starts outside the trigger at z = 2, so moving in below counts as entering.
        Engine.Frame();

        rat.transform.position = new Vector3(0, 0, 5);
        Engine.Frame();
        // Only an object tagged Player wakes the crawler. The trigger then destroys itself.
        Assert.False(crawl.crawlMan.activeSelf);

        player.transform.position = new Vector3(0, 0, 5);
        Engine.Frame();
        Assert.True(crawl.crawlMan.activeSelf);
        Assert.True(trigger == null);
    }

    [Fact]
    public void The_health_item_heals_a_hurt_body_and_goes_but_stays_for_a_full_one_or_one_without_health()
    {
        GameObject item = Box("HealthItem", "Untagged", new Vector3(0, 0, 5), trigger: true);
        item.AddComponent<BzHealthItem>();
        GameObject crate = Box("Crate", "Untagged", new Vector3(0, 0, 5));
        GameObject full = Box("Full", "Untagged", new Vector3(0, 0, 5));
        full.AddComponent<BzHealth>();
        Engine.Frame();
        // A body without BzHealth and one at full health both leave the item in place.
        Assert.False(item == null);

        GameObject hurt = Box("Hurt", "Untagged", new Vector3(0, 0, 5));
        BzHealth health = hurt.AddComponent<BzHealth>();
        health.Health = 0.5f;
        Engine.Frame();
        // A hurt body gains 0.25 (0.5 to 0.75) and the item is used up.
        Assert.Equal(0.75f, health.Health);
        Assert.True(item == null);
    }
}
