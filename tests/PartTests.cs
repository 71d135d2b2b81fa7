/*
 * Checks smaller scripts and wrappers each on its own small scene rather than in a played level,
 * reading results from component state and from lines in the shared log such as [sound], [haptic]
 * and [java]. Plays moves a food body into a SoundObj trigger at set times, At points the local
 * time zone at a file so that the clock shows a chosen time, and Ending wires an LvEnd to bare
 * objects that the ending tests then inspect.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Reflection;
using ByteDance.Union;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

/// <summary>Sounds, post-processing, clock, ending, aim mode, dropdown and the ad wrapper.</summary>
public class PartTests : GameTest
{
    [Fact]
    public void FoodLandingOnASurfaceGivesAHapticAndItsSound()
    {
        GameObject food = MainScene.Food("Egg");
        food.GetComponent<SingleFood>().baseRigi.isKinematic = false;
        var plate = new GameObject("plate") { layer = 10 };
        plate.transform.position = new Vector3(0, -2, 0);
        plate.AddComponent<Collider>();
        Host.Wait(1.5f);

        // Resting on the plate keeps the pair in contact, so one haptic and one sound are
        // expected, not one per frame.
        Assert.Equal(1, Count("[haptic] SoftImpact"));
        Assert.Equal(1, Count("[sound] Egg"));
    }

    [Fact]
    public void SoundObjPlaysWithItsCoolDown()
    {
        // With cd 0 the entry at 0.5 s comes while the 1 s sound from 0.1 s still plays, giving 2
        // plays; with cd 0.2 all 3 are expected, and a negative cd gives none.
        Assert.Equal(2, Plays(0f));
        Assert.Equal(3, Plays(0.2f));
        Assert.Equal(0, Plays(-1f));
    }

    /// <summary>Food enters at 0.1, 0.5 and 1.5 s; the sound lasts 1 s.</summary>
    int Plays(float cd)
    {
        Host.Clear();
        SoundObj sound = Trigger<SoundObj>(Vector3.zero, Vector3.one);
        // Log lines stay across calls and this name tells them apart, but sound0 also matches
        // sound0.2, so Plays(0) must be counted before Plays(0.2) runs.
        sound.name = "sound" + cd;
        sound.cd = cd;
        sound.gameObject.AddComponent<AudioSource>();
        Rigidbody food = Body(new Vector3(5, 0, 0));
        // The food sits in the unit trigger for one frame per entry and at x 5, clear of it, in
        // between, so the entries fall at about 0.1, 0.5 and 1.5 s.
        foreach (float wait in new[] { 0.1f, 0.4f, 1f })
        {
            Host.Wait(wait);
            food.position = Vector3.zero;
            Host.Frame();
            food.position = new Vector3(5, 0, 0);
        }
        return Count("[sound] " + sound.name);
    }

    [Fact]
    public void PostProcessingIsOnOnlyWhilePlaying()
    {
        var post = new GameObject("post");
        Volume volume = post.AddComponent<Volume>();
        post.AddComponent<PostProcessingCtr>();
        Host.Frame();
        Assert.False(volume.enabled);
        MainCtrl.ifGaming = true;
        Host.Frame();
        Assert.True(volume.enabled);
    }

    [Fact]
    public void TheClockShowsTwelveHourChineseTime()
    {
        var clock = new GameObject("clock");
        Text text = clock.AddComponent<Text>();
        clock.AddComponent<SetTimeText>().thisCanvas = new GameObject("canvas").AddComponent<Canvas>();
        string zone = Environment.GetEnvironmentVariable("TZ");
        try
        {
            // 上午 and 下午 mark morning and afternoon; midnight reads 12 and hours have no leading
            // zero.
            Assert.Equal("上午 12:05", At(new TimeSpan(0, 5, 0), text));
            Assert.Equal("下午 12:30", At(new TimeSpan(12, 30, 0), text));
            Assert.Equal("下午 1:07", At(new TimeSpan(13, 7, 0), text));
        }
        finally
        {
            // Restores TZ and drops cached zone data so later tests see the real local time again.
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    /// <summary>The clock's text one frame after the local time zone is set so that it is now that time.</summary>
    static string At(TimeSpan time, Text text)
    {
        // Seconds between the wanted time and UTC now, both cut to whole minutes: wanting 13:07 at
        // UTC 10:00 gives 60 × (787 − 600) = 11220, a zone of UTC+3:07.
        int offset = 60 * ((int)time.TotalMinutes - (int)DateTime.UtcNow.TimeOfDay.TotalMinutes);
        string file = Path.Combine(Path.GetTempPath(), "clock-zone");
        var zone = new BinaryWriter(File.Create(file));
        zone.Write("TZif"u8.ToArray());
        zone.Write(new byte[16]);
        // Per the TZif format these are big-endian counts of UT/local and standard/wall flags,
        // leap seconds, transitions, local time types and abbreviation bytes, then the single
        // type's UTC offset, which with no transitions always applies.
        foreach (int count in new[] { 0, 0, 0, 0, 1, 4, offset }) zone.Write(BinaryPrimitives.ReverseEndianness(count));
        zone.Write("\0\0TST\0"u8.ToArray());
        zone.Close();
        Environment.SetEnvironmentVariable("TZ", file);
        TimeZoneInfo.ClearCachedData();
        Host.Frame();
        return text.text;
    }

    /// <summary>
    /// Gives LvEnd bare objects for its parts and a gravity-free letter body under copy1, then runs
    /// one frame.
    /// </summary>
    LvEnd Ending()
    {
        var end = new GameObject("LvEnd");
        end.AddComponent<AudioSource>();
        LvEnd lvEnd = end.AddComponent<LvEnd>();
        lvEnd._logo = new GameObject("logo");
        lvEnd._logo.AddComponent<SpriteRenderer>();
        lvEnd._copy = new GameObject("copy").AddComponent<MeshRenderer>();
        lvEnd._copy1 = new GameObject("copy1");
        MainScene.Child(lvEnd._copy1, "letter").AddComponent<Rigidbody>().useGravity = false;
        lvEnd._copy2 = new GameObject("copy2");
        lvEnd._copy3 = new GameObject("copy3");
        lvEnd._endBubble = new GameObject("bubble");
        lvEnd._alert = new GameObject("alert");
        Host.Frame();
        return lvEnd;
    }

    [Fact]
    public void TheEndingPlaysLettersLeaveTheBorderAndFoodOnTheBubbleAlerts()
    {
        LvEnd end = Ending();
        MainCtrl.ifGaming = true;
        Host.Wait(8f);
        Assert.True(end._logo.activeSelf);
        Assert.False(end._copy1.activeSelf);
        Host.Wait(0.7f);
        Assert.True(end._copy1.activeSelf);
        Assert.Equal(-0.03f, end._copy.material.GetFloat("_Offset"), 3);

        new GameObject("border").AddComponent<Collider>().isTrigger = true;
        for (int i = 0; i < 3; i++)
        {
            Rigidbody letter = Body(Vector3.zero, 0);
            letter.gameObject.AddComponent<LvEnd_char>();
            // Each letter starts inside the unit border box and at 5 units a second leaves it
            // after 0.2 s, when the centres are 1 apart; three letters leaving are what shows
            // copy2.
            letter.velocity = new Vector3(5, 0, 0);
        }
        Host.Wait(0.5f);
        Assert.True(end._copy2.activeSelf);

        end._endBubble.SetActive(true);
        end._endBubble.AddComponent<Collider>();
        end._endBubble.AddComponent<LvEnd_bubble>();
        Body(new Vector3(0, 2, 0), gravity: true);
        Host.Wait(1f);
        Assert.True(end._alert.activeSelf);
        Assert.Equal(Vector3.one, end._alert.transform.localScale);
    }

    [Fact]
    public void LetterGroupsShowAfter3And7LettersAndTheBubbleAfter13()
    {
        LvEnd end = Ending();
        for (int letters = 1; letters <= 13; letters++)
        {
            end.CharOut();
            Assert.Equal(letters >= 3, end._copy2.activeSelf);
            Assert.Equal(letters >= 7, end._copy3.activeSelf);
            Assert.Equal(letters >= 13, end._endBubble.activeSelf);
        }
    }

    [Fact]
    public void AimModeHoldsFoodUnderThePointerAndDropsItOnRelease()
    {
        Play();
        GameCameraSet._H_half = 100f;
        var movePoint = new GameObject("point").AddComponent<Rigidbody>();
        movePoint.isKinematic = true;
        var aim = new GameObject("Aim").AddComponent<Aim>();
        aim.movePoint = movePoint;
        Host.Frame();
        Input.mousePosition = new Vector3(810, 960, 0);
        aim.StartAim();
        Host.Wait(0.1f);
        Rigidbody food = MainCtrl.nowFood.baseRigi;
        // With the pointer at (810, 960) the food is expected at height 50 and the aim point at
        // 25, half of it, both at x 2.5 and depth 5.
        Assert.Equal(new Vector3(2.5f, 50, 5), food.position);
        Assert.Equal(new Vector3(2.5f, 25, 5), aim.transform.position);

        aim.StopAim();
        Host.Wait(0.1f);
        Assert.True(food.velocity.y < -0.5f);
        Assert.Equal(128f, aim.transform.position.x);
    }

    [Fact]
    public void TheDropdownButtonShowsTheSelectionsOrAsksForOne()
    {
        var sample = new GameObject("sample").AddComponent<DropdownSample>();
        var text = sample.gameObject.AddComponent<TextMeshProUGUI>();
        var without = new TMP_Dropdown { value = 2 };
        var with = new TMP_Dropdown { value = 1 };
        foreach (var (field, value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", without), ("dropdownWithPlaceholder", with) })
        {
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);
        with.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }

    class Listener : IDislikeInteractionListener { }

    [Fact]
    public void AdDislikeForwardsItsCallsToTheJavaObject()
    {
        var dislike = new AdDislike(new AndroidJavaObject());
        dislike.ShowDislikeDialog();
        dislike.SetDislikeInteractionCallback(new Listener());
        Assert.Equal(1, Count("[java] showDislikeDialog()"));
        // The listener reaches the Java side wrapped in a
        // ByteDance.Union.DislikeInteractionCallback, as the logged argument shows.
        Assert.Equal(1, Count("[java] setDislikeInteractionCallback(ByteDance.Union.DislikeInteractionCallback)"));
    }
}
