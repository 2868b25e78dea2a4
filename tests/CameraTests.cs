/*
 * Checks the security cameras through the scene: the free-camera count and play button, the model
 * overlays, the breath and scare sounds with their timing, and the white noise after a scare.
 * Sounds are matched in sounds against lines naming the object and clip, as AudioSource prints
 * them.
 */
using System;
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void CamCountDropsWhileACameraShowsABot()
    {
        Assert.Equal("3/3", scene.camText.text);
        Assert.True(scene.playButton.activeSelf);
        // Shown directly on camera 2, not through a command; six frames then let the count catch
        // up.
        scene.cc.cam[2].GetComponent<CameraBehaviour>().ActivateOnCameraBot(BotModel.Hare);
        Play("wait 0.1");
        Assert.Equal("2/3", scene.camText.text);
        Assert.False(scene.playButton.activeSelf);
        Play("clear 2", "wait 0.1");
        Assert.Equal("3/3", scene.camText.text);
        Assert.True(scene.playButton.activeSelf);
    }

    [Fact]
    public void OverlayShowsEachModelUntilCleared()
    {
        CameraBehaviour camera = scene.cc.cam[0].GetComponent<CameraBehaviour>();
        GameObject[] overlays = { camera.HareBot, camera.FoxyBot, camera.BearBot, camera.ChikenBot };
        foreach (BotModel model in Enum.GetValues<BotModel>())
        {
            camera.ActivateOnCameraBot(model);
            Assert.True(camera.BotIsActive(model));
            // The overlays are listed in BotModel order, so (int)model picks the one that should
            // be the active one.
            Assert.Equal(overlays[(int)model], Array.Find(overlays, overlay => overlay.activeSelf));
            Play("clear 0");
            Assert.False(camera.BotIsActive(model));
        }
    }

    [Fact]
    public void BreathPlaysFiveSecondsAfterItStarts()
    {
        // 4.9 s is 294 frames, short of the 300 that make five seconds; 0.2 s more brings it to
        // 306.
        Play("breath 0", "wait 4.9");
        Assert.DoesNotContain("ScaryBreathClip", sounds.ToString());
        Play("wait 0.2");
        Assert.Contains("ControlCam plays ScaryBreathClip", sounds.ToString());
    }

    [Fact]
    public void ScareShowsTheModelThenWhiteNoise()
    {
        Scare();
        Assert.Contains(scene.bots, bot => scene.cc.ActiveCamera.BotIsActive(bot.Model));
        Assert.Contains("Camera plays LookInCam", sounds.ToString());
        Play("wait 1.8");
        Assert.False(scene.cc.WhiteNoise.activeSelf);
        Play("wait 0.2");
        Assert.True(scene.cc.WhiteNoise.activeSelf);
        Assert.Contains("plays WhiteNoiseClip", sounds.ToString());
    }

    [Fact]
    public void NoScareWhileWhiteNoiseShows()
    {
        Scare();
        Play("wait 2", "clear 1");
        for (int i = 0; i < 50; i++)
        {
            // Fifty rounds of 0.2 s each switch between cameras 0 and 1 for ten seconds.
            Play("cam 0", "wait 0.1", "cam 1", "wait 0.1");
        }
        Assert.Equal(3, scene.cc.CountFreeCam);
    }

    [Fact]
    public void OneScareRollPerSighting()
    {
        // Twenty seconds on camera 1 is 1200 frames of a single sighting.
        Play("cam 1", "wait 20");
        Assert.False(scene.cc.MonsterLight.activeSelf);
    }
}
