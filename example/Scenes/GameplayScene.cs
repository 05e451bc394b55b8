// Scene builder for Gameplay: the arena with its managers, camera, menus, HUD, sound objects, trees, two players, a dormant enemy and the waves.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.GameplayPrefabs;

namespace Example
{
    public static class GameplayScene
    {
        public static void Build()
        {
            // Prefabs the game instantiates: every enemy kind, the two input handlers and the named sprite effects.
            GameObject vashkir = Enemy<AIVashkir>("Vashkir");
            Host.Add<UnityEngine.AI.NavMeshObstacle>(vashkir, o => o.enabled = false); // AIVashkir switches it on once downed
            GameObject vovk = Enemy<AIVovk2>("Vovk", ai => ai.Model = ai.transform.Find("Model").gameObject);
            GameObject ghoul = Enemy<AIGhoul>("Ghoul");
            GameObject keyboardInput = InputHandler("KeyboardInput"), padInput = InputHandler("PlayerInput");

            Host.Add<StateClock>(Host.Make("StateClock"));

            // Sound: the global Wwise object with the music triggers and the switches they set, and the music manager.
            GameObject wwise = Host.Make("WwiseGlobal");
            AkBank bank = Host.Add<AkBank>(wwise, b => b.bankName = "Main");
            Host.Add<AkNeutral>(wwise);
            Host.Add<AkAdvantage>(wwise);
            Host.Add<AkDisadvantage>(wwise);
            Host.Add<AkVictory>(wwise);
            var music = new Dictionary<string, AkSwitch>();
            foreach (string state in new[] { "Neutral", "Advantage", "Disadvantage", "Victory" })
            {
                music[state] = SwitchOn(wwise, "Ak" + state, "Music", state);
            }
            Host.Add<MusicCombatManager>(wwise, m =>
            {
                m.AkNeutral = music["Neutral"];
                m.AkMusic = bank;
                foreach (string state in music.Keys)
                {
                    Host.Set(m, state + "Switch", Switch("Music", state));
                }
            });
            Host.Add<WwiseGlobalInstanceController>(wwise);
            // The sound engine's global object outlives the scene, as the Wwise integration keeps it.
            UnityEngine.Object.DontDestroyOnLoad(wwise);
            Host.Add<GeneralSound>(Obj("ForestAmbience", null, 0, 2, 0), g => g.soundEventName = "Forest_Birds");

            // Camera: framing, shake, fading of what hides the actors; the listener and the matching UI camera are children.
            GameObject cam = Obj("Main Camera", null, 10, 12, -12, "MainCamera");
            Host.Add<Camera>(cam);
            CameraManager cameraManager = Host.Add<CameraManager>(cam);
            Host.Add<CameraShake>(cam);
            Host.Add<ShaderFader>(cam);
            PlayerViewObstructionDetection obstruction = Host.Add<PlayerViewObstructionDetection>(cam, o =>
            {
                o.objectFadeShader = Shader.Find("Custom/ObjectFade");
                o.transparency = 0.3f;
            });
            Host.Add<CameraListener>(Obj("Listener", cam.transform));
            Host.Add<CamMatcher>(Host.Add<Camera>(Obj("UICamera", cam.transform)).gameObject);

            // Ground: a flat terrain with a large solid box tagged Terrain.
            GameObject terrain = Host.Make("Terrain", null, "Terrain");
            Host.Add<Terrain>(terrain);
            Host.Add<BoxCollider>(terrain, c => { c.center = new Vector3(0, -0.5f, 0); c.size = new Vector3(200, 1, 200); });

            // Trees are entities: an attack source under each, a model whose material fades when it hides an actor.
            GameObject trees = Host.Make("Trees");
            foreach (var (x, z) in new[] { (6f, 2.5f), (-6f, -4f), (3f, 9f), (-8f, 6f) })
            {
                GameObject tree = Obj("Tree", trees.transform, x, 0, z, "Entity");
                Host.Add<EntityTree>(tree);
                Host.Add<BoxCollider>(tree, c => { c.center = new Vector3(0, 4, 0); c.size = new Vector3(1.2f, 8, 1.2f); });
                Material bark = Mesh(Obj("Model", tree.transform, 0, 4, 0, "Model"), "Custom/Dither");
                bark.SetColor("_AlbedoColor", Color.white);
                bark.SetFloat("_Opacity", 1);
                GameObject hazard = Obj("EnvironmentAttack", tree.transform, 0, 1, 0);
                hazard.layer = 2;
                Host.Add<SphereCollider>(hazard, c => { c.isTrigger = true; c.radius = 1.5f; });
                Host.Add<EnvironmentAttack>(hazard);
                Host.Add<AttackCollider>(hazard);
            }
            Host.Add<TreeRandomiser>(trees);
            GameObject crate = Obj("Crate", null, 3, 0, -3);
            Host.Add<EntityInteractable>(crate);
            Host.Add<BoxCollider>(crate, c => c.center = new Vector3(0, 0.5f, 0));
            Mesh(Obj("Model", crate.transform, 0, 0.5f, 0, "Model"));
            // A pillar between the camera and player 1 fades out through PlayerViewObstructionDetection.
            GameObject pillar = Obj("Pillar", null, 3.4f, 0, 1);
            pillar.layer = LayerMask.NameToLayer("Inanimate Object");
            Host.Add<BoxCollider>(pillar, c => { c.center = new Vector3(0, 2.5f, 0); c.size = new Vector3(0.8f, 5, 0.8f); });
            Mesh(pillar, "Custom/ObjectFade").SetFloat("_Alpha", 1);
            GameObject torch = Obj("Torch", null, -3, 2, 3);
            Host.Add<Light>(torch, l => l.intensity = 1.5f);
            Host.Add<lightFlicker>(torch);
            Host.Add<Light>(Obj("Sun", null, 0, 20, 0));
            foreach (var (name, x, z) in new[] { ("Banner", -4f, 5f), ("Grass", 2f, 4f) })
            {
                GameObject billboard = Obj(name, null, x, 1, z);
                Sprite(billboard);
                Host.Add<SpriteBillboard>(billboard);
            }
            // A shrine whose enter, exit and mouse triggers each set its switch.
            GameObject shrine = Obj("Shrine", null, -5, 0, -6);
            shrine.layer = 2; // Ignore Raycast: the ground and wall rays pass through its trigger
            Host.Add<BoxCollider>(shrine, c => { c.isTrigger = true; c.center = new Vector3(0, 1.5f, 0); c.size = new Vector3(4, 3, 4); });
            Mesh(Obj("Model", shrine.transform, 0, 1, 0));
            AkTriggerEnter enter = Host.Add<AkTriggerEnter>(shrine);
            AkTriggerExit exit = Host.Add<AkTriggerExit>(shrine);
            Host.Add<AkTriggerMouseDown>(shrine);
            Host.Add<AkTriggerMouseUp>(shrine);
            Host.Add<AkTriggerMouseEnter>(shrine);
            Host.Add<AkTriggerMouseExit>(shrine);
            foreach (var (trigger, value) in new[] { ("AkTriggerEnter", "Inside"), ("AkTriggerExit", "Outside"), ("AkTriggerMouseDown", "Pressed"),
                ("AkTriggerMouseUp", "Released"), ("AkTriggerMouseEnter", "Hovered"), ("AkTriggerMouseExit", "Left") })
            {
                SwitchOn(shrine, trigger, "Shrine", value);
            }

            // The crowd-control zone keeps the Ashborn outside it dormant.
            GameObject zone = Host.Make("CrowdControl");
            Host.Add<CrowdControlAI>(zone, c => c.zoneRange = 12);
            Host.Add<ZoneGizmo>(Obj("ZoneGizmo", zone.transform));

            GameObject manager = Host.Make("GameManager");
            GameManager gameManager = Host.Add<GameManager>(manager, g => g.cameraManager = cameraManager);

            // UI: the HUD texts, the result screen, the pause menu with its volume panel and the debug menus.
            GameObject hud = Host.Make("HUDCanvas");
            TextMeshProUGUI waveText = Tmp("WaveText", hud.transform, "");
            Host.Add<Animator>(waveText.gameObject);
            TextMeshProUGUI tipText = Tmp("TipText", hud.transform, "");
            Host.Add<Animator>(tipText.gameObject);

            GameObject result = Host.Make("ResultCanvas");
            Host.Add<Image>(result);
            TextMeshProUGUI resultText = Tmp("ResultText", result.transform, "Victory");
            Button("RestartButton", result.transform, "Restart", go => Host.Add<RestartTest>(go).Activate);
            Button("TitleButton", result.transform, "Title", go => Host.Add<ReturnToTitleScript>(go).Activate);

            GameObject pause = Host.Make("PauseCanvas");
            GameObject pauseMenu = Obj("PauseMenu", pause.transform);
            Host.Add<Image>(pauseMenu);
            GameObject volumeMenu = Obj("PauseMenu_VolumeSettings", pause.transform);
            Host.Add<Image>(volumeMenu);
            SwitchMenu toVolume = Host.Add<SwitchMenu>(pauseMenu, s => s.canvasTo = volumeMenu);
            SwitchMenu toPause = Host.Add<SwitchMenu>(volumeMenu, s => s.canvasTo = pauseMenu);
            Button("ResumeButton", pauseMenu.transform, "Resume", _ => gameManager.PauseGame);
            Button("OptionsButton", pauseMenu.transform, "Options", _ => toVolume.ChangeMenu);
            Button("RestartButton", pauseMenu.transform, "Restart", go => Host.Add<RestartTest>(go).Activate);
            Button("QuitButton", pauseMenu.transform, "Quit", go => Host.Add<QuitGameButton>(go).Activate);
            PauseMenu_VolumeSettings volume = Host.Add<PauseMenu_VolumeSettings>(volumeMenu);
            volume.masterVolSlider = VolumeSlider("MasterVolume", volumeMenu.transform, volume.setMasterVolumeSliderValue);
            volume.musicVolSlider = VolumeSlider("MusicVolume", volumeMenu.transform, volume.setMusicVolumeSliderValue);
            volume.sfxVolSlider = VolumeSlider("SoundVolume", volumeMenu.transform, volume.setSFXVolumeSliderValue);
            volume.ambienceVolSlider = VolumeSlider("AmbienceVolume", volumeMenu.transform, volume.setAmbienceVolumeSliderValue);
            volume.vocalVolSlider = VolumeSlider("VocalVolume", volumeMenu.transform, volume.setVocalVolumeSliderValue);
            Button("BackButton", volumeMenu.transform, "Back", _ => toPause.ChangeMenu);
            volumeMenu.SetActive(false);

            GameObject debug = Host.Make("DebugCanvas");
            GameObject debugMenu1 = Obj("DebugMenu1", debug.transform), debugMenu2 = Obj("DebugMenu2", debug.transform);
            DebugMenuChange debugMenus = Host.Add<DebugMenuChange>(debug, d => d.currentdebugMenu = debugMenu1);
            Button("NextButton", debugMenu1.transform, "Abilities", _ => () => debugMenus.ChangeDebugMenu(debugMenu2));
            Button("BackButton", debugMenu2.transform, "Actors", _ => () => debugMenus.ChangeDebugMenu(debugMenu1));
            debugMenu2.SetActive(false);

            // Managers: pause, volumes, sprite effects.
            gameManager.resultCanvas = result;
            Host.Add<AudioController>(manager, a => a.volSlider = volume.masterVolSlider);
            Host.Add<NewSceneVolumeSetter>(manager);
            Host.Add<SpriteEffectCreator>(Host.Make("SpriteEffectCreator"), s => s.effects = new List<SpriteEffectCreator.Effect>
            {
                Effect("AttackSlash", 0.3f), Effect("impact", 0.25f), Effect("cloud", 0.5f), Effect("TimingStar", 0.4f),
                Effect("FXSpriteParry", 0.3f), Effect("GuardImpact", 0.3f, true),
            });

            // The actors: two TeamA humans (Player1 first, so it gets the keyboard) and one dormant Ashborn.
            GameObject actorManager = Host.Make("ActorManager");
            GameObject player1 = Actor("Player1", Team.TeamA, true, new Vector3(0, 0, 0));
            GameObject player2 = Actor("Player2", Team.TeamA, true, new Vector3(-2.5f, 0, -1));
            GameObject dormant = Actor("Ashborn_Dormant", Team.TeamB, false, new Vector3(0, 0, 2.6f));
            dormant.transform.rotation = Quaternion.Euler(0, 180, 0);
            Host.Add<AIDormant>(dormant);
            obstruction.player = player1;
            enter.triggerObject = exit.triggerObject = player1;

            // Blackboard, waves and input on the ActorManager; spawned enemies go under it.
            Host.Add<Blackboard>(actorManager, b => { b.resultCanvas = result; b.resultText = resultText; });
            Transform points = Host.Make("SpawnPoints").transform;
            var spawnPoints = new List<Transform>();
            foreach (var (x, z) in new[] { (7f, 7f), (-7f, 7f), (0f, -9f) })
            {
                GameObject point = Obj("SpawnPoint", points, x, 0, z);
                Host.Add<BoxCollider>(point, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.size = new Vector3(1, 2, 1); });
                point.layer = 2;
                Host.Add<CubeColliderDisplay>(point);
                spawnPoints.Add(point.transform);
            }
            Host.Add<SpawnManager>(actorManager, s =>
            {
                s.Waves = new[] { new Wave { AI = vashkir, AISPerWave = 1 }, new Wave { AI = vovk, AISPerWave = 1 }, new Wave { AI = ghoul, AISPerWave = 2 } };
                s.SpawnPoints = spawnPoints.ToArray();
                s.textMesh = waveText;
                s.resultCanvas = result;
                s.nextScene = "Credits";
            });
            Host.Add<InputManager>(actorManager, i =>
            {
                Host.Set(i, "keyboardInputPrefab", keyboardInput);
                Host.Set(i, "playerInputPrefab", padInput);
            });

