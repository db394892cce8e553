/*
 * Tests the touch-look pad, the ragdoll health display, the time-speed controller and a camera
 * image effect. Touch replaces the current touches and runs one frame, so each call shows the
 * scripts exactly one touch phase. Touchpad builds a 200 × 200 pad, a camera and a player
 * controller with sensitivity 3, the setup both look tests rely on.
 */
using UnityEngine;
using WelnoLio.RagdollTemplate.Scripts.Charachter;
using WelnoLio.RagdollTemplate.Scripts.Tools;
using Xunit;

public class ToolTests : EngineTest
{
    /// <summary>
    /// The first touch comes from the arguments, with any extra touches after it, so multi-finger
    /// input can be tested.
    /// </summary>
    private static void Touch(float x, float y, TouchPhase phase, int finger = 0, params Touch[] others)
    {
        var touches = new Touch[others.Length + 1];
        touches[0] = new Touch { position = new Vector2(x, y), phase = phase, fingerId = finger };
        others.CopyTo(touches, 1);
        Input.SetTouches(touches);
        Engine.Frame();
    }

    private static TouchpadScript Touchpad(GameObject holder, RectTransform pad)
    {
        TouchpadScript script = holder.AddComponent<TouchpadScript>();
        pad.position = new Vector3(100, 100, 0);
        // The rect spans -100 to 100 around (100, 100), so the pad covers screen points (0, 0) to
        // (200, 200).
        pad.rect = new Rect(-100, -100, 200, 200);
        script.touchpadBase = pad;
        script.playerCamera = Eye();
        script.fpsController = new GameObject("Player").AddComponent<FirstPersonController>();
        script.fpsController.sensitivity = 3f;
        return script;
    }

    [Fact]
    public void A_drag_that_begins_on_the_touchpad_turns_the_camera_until_lifted()
    {
        TouchpadScript touchpad = Touchpad(new GameObject("Look"), new GameObject("Pad").AddComponent<RectTransform>());
        Transform camera = touchpad.playerCamera.transform;

        // Each pixel turns the view by sensitivity / 60 degrees: a drag of 60 right and 20 down at
        // sensitivity 3 gives 3° yaw and 1° downward pitch.
        Touch(100, 100, TouchPhase.Began);
        Touch(160, 80, TouchPhase.Moved);
        Assert.True(Vector3.Angle(camera.forward, Quaternion.Euler(1, 3, 0) * Vector3.forward) < 0.01f);

        // A huge downward drag clamps the pitch at 90°.
        Touch(160, -100000, TouchPhase.Moved);
        Assert.True(Vector3.Angle(camera.forward, Quaternion.Euler(90, 3, 0) * Vector3.forward) < 0.01f);

        Touch(160, 80, TouchPhase.Ended);
        Quaternion held = camera.rotation;
        // Once the touch has ended, further moves leave the rotation as it was.
        Touch(400, 80, TouchPhase.Moved);
        Assert.Equal(held, camera.rotation);

        // A drag starting at (500, 500), outside the pad, turns nothing.
        Touch(500, 500, TouchPhase.Began);
        Touch(600, 500, TouchPhase.Moved);
        Assert.Equal(held, camera.rotation);
    }

    [Fact]
    public void Pointer_events_on_the_touchpad_turn_the_camera_too()
    {
        var pad = new GameObject("Pad").AddComponent<RectTransform>();
        TouchpadScript touchpad = Touchpad(pad.gameObject, pad);

        // Finger 0 stays still off the pad while finger 1 drags 60 pixels across it, which gives
        // 3° yaw.
        Touch(700, 500, TouchPhase.Stationary, 0, new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began, fingerId = 1 });
        Touch(700, 500, TouchPhase.Stationary, 0, new Touch { position = new Vector2(160, 100), phase = TouchPhase.Moved, fingerId = 1 });
        Assert.True(Vector3.Angle(touchpad.playerCamera.transform.forward, Quaternion.Euler(0, 3, 0) * Vector3.forward) < 0.01f);
    }

    [Fact]
    public void The_health_display_draws_the_health_at_the_top_centre_and_nothing_without_health()
    {
        var ragdoll = new GameObject("Ragdoll");
        BzHealth health = ragdoll.AddComponent<BzHealth>();
        BzDisplayHealth display = ragdoll.AddComponent<BzDisplayHealth>();
        Engine.Frame();
        // Without a health reference nothing is drawn.
        Assert.Empty(GUI.labels);

        health.Health = 0.75f;
        // The private _bzHealth field is set by reflection; 0.75 is shown as "Health: 75".
        Set(display, "_bzHealth", health);
        Engine.Frame();
        var label = Assert.Single(GUI.labels);
        Assert.Equal("Health: 75", label.text);
        // A 100-wide box at x = 350 centres the label on x = 400.
        Assert.Equal(new Rect(350, 10, 100, 100), label.position);
        Assert.Equal(TextAnchor.UpperCenter, label.alignment);
    }

    [Fact]
    public void The_speed_controller_sets_time_by_keys_one_to_four_and_shows_its_help()
    {
        Time.fixedDeltaTime = 0.04f;
        new GameObject("Speed").AddComponent<BzSpeedController>();
        Engine.Frame();
        Assert.Equal("Speed:\r\nPress 1 - normal\r\nPress 2 - 1/2\r\nPress 3 - 1/5\r\nPress 4 - 1/10", Assert.Single(GUI.labels).text);

        float[] divisors = { 2, 5, 10, 1 };
        KeyCode[] keys = { KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha1 };
        for (int i = 0; i < keys.Length; i++)
        {
            Input.PressKey(keys[i]);
            Engine.Frame();
            // Each key sets an absolute speed from the base step of 0.04, with no compounding: key
            // 4 after key 3 gives 0.004, not 0.0008.
            Assert.Equal(1f / divisors[i], Time.timeScale, 5);
            Assert.Equal(0.04f / divisors[i], Time.fixedDeltaTime, 5);
        }
    }

    [Fact]
    public void The_image_effect_renders_each_frame_through_its_material_or_copies_it_unchanged()
    {
        Camera camera = Eye();
        camera.backgroundColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        O_CustomImageEffect effect = camera.gameObject.AddComponent<O_CustomImageEffect>();
        Engine.Frame();
        // With no material, the frame is copied unchanged and keeps the grey background.
        Assert.Equal(camera.backgroundColor, camera.rendered.pixels[0]);

        effect.imageEffect = new Material { color = new Color(1f, 0f, 0f, 1f) };
        Engine.Frame();
        // The red material multiplies each pixel: grey (0.5, 0.5, 0.5) times (1, 0, 0) gives (0.5,
        // 0, 0).
        Assert.All(camera.rendered.pixels, p => Assert.Equal(new Color(0.5f, 0f, 0f, 1f), p));
    }
}
