/*
 * Drives the Level scene with the host's commands and checks positions, active objects, components
 * and printed lines. The constructor loads Level with the intro skipped and lets 6 frames pass;
 * MoveTo jumps the player and lets 6 more pass. Keys pressed through Run are released by it, while
 * keys pressed on Keyboard.current stay down until released, and GameTest releases the movement
 * keys before the next test.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests()
    {
        Engine.LoadScene("Level");
        Get<LevelIntroText>("Gamemode").SkipIntro = true;
        Run("wait 0.1");
    }

    static Player Hero => Get<Player>("Player");
    static Vector3 At => Hero.transform.position;
    static TextMeshProUGUI Prompt => Get<TextMeshProUGUI>("Canvas/InGame/Interaction");
    static InventorySystem Inventory => Get<InventorySystem>("Player");
    static readonly Color32 Grey = new Color32(100, 100, 100, 255), White = new Color32(255, 255, 255, 255);

    static void MoveTo(float x, float y)
    {
        Hero.SetPosOnVector(new Vector3(x, y, 0));
        Run("wait 0.1");
    }

    /// <summary>
    /// Occurrences in all output so far: text printed twice splits it into three pieces, giving 2.
    /// </summary>
    int Count(string text) => Output.ToString().Split(new[] { text }, StringSplitOptions.None).Length - 1;

    [Fact]
    public void Intro_TypesTheText_BlocksPause_ThenFadesIn()
    {
        Engine.LoadScene("Level");
        Run("wait 1");
        var dialog = Get<TextMeshProUGUI>("Canvas/Dialog/DialogText");
        Assert.Equal("Every drop", dialog.text);
        Run("press escape");
        Assert.False(Program.Find("Canvas/PauseMenu").activeSelf);
        // Five seconds in, the line is fully typed and the fader still opaque; three more clear
        // the text and fade nearly all the way in.
        Run("wait 4");
        Assert.Equal("Every drop finds its way home.", dialog.text);
        Assert.Equal(1, Get<Image>("Canvas/Fader").color.a);
        Run("wait 3");
        Assert.Equal("", dialog.text);
        Assert.True(Get<Image>("Canvas/Fader").color.a < 0.02f);
        Assert.True(Get<Gamemode>("Gamemode").CamStopGame);
    }

    [Fact]
    public void Pause_StopsTimeSoundAndControls_AndResumesOnlyFromTheMainPage()
    {
        Assert.Equal(0, Get<Image>("Canvas/Fader").color.a);
        Run("press escape");
        Assert.False(Program.Find("Canvas/InGame").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        // Down twice reaches Help, the third main entry after Music and Sounds; holding d
        // meanwhile leaves Smer at 0, and on the Help page Escape does not resume.
        Run("press s");
        Run("press s");
        Run("hold d 0.2");
        Assert.Equal(0, Hero.Smer);
        Run("press e");
        Run("press escape");
        Assert.True(Program.Find("Canvas/PauseMenu/Help").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Run("press s");
        Run("press e");
        Run("press escape");
        Assert.False(Program.Find("Canvas/PauseMenu").activeSelf);
        Assert.True(Program.Find("Canvas/InGame").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Run("hold d 0.2");
        Assert.Equal(1, Hero.Smer);
    }

    [Fact]
    public void Volume_SetsTheMixerInDecibels_AtStartAndFromThePauseMenu()
    {
        var mixer = Get<Gamemode>("Gamemode").MainAudioMixer;
        mixer.GetFloat("MusicVolume", out var music);
        // The mixer holds 40 × log10 of the setting: 0.76 gives about -4.767 dB; Right on Music,
        // the first entry, gives 0.77 (-4.540) and Left on Sounds 0.75 (-4.998).
        Assert.Equal(Math.Log10(0.76) * 40, music, 3);
        Run("press escape");
        Run("press d");
        mixer.GetFloat("MusicVolume", out music);
        Assert.Equal(Math.Log10(0.77) * 40, music, 3);
        Run("press s");
        Run("press a");
        mixer.GetFloat("SoundVolume", out var sound);
        Assert.Equal(Math.Log10(0.75) * 40, sound, 3);
    }

    [Fact]
    public void WalkAndRun_MoveAtTheirSpeeds_TiltOnSlopes_AndStepOnTheGroundsSound()
    {
        var animator = Get<Animator>("Player");
        Keyboard.current.Press("d");
        Run("wait 1");
        // WalkSpeed 3 covers about 3 units in a second from x 0; a second at RunSpeed 6 adds about
        // 6, reaching the Slope, which spans 8 to 12.
        Assert.InRange(At.x, 2.9f, 3.1f);
        Assert.True(animator.GetBool("IsWalking") && animator.GetBool("IsOnGround"));
        Keyboard.current.Press("leftShift");
        Run("wait 1");
        Assert.InRange(At.x, 8.8f, 9.1f);
        Assert.True(animator.GetBool("IsRunning"));
        Keyboard.current.Release("leftShift");
        Run("hold d 0.1");
        Assert.False(animator.GetBool("IsWalking") || animator.GetBool("IsRunning"));
        Assert.Equal(10, Hero.transform.localEulerAngles.z, 3);
        // The first step is on the grass Slope and the second on Ground1 with its Normal sound, so
        // the output ends StepGrass then StepNormal.
        Run("send Player KrokAudio");
        MoveTo(0, 1);
        Assert.Equal(0, Hero.transform.localEulerAngles.z);
        Run("send Player KrokAudio");
        Assert.EndsWith("Kroky plays StepGrass" + Environment.NewLine + "Sound: Kroky plays StepNormal" + Environment.NewLine, Output.ToString());
    }

    [Fact]
    public void BlockedWalk_ClearsIsWalkingAfter50Frames()
    {
        // WallLeft's right face is at -5 and the body half-width 0.3, so the player stops at -4.7;
        // at 3 units a second that takes about 14 frames, so IsWalking is still set at frame 30
        // and clear by 72.
        MoveTo(-4, 1);
        Keyboard.current.Press("a");
        Run("wait 0.5");
        Assert.Equal(-4.7f, At.x, 3);
        Assert.True(Hero.IsWalking);
        Run("wait 0.7");
        Assert.False(Hero.IsWalking);
        Keyboard.current.Release("a");
        Keyboard.current.Press("d");
        Run("wait 0.1");
        Assert.True(Hero.IsWalking);
    }

    [Fact]
    public void FallAnimation_FlagsAreSetByTheFallAndTheAnimationEvent()
    {
        MoveTo(32, 1);
        Run("wait 0.3");
        Run("send Player StopFallingRestartAnim");
        Run("wait 0.05");
        Assert.True(Hero.IsFalling);
        Assert.True(Get<Animator>("Player").GetBool("IsJumpMiddle"));
        Run("wait 1");
        Assert.Equal(-3, At.y, 3);
        Assert.False(Hero.IsFalling || Hero.StopFallAnimReset);
    }

    [Fact]
    public void Camera_FollowsAtItsStartingOffset()
    {
        Run("hold d 1");
        Assert.Equal(At + new Vector3(0, 1, -10), GameObject.Find("Main Camera").transform.position);
    }

    [Fact]
    public void Prompt_ShowsWhiteOrGrey_FollowsTheLanguage_AndClearsOnlyItsOwnText()
    {
        // 1.3 seconds of walking reaches about x 3.9, inside the red water's trigger from 3 to 5.
        Run("hold d 1.3");
        Assert.Equal("Draw water", Prompt.text);
        Assert.Equal(White, (Color32)Prompt.color);
        Run("press e");
        Assert.Equal(Grey, (Color32)Prompt.color);
        // Item 1 is Language, setting index 1 in the menu; the prompt is read again only after a
        // pause, a Right on Music and a resume.
        NorneLix.MainConfig.ChangeConfigItem(1, "Czech");
        Run("press escape");
        Run("press d");
        Run("press escape");
        Assert.Equal("Nabrat vodu", Prompt.text);
        Run("hold a 1");
        Assert.Equal("", Prompt.text);
        Run("hold d 1");
        var label = Get<TMP_Localization>("Canvas/InGame/Interaction");
        // The label now shows text the prompt did not set, and leaving the trigger leaves it in
        // place.
        label.TextToReplace[0] = "Otevřít portál";
        label.UpdateText();
        Run("hold a 1");
        Assert.Equal("Otevřít portál", Prompt.text);
    }

    [Fact]
    public void Water_GivesItsDropOnce_ShownInTheInventory()
    {
        Run("hold d 1.3");
        Run("press e");
        Run("press e");
        Assert.Equal(1, Count("Sound: WaterSound plays"));
        Assert.True(Inventory.HaveR && !Inventory.HaveG);
        Assert.Equal("KapkaR", Get<RawImage>("Canvas/InGame/Inventory/Items/R").texture.name);
        Assert.Equal("KapkaDis", Get<RawImage>("Canvas/InGame/Inventory/Items/G").texture.name);
    }

    [Fact]
    public void Portal_OpensOnceWithTheDrop()
    {
        MoveTo(25.5f, 1);
        Run("press e");
        Assert.Equal(Grey, (Color32)Prompt.color);
        // Two rounds of fetching red water and using it at the portal; the portal sound plays once
        // and the drop stays in the inventory.
        for (int i = 0; i < 2; i++)
        {
            MoveTo(4, 1);
            Run("press e");
            MoveTo(25.5f, 1);
            Assert.Equal(White, (Color32)Prompt.color);
            Run("press e");
        }
        Assert.Equal(1, Count("Sound: PortalSound plays"));
        Assert.True(Get<Animator>("Portal/propadavaci_kytka_1").enabled);
        Assert.True(Inventory.HaveR);
        // With the portal's box in place the player could not pass x 26.2, its left face 26.5 less
        // the 0.3 half-width.
        Run("hold d 1");
        Assert.True(At.x > 27);
    }

    [Fact]
    public void FallingPlatform_HoldsThePlayerOnceFirmedWithTheDrop()
    {
        for (int i = 0; i < 2; i++)
        {
            MoveTo(15, 1);
            Run("press e");
            MoveTo(29, 1);
            Run("press e");
        }
        Assert.Equal(1, Count("Sound: PropadSound plays"));
        Assert.True(Inventory.HaveG);
        Assert.Equal("KapkaG", Get<RawImage>("Canvas/InGame/Inventory/Items/G").texture.name);
        Run("hold d 2");
        // From x 29, two seconds cross the pit from 30 to 34 at the path's height, y 1.
        Assert.Equal(1, At.y, 3);
        Assert.True(At.x > 34);
    }

    [Fact]
    public void Lights_AreTintedByTheirColourWhenTheSceneLoads()
    {
        Assert.Equal(new Color32(245, 90, 80, 255), (Color32)Get<Light2D>("WaterRed/Light 2D").color);
        Assert.Equal(new Color32(245, 245, 80, 255), (Color32)Get<Light2D>("WaterGreen/Light 2D").color);
        Assert.Equal(new Color32(80, 90, 245, 255), (Color32)Get<Light2D>("WaterBlue/Light 2D").color);
        Assert.Equal(new Color32(245, 90, 80, 255), (Color32)Get<Light2D>("Portal/Light 2D").color);
        Assert.Equal(new Color32(245, 245, 80, 255), (Color32)Get<Light2D>("Propad/Light 2D").color);
    }

    [Fact]
    public void OneUseVine_CarriesThePlayerOutOfThePitOnce()
    {
        MoveTo(32, 1);
        // Walking right on the pit floor ends against Ground3's side at x 34, inside the vine's
        // trigger from 32 to 34.
        Run("hold d 1");
        Assert.Equal(-3, At.y, 3);
        Run("press e");
        Assert.True(Get<Rigidbody2D>("Player").isKinematic);
        Run("wait 5");
        // Five seconds later the kinematic player hangs at x 33, y about 2.32; walking right then
        // lands on Ground3 at y 1.
        Assert.True(At.x == 33 && Math.Abs(At.y - 2.32) < 0.01);
        Run("hold d 1");
        Run("wait 1");
        Assert.False(Get<Rigidbody2D>("Player").isKinematic);
        Assert.True(At.x > 34 && Math.Abs(At.y - 1) < 0.01);
        Assert.False(Program.Find("PitVine/lianaSprite/Trigger").activeSelf);
        Get<LianaMain>("PitVine").StartMove();
        Assert.Equal(1, Count("Sound: LianaSound plays"));
    }

    [Fact]
    public void ReusableVine_CarriesThePlayerAcross_AndBackNextTime()
    {
        MoveTo(61.5f, -3);
        Run("press e");
        Run("wait 5");
        Assert.InRange(At.x, 67.9f, 68.1f);
        // Stepping off lets the trigger show again, and the second ride brings the player back to
        // the lower path left of 62.
        Run("hold d 0.05");
        Run("wait 1");
        Assert.True(Program.Find("Liana/lianaSprite/Trigger").activeSelf);
        Run("press e");
        Run("wait 5");
        Run("hold a 0.05");
        Run("wait 1");
        Assert.True(At.x < 62 && Math.Abs(At.y + 3) < 0.01);
    }

    [Fact]
    public void OneWayPlatform_DropsThePlayerWhileDownIsHeld()
    {
        MoveTo(46, 1);
        Run("wait 0.5");
        // On the platform, top 0, the player stands at y 1; holding down drops it onto Ground4,
        // top -4, at y -3, and the solid collider is enabled again afterwards.
        Assert.Equal(1, At.y, 3);
        Run("hold s 1");
        Assert.Equal(-3, At.y, 3);
        Assert.True(Get<PolygonCollider2D>("OneWay").enabled);
    }

    [Fact]
    public void SoundZones_FadeTheLayersTowardTheirFlags()
    {
        // XXL_Percussion fades toward off in SoundZone1, to 0.71 after 30 frames there, while the
        // on layer CHX_Full_Pad stays at 1; in SoundZone2, all on, it rises to 0.82 within 12
        // frames.
        var off = Get<AudioSource>("Music/XXL_Percussion");
        MoveTo(22, 1);
        Run("wait 0.4");
        Assert.Equal(0.71f, off.volume, 3);
        Assert.Equal(1, Get<AudioSource>("Music/CHX_Full_Pad").volume);
        MoveTo(54, -3);
        Run("wait 0.1");
        Assert.Equal(0.82f, off.volume, 3);
    }

    [Fact]
    public void EventZone_FiresOnEnterInteractAndExit()
    {
        MoveTo(37, 1);
        Run("press e");
        MoveTo(34, 1);
        Assert.EndsWith(string.Join(Environment.NewLine, "You enter a quiet glade.", "The grass whispers.", "You leave the glade.", ""), Output.ToString());
    }

    [Fact]
    public void EyeCutscene_GlidesToTheTarget_WakesTheEye_AndItsAnimationEndFollowsAgain()
    {
        MoveTo(38, 1);
        // Half a second from x 38 reaches the eye zone at 39 to 41: the camera stops following and
        // the eye's Animator is still off.
        Run("hold d 0.5");
        var camera = GameObject.Find("Main Camera");
        Assert.False(camera.GetComponent<CameraScript>().enabled);
        Assert.False(Get<Animator>("Oko").enabled);
        Run("wait 2");
        // After two seconds the camera is within 0.5 of the eye target and the eye animates; its
        // end event restores the follow offset.
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(42, 4, -10)) < 0.5f);
        Assert.True(Get<Animator>("Oko").enabled);
        Run("send Oko EventAfterAnimFce");
        Run("wait 0.05");
        Assert.Equal(At + new Vector3(0, 1, -10), camera.transform.position);
    }

    [Fact]
    public void FlowerCutscene_ShowsTheText_AndPapaFadesAroundTheLight()
    {
        MoveTo(55, -3);
        Run("hold d 0.5");
        Assert.True(Get<Animator>("Kytka").enabled);
        Run("wait 1");
        Assert.True(Program.Find("Canvas/Textik").activeSelf);
        Run("press a");
        Assert.EndsWith("The flower leans left." + Environment.NewLine, Output.ToString());
        // E calls Papa: a second later the fader is mostly dark; three more and it is clear, the
        // text hidden, the light shown and the player at FlowerSpot.
        Run("press e");
        Run("wait 1");
        Assert.True(Get<Image>("Canvas/Fader").color.a > 0.5f);
        Run("wait 3");
        Assert.True(Get<Image>("Canvas/Fader").color.a < 0.02f);
        Assert.False(Program.Find("Canvas/Textik").activeSelf);
        Assert.True(GameObject.Find("Svetlo"));
        Assert.Equal(new Vector3(60, -3, 0), At);
    }

    [Fact]
    public void Outro_BlocksPause_PlaysTheVideoToItsEnd_ThenLoadsTheMenu()
    {
        MoveTo(75, -3);
        Run("press escape");
        Assert.False(Program.Find("Canvas/PauseMenu").activeSelf);
        Run("wait 2");
        // The five-frame video prints frames 0 to 3 after its start line, then MainMenu loads.
        Assert.EndsWith(string.Join(Environment.NewLine, "Video: Main Camera plays", "0", "1", "2", "3", "Scene: MainMenu loaded", ""), Output.ToString());
    }

    [Fact]
    public void ColourLight_ChangesOneChannelAtATime()
    {
        var light = ((LightColorChanger[])UnityEngine.Object.FindObjectsOfType(typeof(LightColorChanger), true))[0];
        light.gameObject.SetActive(true);
        Run("wait 1");
        var color = light.GetComponent<Light2D>().color;
        // After 60 frames red is full and green at 0.225; 240 frames later green is full and red
        // down to 0.8, with blue 0 both times.
        Assert.Equal(new[] { 1, 0.225f, 0 }, new[] { color.r, (float)Math.Round(color.g, 3), color.b });
        Run("wait 4");
        color = light.GetComponent<Light2D>().color;
        Assert.Equal(new[] { 0.8f, 1, 0 }, new[] { (float)Math.Round(color.r, 3), (float)Math.Round(color.g, 3), color.b });
    }
}
