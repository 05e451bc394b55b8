// Tests of the fight jobs (shared/jobs.md 1-10) and the rules they rest on, in the Gameplay scene, driven as a player drives it.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class FightTests : IDisposable
{
    /// <summary>
    /// One step at 60 frames a second; RunUntil advances time by this much between checks.
    /// </summary>
    static readonly float Frame = 1f / 60f;
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the real console before it
    /// is replaced with TextWriter.Null.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly EntityActor p1, foe;

    public FightTests()
    {
        // The game's console output is muted for the test. One test swaps in a StringWriter so it
        // can look for logged exceptions.
        Console.SetOut(TextWriter.Null);
        Host.Start("Gameplay");
        // The AIs roll dice (attack loops, defend and dodge choices): the same rolls on every run.
        UnityEngine.Random.InitState(7);
        Host.Run(0.1f);
        p1 = Actor("Player1");
        foe = Actor("Ashborn_Dormant");
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// If no object has the name, Find gives null and the GetComponent call throws a
    /// NullReferenceException.
    /// </summary>
    static EntityActor Actor(string name)
    {
        return GameObject.Find(name).GetComponent<EntityActor>();
    }

    // Runs frame by frame until done() holds or the time is up.
    static bool RunUntil(float seconds, Func<bool> done)
    {
        // done() is checked before each step, so a condition that already holds returns true
        // without time passing. The check after the loop covers the state after the last step. For
        // seconds = 1, the loop runs about 60 frames, depending on float rounding of t.
        for (float t = 0; t < seconds; t += Frame)
        {
            if (done())
            {
                return true;
            }
            Host.Run(Frame);
        }
        return done();
    }

    static void Tap(string button)
    {
        // No frame runs between the press and the release, so a tap takes no game time at all.
        Host.Apply("press " + button);
        Host.Apply("release " + button);
    }

    static bool Flinched(EntityActor a, int level)
    {
        // Holds only while the flinch status is the active ability at the given level. In these
        // tests, combo hits give levels 1 and 2, and the heavy attack gives level 3.
        return a.activeAbility == a.statusFlinched && a.statusFlinched.flinchLevel == level;
    }

    static bool EffectShown(string name)
    {
        // Matches by name prefix, so any object whose name starts with the given text counts,
        // including copies whose names carry a suffix.
        return EngineHost.AllObjects().Any(g => g.name.StartsWith(name));
    }

    // The first wave's Vashkir goes far off, so that it does not join a test about something else.
    static EntityActor SendVashkirAway()
    {
        EntityActor v = Actor("Vashkir(Clone)");
        v.transform.position = new Vector3(60, 0, 60);
        return v;
    }

    // Player 1 grabs the dormant foe held in front of it, with the Vashkir sent away; returns the Vashkir.
    EntityActor CaptureFoe()
    {
        EntityActor v = SendVashkirAway();
        // Standing 1.4 along +z puts the foe in front of player 1 as the scene starts it. The
        // other tests use this same spot.
        foe.transform.position = new Vector3(0, 0, 1.4f);
        // Interact is left held here. The grapple tests release it themselves, but
        // CaptiveBreaksOutInTime keeps it held throughout.
        Host.Apply("press Interact");
        Assert.True(RunUntil(1, () => foe.activeAbility == foe.statusCaptured));
        return v;
    }

    // An enemy of the given AI placed as SpawnManager places one.
    static EntityActor Spawn<T>(Vector3 at) where T : MonoBehaviour
    {
        SpawnManager spawner = Object.FindObjectOfType<SpawnManager>();
        // The first wave whose AI prefab carries a T is used. If no wave has one, First throws
        // InvalidOperationException.
        GameObject ai = Object.Instantiate(spawner.Waves.First(w => w.AI.GetComponent<T>() != null).AI, at, Quaternion.identity, spawner.transform);
        // Without this call, the new enemy is not on the Blackboard's AI list, so the code that
        // works from that list does not see it.
        Blackboard.instance.AddAI(ai);
        return ai.GetComponent<EntityActor>();
    }

    static float Dist(EntityActor a, GameObject b)
    {
        return Vector3.Distance(a.transform.position, b.transform.position);
    }

    // ---- Jobs ----

    [Fact]
    public void Move_StickDrivesPlayer1TurnsItAndPostsFootsteps()
    {
        SendVashkirAway();
        foe.transform.position = new Vector3(0, 0, 40);
        // Player 2 as well: player 1's trigger targeting (ActorTargetingOld) locks on to any actor in its sphere, ally
        // included, and a locked actor turns toward its ActorTargeting target instead of the stick.
        Actor("Player2").transform.position = new Vector3(-20, 0, -20);
        Vector3 start = p1.transform.position;
        // Before any input is applied, no footstep event has been posted.
        Assert.False(AkSoundEngine.IsPlaying("Lumpo_Movement"));

        Host.Apply("move 0 -1");
        Host.Run(1.5f);

        Vector3 moved = p1.transform.position - start;
        // Over 1.5 s the player must cover more than 1.5 units toward -z, a speed above 1 unit a
        // second. It may drift at most 0.2 sideways.
        Assert.True(moved.z < -1.5f && Mathf.Abs(moved.x) < 0.2f, "moved " + moved);
        // A dot product above 0.95 means the facing is within about 18 degrees of -z.
        Assert.True(Vector3.Dot(p1.transform.forward, Vector3.back) > 0.95f, "faces " + p1.transform.forward);
        Assert.True(p1.transform.up.y > 0.99f && Mathf.Abs(p1.transform.position.y) < 0.05f, "upright on the ground: up " + p1.transform.up + " at " + p1.transform.position);
        // Gravity switched off is how a grounded player shows here, as the crate check below also
        // reads it.
        Assert.False(p1.RB.useGravity);
        Assert.True(AkSoundEngine.IsPlaying("Lumpo_Movement"));

        // Over the crate's edge (x 2.5..3.5, top at 1), facing back onto it: the front probe, half a unit ahead, finds its top.
        Host.Apply("move -1 0");
        // At x 3.7 the player is 0.2 past the crate's edge, at its top height. A yaw of 270 faces
        // -x, so the probe half a unit ahead lands at x 3.2, over the crate.
        p1.transform.position = new Vector3(3.7f, 1, -3);
        p1.transform.rotation = Quaternion.Euler(0, 270, 0);
        Host.Run(0.05f);
        Assert.False(p1.RB.useGravity, "grounded on the crate's edge");

        // Walking diagonally at two walls (the far one made first): the push follows the near wall's face, along +z.
        Host.Apply("move 0.71 0.71");
        (p1.transform.position, p1.transform.rotation, p1.RB.velocity) = (new Vector3(20, 0, 20), Quaternion.Euler(0, 45, 0), Vector3.zero);
        // Both walls span x 20.6 to 21.5. The far wall spans z 20.68 to 21.5, and the near wall
        // spans z 20.30 to 20.66, leaving a 0.02 gap. A push along the near wall's x 20.6 face
        // shows as almost no x velocity and a positive z velocity.
        Host.Add<BoxCollider>(Host.Make("FarWall"), c => (c.center, c.size) = (new Vector3(21.05f, 0.5f, 21.09f), new Vector3(0.9f, 3, 0.82f)));
        Host.Add<BoxCollider>(Host.Make("NearWall"), c => (c.center, c.size) = (new Vector3(21.05f, 0.5f, 20.48f), new Vector3(0.9f, 3, 0.36f)));
        Host.Run(0.1f);
        Assert.True(Mathf.Abs(p1.RB.velocity.x) < 0.05f && p1.RB.velocity.z > 0.2f, "pushed " + p1.RB.velocity);
    }

    [Fact]
    public void AttackCombo_HitsByPackageAndChainsInsideComboWindow()
    {
        var combo = p1.actorData.abilityAttack_attackCombo;
        float max = foe.actorData.health_maxResolve;
        foe.transform.position = new Vector3(0, 0, 1.4f);

        Tap("Attack");
        Assert.True(RunUntil(1, () => Flinched(foe, 1)));
        // The foe's active ability must match, by its string form, the status effect named by the
        // first combo entry's damage package.
        Assert.Equal(combo[0].damagePackage.statusEffect.ToString(), foe.activeAbility.ToString());
        Assert.True(EffectShown("AttackSlash") && EffectShown("impact"));
        Assert.True(AkSoundEngine.IsPlaying("Ability_Attack_Player") && AkSoundEngine.IsPlaying("Lumpo_Attack"));

        // The second tap is held back until the combo window (the Combo state) opens, since
        // chaining is only accepted there.
        Assert.True(RunUntil(1, () => p1.abilityStateManager.actorState == ActorState.Combo));
        Tap("Attack");
        // comboCount is zero-based and changes right at the tap, so the second strike reads 1.
        Assert.Equal(1, p1.attack.comboCount);
        Assert.True(RunUntil(1, () => Flinched(foe, 2)));
        Assert.Equal(combo[1].damagePackage.statusEffect.ToString(), foe.activeAbility.ToString());
        Host.Run(0.1f);
        // Each hit takes its package's power once. For example, a maximum of 10 with powers 1 and
        // 2 would leave 7.
        Assert.Equal(max - combo[0].damagePackage.power - combo[1].damagePackage.power, foe.actorHealth.resolve);
    }

    [Fact]
    public void HeavyAttack_HoldChargesPrimedAimsReleaseHopsAndHitsWithFlinched3()
    {
        foe.transform.position = new Vector3(0, 0, 1.4f);
        float resolve = foe.actorHealth.resolve;

        Host.Apply("press Attack");
        // Holding Attack must first select the heavy attack, and then charge it to Primed within
        // 1.5 s.
        Assert.True(RunUntil(1.5f, () => p1.activeAbility == p1.heavyAttack && p1.abilityStateManager.actorState == ActorState.Primed));
        Vector3 arrowRest = p1.heavyArrowStatus.transform.position;
        Host.Run(0.3f);
        Assert.True(p1.heavyArrowStatus.gameObject.activeSelf);
        // While the button stays held, the aim arrow is shown and moves away from where it stood
        // at priming.
        Assert.NotEqual(arrowRest, p1.heavyArrowStatus.transform.position);

        float z = p1.transform.position.z;
        Host.Apply("release Attack");
        // Within 0.3 s of the release, the player must hop more than 0.3 units forward.
        Assert.True(RunUntil(0.3f, () => p1.transform.position.z > z + 0.3f), "hops forward");
        Assert.True(RunUntil(2, () => Flinched(foe, 3)), "the heavy hit flinches the foe at level 3");
        // Resolve bottoms out at zero. For example, resolve 2 hit with power 5 is expected to read
        // 0, not -3.
        Assert.Equal(Math.Max(0, resolve - p1.heavyAttack.damagePackage.power), foe.actorHealth.resolve);
    }

    [Fact]
    public void HeavyAttack_AimArrowKeepsToTheNearestGround()
    {
        // A step tagged Terrain where the arrow aims, 1.7 ahead of player 1: the arrow eases up toward its top.
        GameObject step = Host.Make("Step", null, "Terrain");
        // The box spans z 1.3 to 2.1 with its top at y 0.5. An arrow above 0.15 after a second of
        // aiming has risen from the ground toward that top.
        Host.Add<BoxCollider>(step, c => { c.center = new Vector3(0, 0.25f, 1.7f); c.size = new Vector3(1, 0.5f, 0.8f); });
        Host.Apply("press Attack");
        Assert.True(RunUntil(1.5f, () => p1.abilityStateManager.actorState == ActorState.Primed));
        Host.Run(1);
        Assert.True(p1.heavyArrowStatus.transform.position.y > 0.15f, "arrow at " + p1.heavyArrowStatus.transform.position);
    }

    [Fact]
    public void Defend_TapParriesASideHitAndExposesTheAttacker()
    {
        // The foe stands at player 1's front right and strikes; player 1 taps Defend as the blow comes.
        foe.transform.position = new Vector3(0.95f, 0, 0.55f);
        // The foe's attack is started directly through its input, and the tap comes in the same
        // instant, so the defence is up before the blow lands.
        foe.actorInput.OnAbility(foe.attack);
        Tap("Defend");

        Assert.True(RunUntil(1, () => foe.activeAbility == foe.statusExposed), $"foe is {foe.activeAbility}, player 1 flank {AngleCheck.GetAngle(p1.gameObject, foe.gameObject)}");
        Assert.Equal(foe.actorData.health_maxResolve, p1.actorHealth.resolve);
    }

    [Fact]
    public void Defend_HeldGuardTakesAHitWithoutDamageOrFlinch()
    {
        foe.transform.position = new Vector3(0, 0, 1.4f);
        Host.Apply("press Defend");
        // Primed marks the held guard as raised, before the foe swings.
        Assert.True(RunUntil(1, () => p1.abilityStateManager.actorState == ActorState.Primed));

        foe.actorInput.OnAbility(foe.attack);
        Assert.True(RunUntil(1, () => EffectShown("GuardImpact")), "the guard takes the blow");
        Host.Run(0.2f);
        Assert.Equal(p1.defend, p1.activeAbility);
        // Player 1 still holds its maximum resolve, so the guarded blow took nothing.
        Assert.Equal(p1.actorData.health_maxResolve, p1.actorHealth.resolve);
    }

    [Fact]
    public void Defend_AHitAfterTheParryWindowLands()
    {
        foe.transform.position = new Vector3(0, 0, 1.4f);
        Tap("Defend");
        // Waiting for Combo lets the tap's parry window pass before the foe's blow is started.
        Assert.True(RunUntil(1, () => p1.abilityStateManager.actorState == ActorState.Combo));
        foe.actorInput.OnAbility(foe.attack);
        Assert.True(RunUntil(1, () => Flinched(p1, 1)), "player 1 is " + p1.activeAbility);
        // The late blow costs exactly one point of resolve and a level 1 flinch.
        Assert.Equal(p1.actorData.health_maxResolve - 1, p1.actorHealth.resolve);
    }

    [Fact]
    public void Dodge_SidewaysAroundLockedTargetThenAttackMakesQuickAttack()
    {
        // At the start, player 1 is already locked onto the dormant foe.
        Assert.Equal(foe.gameObject, p1.actorTargeting.Target);
        Vector3 start = p1.transform.position;

        Host.Apply("move 1 0");
        Tap("Dodge");
        Assert.True(RunUntil(0.5f, () => p1.activeAbility == p1.dodge && p1.abilityStateManager.actorState == ActorState.Combo));
        Vector3 toFoe = (foe.transform.position - p1.transform.position).normalized;
        Assert.True(p1.transform.position.x - start.x > 1, "dodged to " + p1.transform.position);
        // A dot product above 0.9 is within about 26 degrees of facing the foe, so the dodge
        // turned around the lock.
        Assert.True(Vector3.Dot(p1.transform.forward, toFoe) > 0.9f, "faces the target");

        Tap("Attack");
        // This is checked with no frame run after the tap, so Attack pressed during the dodge's
        // Combo window switches straight to the dodge attack.
        Assert.Equal(p1.dodgeAttack, p1.activeAbility);
        Assert.True(RunUntil(0.5f, () => AkSoundEngine.IsPlaying("Ability_Attack_Player")));
    }

    [Fact]
    public void Grapple_InteractCapturesFoeInFrontDodgeLetsGoThenInteractKicksItAway()
    {
        CaptureFoe();
        Host.Run(0.5f);
        // The hold point is statusCaptured_offset units along player 1's facing, and the captive
        // must stay within 1.5 of it.
        Vector3 hold = p1.transform.position + p1.transform.forward * p1.actorData.statusCaptured_offset;
        Assert.True(Vector3.Dot(p1.transform.forward, foe.transform.position - p1.transform.position) > 0, "in front");
        Assert.True(Vector3.Distance(foe.transform.position, hold) < 1.5f, "held at " + foe.transform.position + ", hold point " + hold);

        Host.Apply("release Interact");
        Host.Run(0.1f);
        Host.Apply("press Dodge");
        Assert.True(RunUntil(0.5f, () => foe.activeAbility != foe.statusCaptured), "Dodge lets go");
        Host.Apply("release Dodge");

        // The same foe can be grabbed again.
        Assert.True(RunUntil(2, () => p1.abilityStateManager.actorState == ActorState.Ready));
        // Player 1 may have turned during the grapple, so the foe is placed 1.4 along its current
        // facing rather than at the fixed spot.
        foe.transform.position = p1.transform.position + p1.transform.forward * 1.4f;
        Host.Apply("press Interact");
        Assert.True(RunUntil(1, () => foe.activeAbility == foe.statusCaptured), "grabbed again");
        Host.Run(0.5f);
        Host.Apply("release Interact");
        Host.Run(0.1f);
        // A second press and release of Interact while holding is what kicks the captive.
        Host.Apply("press Interact");
        Host.Run(0.1f);
        Host.Apply("release Interact");
        // The kick must give the foe more than 3 units a second of speed along player 1's facing.
        Assert.True(RunUntil(0.5f, () => Vector3.Dot(foe.RB.velocity, p1.transform.forward) > 3), "kicked away");
        Assert.True(RunUntil(2, () => foe.activeAbility != foe.statusCaptured), "let go");
    }

    [Fact]
    public void Grapple_DefendTurnsAndKeepsTheHold()
    {
        CaptureFoe();
        Host.Apply("release Interact");
        Host.Run(0.1f);
        Host.Apply("press Defend");
        Host.Run(0.5f);
        Assert.Equal(p1.interact, p1.activeAbility);
        Assert.True(p1.abilityStateManager.actorState is ActorState.Primed or ActorState.Executing, "player 1 is " + p1.abilityStateManager.actorState);
    }

    [Fact]
    public void Health_ResolveDropsThenRegeneratesOnePointPerIntervalAndBarsShowIt()
    {
        foe.transform.position = new Vector3(0, 0, 1.4f);
        ActorData data = foe.actorData;
        Transform ui = foe.transform.Find("HealthUI");
        // ShieldBar shows resolve and HealthBar shows health, each as a fraction of its maximum.
        Image shield = ui.Find("ShieldBar").GetComponent<Image>(), vigour = ui.Find("HealthBar").GetComponent<Image>();

        Tap("Attack");
        Assert.True(RunUntil(1, () => Flinched(foe, 1)));
        Host.Run(0.1f);
        float hit = data.health_maxResolve - data.abilityAttack_attackCombo[0].damagePackage.power;
        Assert.Equal(hit, foe.actorHealth.resolve);
        // Fill equals resolve over maximum resolve, compared to three decimal places.
        Assert.Equal(hit / data.health_maxResolve, shield.fillAmount, 3);
        Assert.Equal(foe.actorHealth.health / data.health_maxVigour, vigour.fillAmount, 3);

        // Regeneration slows as health falls. At full health the interval is health_baseRegenTime,
        // and at half health it is twice that.
        float interval = data.health_maxVigour / foe.actorHealth.health * data.health_baseRegenTime;
        // Half a second before the interval, nothing has come back yet. Half a second after it,
        // exactly one point has returned.
        Host.Run(interval - 0.5f);
        Assert.Equal(hit, foe.actorHealth.resolve);
        Host.Run(1);
        Assert.Equal(hit + 1, foe.actorHealth.resolve);
        Assert.Equal((hit + 1) / data.health_maxResolve, shield.fillAmount, 3);
    }

    [Fact]
    public void Targeting_LocksNearestSwitchesBySteeringDropsFarAndTriggersSeeFoeInFront()
    {
        EntityActor v = Actor("Vashkir(Clone)");
        Actor("Player2").transform.position = new Vector3(-20, 0, -20);
        // At the start, player 1 is locked onto the dormant foe.
        Assert.Equal(foe.gameObject, p1.actorTargeting.Target);

        Vector3 toV = (v.transform.position - p1.transform.position).normalized;
        // Pointing the stick at the Vashkir must move the lock to it within 0.2 s.
        Host.Apply($"move {toV.x} {toV.z}");
        Assert.True(RunUntil(0.2f, () => p1.actorTargeting.Target == v.gameObject), "steering switches the lock");

        // At z -40 the Vashkir is beyond the lock's reach, so the lock must drop within 0.2 s.
        v.transform.position = new Vector3(0, 0, -40);
        Assert.True(RunUntil(0.2f, () => p1.actorTargeting.Target != v.gameObject), "a far foe is dropped");

        // ActorAttackTargeting takes the actor whose collider enters its cone, and any exit (player 2's, above) clears it;
        // the foe at 2.6 still touches the cone, so it steps away first and then comes into the cone in front.
        Host.Apply("move 0 0");
        // Six units behind is outside the cone, so the next placement counts as a fresh entry.
        foe.transform.position = p1.transform.position - p1.transform.forward * 6;
        Host.Run(0.1f);
        foe.transform.position = p1.transform.position + p1.transform.forward * 1.4f;
        Host.Run(0.2f);
        Assert.Equal(foe.gameObject, p1.GetComponentInChildren<ActorAttackTargeting>().Target);
        Assert.Equal(foe.gameObject, p1.GetComponentInChildren<ActorTargetingOld>().Target);

        // A foe spawned above the ground: its cone has met nothing yet, and its Target is the "Nothing" placeholder.
        EntityActor ghoul = Spawn<AIGhoul>(new Vector3(40, 3, 40));
        Host.Run(0.05f);
        // The ?. keeps a null target from throwing, so the assertion fails on the name instead.
        Assert.Equal("Nothing", ghoul.GetComponentInChildren<ActorAttackTargeting>().Target?.name);
    }

    [Fact]
    public void Vashkir_PicksBehaviourFromStatsAndActsByScore()
    {
        EntityActor v = Actor("Vashkir(Clone)");
        AIVashkir ai = v.GetComponent<AIVashkir>();
        EntityActor target = ai.Target.GetComponent<EntityActor>();
        // The Vashkir's target must be the villager nearest to it.
        Assert.Equal(Blackboard.instance.Villagers.OrderBy(g => Dist(v, g)).First(), ai.Target);

        target.actorHealth.health = 1;
        target.actorHealth.resolve = 0;
        // Health 1 and resolve 0 for its target must turn the Vashkir's choice to
        // HealthyAndWinning within 1.5 s.
        Assert.True(RunUntil(1.5f, () => ai.aiBehaviour == AIBehaviour.HealthyAndWinning), "behaviour " + ai.aiBehaviour);

        Vector3 start = v.transform.position;
        var used = new System.Collections.Generic.HashSet<Ability>();
        // The condition never holds, so all 5 s run while every ability the Vashkir uses is
        // collected.
        RunUntil(5, () =>
        {
            if (v.activeAbility != null)
            {
                used.Add(v.activeAbility);
            }
            return false;
        });
        Assert.True(Vector3.Distance(start, v.transform.position) > 1, "moves");
        // At least one of the five abilities must have been used.
        Assert.Contains(used, a => a == v.attack || a == v.heavyAttack || a == v.defend || a == v.dodge || a == v.interact);
    }

    [Fact]
    public void BehaviourTreeAIs_VovkCirclesAttacksRetreats_GhoulWalksAndAttacks_DormantWaits()
    {
        SendVashkirAway();
        EntityActor vovk = Spawn<AIVovk2>(new Vector3(6, 0, 0)), ghoul = Spawn<AIGhoul>(new Vector3(-6, 0, 3));
        AIVovk2 vovkAI = vovk.GetComponent<AIVovk2>();
        AIGhoul ghoulAI = ghoul.GetComponent<AIGhoul>();
        AIDormant dormantAI = foe.GetComponent<AIDormant>();
        Vector3 dormantAt = foe.transform.position;
        // A zero start distance and a negative attack distance both mean "not recorded yet".
        // behind starts at 9 as a ceiling for the closest approach.
        float vovkStart = 0, vovkAttackAt = -1, vovkAfter = 0, ghoulStart = 0, ghoulAttackAt = -1, behind = 9;
        int executed = 0;
        // Counts the completed runs of the Vovk's behaviour tree.
        vovkAI.onTreeExecuted += () => executed++;

        RunUntil(8, () =>
        {
            if (vovkAI.Target != null && vovkStart == 0)
            {
                vovkStart = Dist(vovk, vovkAI.Target);
            }
            // The closest approach to the second waypoint is tracked only before the first attack,
            // and only while the route has two waypoints.
            if (vovkAttackAt < 0 && vovkAI.waypoints.Count == 2)
            {
                behind = Mathf.Min(behind, Vector3.Distance(vovk.transform.position, vovkAI.waypoints[1]));
            }
            if (ghoulAI.Target != null && ghoulStart == 0)
            {
                ghoulStart = Dist(ghoul, ghoulAI.Target);
            }
            if (vovkAttackAt < 0 && vovk.activeAbility == vovk.attack)
            {
                vovkAttackAt = Dist(vovk, vovkAI.Target);
            }
            if (vovkAttackAt >= 0)
            {
                vovkAfter = Mathf.Max(vovkAfter, Dist(vovk, vovkAI.Target));
            }
            // A Ghoul attack counts only when it starts within 3 units of its target.
            if (ghoulAttackAt < 0 && ghoulAI.Target != null && ghoul.activeAbility == ghoul.attack && Dist(ghoul, ghoulAI.Target) < 3)
            {
                ghoulAttackAt = Dist(ghoul, ghoulAI.Target);
            }
            return false;
        });

        Assert.Equal(p1.gameObject, vovkAI.Target);
        // The Vovk must attack at least 2 units closer than where it started.
        Assert.True(vovkAttackAt >= 0 && vovkAttackAt < vovkStart - 2, $"Vovk attacks close: from {vovkStart} to {vovkAttackAt}");
        // After attacking, the Vovk must get more than 2 units further off than where it attacked.
        Assert.True(vovkAfter > vovkAttackAt + 2, "Vovk retreats to " + vovkAfter);
        Assert.True(behind < 1, "Vovk's route reaches its second waypoint, behind the target: " + behind);
        Assert.True(executed >= 4, "each evaluation's chain runs to its end: " + executed);
        Assert.Equal(Actor("Player2").gameObject, ghoulAI.Target);
        Assert.True(ghoulAttackAt >= 0 && ghoulAttackAt < ghoulStart, $"Ghoul walks from {ghoulStart} and attacks at {ghoulAttackAt}");

        Assert.Equal(p1.gameObject, dormantAI.Target);
        Assert.True(Vector3.Distance(dormantAt, foe.transform.position) < 0.3f, "the dormant one waits");
        dormantAI.MoveToT(dormantAt + Vector3.right * 5);
        Host.Run(1);
        Assert.True(foe.transform.position.x > dormantAt.x + 0.5f, "and moves when told");

        // Far from its foes, the Vovk's attack chains run out and leave no attack flagged as running.
        vovk.transform.position = new Vector3(40, 0, 40);
        Host.Run(4);
        // The private attackRunning flag is read by reflection. If the field is renamed, GetField
        // returns null and the test throws.
        Assert.False((bool)typeof(AIVovk2).GetField("attackRunning", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(vovkAI));
    }

    // ---- Rules the jobs rest on ----

    [Fact]
    public void BehaviourTreeAIs_WithoutFoesFindNoTarget_ThenTakeTheNearestLiveFoe()
    {
        var log = new StringWriter();
        // Output goes to a StringWriter so that exceptions the game logs, rather than throws, can
        // be checked for.
        Console.SetOut(log);
        SendVashkirAway();
        // With both players on TeamB, the AIs have no foes, as the first assertion expects.
        p1.team = Team.TeamB;
        Actor("Player2").team = Team.TeamB;
        AIVovk2 vovkAI = Spawn<AIVovk2>(new Vector3(4, 0, 0)).GetComponent<AIVovk2>();
        AIGhoul ghoulAI = Spawn<AIGhoul>(new Vector3(3, 0, 2)).GetComponent<AIGhoul>();
        AIDormant dormantAI = Object.Instantiate(foe.gameObject, new Vector3(0, 0, 5), Quaternion.identity).GetComponent<AIDormant>();
        dormantAI.Target = null; // both copied from the original; the copy's Start has not run yet
        dormantAI.Enemies.Clear();
        Host.Run(2.5f);
        // Any logged text containing "Exception" fails the test.
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(vovkAI.Target == null && ghoulAI.Target == null && dormantAI.Target == null);

        // Foes again: both take player 1, the nearest; once it is gone, both take the live player 2.
        p1.team = Team.TeamA;
        Actor("Player2").team = Team.TeamA;
        Assert.True(RunUntil(2, () => vovkAI.Target == p1.gameObject && ghoulAI.Target == p1.gameObject));
        Object.Destroy(p1.gameObject);
        // One frame is run so the destroy takes effect before the wait for new targets.
        Host.Run(Frame);
        Assert.True(RunUntil(3, () => vovkAI.Target != null && ghoulAI.Target != null));
        Assert.Equal("Player2", vovkAI.Target.name);
        Assert.Equal("Player2", ghoulAI.Target.name);
        Assert.DoesNotContain("Exception", log.ToString());
        // The mute is put back, and Dispose restores the real console at the end.
        Console.SetOut(TextWriter.Null);
    }

    [Fact]
    public void ComboChainsOnlyInsideTheWindowAndNotPastTheLastEntry()
    {
        int last = p1.actorData.abilityAttack_attackCombo.Count - 1;
        foe.transform.position = new Vector3(0, 0, 1.4f);
        // Each tap inside the window advances comboCount by one from zero. With three entries, the
        // taps read 0, 1 and 2.
        for (int i = 0; i <= last; i++)
        {
            Assert.True(RunUntil(1.5f, () => p1.abilityStateManager.actorState is ActorState.Ready or ActorState.Combo));
            Tap("Attack");
            Assert.Equal(i, p1.attack.comboCount);
        }
        Assert.True(RunUntil(1.5f, () => p1.abilityStateManager.actorState == ActorState.Combo));
        Tap("Attack");
        // A tap after the last entry, even inside the window, must not start another attack.
        Assert.NotEqual(ActorState.Preparing, p1.abilityStateManager.actorState);

        Assert.True(RunUntil(2, () => p1.abilityStateManager.actorState == ActorState.Ready));
        Tap("Attack");
        Assert.Equal(0, p1.attack.comboCount);
        // Starting from Ready, a tap begins the combo again at entry 0.
        Assert.Equal(ActorState.Preparing, p1.abilityStateManager.actorState);
    }

    [Fact]
    public void DownedActorIgnoresFurtherHitsAndIsDroppedAsTarget()
    {
        SendVashkirAway(); // else player 1 locks on and turns to it once the downed foe is dropped, and the next blow misses
        foe.transform.position = new Vector3(0, 0, 1.4f);
        foe.actorHealth.health = 1;
        // Health 1 and resolve 0 let a single hit down the foe.
        foe.actorHealth.resolve = 0;

        Tap("Attack");
        Assert.True(RunUntil(1, () => foe.activeAbility == foe.statusDowned));
        Assert.True(foe.isDead());
        float health = foe.actorHealth.health;

        // ActorTargeting drops a downed target it meets in its loop over Blackboard.Actors, so player 1 steers
        // before the next death check (about once a second) takes the foe off that list.
        Host.Apply("move 0 1");
        Assert.True(RunUntil(0.2f, () => p1.actorTargeting.Target != foe.gameObject), "player 1 still locks the downed foe");
        Host.Apply("move 0 0");

        // The combo's next blow lands on the downed foe (also before that death check, which sends the next wave).
        Assert.True(RunUntil(1, () => p1.abilityStateManager.actorState is ActorState.Ready or ActorState.Combo));
        Tap("Attack");
        Assert.True(RunUntil(1, () => p1.abilityStateManager.actorState == ActorState.Executing));
        // The blow is shown to reach the foe, so health staying the same below comes from the
        // downed rule and not from a miss.
        Assert.True(p1.attackCollider.DefenceColliderInRange(foe.transform.Find("Defence Collider").GetComponent<Collider>()), "the blow reaches the downed foe");
        Host.Run(0.4f);
        Assert.Equal(health, foe.actorHealth.health);
        Assert.Equal(foe.statusDowned, foe.activeAbility);
    }

    [Fact]
    public void DownedVashkirSwitchesItsAIOffAndHidesItsBar()
    {
        EntityActor v = Actor("Vashkir(Clone)");
        v.actorHealth.health = 1;
        v.actorHealth.resolve = 0;
        // Held in front of player 1 while it attacks, until a blow gets through the Vashkir's guard or dodge. Each blow waits
        // until player 1 can strike again: a parried blow leaves it Exposed for a while, and presses then are ignored.
        for (int blow = 0; blow < 5 && v.activeAbility != v.statusDowned; blow++)
        {
            Tap("Attack");
            // Each blow waits at least 0.8 s and until player 1 is Ready again, but no more than 3
            // s. The Vashkir is put back in front on every frame.
            for (float t = 0; t < 3 && (t < 0.8f || p1.abilityStateManager.actorState != ActorState.Ready); t += Frame)
            {
                v.transform.position = new Vector3(0, 0, 1.4f);
                Host.Run(Frame);
            }
        }
        Host.Run(0.2f);
        Assert.Equal(v.statusDowned, v.activeAbility);
        Assert.False(v.GetComponent<AIVashkir>().enabled);
        // The bar's target must be moved above y 100, out of view.
        Assert.True(v.healthUITargetPos.position.y > 100, "bar target at " + v.healthUITargetPos.position);
    }

    [Fact]
    public void DodgeWithoutInputGoesBackwards()
    {
        SendVashkirAway();
        // The foe is 40 units away, so there is no lock and the dodge follows the no-input rule.
        foe.transform.position = new Vector3(0, 0, 40);
        Host.Run(0.2f);
        Vector3 start = p1.transform.position, back = -p1.transform.forward;
        Tap("Dodge");
        Host.Run(0.4f);
        // In 0.4 s, player 1 must move more than one unit against the facing it had before the
        // dodge.
        Assert.True(Vector3.Dot(p1.transform.position - start, back) > 1, "moved " + (p1.transform.position - start));
    }

    [Fact]
    public void CaptiveBreaksOutInTime()
    {
        EntityActor v = CaptureFoe();
        // Assert.False means the foe is still captive after 4.5 s. The next check then expects the
        // break-out within 1.5 s more, while Interact stays held from CaptureFoe.
        Assert.False(RunUntil(4.5f, () => foe.activeAbility != foe.statusCaptured), $"held for its time, but {foe.activeAbility} at {Time.time}, Vashkir at {v.transform.position}");
        Assert.True(RunUntil(1.5f, () => foe.activeAbility != foe.statusCaptured), "breaks out");
    }

    [Fact]
    public void CaptivePressingAllFourBreaksOutSooner()
    {
        CaptureFoe();
        Host.Run(0.1f);
        ActorInput input = foe.actorInput;
        for (int i = 0; i < 20; i++) // ten presses of all four: 2.5 s off the 5 s
        {
            // Even steps set all four flags held and odd steps clear them, so 20 steps of 0.05 s
            // give ten full presses in one second.
            input.abilityDodgeHeld = input.abilityAttackHeld = input.abilityDefendHeld = input.abilityInteractHeld = i % 2 == 0;
            Host.Run(0.05f);
        }
        Assert.True(RunUntil(2, () => foe.activeAbility != foe.statusCaptured), "breaks out by 3.1 s");
    }

    [Fact]
    public void VashkirOutsideTheCrowdControlZoneGoesDormantAndWakesInside()
    {
        EntityActor v = Actor("Vashkir(Clone)");
        AIVashkir ai = v.GetComponent<AIVashkir>();
        CrowdControlAI zone = Object.FindObjectOfType<CrowdControlAI>();
        // Placed 5 units past the zone's range, the Vashkir is outside the zone.
        v.transform.position = zone.transform.position + Vector3.right * (zone.zoneRange + 5);
        ai.StopAllCoroutines(); // no move routine steers it
        ai.StartCoroutine(ai.DodgeENTERRoutine()); // a dodge leaves its move input behind
        // A single frame is enough for the zone to mark it dormant.
        Host.Run(Frame);
        Assert.True(ai.isDormant);
        Assert.Contains(v.gameObject, zone.dormantAIs);
        Assert.True(ai.idleBehaviour && !ai.movementBehaviour && !ai.attackBehaviour);
        Host.Run(2); // the dodge and its slide end
        Vector3 at = v.transform.position;
        Host.Run(1);
        // Over a second, a dormant Vashkir must move less than 0.1 units.
        Assert.True(Vector3.Distance(at, v.transform.position) < 0.1f, "a dormant Vashkir stands still, but went " + at + " to " + v.transform.position);

        v.transform.position = zone.transform.position + Vector3.right * 2;
        // Two frames after moving back 2 units from the zone's centre, the Vashkir must be awake
        // again.
        Host.Run(Frame * 2);
        Assert.False(ai.isDormant);
        Assert.True(!ai.idleBehaviour && ai.movementBehaviour && ai.attackBehaviour && ai.grappleBehaviour);
    }
}