            // One bar per actor on the health canvas follows the actor's health UI point.
            GameObject health = Host.Make("HealthCanvas");
            Host.Add<HealthCanvasController>(health);
            foreach (GameObject a in new[] { player1, player2, dormant })
            {
                GameObject bar = Obj(a.name + "Bar", health.transform);
                Host.Add<Image>(bar);
                Host.Add<HealthUIController>(bar, h => { h.actor = a; h.healthUIWorldTargetPos = a.GetComponent<EntityActor>().healthUITargetPos; });
            }
            Host.Add<TutorialController>(Host.Make("TutorialController"), t => { t.player = player1; t.textMesh = tipText; });

            // Shown by the game: GameManager hides the pause canvas in its Awake, the result waits for the end.
            result.SetActive(false);
        }

        // An AkSwitch on go that sets group/value on go when the named trigger on go fires.
        static AkSwitch SwitchOn(GameObject go, string trigger, string group, string value)
        {
            return Host.Add<AkSwitch>(go, s => { s.triggerList = new List<string> { trigger }; s.data = Switch(group, value); });
        }

        static AK.Wwise.Switch Switch(string group, string value)
        {
            var reference = ScriptableObject.CreateInstance<WwiseSwitchReference>();
            (reference.name, reference.objectName, reference.groupName) = (group + "_" + value, value, group);
            return new AK.Wwise.Switch { WwiseObjectReference = reference };
        }

        static TextMeshProUGUI Tmp(string name, Transform parent, string text)
        {
            return Host.Add<TextMeshProUGUI>(Obj(name, parent), t => t.text = text);
        }

        // A button whose On Click calls what script (given the button, on which it may add its script) returns.
        static void Button(string name, Transform parent, string label, Func<GameObject, UnityAction> script)
        {
            GameObject go = Obj(name, parent);
            Host.Add<Image>(go);
            UnityAction click = script(go);
            Host.Add<Button>(go, b => b.onClick.AddListener(click));
            Tmp("Label", go.transform, label);
        }

        // A 0..100 volume slider with its value label; moving it calls the menu's setter, as its On Value Changed does.
        static Slider VolumeSlider(string name, Transform parent, Action changed)
        {
            Slider s = Host.Add<Slider>(Obj(name, parent), x => x.maxValue = 100);
            s.onValueChanged.AddListener(_ => changed());
            Tmp("Label", s.transform, "0");
            return s;
        }
    }
}
