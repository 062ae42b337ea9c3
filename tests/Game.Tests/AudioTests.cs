/*
 * Drives AudioManager over loose test assets, with useABResources turned off, and runs frames to
 * check music fades, a 3D sound that follows its target, and the mute flags. xUnit builds a new
 * instance per test, so the constructor resets the host and sets the manager up again each time.
 */
using UnityEngine;
using Xunit;

[Collection("Resources")]
public class AudioTests
{
    readonly AudioManager am;

    public AudioTests()
    {
        PlayerHost.Reset();
        ResTestData.Assets();
        ResourcesManager.Instance.useABResources = false;
        ResourcesManager.Instance.Init();
        am = AudioManager.Instance;
        am.Setup();
    }

    static AudioSource Source(string player) => GameObject.Find(player).GetComponent<AudioSource>();

    [Fact]
    public void MusicFadesInAndSwitchesAfterTheOldFadesOut()
    {
        C2DSoundPlayer bgm = GameObject.Find("BGMPlayer").GetComponent<C2DSoundPlayer>();
        // The fade time is shortened so fades finish within a few frames; after five, the volume
        // is expected to be about halfway to 1.
        bgm.m_fadeTime = 0.5f;
        am.PlayBGM("sound/bgm1", 1f);
        ResTestData.Frames(5);
        Assert.Equal("bgm1", Source("BGMPlayer").clip.name);
        Assert.InRange(Source("BGMPlayer").volume, 0.4f, 0.6f);

        // BGMName changes at once, but the old clip keeps playing through its fade-out, and the
        // new one holds full volume only after it.
        am.PlayBGM("sound/bgm2", 0f);
        Assert.Equal("sound/bgm2", am.BGMName);
        ResTestData.Frames(2);
        Assert.Equal("bgm1", Source("BGMPlayer").clip.name);
        ResTestData.Frames(4);
        Assert.Equal("bgm2", Source("BGMPlayer").clip.name);
        Assert.Equal(1f, Source("BGMPlayer").volume);

        am.isMuteBGM = true;
        Assert.Equal(0f, Source("BGMPlayer").volume);
        am.StopBGM(false);
        Assert.False(Source("BGMPlayer").isPlaying);
    }

    [Fact]
    public void A3DSoundFollowsItsTargetUntilItEnds()
    {
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(1, 0, 1);
        // A nonzero id means the sound started; the sound at (30, 0, 0) further down is refused
        // with 0.
        int id = am.Play3DSound("sound/hit", target.position, 10f, target);
        Assert.NotEqual(0, id);
        Assert.True(am.is3DSoundPlaying(id));

        target.position = new Vector3(3, 0, 1);
        ResTestData.Frames(1);
        Assert.Equal(new Vector3(3, 0, 1), GameObject.Find("Sound3DPlayer(Clone)").transform.position);
        ResTestData.Frames(11);
        Assert.False(am.is3DSoundPlaying(id));
        Assert.Equal(0, am.Play3DSound("sound/hit", new Vector3(30, 0, 0)));
    }

    [Fact]
    public void MuteFlagsRefuseSoundEffects()
    {
        am.PlayUISound("sound/click");
        Assert.True(Source("UIPlayer").isPlaying);
        am.StopUISound();

        am.isMuteSoundEffect = true;
        am.PlayUISound("sound/click");
        Assert.False(Source("UIPlayer").isPlaying);
        Assert.Equal(0, am.Play3DSound("sound/hit", Vector3.zero));
        // The flag is set on AudioManager.Instance, so it is cleared before the test ends.
        am.isMuteSoundEffect = false;
    }
}
