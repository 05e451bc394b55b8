// Prefabs and building blocks of the Gameplay scene: the actor (players and every enemy kind), the input handlers and the sprite effects.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class GameplayPrefabs
    {
        // Trigger volumes sit on Unity's "Ignore Raycast" layer, so the movement, cursor and ground rays pass through them.
        const int IgnoreRaycast = 2;

        public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0, string tag = null)
        {
            GameObject go = Host.Make(name, parent, tag);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        // Blank art: a mesh renderer with one plain material of the given shader.
        public static Material Mesh(GameObject go, string shader = "Standard")
        {
            var mat = new Material(Shader.Find(shader)) { name = go.name };
            Host.Add<MeshRenderer>(go, r => r.sharedMaterial = mat);
            return mat;
        }

        public static SpriteRenderer Sprite(GameObject go)
        {
            return Host.Add<SpriteRenderer>(go, r => r.sprite = Art.Sprite(go.name));
        }

        static GameObject Trigger(string name, Transform parent, Vector3 pos)
        {
            GameObject go = Obj(name, parent, pos.x, pos.y, pos.z);
            go.layer = IgnoreRaycast;
            return go;
        }

        /// <summary>
        /// An actor as the game's scripts expect it: EntityActor first on the root (tag Actor), the state machine, body and
        /// sound parts, then the children its parts look up (Model, HealthUI bars, attack and defence colliders, rings, cursors).
        /// </summary>
        public static GameObject Actor(string name, Team team, bool human, Vector3 position)
        {
            GameObject a = Obj(name, null, position.x, position.y, position.z, "Actor");
            a.layer = human ? LayerMask.NameToLayer("Player") : 0;
            Transform t = a.transform;
            EntityActor actor = Host.Add<EntityActor>(a, e => { e.team = team; e.Human = human; e.actorData = Host.ActorData(); });
            Host.Add<AbilityStateManager>(a);
            // Its drag damps the movement forces to a walking speed of about 3 units a second.
            Host.Add<Rigidbody>(a, r => r.drag = 4);
            Host.Add<CapsuleCollider>(a, c => { c.center = new Vector3(0, 1, 0); c.radius = 0.4f; c.height = 2; });
            string kind = human ? "Lumpo" : "Ashborn";
            Host.Add<ActorAnimationEvents>(a, e =>
            {
                e.dada = a;
                e.footsteps = kind + "_Movement";
                e.basicAttack = "Ability_Attack_" + (human ? "Player" : "Ashborn");
                e.basicAttackVoice = human ? "Lumpo_Attack" : "";
                e.hit = kind + "_Hit";
                e.downed = kind + "_Downed";
                e.grapple = kind + "_Grapple";
            });
            Host.Add<ActionController>(a);
            Host.Add<ActorStateSignalling>(a, s => s.activeStateSignalling = true);
            StatusCursorTransforms cursorTransforms = Host.Add<StatusCursorTransforms>(a, c => Host.Set(c, "raycastLength", 4f));

            GameObject model = Obj("Model", t, tag: "Model");
            Host.Add<Animator>(model);
            Mesh(Obj("Body", model.transform, 0, 1, 0));
            if (human)
            {
                Host.Add<PlayerAnimationHandler>(model, p => p.player = a);
                GameObject head = Obj("Head", model.transform, 0, 1.7f, 0);
                GameObject face = Obj("Face", model.transform, 0, 1.7f, 0.25f);
                Mesh(face, "Custom/Face");
                Host.Add<ExpressionController>(face, x =>
                {
                    (x.neutral, x.closedEyes, x.concentrate) = (Art.Texture("FaceNeutral"), Art.Texture("FaceClosedEyes"), Art.Texture("FaceConcentrate"));
                    (x.damaged, x.furious, x.weak) = (Art.Texture("FaceDamaged"), Art.Texture("FaceFurious"), Art.Texture("FaceWeak"));
                    (x.angry, x.shock, x.surprise) = (Art.Texture("FaceAngry"), Art.Texture("FaceShock"), Art.Texture("FaceSurprise"));
                });
                Host.Add<AttachFaceExpressions>(model, f => { f.headBone = head; f.faceExpressionsPrefab = face; });
            }

            // ActorHealth reads the ShieldBar and HealthBar images; ActorStateSignalling the text below them.
            GameObject healthUI = Obj("HealthUI", t, 0, 2.3f, 0);
            Host.Add<Image>(Obj("ShieldBar", healthUI.transform, 0, 0.15f, 0), i => i.color = Color.cyan);
            Host.Add<Image>(Obj("HealthBar", healthUI.transform), i => i.color = Color.red);
            Host.Add<Text>(Obj("StateText", healthUI.transform, 0, 0.4f, 0));
            actor.healthUITargetPos = Obj("HealthUITarget", t, 0, 2.6f, 0).transform;

            GameObject attack = Trigger("AttackCollider", t, new Vector3(0, 1, 0.9f));
            Host.Add<BoxCollider>(attack, c => { c.isTrigger = true; c.size = new Vector3(1.2f, 1.6f, 1.4f); });
            Host.Add<AttackCollider>(attack);
            Host.Add<CapsuleCollider>(Trigger("Defence Collider", t, Vector3.zero), c =>
            {
                c.isTrigger = true;
                c.center = new Vector3(0, 1, 0);
                c.height = 2;
            });

            GameObject ring = Obj("StatusRing", t, 0, 0.1f, 0);
            Host.Add<ActorStatusRingManager>(ring, r =>
            {
                r.actorManager = actor;
                r.BaseRing = Ring("BaseRing", ring);
                r.TeamRing = Ring("TeamRing", ring);
                r.DirectionRing = Ring("DirectionRing", ring);
                r.LockOnRing = Ring("LockOnRing", ring);
                r.ChargeRing = Ring("ChargeRing", ring);
                r.chargeImage = Host.Add<Image>(r.ChargeRing, i => i.fillAmount = 0);
            });
            GameObject arrow = Obj("HeavyArrow", t, 0, 0.1f, 1);
            Sprite(arrow);
            Host.Add<HeavyArrowStatus>(arrow);
            GameObject statusCursor = Obj("StatusCursor", t, 0, 1.5f, 0, "StatusCursor");
            Sprite(statusCursor);
            Host.Add<StatusCursorController>(statusCursor);
            Host.Set(cursorTransforms, "statusCursor", statusCursor);
            GameObject inputCursor = Obj("InputCursor", t, 0, 0.3f, 0);
            Sprite(inputCursor);
            Host.Add<ActorCursor>(inputCursor);

            // Trigger-based targeting: the players' wide lock-on sphere (self = its parent) and the attack cone in front (owner = grandparent).
            GameObject targeting = Trigger("Targeting", t, Vector3.zero);
            if (human)
            {
                Host.Add<SphereCollider>(targeting, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.radius = 4; });
                Host.Add<ActorTargetingOld>(targeting);
            }
            Host.Add<TargetLineGizmo>(targeting, g => { g.selfOffset = g.targetOffset = Vector3.up; g.WireColor = human ? Color.green : Color.red; });
            GameObject attackTargeting = Trigger("AttackTargeting", targeting.transform, new Vector3(0, 1, 1.2f));
            Host.Add<SphereCollider>(attackTargeting, c => { c.isTrigger = true; c.radius = 1; });
            Host.Add<ActorAttackTargeting>(attackTargeting);
            return a;
        }

        static GameObject Ring(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent.transform);
            Sprite(go);
            return go;
        }

        // An enemy kind: a TeamB actor with its AI; the SpawnManager instantiates it under the ActorManager.
        public static GameObject Enemy<T>(string name, System.Action<T> setup = null) where T : MonoBehaviour
        {
            return EngineHost.BuildPrefab(() =>
            {
                GameObject a = Actor(name, Team.TeamB, false, Vector3.zero);
                Host.Add(a, setup);
                return a;
            });
        }

        // InputManager places these under each human actor and calls init().
        public static GameObject InputHandler(string name)
        {
            return EngineHost.BuildPrefab(() =>
            {
                GameObject go = Host.Make(name);
                Host.Add<PlayerInputHandler>(go);
                return go;
            });
        }

        /// <summary>
        /// A sprite effect: a billboarded sprite whose legacy Animation clip length is its lifetime; with a container,
        /// the sprite sits in an empty parent that goes with it.
        /// </summary>
        public static SpriteEffectCreator.Effect Effect(string name, float seconds, bool container = false)
        {
            GameObject prefab = EngineHost.BuildPrefab(() =>
            {
                GameObject root = Host.Make(name);
                GameObject sprite = container ? Obj("Sprite", root.transform) : root;
                Sprite(sprite);
                Host.Add<Animation>(sprite, x => x.clip = new AnimationClip { name = name, length = seconds });
                Host.Add<FXSpriteAnimController>(sprite, x => { x.billboard = true; x.hasParentContainer = container; });
                return root;
            });
            return new SpriteEffectCreator.Effect { name = name, effect = prefab };
        }
    }
}
