/*
 * Tests the menu and settings scripts: each test adds scripts to fresh objects, sets their public
 * fields, then calls button handlers or changes UI controls and checks PlayerPrefs, the active
 * scene, time scale, cursor lock and which objects are active. Values written to PlayerPrefs
 * before Restart() are read back after it, which is how a setting saved in one run is checked in
 * the next. When nothing is saved, the scripts fall back to music on, nightmare off, outlines on,
 * granny on and a field of view of 60.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Creates a new GameObject named after the type and adds one T to it.
    /// </summary>
    private static T Script<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    [Fact]
    public void Difficulty_buttons_store_one_to_five_and_load_the_first_level_running()
    {
        for (int level = 1; level <= 5; level++)
        {
            // Each difficulty starts from a fresh run, so the stored value and scene load come
            // from this button alone.
            Restart();
            Difficulty menu = Script<Difficulty>();
            // Cursor lock and zero time scale are set first so the assertions show the button
            // undoes both.
            Cursor.lockState = CursorLockMode.Locked;
            Time.timeScale = 0f;
            // Handlers are listed in order, so index level - 1 maps Easy to 1 and Impossible to 5.
            new Action[] { menu.Easy, menu.Medium, menu.Hard, menu.Extreme, menu.Impossible }[level - 1]();
            Engine.Frame();

            Assert.Equal(level, PlayerPrefs.GetInt("Difficulty"));
            Assert.Equal("level1.split0", SceneManager.GetActiveScene().name);
            // The menu object is gone once the new scene has loaded.
            Assert.True(menu == null);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void Menu_buttons_click_scare_go_to_the_menu_and_quit()
    {
        ClickButton buttons = Script<ClickButton>();
        buttons.sesKaynagi = buttons.gameObject.AddComponent<AudioSource>();
        buttons.Click = new AudioClip();
        buttons.Jumpscare = new AudioClip();
        buttons.FaceScary = Hidden("FaceScary");

        buttons.BackClick();
        Assert.Same(buttons.Click, buttons.sesKaynagi.clip);
        Assert.Equal(1, buttons.sesKaynagi.playCount);

        buttons.PlayClick();
        Assert.Same(buttons.Jumpscare, buttons.sesKaynagi.clip);
        Assert.True(buttons.FaceScary.activeSelf);
        Time.timeScale = 0f;
        // With time scale 0, a full second passes and the scare face stays up, so its hide timer
        // runs on scaled time.
        Engine.Run(1f);
        Assert.True(buttons.FaceScary.activeSelf);
        Time.timeScale = 1f;
        // At normal speed the face is still shown at 0.35 seconds and hidden by 0.45, so it hides
        // after 0.35 to 0.45 scaled seconds.
        Engine.Run(0.35f);
        Assert.True(buttons.FaceScary.activeSelf);
        Engine.Run(0.1f);
        Assert.False(buttons.FaceScary.activeSelf);

        buttons.QuitClick();
        Assert.True(Application.quitRequested);

        Time.timeScale = 0f;
        // Called with time scale 0 to show the handler restores it to 1 as it loads "Menu".
        buttons.MainMenuClick();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Music_toggle_saves_each_change_and_the_music_follows_it_at_the_next_start()
    {
        // Run 0 starts with nothing saved and turns music off; run 1 reads that saved off state
        // and turns music back on.
        for (int start = 0; start < 2; start++)
        {
            Restart();
            MusicToggle musicToggle = Script<MusicToggle>();
            musicToggle.toggle = Script<Toggle>();
            MusicOnOff music = Script<MusicOnOff>();
            music.Music = new GameObject("Music");
            Engine.Frame();

            // Run 0: toggle on and music active by default; run 1: both off because of the change
            // saved in run 0.
            Assert.Equal(start == 0, musicToggle.toggle.isOn);
            Assert.Equal(start == 0, music.Music.activeSelf);
            musicToggle.toggle.isOn = !musicToggle.toggle.isOn;
            Engine.Frame();
            Assert.Equal(start == 1, music.Music.activeSelf);
        }
    }

    [Fact]
    public void Nightmare_mode_is_saved_and_applied_to_objects_music_and_textures()
    {
        NightmareToggle nightmare = Script<NightmareToggle>();
        nightmare.nightmareToggle = Script<Toggle>();
        ChangeActiveNightmare menuObject = Script<ChangeActiveNightmare>();
        menuObject.Menu = true;
        menuObject.Obje = Hidden("NightmareDecor");
        ChangeMusicNightmare music = Script<ChangeMusicNightmare>();
        music.Menu = true;
        music.Normal = new AudioClip();
        music.Nightmare = new AudioClip();
        AudioSource source = music.gameObject.AddComponent<AudioSource>();
        ChangeTexturesNightmare wall = Script<ChangeTexturesNightmare>();
        wall.Menu = true;
        Renderer renderer = wall.gameObject.AddComponent<Renderer>();
        renderer.materials = new[] { new Material(), new Material(), new Material() };
        wall.nightmareTextureTertiary = new Texture();
        wall.normalTextureTertiary = new Texture();
        Engine.Frame();

        Assert.False(nightmare.nightmareToggle.isOn);
        // The -1 fallback shows the script itself wrote 0 when nothing was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("Nightmare", -1));
        // Half a second is enough for the menu music to start once with the Normal clip.
        Engine.Run(0.5f);
        Assert.Equal(1, source.playCount);
        Assert.Same(music.Normal, source.clip);

        nightmare.nightmareToggle.isOn = true;
        Engine.Run(0.5f);
        Assert.True(menuObject.Obje.activeSelf);
        Assert.Equal(2, source.playCount);
        Assert.Same(music.Nightmare, source.clip);
        // Only the third material, index 2, takes the tertiary texture.
        Assert.Same(wall.nightmareTextureTertiary, renderer.materials[2].mainTexture);

        Restart();
        // These in-game versions have Menu false and apply the setting saved above when they
        // start.
        ChangeActiveNightmare gameObject = Script<ChangeActiveNightmare>();
        gameObject.Obje = Hidden("NightmareDecor");
        ChangeTexturesNightmare door = Script<ChangeTexturesNightmare>();
        door.gameObject.AddComponent<Renderer>();
        door.nightmareTextureMain = new Texture();
        Engine.Frame();
        Assert.True(gameObject.Obje.activeSelf);
        Assert.Same(door.nightmareTextureMain, door.GetComponent<Renderer>().material.mainTexture);
        // Writing 0 after start leaves the object active, so the in-game version reads the setting
        // only at start.
        PlayerPrefs.SetInt("Nightmare", 0);
        Engine.Frame();
        Assert.True(gameObject.Obje.activeSelf);
    }

    [Fact]
    public void Outlines_toggle_is_on_when_missing_and_saves_each_change()
    {
        OutlinesToggle outlines = Script<OutlinesToggle>();
        outlines.toggle = Script<Toggle>();
        outlines.toggle.isOn = false;
        Engine.Frame();
        // With no saved value the toggle is forced on and 1 is saved, overriding the false it was
        // given.
        Assert.True(outlines.toggle.isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Outline"));

        outlines.toggle.isOn = false;
        Restart();
        // The fallback of 1 shows the toggle's change to false was written.
        Assert.Equal(0, PlayerPrefs.GetInt("Outline", 1));
    }

    [Fact]
    public void Enemy_choice_shows_the_saved_choices_and_saves_each_change()
    {
        // MomOn is a dropdown index and BabyOn a flag; GrannyOn is left unsaved.
        PlayerPrefs.SetInt("MomOn", 2);
        PlayerPrefs.SetInt("BabyOn", 0);
        SelectEnemies select = Script<SelectEnemies>();
        select.MomToggle = Script<Dropdown>();
        select.BabyToggle = Script<Toggle>();
        select.GrannyToggle = Script<Toggle>();
        select.GrannyToggle.isOn = false;
        Engine.Frame();
        Assert.Equal(2, select.MomToggle.value);
        Assert.False(select.BabyToggle.isOn);
        // Granny shows on because nothing is saved for it, even though the toggle was set false.
        Assert.True(select.GrannyToggle.isOn);

        select.MomToggle.value = 1;
        select.BabyToggle.isOn = true;
        select.GrannyToggle.isOn = false;
        Restart();
        Assert.Equal(1, PlayerPrefs.GetInt("MomOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("BabyOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("GrannyOn"));
    }

    [Fact]
    public void Sensitivity_slider_loads_the_saved_value_and_sets_and_saves_each_change()
    {
        Sensitivity sensitivity = Script<Sensitivity>();
        sensitivity.sensitivitySlider = Script<Slider>();
        sensitivity.firstPersonController = Script<FirstPersonController>();
        sensitivity.firstPersonController.sensitivity = 3f;
        Engine.Frame();
        // With nothing saved, the slider takes the controller's current value of 3.
        Assert.Equal(3f, sensitivity.sensitivitySlider.value);

        sensitivity.sensitivitySlider.value = 5f;
        // No frame is run, so the slider change reaches the controller at once.
        Assert.Equal(5f, sensitivity.firstPersonController.sensitivity);

        Restart();
        sensitivity = Script<Sensitivity>();
        sensitivity.sensitivitySlider = Script<Slider>();
        sensitivity.firstPersonController = Script<FirstPersonController>();
        Engine.Frame();
        // The new controller starts at its default; the saved 5 is applied to both slider and
        // controller.
        Assert.Equal(5f, sensitivity.sensitivitySlider.value);
        Assert.Equal(5f, sensitivity.firstPersonController.sensitivity);
    }

    [Fact]
    public void Display_options_follow_the_saved_settings_once_in_game_and_every_frame_in_the_menu()
    {
        Camera first = Eye();
        first.gameObject.AddComponent<LoadFov>();
        Engine.Frame();
        // With no saved "Fov" the camera gets 60 degrees.
        Assert.Equal(60f, first.fieldOfView);

        PlayerPrefs.SetInt("FPS", 0);
        PlayerPrefs.SetInt("VSYNC", 0);
        PlayerPrefs.SetInt("Fov", 75);
        LoadExtraOptions game = Script<LoadExtraOptions>();
        game.FPS = new GameObject("FPS");
        LoadExtraOptions menu = Script<LoadExtraOptions>();
        menu.Menu = true;
        menu.FPS = new GameObject("FPS");
        LoadFog fog = Script<LoadFog>();
        fog.Obje = Hidden("Fog");
        Camera camera = Eye();
        camera.gameObject.AddComponent<LoadFov>();
        LoadMirror mirror = Script<LoadMirror>();
        Engine.Frame();

        Assert.False(game.FPS.activeSelf);
        Assert.False(menu.FPS.activeSelf);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.True(fog.Obje.activeSelf);
        Assert.Equal(75f, camera.fieldOfView);
        // Unsaved Fog and Mirror count as on: the fog object shows and the mirror's x scale is -1.
        Assert.Equal(new Vector3(-1, 1, 1), mirror.transform.localScale);

        PlayerPrefs.SetInt("FPS", 1);
        PlayerPrefs.SetInt("Fog", 0);
        PlayerPrefs.SetInt("Mirror", 0);
        Engine.Frame();
        // Only the menu copy shows the FPS object after the change; the game copy keeps its start
        // state, the fog follows the new value and the mirror keeps its scale.
        Assert.False(game.FPS.activeSelf);
        Assert.True(menu.FPS.activeSelf);
        Assert.False(fog.Obje.activeSelf);
        Assert.Equal(new Vector3(-1, 1, 1), mirror.transform.localScale);
    }

    [Fact]
    public void The_pause_menu_stops_time_until_resume_and_the_ending_returns_to_the_menu_after_eight_seconds()
    {
        StopGame pause = Script<StopGame>();
        pause.Menu = new GameObject("PauseMenu");
        Engine.Frame();
        // The pause script stops time on its first frame.
        Assert.Equal(0f, Time.timeScale);
        pause.Resume();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);

        Script<Ending>();
        Cursor.lockState = CursorLockMode.Locked;
        Engine.Run(7.9f);
        // At 7.9 seconds the starting scene is still active; by 8.1 the menu has loaded and the
        // cursor is unlocked.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
