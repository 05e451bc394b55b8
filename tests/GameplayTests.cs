// Jobs 11 to 20 of shared/jobs.md, played in the Gameplay scene through the example host, then rules they rest on.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    // Unity reloads the script domain on entering play mode; Host.Init does not reset the game's
    // statics, so WwiseGlobalInstanceController would count the previous test's WwiseGlobal.
    // Calm: the first wave's Vashkir falls at once, so nothing fights for the next few seconds
    // (the next wave walks in from 9 units away).
    static void Play(float seconds = 0.5f, bool calm = true)
    {
        Host.Start("Gameplay");
        Host.Run(1 / 60f);
        if (calm)
        {
            Kill(Spawned().Single());
        }
        Host.Run(seconds - 1 / 60f);
    }

    static GameObject Find(string name) => EngineHost.AllObjects().FirstOrDefault(g => g.name == name);

    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    static string Text(string name) => Get<TMP_Text>(name).text;

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    // A hit that got past the target's defence, as an attack collider delivers it: resolve first, then vigour.
    static void Hit(GameObject target, float power, StatusRef status = StatusRef.None)
    {
        target.GetComponent<EntityActor>().actorHealth.OnDamage(new DamagePackage(Find("Player2"), power, status));
    }

    static void Kill(GameObject target)
    {
        Hit(target, 3);
        Hit(target, 3);
    }

    // Living enemies the SpawnManager has placed under the ActorManager.
    static GameObject[] Spawned() => Find("ActorManager").GetComponentsInChildren<EntityActor>().Where(a => !a.isDead()).Select(a => a.gameObject).ToArray();

    static string Music() => AkSoundEngine.GetSwitch("Music", Find("WwiseGlobal"));

    static float Rtpc(string name)
    {
        int scope = (int)RTPCValue_type.RTPCValue_Global;
        AkSoundEngine.GetRTPCValue(name, null, 0, out float value, ref scope);
        return value;
    }

    [Fact]
    public void Waves_SpawnNearPlayer1_NextWhenAllDead_VictoryAfterLast()
    {
        Play(1 / 60f, calm: false);
        SpawnManager spawner = Get<SpawnManager>("ActorManager");
        int victories = 0;
        Get<AkVictory>("WwiseGlobal").triggerDelegate += _ => victories++;
        Assert.Equal(0, spawner.currentWave);
        Assert.Equal("New wave of Ashborn coming for ya!", Text("WaveText"));
        GameObject vashkir = Assert.Single(Spawned());
        Assert.NotNull(vashkir.GetComponent<AIVashkir>());
        Assert.Equal(new Vector3(0, 0, -9), vashkir.transform.position); // of the three points, the one nearest player 1 at the origin
        Host.Run(2.5f);
        Assert.Equal("", Text("WaveText"));

        // Each wave's enemies die once all have spawned (4 s apart); the death check runs each second.
        Host.Run(1.6f);
        Kill(vashkir);
        Host.Run(1);
        Assert.Equal(1, spawner.currentWave);
        GameObject vovk = Assert.Single(Spawned());
        Assert.NotNull(vovk.GetComponent<AIVovk2>());
        Host.Run(4.1f);
        Kill(vovk);
        Host.Run(1);
        Assert.Equal(2, spawner.currentWave);

        // The first ghoul dies before the second has spawned: the wave goes on.
        Kill(Assert.Single(Spawned()));
        Host.Run(2);
        Assert.Equal(2, spawner.currentWave);
        Host.Run(2.1f);
        GameObject ghoul = Assert.Single(Spawned());
        Assert.NotNull(ghoul.GetComponent<AIGhoul>());
        Assert.False(Find("ResultCanvas").activeSelf);
        Kill(ghoul);
        Host.Run(1);
        Assert.Equal(3, spawner.currentWave);
        Assert.True(Find("ResultCanvas").activeSelf);
        Assert.Equal(1, victories);
        int waveMusic = 0; // the Blackboard puts no wave music back over the victory
        Get<AkNeutral>("WwiseGlobal").triggerDelegate += _ => waveMusic++;
        Get<AkAdvantage>("WwiseGlobal").triggerDelegate += _ => waveMusic++;
        Get<AkDisadvantage>("WwiseGlobal").triggerDelegate += _ => waveMusic++;
        Host.Run(0.2f);
        Assert.Equal(0, waveMusic);
    }

    [Fact]
    public void Waves_NoneConfigured_VictoryAtOnce()
    {
        Host.Start("Gameplay");
        Get<SpawnManager>("ActorManager").Waves = new Wave[0];
        Host.Run(0.1f);
        Assert.True(Find("ResultCanvas").activeSelf);
    }

    // A wave killed faster than its spawn interval: the next wave must hold only its own enemies and still end.
    [Fact]
    public void Waves_QuickKills_NextWaveHoldsOnlyItsOwnEnemies()
    {
        Play(0.5f, calm: false);
        SpawnManager spawner = Get<SpawnManager>("ActorManager");
        Kill(Spawned().Single());
        Host.Run(0.7f);
        Kill(Spawned().Single());
        Host.Run(1);
        Assert.Equal(2, spawner.currentWave);
        Host.Run(2);
        Assert.All(Spawned(), g => Assert.NotNull(g.GetComponent<AIGhoul>()));
        foreach (GameObject ghoul in Spawned())
        {
            Kill(ghoul);
        }
        Host.Run(2.5f);
        Kill(Spawned().Single());
        Host.Run(1);
        Assert.Equal(3, spawner.currentWave);
        Assert.True(Find("ResultCanvas").activeSelf);
    }

    [Fact]
    public void Player1Death_ShowsDefeat_AndBlocksPause()
    {
        Play();
        Kill(Find("Player1"));
        Host.Run(1.2f);
        Assert.True(Find("ResultCanvas").activeSelf);
        Assert.Equal("Defeat", Text("ResultText"));
        Host.Apply("send GameManager PauseGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PauseCanvas").activeSelf);
    }

    [Fact]
    public void Music_StartsWithScene_FollowsWaveThenTeamStrength()
    {
        Play();
        Assert.True(AkSoundEngine.IsBankLoaded("Main"));
        Assert.True(AkSoundEngine.IsPlaying("BlackboardMusic"));
        Assert.True(AkSoundEngine.IsPlaying("Ambience"));
        Assert.True(AkSoundEngine.IsPlaying("Forest_Birds"));
        Assert.Equal("Neutral", Music());
        Host.Run(0.7f); // the Vashkir's death is counted: wave 1
        Assert.Equal("Disadvantage", Music());
        Host.Apply("set ActorManager SpawnManager.currentWave 2");
        Host.Run(0.1f);
        Assert.Equal("Advantage", Music());

        // From wave 3 the live strength decides: two full players against the dormant Ashborn and the Vovk is even.
        Host.Apply("set ActorManager SpawnManager.currentWave 3");
        Host.Run(0.1f);
        Assert.Equal("Neutral", Music());
        Hit(Assert.Single(Spawned()), 3);
        Host.Run(0.1f);
        Assert.Equal("Advantage", Music());
        Hit(Find("Player1"), 3);
        Hit(Find("Player2"), 3);
        Host.Run(0.1f);
        Assert.Equal("Disadvantage", Music());
    }

    [Fact]
    public void Camera_FramesActorsNearCentre_ShakesOnDamage_ZoomsOnImpact()
    {
        Play(2.5f);
        Camera cam = Camera.main;
        CameraManager manager = cam.GetComponent<CameraManager>();
        List<GameObject> framed = Field<List<GameObject>>(manager, "currentCameraTargets");
        Assert.Equal(new[] { "Player1", "Player2", "Ashborn_Dormant" }, framed.Select(g => g.name)); // the Vovk is still 7 away
        Assert.Contains(Spawned().Single(), Blackboard.instance.Actors);
        // Party 1 (0.8 once dead), attackers 0.9, bystanders of neither team 0.3.
        float weight(GameObject g) => g.GetComponent<EntityActor>().team switch { Team.TeamA => g.GetComponent<EntityActor>().isDead() ? 0.8f : 1, Team.TeamB => 0.9f, _ => 0.3f };
        void AssertWeightedCentre()
        {
            Vector3 weighted = framed.Aggregate(Vector3.zero, (s, g) => s + g.transform.position * weight(g)) / framed.Sum(weight);
            Assert.True(Vector3.Distance(weighted, manager.center) < 0.01f, manager.center + " vs " + weighted);
        }
        AssertWeightedCentre();

        Assert.InRange(cam.fieldOfView, 19f, 21f); // actors spread over 3 units
        Assert.Equal(cam.fieldOfView, Get<Camera>("UICamera").fieldOfView);
        Assert.Equal(Mathf.Lerp(15, 25, manager.greatestDistance / 25), manager.currentDistance, 0.5f);
        Assert.True(Vector3.Dot(cam.transform.forward, (manager.center - cam.transform.position).normalized) > 0.95f);
        Assert.Equal(0.5f * Vector3.Distance(cam.transform.position, manager.center), Find("Listener").transform.localPosition.z, 0.01f);

        Assert.False(Get<CameraShake>("Main Camera").enabled); // shook once on start, then switched itself off
        Hit(Find("Player2"), 1);
        Assert.True(manager.cameraShake);
        Host.Run(0.3f);
        Assert.False(manager.cameraShake);

        float before = Vector3.Distance(cam.transform.position, manager.center);
        manager.ZoomImpact(3, 0.5f);
        Host.Run(0.5f);
        Assert.Equal(3, manager.impactZoom, 0.1f);
        Assert.True(Vector3.Distance(cam.transform.position, manager.center) < before - 3);
        Host.Run(2);
        Assert.Equal(0f, manager.impactZoom); // the decay ends and snaps to 0

        // ActorZoom called each frame while the camera tracks: the centre still follows player 1's walk.
        Host.Apply("move 1 0");
        for (int i = 0; i < 30; i++)
        {
            manager.ActorZoom(Find("Player2"));
            Host.Run(1 / 60f);
        }
        AssertWeightedCentre();
        Host.Apply("move 0 0");
        // A bystander of neither team and a party member killed past zero weigh low.
        Host.Apply("set Ashborn_Dormant EntityActor.team Neutral");
        Hit(Find("Player2"), 3);
        Hit(Find("Player2"), 5); // health below zero
        Host.Run(1 / 60f);
        AssertWeightedCentre();

        // With the manager off, a shake leaves the camera where it was.
        manager.enabled = false;
        Vector3 at = cam.transform.position;
        Get<CameraShake>("Main Camera").enabled = true;
        Host.Run(0.3f);
        Assert.True(Vector3.Distance(at, cam.transform.position) < 0.001f);
    }

    [Fact]
    public void Pause_TogglesTimeAndCanvas_HitsFreezeTimeBriefly()
    {
        Play();
        Assert.False(Find("PauseCanvas").activeSelf);
        Host.Apply("send GameManager PauseGame");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseCanvas").activeSelf);
        float time = Time.time;
        Host.Run(1);
        Assert.Equal(time, Time.time);
        Host.Apply("send ResumeButton onClick");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PauseCanvas").activeSelf);

        Hit(Find("Ashborn_Dormant"), 1, StatusRef.Flinched1);
        Assert.Equal(0.05f, Time.timeScale);
        Host.Run(0.5f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Volume_SlidersShowAndSetVolumes_RtpcsReachSoundEngine()
    {
        Play();
        AudioController audio = Get<AudioController>("GameManager");
        Assert.Equal(30, Rtpc("Music_Volume"));
        Host.Apply("send GameManager PauseGame");
        Host.Apply("send OptionsButton onClick");
        Host.Run(0.1f);
        Assert.Equal(30, Get<Slider>("MusicVolume").value);
        Assert.Equal("30", Find("MusicVolume").GetComponentInChildren<TMP_Text>().text);

        Host.Apply("set MusicVolume Slider.value 80");
        Host.Run(0.1f);
        Assert.Equal(80, audio.musicVol);
        Assert.Equal("80", Find("MusicVolume").GetComponentInChildren<TMP_Text>().text);
        Assert.Equal(80, Rtpc("Music_Volume"));

        Host.Apply("set MasterVolume Slider.value 55");
        Host.Apply("send GameManager SetSpecificVolume Vocal");
        Assert.Equal(55, audio.vocalVol);
        Assert.Equal(55, Rtpc("Vocal_Volume"));

        // Back to the pause menu and quit: the title's NewSceneVolumeSetter sets its levels.
        Host.Apply("send BackButton onClick");
        Host.Apply("send QuitButton onClick");
        Host.Run(0.1f);
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
        Assert.False(AkSoundEngine.IsPlaying("BlackboardMusic"));
        Assert.Equal(70, Rtpc("Master_Volume"));
        Assert.Equal(100, Rtpc("Music_Volume"));
    }

    [Fact]
    public void MenuButtons_SwitchPanels_RestartAndReturnToTitle()
    {
        Play();
        Host.Apply("send NextButton onClick");
        Assert.True(Find("DebugMenu2").activeSelf);
        Assert.False(Find("DebugMenu1").activeSelf);
        Host.Apply("send BackButton onClick");
        Assert.True(Find("DebugMenu1").activeSelf);
        Assert.False(Find("DebugMenu2").activeSelf);

        GameObject stateText = Find("Player1").transform.Find("HealthUI/StateText").gameObject;
        Host.Apply("send Player1 StateTextSwitch false");
        Assert.False(stateText.activeSelf);
        Host.Apply("send Player1 StateTextSwitch true");
        Assert.True(stateText.activeSelf);

        Host.Apply("send GameManager PauseGame");
        Host.Apply("send OptionsButton onClick");
        Assert.True(Find("PauseMenu_VolumeSettings").activeSelf);
        Assert.False(Find("PauseMenu").activeSelf);
        Host.Apply("send BackButton onClick");
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.False(Find("PauseMenu_VolumeSettings").activeSelf);

        GameObject player1 = Find("Player1");
        Host.Apply("send RestartButton onClick");
        Host.Run(0.5f);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(player1, Find("Player1"));
        Assert.Equal(0, Get<SpawnManager>("ActorManager").currentWave);
        Assert.True(AkSoundEngine.IsPlaying("BlackboardMusic"));

        Kill(Find("Player1"));
        Host.Run(1.2f);
        Host.Apply("send TitleButton onClick");
        Host.Run(0.1f);
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
        Assert.False(AkSoundEngine.IsPlaying("BlackboardMusic"));
    }

    [Fact]
    public void Tutorial_TipsCycleOnTipText()
    {
        Play();
        Assert.Equal("TO MOVE USE WASD Keys", Text("TipText"));
        Host.Run(3);
        Assert.Equal("TO ATTACK PRESS LEFT ARROW", Text("TipText"));
        Host.Run(3);
        Assert.Equal("TO HEAVY ATTACK HOLD LEFT ARROW & CHARGE", Text("TipText"));
        // Past the last tip, the index is held at the end of the list for a while.
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        TutorialController tutorial = Object.FindObjectOfType<TutorialController>();
        tutorial.currentMessage = tutorial.keyboardMessages.Length;
        Host.Run(0.1f);
        System.Console.SetOut(System.IO.TextWriter.Null);
        Assert.DoesNotContain("IndexOutOfRange", log.ToString());
    }

    [Fact]
    public void Hud_BarsFollowActorsAndPushApart_StateTextAndRings()
    {
        Play(1);
        Camera cam = Camera.main;
        // The camera looks along +z here, so the flat rings turn half round to face it (plus their art's offsets).
        ActorStatusRingManager ring = Find("Player1").GetComponentInChildren<ActorStatusRingManager>();
        bool Faces(GameObject r, float offset) => Vector3.Distance(r.transform.up, Quaternion.Euler(90, 180, offset) * Vector3.up) < 0.01f;
        Assert.True(cam.transform.forward.z > 0 && Faces(ring.TeamRing, 113) && Faces(ring.ChargeRing, -45), "rings at " + ring.TeamRing.transform.eulerAngles + ", " + ring.ChargeRing.transform.eulerAngles);
        Transform bar1 = Find("Player1Bar").transform, bar2 = Find("Player2Bar").transform;
        Vector3 Screen(string actor) => cam.WorldToScreenPoint(Get<EntityActor>(actor).healthUITargetPos.position);
        Assert.True(Vector2.Distance(bar1.position, Screen("Player1")) < 20);

        // Player 1 walks up to player 2: their points come within a bar's width and the bars move apart.
        Host.Apply("move -0.93 -0.37");
        Host.Run(0.75f);
        Host.Apply("move 0 0");
        Host.Run(0.75f);
        Assert.True(Vector2.Distance(Screen("Player1"), Screen("Player2")) < 60);
        Assert.True(Vector2.Distance(bar1.position, bar2.position) >= 60);

        GameObject player1 = Find("Player1");
        Text state = player1.transform.Find("HealthUI/StateText").GetComponent<Text>();
        Assert.Equal("Ready", state.text);
        Assert.Equal(Color.green, state.color);
        Assert.True(ring.LockOnRing.activeSelf); // the dormant Ashborn is locked
        Assert.Equal(0.1f, ring.transform.position.y, 0.01f);
        Host.Apply("press Attack");
        Host.Run(0.2f);
        Assert.Equal("Attack", state.text);
        Assert.InRange(ring.chargeImage.fillAmount, 0.2f, 0.99f);
        Host.Apply("release Attack");
        Host.Run(0.05f);
        Assert.Equal(0, ring.chargeImage.fillAmount);

        // Stepping back, then right, while locked on to the Ashborn: the direction ring points along the stick, not the facing.
        foreach (var (x, z) in new[] { (0, -1), (1, 0) })
        {
            Host.Apply($"move {x} {z}");
            Host.Run(0.1f);
            Assert.True(Vector3.Dot(ring.DirectionRing.transform.up, new Vector3(x, 0, z)) > 0.99f, "direction ring points " + ring.DirectionRing.transform.up);
        }
    }

    [Fact]
    public void Hud_StatusCursorsStopAtTheNearestSurface()
    {
        Play();
        Transform player1 = Find("Player1").transform, cursor = player1.Find("StatusCursor");
        StatusCursorTransforms transforms = player1.GetComponent<StatusCursorTransforms>();
        transforms.cursorOffset = new Vector3(0, 0.1f, 0);
        // From behind the crate (x 2.5..3.5, z -3.5..-2.5) toward a point past it: the crate's near face, raised by the offset once.
        player1.position = new Vector3(3, 0, -5);
        transforms.StatusCursorUpdate(Vector3.zero, new Vector3(3, 0, -1), 1);
        Assert.True(Vector3.Distance(cursor.position, new Vector3(3, 0.725f, -3.5f)) < 0.01f, "at " + cursor.position);
        // Ground more than half the ray's length (4) below the destination is out of reach: the ray's end is used.
        transforms.StatusCursorUpdate(Vector3.zero, new Vector3(3, 3, -7), 1);
        Assert.True(Vector3.Distance(cursor.position, new Vector3(3, 1.1f, -7)) < 0.01f, "at " + cursor.position);

        // MoveStatusCursor keeps the cursor 1.5 above the nearest Terrain: a step's top, not the ground under it.
        GameObject step = Host.Make("Step", null, "Terrain");
        Host.Add<BoxCollider>(step, c => { c.center = new Vector3(5, 0.25f, -7); c.size = new Vector3(2, 0.5f, 2); });
        for (int i = 0; i < 300; i++)
        {
            cursor.GetComponent<StatusCursorController>().MoveStatusCursor(new Vector3(5, 2, -7));
        }
        Assert.Equal(2, cursor.position.y, 2);
    }

    [Fact]
    public void Effects_SpritesComeAndGo_TreesAndPillarFade_LightFlickers()
    {
        Play();
        Transform effects = Find("SpriteEffectCreator").transform;
        Host.Apply("press Attack");
        Host.Apply("release Attack");
        Host.Run(0.3f);
        Transform slash = effects.Cast<Transform>().Single(t => t.name == "AttackSlash(Clone)");
        Assert.True(Vector3.Distance(slash.position, Find("Player1").transform.position) < 2);
        Assert.True(Vector3.Distance(slash.forward, -Camera.main.transform.forward) < 0.01f);
        Assert.True(Vector3.Distance(Get<SpriteBillboard>("Banner").transform.forward, -Camera.main.transform.forward) < 0.01f);
        Host.Run(0.3f);
        Assert.DoesNotContain(effects.Cast<Transform>(), t => t.name == "AttackSlash(Clone)");

        Host.Run(0.5f); // the attack's recovery

        // Player 1 walks behind the pillar and the nearest tree (bark coloured, its revert colour), then away from both.
        Material Bark() => Find("Tree").transform.Find("Model").GetComponent<Renderer>().sharedMaterial;
        float Tree() => Bark().GetFloat("_Opacity");
        Color bark = new Color(0.6f, 0.4f, 0.2f);
        Bark().SetColor("_AlbedoColor", bark);
        Host.Set(Get<ShaderFader>("Main Camera"), "RevertColor", bark);
        float Pillar() => Find("Pillar").GetComponent<Renderer>().sharedMaterial.GetFloat("_Alpha");
        Light torch = Get<Light>("Torch");
        float minPillar = 1, minLight = 9, maxLight = 0;
        Host.Apply("move 0.8 0.6");
        for (int i = 0; i < 54; i++)
        {
            Host.Run(1 / 60f);
            minPillar = Mathf.Min(minPillar, Pillar());
            (minLight, maxLight) = (Mathf.Min(minLight, torch.intensity), Mathf.Max(maxLight, torch.intensity));
        }
        Assert.True(minPillar < 0.35f, "pillar alpha " + minPillar);
        Assert.True(Tree() < 0.3f, "tree opacity " + Tree());
        Host.Apply("move -0.55 -0.83");
        Host.Run(1.5f);
        Host.Apply("move 0 0");
        Host.Run(1);
        Assert.Equal(1, Pillar(), 0.01f);
        Assert.True(Tree() > 0.9f, "tree opacity " + Tree());
        Assert.Equal(bark.b, Bark().GetColor("_AlbedoColor").b, 0.1f);
        Assert.InRange(minLight, 1.3f - 0.001f, 1.5f);
        Assert.InRange(maxLight, 1.5f, 1.7f + 0.001f);
        Assert.True(maxLight - minLight > 0.2f);
    }

    // The pillar fades a step a frame while it hides player 1 and comes back once the watched actor is in clear view
    // (the ray hits nothing), each fade ending the other's when cut short.
    [Fact]
    public void Effects_PillarFadesAStepAFrame_ComesBackWhenViewClears()
    {
        Play();
        PlayerViewObstructionDetection detector = Get<PlayerViewObstructionDetection>("Main Camera");
        float Pillar() => Find("Pillar").GetComponent<Renderer>().sharedMaterial.GetFloat("_Alpha");
        void Watch(string actor, float seconds)
        {
            detector.player = Find(actor);
            Host.Run(seconds);
        }
        Host.Apply("move 0.8 0.6");
        for (int i = 0; i < 120 && Pillar() == 1; i++)
        {
            Host.Run(1 / 60f);
        }
        Host.Apply("move 0 0");
        Host.Run(2 / 60f);
        Assert.Equal(0.7f, Pillar(), 0.01f);
        Watch("Ashborn_Dormant", 0.1f);
        Assert.Equal(1, Pillar(), 0.01f);
        Watch("Player1", 0.15f);
        Watch("Ashborn_Dormant", 1 / 60f);
        Watch("Player1", 0.1f);
        Assert.Equal(0.3f, Pillar(), 0.01f);
    }

    [Fact]
    public void SoundComponents_TriggersSetSwitches_OneWwiseGlobal_CallbackInfoFreedOnce()
    {
        Play();
        GameObject shrine = Find("Shrine");
        Host.Apply("move -0.64 -0.77");
        Host.Run(2.5f);
        Assert.Equal("Inside", AkSoundEngine.GetSwitch("Shrine", shrine));
        Host.Apply("move 0.64 0.77");
        Host.Run(1.5f);
        Assert.Equal("Outside", AkSoundEngine.GetSwitch("Shrine", shrine));
        foreach (var (message, value) in new[] { ("OnMouseEnter", "Hovered"), ("OnMouseDown", "Pressed"), ("OnMouseUp", "Released"), ("OnMouseExit", "Left") })
        {
            Host.Apply("send Shrine " + message);
            Assert.Equal(value, AkSoundEngine.GetSwitch("Shrine", shrine));
        }

        GameObject wwise = Find("WwiseGlobal");
        Host.Apply("send GameManager PauseGame");
        Host.Apply("send RestartButton onClick");
        Host.Run(0.5f);
        Assert.Same(wwise, Assert.Single(EngineHost.AllObjects(), g => g.name == "WwiseGlobal"));
        Assert.Equal("Neutral", Music());

        var info = new AkAudioSourceChangeCallbackInfo();
        Assert.Equal(1, AkSoundEnginePINVOKE.HandleCount);
        Assert.False(info.bOtherAudioPlaying);
        AkSoundEnginePINVOKE.otherAudioPlaying = true;
        Assert.True(info.bOtherAudioPlaying);
        info.Dispose();
        info.Dispose();
        Assert.Equal(0, AkSoundEnginePINVOKE.HandleCount);
    }

    [Fact]
    public void GameManager_DestroysASecondWwiseGlobal()
    {
        Host.Start("Gameplay");
        new GameObject("WwiseGlobal");
        Host.Run(0.1f);
        Assert.Single(EngineHost.AllObjects(), g => g.name == "WwiseGlobal");
    }

    [Fact]
    public void InputManager_GivesEveryHumanAnInput()
    {
        Host.Start("Gameplay");
        for (int i = 0; i < 4; i++)
        {
            Object.Instantiate(Find("Player2"), new Vector3(2 * i, 0, 6), Quaternion.identity);
        }
        Host.Run(0.1f);
        Assert.All(Get<Blackboard>("ActorManager").Actors.Where(g => g.GetComponent<EntityActor>().Human), g => Assert.NotNull(g.GetComponentInChildren<PlayerInputHandler>()));
    }
}
