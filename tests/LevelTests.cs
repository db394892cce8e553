/*
 * Exercises the level's pickup, door and prompt scripts by building scenes from boxes, labels and
 * one camera, then driving them with frames and taps at screen point (400, 300), which reach the
 * box placed straight ahead at z = 3. Pickup counters live on the shared "GameController" object,
 * and doors are handed that object and a key label, so the door tests can watch a locked door
 * spend keys from the counters. The helpers wire every public field a script needs before the
 * first frame or tap.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Camera every test aims through; the prompt test turns it in place to face different boxes.
    /// </summary>
    private readonly Camera eye;
    /// <summary>
    /// Holds the key and book counters; each door is given it as its GameController.
    /// </summary>
    private readonly GameObject controller;

    public LevelTests()
    {
        eye = Eye();
        controller = new GameObject("GameController");
    }

    [Fact]
    public void Books_are_collected_by_tap_and_the_eighth_completes_the_game()
    {
        TakeBooks books = controller.AddComponent<TakeBooks>();
        books.Camera = eye;
        books.kitapSayisiText = Label("BookText");
        // The wall is untagged and sits behind the book position, so the tap before any book hits
        // something that is not a book and the count must stay "0/8".
        Box("Wall", "Untagged", new Vector3(0, 1.5f, 6));
        // One frame lets the counter write its starting "0/8" before any tap.
        Engine.Frame();
        Assert.Equal("0/8", books.kitapSayisiText.text);

        Engine.Tap(400, 300);
        Assert.Equal("0/8", books.kitapSayisiText.text);

        for (int i = 1; i <= 8; i++)
        {
            // Each book sits at z = 3, in front of the wall, so the tap hits the book rather than
            // the wall.
            GameObject book = Box("Book", "book", new Vector3(0, 1.5f, 3));
            Assert.DoesNotContain("Tebrikler! Oyun tamamlandı!", Debug.logs);
            Engine.Tap(400, 300);
            // Unity's overloaded equality makes a destroyed object compare equal to null, so this
            // checks the tapped book was removed.
            Assert.True(book == null);
            Assert.Equal(i + "/8", books.kitapSayisiText.text);
        }
        // Assert.Single proves the completion message is logged exactly once, on the eighth book
        // and not again.
        Assert.Single(Debug.logs, "Tebrikler! Oyun tamamlandı!");
    }

    /// <summary>
    /// Both counters share the controller but get their own labels, so the door and drawer counts
    /// can be told apart.
    /// </summary>
    private (TakeKeysUnlock, TakeDRKeysUnlock) KeyCounters()
    {
        TakeKeysUnlock doorKeys = controller.AddComponent<TakeKeysUnlock>();
        TakeDRKeysUnlock drawerKeys = controller.AddComponent<TakeDRKeysUnlock>();
        doorKeys.Camera = drawerKeys.Camera = eye;
        doorKeys.KeyText = Label("KeyText");
        drawerKeys.KeyText = Label("DrawerKeyText");
        return (doorKeys, drawerKeys);
    }

    [Fact]
    public void Door_and_drawer_keys_are_counted_by_tap()
    {
        var (doorKeys, drawerKeys) = KeyCounters();

        Box("Key", "doorKey", new Vector3(0, 1.5f, 3));
        Engine.Tap(400, 300);
        Box("DrawerKey", "DrawerKey", new Vector3(0, 1.5f, 3));
        Engine.Tap(400, 300);
        Box("DrawerKey", "DrawerKey", new Vector3(0, 1.5f, 3));
        Engine.Tap(400, 300);

        // Counting goes by tag: the one "doorKey" tap gives "1" and the two "DrawerKey" taps give
        // "2".
        Assert.Equal("1", doorKeys.KeyText.text);
        Assert.Equal("2", drawerKeys.KeyText.text);
    }

    /// <summary>
    /// Builds a door tagged "doorLocked" with one-second open and close clips, a sound source, and
    /// hidden locked and key-used messages.
    /// </summary>
    private OpenCloseObjects Door(Text keys)
    {
        GameObject door = Box("Door", "doorLocked", new Vector3(0, 1.5f, 3));
        door.AddComponent<AudioSource>();
        Clips(door, 1f, "lodaUt", "lodaIn");
        OpenCloseObjects script = door.AddComponent<OpenCloseObjects>();
        script.Camera = eye;
        script.Keys = keys.gameObject;
        script.GameController = controller;
        script.Text = Hidden("LockedText");
        script.KeyUsedText = Hidden("KeyUsedText");
        script.Open = new AudioClip { name = "open" };
        script.Close = new AudioClip { name = "close" };
        return script;
    }

    [Fact]
    public void A_door_opens_on_tap_and_closes_on_a_tap_after_its_clip()
    {
        OpenCloseObjects door = Door(Label("KeyText"));
        Animation animation = door.GetComponent<Animation>();
        AudioSource sound = door.GetComponent<AudioSource>();

        Engine.Tap(400, 300);
        Assert.True(animation.IsPlaying("lodaUt"));
        Assert.Equal(1, sound.playCount);
        Assert.Same(door.Open, sound.clip);

        // A second tap within the one-second open clip is ignored: no close animation and no
        // second sound.
        Engine.Tap(400, 300);
        Assert.False(animation.IsPlaying("lodaIn"));
        Assert.Equal(1, sound.playCount);

        // After the clip's full second, a tap closes the door and switches the sound to the Close
        // clip.
        Engine.Run(1f);
        Engine.Tap(400, 300);
        Assert.True(animation.IsPlaying("lodaIn"));
        Assert.Equal(2, sound.playCount);
        Assert.Same(door.Close, sound.clip);
    }

    [Fact]
    public void A_locked_door_shows_the_locked_message_without_a_key_and_spends_the_right_key_with_one()
    {
        var (doorKeys, drawerKeys) = KeyCounters();
        OpenCloseObjects door = Door(doorKeys.KeyText);
        door.isLocked = true;
        Animation animation = door.GetComponent<Animation>();

        Engine.Tap(400, 300);
        Assert.True(door.Text.activeSelf);
        Assert.False(animation.IsPlaying("lodaUt"));
        // The locked message stays up for at least two seconds and canUs stays false meanwhile; by
        // 2.6 seconds both are reset.
        Engine.Run(2f);
        Assert.True(door.Text.activeSelf);
        Assert.False(door.canUs);
        Engine.Run(0.6f);
        Assert.False(door.Text.activeSelf);
        Assert.True(door.canUs);

        doorKeys.Keys = 1;
        drawerKeys.Keys = 2;
        // GuncelleKitapSayisi brings the label in line with the new count before the tap reaches
        // the door.
        doorKeys.GuncelleKitapSayisi();
        Engine.Tap(400, 300);
        Assert.True(door.KeyUsedText.activeSelf);
        Assert.True(animation.IsPlaying("lodaUt"));
        Assert.False(door.isLocked);
        Assert.Equal("0", doorKeys.KeyText.text);
        // Only the door counter is spent: "1" becomes "0" while the two drawer keys stay.
        Assert.Equal(2, drawerKeys.Keys);

        OpenCloseObjects drawer = Door(doorKeys.KeyText);
        // Placed at z = 2, in front of the first door, so the next tap hits this one.
        drawer.transform.position = new Vector3(0, 1.5f, 2);
        drawer.isLocked = drawer.ExtraLocksDoor = true;
        doorKeys.Keys = 1;
        doorKeys.GuncelleKitapSayisi();
        Engine.Tap(400, 300);
        Assert.Equal(1, doorKeys.Keys);
        // With ExtraLocksDoor set, the tap spends a drawer key (2 to "1") and leaves the one door
        // key untouched.
        Assert.Equal("1", drawerKeys.KeyText.text);
    }

    [Fact]
    public void A_door_that_cannot_close_opens_once_and_is_broken()
    {
        OpenCloseObjects door = Door(Label("KeyText"));
        door.canClose = false;

        Engine.Tap(400, 300);
        Engine.Run(2f);
        Engine.Tap(400, 300);

        // With canClose false, the tap after the door is open marks it broken and plays no second
        // sound.
        Assert.True(door.isBroked);
        Assert.Equal(1, door.GetComponent<AudioSource>().playCount);
    }

    [Fact]
    public void Prompts_show_for_what_the_camera_looks_at_within_four_units()
    {
        ShowHideE prompts = eye.gameObject.AddComponent<ShowHideE>();
        prompts.Camera = eye;
        prompts.E = Hidden("E"); prompts.E2 = Hidden("E2"); prompts.BookT = Hidden("BookT");
        prompts.CrowbarT = Hidden("CrowbarT"); prompts.DrawerKeyT = Hidden("DrawerKeyT");
        prompts.DoorKeyT = Hidden("DoorKeyT"); prompts.Knob = Hidden("Knob");
        // The door is straight ahead, the key three units to the right, and the book five units
        // behind.
        Box("Door", "doorRclosed", new Vector3(0, 1.5f, 3)).AddComponent<OpenCloseObjects>();
        Box("Key", "doorKey", new Vector3(3, 1.5f, 0));
        Box("Book", "book", new Vector3(0, 1.5f, -5));

        Engine.Frame();
        Assert.True(prompts.E.activeSelf);
        // Facing the door within reach shows E and hides Knob.
        Assert.False(prompts.Knob.activeSelf);

        eye.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Frame();
        Assert.True(prompts.E2.activeSelf);
        Assert.True(prompts.DoorKeyT.activeSelf);
        Assert.False(prompts.BookT.activeSelf);

        eye.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frame();
        // The book, five units away, lights no prompt; only Knob is shown.
        Assert.True(prompts.Knob.activeSelf);
        Assert.False(prompts.E.activeSelf || prompts.E2.activeSelf || prompts.DoorKeyT.activeSelf || prompts.BookT.activeSelf);
    }
}
