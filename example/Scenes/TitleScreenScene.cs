// Scene builder for TitleScreen: the main menu with its credits pages, the drifting title trees and the tree randomiser tool.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class TitleScreenScene
    {
        /// <summary>
        /// Each entry becomes the text of one credits page; the page loop reads indices 0 to 5, so
        /// the array needs at least six entries.
        /// </summary>
        static readonly string[] Pages =
        {
            "Credits\nDirection\nProduction",
            "Programming\nGameplay\nArtificial intelligence",
            "Art\nCharacters\nEnvironments",
            "Animation\nEffects\nInterface",
            "Audio\nMusic\nSound design",
            "Special thanks\nPlaytesters\nFamilies and friends",
        };

        public static void Build()
        {
            // The camera is made first because every backdrop layer's Parallax is handed this
            // object.
            GameObject cam = Host.Make("Main Camera", null, "MainCamera");
            cam.transform.position = new Vector3(0, 1, -10);
            Host.Add<Camera>(cam);
            GameObject wwise = Host.Make("WwiseGlobal");
            Host.Add<AkBank>(wwise, b => b.bankName = "Main");
            Host.Add<NewSceneVolumeSetter>(wwise);
            Host.Add<LoadingManager>(Host.Make("SceneLoadingManager", null, "SceneLoadingManager"));

            // Backdrop layers drift at 1 - parallaxEffect units per second.
            Transform backdrop = Host.Make("Backdrop").transform;
            foreach (var (name, effect) in new[] { ("Sky", 1f), ("Mountains", 0.95f), ("Hills", 0.85f) })
            {
                GameObject layer = Host.Make(name, backdrop);
                // Each layer's name is also the sprite name passed to Art.Sprite.
                Host.Add<SpriteRenderer>(layer, r => r.sprite = Art.Sprite(name));
                Host.Add<Rigidbody2D>(layer);
                Host.Add<Parallax>(layer, p => { p.cam = cam; p.parallaxEffect = effect; });
            }

            // Trees drift right from the tree line and go past x = 13; the generator adds new ones.
            var treeSprites = new List<Sprite> { Art.Sprite("TreeA"), Art.Sprite("TreeB"), Art.Sprite("TreeC"), Art.Sprite("TreeD") };
            // The prefab and the three placed trees come from the same TitleTree builder, so trees
            // the generator adds match the starting ones; the prefab's null parent makes it a root
            // object.
            GameObject treePrefab = EngineHost.BuildPrefab(() => TitleTree(null, treeSprites));
            GameObject treeLine = Host.Make("TreeLine");
            treeLine.transform.position = new Vector3(-12, 0, 2);
            // These are local x positions under the tree line. With the line at x = -12 and an
            // unrotated, unscaled parent, the trees sit at world x -6, 1 and 8.
            foreach (float x in new[] { 6f, 13f, 20f })
            {
                TitleTree(treeLine.transform, treeSprites).transform.localPosition = new Vector3(x, 0, 0);
            }
            Host.Add<ParallaxTreeGen>(treeLine, g => { g.treePrefab = treePrefab; g.parallaxEffect = 0; });

            // Editor tool: ticking PressRandomise in the inspector re-rolls these trees; their trunk colliders show as gizmos.
            GameObject grove = Host.Make("TreeRandomiser");
            grove.transform.position = new Vector3(0, 0, 8);
            // The local x is i * 3 - 4.5, which gives -4.5, -1.5, 1.5 and 4.5, four trees spaced 3
            // apart and centred on the grove.
            for (int i = 0; i < 4; i++)
            {
                GameObject tree = Host.Make("Tree" + (i + 1), grove.transform);
                tree.transform.localPosition = new Vector3(i * 3 - 4.5f, 0, 0);
                Host.Add<MeshRenderer>(tree);
                // A centre of 1 with a height of 2 makes the collider span local y 0 to 2, so the
                // trunk box starts at the tree's base.
                Host.Add<BoxCollider>(tree, c => { c.center = new Vector3(0, 1, 0); c.size = new Vector3(0.5f, 2, 0.5f); });
                Host.Add<CubeColliderDisplay>(tree);
            }
            // The randomiser re-rolls with the same prefab the tree line generator spawns.
            Host.Add<TreeRandomiser>(grove, t => t.PrefabType = treePrefab);

            Transform canvas = Host.Make("Canvas").transform;
            MainMenuController menu = Host.Add<MainMenuController>(Host.Make("MainMenu"), m =>
            {
                m.nextScene = "Gameplay";
                m.wwiseGlobal = wwise;
                m.titleScreenMusic = "TitleMusic";
            });
            // The title logo and menu box start active, while the credits panels below start
            // hidden.
            menu.uiTitleLogo = Panel("TitleLogo", canvas, true);
            menu.uiGamepadText = Label("GamepadText", canvas, "Press A to select");
            menu.buildtext = Label("BuildText", canvas, "Build 0.1");
            menu.copyrightText = Label("CopyrightText", canvas, "(c) The developers");
            menu.uiMenuBox = Panel("MenuBox", canvas, true);
            // Each name gives the button object's name and its label. The method groups bind to
            // the menu component created above.
            foreach (var (name, click) in new (string, Action)[] { ("Play", menu.OnPlay), ("Options", menu.OnOptions), ("Achievements", menu.OnAchievements),
                ("Gallery", menu.OnGallery), ("Credits", menu.OnCredits), ("Quit", menu.OnQuit) })
            {
                MakeButton(name + "Button", menu.uiMenuBox.transform, name, click);
            }
            menu.uiCreditsMenu = Panel("CreditsMenu", canvas, false);
            menu.creditsPageBG = Panel("CreditsPageBG", canvas, false);
            menu.titleCreditslogo = Panel("TitleCreditsLogo", canvas, false);
            // Each page has its own Back and Next buttons, wired to the methods for that page.
            Action[] next = { menu.OnNext, menu.OnNext2, menu.OnNext3, menu.OnNext4, menu.OnNext5, null };
            // The last entry of next is null, so page 6 gets no Next button, while every page gets
            // a Back button. Both arrays must stay aligned with the six pages.
            Action[] back = { menu.OnBack, menu.onBack2, menu.onBack3, menu.onBack4, menu.onBack5, menu.onBack6 };
            var pages = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Every page is parented to the credits background, and only the first page starts
                // active.
                pages[i] = Panel("CreditsPage" + (i + 1), menu.creditsPageBG.transform, i == 0);
                Label("PageText", pages[i].transform, Pages[i]);
                GameObject backButton = MakeButton("BackButton", pages[i].transform, "Back", back[i]);
                GameObject nextButton = next[i] == null ? null : MakeButton("NextButton", pages[i].transform, "Next", next[i]);
                // Only page 1's buttons are stored on the menu, and page 1 always has a Next
                // button. Buttons on later pages are reached only through their page objects.
                if (i == 0)
                {
                    menu.backButton = backButton;
                    menu.nextButton = nextButton;
                }
            }
            (menu.creditsPage1, menu.creditsPage2, menu.creditsPage3) = (pages[0], pages[1], pages[2]);
            (menu.creditsPage4, menu.creditsPage5, menu.creditsPage6) = (pages[3], pages[4], pages[5]);
        }

        static GameObject TitleTree(Transform parent, List<Sprite> sprites)
        {
            GameObject tree = Host.Make("TitleTree", parent);
            Host.Add<SpriteRenderer>(tree);
            Host.Add<Rigidbody2D>(tree);
            // Each tree gets its own copy of the sprite list, so no two trees share one list.
            Host.Add<TitleScreenTree>(tree, t => t.treeSprites = new List<Sprite>(sprites));
            return tree;
        }

        static GameObject Panel(string name, Transform parent, bool active)
        {
            GameObject go = Host.Make(name, parent);
            Host.Add<Image>(go);
            // The object is deactivated after its Image is added, so the Image is already there
            // when the panel is first shown.
            go.SetActive(active);
            return go;
        }

        static GameObject Label(string name, Transform parent, string text)
        {
            GameObject go = Host.Make(name, parent);
            Host.Add<Text>(go, t => t.text = text);
            return go;
        }

        static GameObject MakeButton(string name, Transform parent, string label, Action click)
        {
            GameObject go = Panel(name, parent, true);
            // The listener calls click only when the button is pressed, so callers must not pass a
            // null action. The page loop skips the missing Next action for this reason.
            Host.Add<Button>(go, b => b.onClick.AddListener(() => click()));
            Label("Text", go.transform, label);
            return go;
        }
    }
}
