// Jobs 24-26 and the rules they rest on: utility AI, behaviour-tree nodes, the ability state machine, health,
// the blackboard and targeting. Pure classes are built here; live actors come from the Gameplay scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UtilityAI;
using Xunit;

/// <summary>
/// Every test here either builds utility-AI or behaviour-tree objects directly or starts a scene
/// through Host and works on actors found by their scene names, so those names must stay as the
/// scene has them.
/// </summary>
public class RuleTests
{
    public RuleTests()
    {
        // xUnit makes a new instance for each test, so console output from the code under test is
        // dropped in every test unless a test sets its own writer.
        Console.SetOut(TextWriter.Null);
    }

    // ---- utility AI doubles: a scorer with a set raw score, a recording action, a lookup input scorer ----

    class Fixed : ContextualScorer<TestContext>
    {
        /// <summary>
        /// The Fixed double returns its raw value unchanged; the mapping through the curve happens
        /// in ContextualScorer.Score, which the mapping test checks.
        /// </summary>
        public float raw;
        protected override float RawScore(TestContext node) => raw;
    }

    class Rec : UtilityAI.Action<TestContext>
    {
        /// <summary>
        /// The log list is shared by every Rec given it, so one list shows the order of Execute and
        /// Stop calls across actions.
        /// </summary>
        public List<string> log;
        public override void Execute(TestContext node) => log.Add("run " + name);
        public override void Stop(TestContext node) => log.Add("stop " + name);
    }

    class Lookup : InputScorer<string>
    {
        public Dictionary<string, float> scores;
        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for an input missing from scores, so
        /// each test input needs an entry in every Lookup.
        /// </summary>
        public override float Score(UNode node, string input) => scores[input];
    }

    class Pick : ActionInput<TestContext, string>
    {
        /// <summary>
        /// GetBest is reached through this wrapper with a fresh TestContext; the four overrides
        /// below are empty because only the choice of input is tested.
        /// </summary>
        public string Best(IEnumerable<string> inputs) => GetBest(new TestContext(), inputs);
        public override void Execute(TestContext node) { }
        public override void Stop(TestContext node) { }
        public override void Execute(UNode node) { }
        public override void Stop(UNode node) { }
    }

    // A straight curve (unit tangents), so a scorer's score is its raw value.
    static AnimationCurve Straight => new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

    /// <summary>
    /// Scorer uses the Straight curve, so inside 0..1 the scorer's score equals the raw value it
    /// was given.
    /// </summary>
    static Fixed Scorer(float raw) => new Fixed { raw = raw, mapping = Straight };

    static MultiplyAllQualifier Qualifier(string name, float score, List<string> log = null)
    {
        // Each qualifier holds one scorer, so its product score is that scorer's value; the action
        // name identifies the winner.
        return new MultiplyAllQualifier { scorers = new List<ContextualScorerCore> { Scorer(score) }, action = new Rec { name = name, log = log } };
    }

    static HighestScoringSelector Selector(UtilityQualifier fallback, params UtilityQualifier[] qualifiers)
    {
        // The first argument becomes only the default, which is not in qualifiers unless passed
        // again, as the utility test does with walk.
        return new HighestScoringSelector { defaultQualifier = fallback, qualifiers = qualifiers.ToList() };
    }

    /// <summary>
    /// Only aIBehaviour is set, which is the field the selector's weighting reads in these tests.
    /// </summary>
    static TestContext Node(AIBehaviour behaviour) => new TestContext { aIBehaviour = behaviour };

    // ---- live actors ----

    static void StartGameplay()
    {
        Host.Start("Gameplay");
        // The 0.1 s of frames lets the scene's start-up code run before a test reads or moves
        // actors.
        Host.Run(0.1f);
    }

    // Game (scaled) time, which the first wave's hits freeze now and then.
    static void RunGameTime(float seconds)
    {
        // Two stops: game time reaching the end, or unscaled time passing seconds plus 2, so a
        // frozen timeScale cannot hold the loop forever. The 1e-4 slack keeps float rounding from
        // adding a frame, e.g. 0.1 s is six 1/60 frames.
        float end = Time.time + seconds, limit = Time.unscaledTime + seconds + 2;
        while (Time.time < end - 1e-4f && Time.unscaledTime < limit)
        {
            Host.Run(1 / 60f);
        }
    }

    /// <summary>
    /// GameObject.Find returns null for a missing name, so a renamed actor fails here with a
    /// NullReferenceException.
    /// </summary>
    static EntityActor Actor(string name) => GameObject.Find(name).GetComponent<EntityActor>();

    /// <summary>
    /// Place always sets y to 0, so all distances in the targeting tests lie in the x–z plane.
    /// </summary>
    static void Place(string name, float x, float z) => GameObject.Find(name).transform.position = new Vector3(x, 0, z);

    // ---- job 24: the scorers on the live Vashkir band the distance to its target ----

    [Theory]
    [InlineData(1.5f, 0.1f, 0.96f, 0.5f, 0.1f)]   // within closeRange (2): attack
    [InlineData(3f, 0.98f, 0.1f, 0.98f, 0.1f)]    // closeRange..4: dodge in
    [InlineData(5f, 0.5f, 0.1f, 0.5f, 0.99f)]     // 4.5..6: heavy attack
    [InlineData(8f, 0.98f, 0.1f, 0.5f, 0.1f)]     // far: walk
    public void VashkirScorers_BandTheDistanceToItsTarget(float distance, float walk, float attack, float dodge, float heavy)
    {
        StartGameplay();
        AIVashkir agent = GameObject.Find("Vashkir(Clone)").GetComponent<AIVashkir>();
        // The agent is put due +x of its target, so the distance between them is exactly the
        // test's distance.
        agent.transform.position = agent.Target.transform.position + new Vector3(distance, 0, 0);
        var context = new TestContext { agent = agent, Target = agent.Target };
        ContextualScorerCore[] scorers = { new DistanceToEnemy(), new WithinAttackRange(), new WithinDodgeRange(), new WithinHeavyAttackRange() };
        // Every scorer's mapping is set to Straight first so Score yields the raw band value, and
        // both sides are rounded to 4 places to avoid float noise; order matches the walk, attack,
        // dodge, heavy columns.
        Assert.Equal(new[] { walk, attack, dodge, heavy }.Select(v => Math.Round(v, 4)), scorers.Select(s => { s.mapping = Straight; return Math.Round(s.Score(context), 4); }));
    }

    // ---- utility AI rules ----

    [Theory]
    [InlineData(AIBehaviour.WeakAndLosing, "best")]   // weight 1.0: 0.9 beats the default's 0.6
    [InlineData(AIBehaviour.WeakYetEven, "default")]  // weight 0.6: 0.54 does not, the default stays
    public void HighestScoringSelector_PicksTheHighestWeightedScoreOverTheDefault(AIBehaviour behaviour, string expected)
    {
        UtilityQualifier pick = Selector(Qualifier("default", 0.6f), Qualifier("low", 0.3f), Qualifier("best", 0.9f), Qualifier("mid", 0.5f)).Select(Node(behaviour));
        Assert.Equal(expected, pick.action.name);
    }

    [Fact]
    public void HighestScoringSelector_WhenAdvantageousPicksAmongTheTopThree()
    {
        UnityEngine.Random.InitState(7);
        // The first "low" is the default. Ranked by score, the listed qualifiers give a 0.4, b
        // 0.3, c 0.2, low 0.1, so the top three are a, b and c.
        HighestScoringSelector selector = Selector(Qualifier("low", 0.1f), Qualifier("low", 0.1f), Qualifier("c", 0.2f), Qualifier("a", 0.4f), Qualifier("b", 0.3f));
        // Sixty seeded draws should reach each of the three; Distinct and OrderBy make the check
        // independent of draw order.
        var picks = Enumerable.Range(0, 60).Select(_ => selector.Select(Node(AIBehaviour.StrongYetEven)).action.name).Distinct().OrderBy(n => n);
        Assert.Equal(new[] { "a", "b", "c" }, picks);
    }

    [Fact]
    public void MultiplyAllQualifier_MultipliesItsScorers()
    {
        var qualifier = new MultiplyAllQualifier { scorers = new List<ContextualScorerCore> { Scorer(0.5f), Scorer(0.4f) } };
        // 0.5 × 0.4 = 0.2, checked to 5 places.
        Assert.Equal(0.2f, qualifier.Score(new TestContext()), 5);
        // With no scorers the product starts and stays at 1, so an empty qualifier scores full.
        Assert.Equal(1f, new MultiplyAllQualifier { scorers = new List<ContextualScorerCore>() }.Score(new TestContext()));
    }

    [Fact]
    public void ContextualScorer_MapsTheRawScoreThroughItsCurve()
    {
        // The default keys have flat tangents, as Unity's Keyframe(time, value) gives: the curve eases in and out.
        Assert.Equal(0.216f, new Fixed { raw = 0.3f }.Score(new TestContext()), 4);
        var inverted = new AnimationCurve(new Keyframe(0, 1, -1, -1), new Keyframe(1, 0, -1, -1));
        Assert.Equal(0.75f, new Fixed { raw = 0.25f, mapping = inverted }.Score(new TestContext()), 4);
    }

    [Fact]
    public void ActionInputGetBest_TakesTheHighestProductKeepsTheFirstOfTiesAndNoneAtZero()
    {
        // Products per input are a 0.5, b 0.8, c 0.45, d 0.8 and z 0, since the two Lookups
        // multiply.
        var pick = new Pick { scorers = new List<InputScorerCore>
        {
            new Lookup { scores = new Dictionary<string, float> { ["a"] = 0.5f, ["b"] = 0.8f, ["c"] = 0.9f, ["d"] = 0.8f, ["z"] = 0 } },
            new Lookup { scores = new Dictionary<string, float> { ["a"] = 1f, ["b"] = 1f, ["c"] = 0.5f, ["d"] = 1f, ["z"] = 1 } },
        } };
        // b and d tie at 0.8; b comes first and is kept, so a later equal score does not replace
        // it.
        Assert.Equal("b", pick.Best(new[] { "a", "b", "c", "d" }));
        // z's product is 0, and a zero-scoring input is never returned, so the result is null.
        Assert.Null(pick.Best(new[] { "z" }));
    }

    [Fact]
    public void AIUtility_RunsTheBestActionOncePerIntervalAndStopsItWhenAnotherWins()
    {
        Host.Init();
        var log = new List<string>();
        MultiplyAllQualifier walk = Qualifier("walk", 0.3f, log), attack = Qualifier("attack", 0.9f, log);
        // UpdateIntervalSec is 1, so after a choice the brain does not choose again until one
        // second of game time passes.
        var ai = new AIUtility(new Brain { settings = new UtilitySettings { UpdateIntervalSec = 1 }, root = Selector(walk, walk, attack) });
        TestContext node = Node(AIBehaviour.WeakAndLosing);
        // Attack (0.9) beats walk (0.3) under weight 1.0, so attack is run.
        ai.Process(node);
        ((Fixed)attack.scorers[0]).raw = 0.1f;
        // Attack now scores 0.1, but within the interval no new choice is made and the log stays
        // the same.
        ai.Process(node);
        Assert.Equal(new[] { "run attack" }, log);
        // 1.05 s passes the 1 s interval, so the next Process chooses again: walk 0.3 over attack
        // 0.1, stopping attack before running walk.
        Host.Run(1.05f);
        ai.Process(node);
        Assert.Equal(new[] { "run attack", "stop attack", "run walk" }, log);
    }

    // ---- job 25 and the node rules ----

    static Node Leaf(char state, List<char> ran)
    {
        return new ActionNode(() =>
        {
            // Each evaluation appends the leaf's letter, so ran shows which children were reached
            // and in what order.
            ran.Add(state);
            // 'S' succeeds, 'F' fails and any other letter, such as 'R', reports running.
            return state == 'S' ? NodeStates.SUCCESS : state == 'F' ? NodeStates.FAILURE : NodeStates.RUNNING;
        });
    }

    [Fact]
    public void BehaviourTree_TheAIsTreeTakesTheBranchForTheSituation()
    {
        // The shape AIVovk2 and AIGhoul build: no target? else out of range (move)? else in range (attack).
        string Run(bool hasTarget, bool inRange)
        {
            var acted = new List<string>();
            // The one outOfRange node sits both in the selector and under the Inverter; in range
            // it fails, so the selector moves on and the Inverter turns that failure into success
            // for the attack sequence.
            var outOfRange = new ActionNode(() => { if (inRange) return NodeStates.FAILURE; acted.Add("move"); return NodeStates.SUCCESS; });
            var root = new Selector(new List<Node>
            {
                new ActionNode(() => { if (hasTarget) return NodeStates.FAILURE; acted.Add("find"); return NodeStates.SUCCESS; }),
                outOfRange,
                new Sequence(new List<Node> { new Inverter(outOfRange), new ActionNode(() => { acted.Add("attack"); return NodeStates.SUCCESS; }) }),
            });
            // Each of the three situations ends in success, through find, move or attack
            // respectively.
            Assert.Equal(NodeStates.SUCCESS, root.Evaluate());
            return string.Join(",", acted);
        }
        Assert.Equal("find", Run(false, false));
        Assert.Equal("move", Run(true, false));
        Assert.Equal("attack", Run(true, true));
    }

    [Theory]
    [InlineData("Selector", "FSF", NodeStates.SUCCESS, "FS")]  // first success ends it
    [InlineData("Selector", "FRS", NodeStates.RUNNING, "FR")]  // so does running
    [InlineData("Selector", "FF", NodeStates.FAILURE, "FF")]
    [InlineData("Sequence", "SFS", NodeStates.FAILURE, "SF")]  // first failure ends it
    [InlineData("Sequence", "RS", NodeStates.RUNNING, "RS")]   // running goes on to the rest
    [InlineData("Sequence", "SS", NodeStates.SUCCESS, "SS")]
    [InlineData("Inverter", "S", NodeStates.FAILURE, "S")]
    [InlineData("Inverter", "F", NodeStates.SUCCESS, "F")]
    [InlineData("Inverter", "R", NodeStates.RUNNING, "R")]
    public void Nodes_ReturnAndStopAsTheirKindSays(string kind, string children, NodeStates expected, string evaluated)
    {
        var ran = new List<char>();
        List<Node> leaves = children.Select(c => Leaf(c, ran)).ToList();
        // Inverter wraps only the first leaf; its test cases have one child.
        Node node = kind == "Selector" ? new Selector(leaves) : kind == "Sequence" ? new Sequence(leaves) : (Node)new Inverter(leaves[0]);
        Assert.Equal(expected, node.Evaluate());
        // The stored nodeState must agree with the returned state.
        Assert.Equal(expected, node.nodeState);
        Assert.Equal(evaluated, new string(ran.ToArray()));
    }

    // ---- job 26 and the rules of the ability state machine, health, blackboard and targeting ----

    [Fact]
    public void AbilityStateMachine_AnAttackRunsItsStatesBackToReady()
    {
        StartGameplay();
        EntityActor dormant = Actor("Ashborn_Dormant");
        AbilityStateManager states = dormant.abilityStateManager;
        // Activation starts the attack, so the first recorded state is the one set right after it.
        dormant.attack.OnActivation(); // what an AI's AbilityControl does
        var seen = new List<ActorState> { states.actorState };
        // At most 120 frames of 1/60 s, two seconds, are run, stopping early once Ready returns.
        for (int i = 0; i < 120 && states.actorState != ActorState.Ready; i++)
        {
            Host.Run(1 / 60f);
            // Only changes are recorded, so each state appears once per transition and the
            // sequence is exact.
            if (seen[seen.Count - 1] != states.actorState)
            {
                seen.Add(states.actorState);
            }
        }
        Assert.Equal(new[] { ActorState.Preparing, ActorState.Executing, ActorState.Combo, ActorState.Recovering, ActorState.Ready }, seen);
        Assert.Null(states.ActiveAbility);
    }

    [Fact]
    public void Recovery_SetsItsTriggerOnItsFirstTickAndAnActivationClearsACancelledCharge()
    {
        StartGameplay();
        EntityActor dormant = Actor("Ashborn_Dormant");
        dormant.attack.OnActivation();
        // Forcing Recovering for 0.3 s puts the actor in recovery without waiting through
        // Preparing and Executing.
        dormant.abilityStateManager.ImmediateStateChange(ActorState.Recovering, 0.3f);
        dormant.attack.OnRecovery(); // the first Recovering tick, as AbilityStateManager runs it
        Assert.Equal(true, dormant.animator.parameters["Recovering"]);

        dormant.abilityStateManager.ImmediateStateChange(ActorState.Ready);
        dormant.heavyAttack.OnActivation(); // nothing holds Attack, so the charge is let go
        // 0.1 s of game time lets the let-go charge settle; the actor must still be Ready after
        // it.
        RunGameTime(0.1f);
        Assert.Equal(ActorState.Ready, dormant.abilityStateManager.actorState);
        dormant.attack.OnActivation();
        Assert.Equal(false, dormant.animator.parameters["PrepPrimed"]);
    }

    [Fact]
    public void StateChanges_TimedWaitsForTheStatesDurationImmediateDoesNot()
    {
        StartGameplay();
        AbilityStateManager states = Actor("Ashborn_Dormant").abilityStateManager;
        // Ready is set with a 0.5 s duration, which TimedStateChange waits out.
        states.ImmediateStateChange(ActorState.Ready, 0.5f);
        RunGameTime(0.4f);
        states.TimedStateChange(ActorState.Recovering);
        // At 0.4 s the duration has not run out, so the timed change is refused.
        Assert.Equal(ActorState.Ready, states.actorState);
        RunGameTime(0.15f);
        states.TimedStateChange(ActorState.Recovering);
        // At about 0.55 s it has, so the timed change now applies.
        Assert.Equal(ActorState.Recovering, states.actorState);
        states.ImmediateStateChange(ActorState.Executing, 5);
        // An immediate change applies even with most of the 5 s Executing duration left.
        states.ImmediateStateChange(ActorState.Combo);
        Assert.Equal(ActorState.Combo, states.actorState);
    }

    [Theory]
    [InlineData(3f, 3f, 2f, 3f)]  // resolve takes the hit
    [InlineData(0f, 3f, 0f, 2f)]  // none left: vigour does
    [InlineData(0f, 1f, 0f, 0f)]  // the last point downs the actor
    public void Damage_GoesToResolveBeforeVigour(float resolve, float health, float resolveAfter, float healthAfter)
    {
        StartGameplay();
        EntityActor dormant = Actor("Ashborn_Dormant");
        (dormant.actorHealth.resolve, dormant.actorHealth.health) = (resolve, health);
        // One point of damage from Player1 with no status effect.
        dormant.actorHealth.DamageRequest(new DamagePackage(GameObject.Find("Player1"), 1, StatusRef.None));
        Assert.Equal((resolveAfter, healthAfter), (dormant.actorHealth.resolve, dormant.actorHealth.health));
        // The actor is downed exactly when its health ends at 0 or below, as in the last case.
        Assert.Equal(healthAfter <= 0, dormant.activeAbility is StatusDowned);
    }

    [Fact]
    public void Regeneration_RestoresOneResolvePointPerInterval()
    {
        Host.Start("Gameplay");
        // The base time is set before the first frame runs, so actors read it from the start.
        Host.ActorData().health_baseRegenTime = 1; // an interval is maxVigour / vigour * base: 1 s at full vigour
        Host.Run(0.1f);
        ActorHealth health = Actor("Ashborn_Dormant").actorHealth;
        health.resolve = 1;
        // Checks fall 0.9, 1.1, 1.9 and 2.2 s after resolve is lowered, bracketing the first and
        // second one-second ticks.
        RunGameTime(0.9f);
        Assert.Equal(1, health.resolve);
        RunGameTime(0.2f);
        Assert.Equal(2, health.resolve);
        RunGameTime(0.8f);
        Assert.Equal(2, health.resolve);
        RunGameTime(0.3f);
        Assert.Equal(3, health.resolve);
    }

    [Theory]
    [InlineData("Ashborn_Dormant", 2.2f, Team.Neutral)] // stats 0.542 against 0.63: within the 0.1 margin
    [InlineData("Ashborn_Dormant", 2f, Team.TeamA)]     // 0.52: 0.11 behind
    [InlineData("Player1", 2f, Team.TeamB)]
    public void TeamAdvantage_NeedsMoreThanTheMargin(string weakened, float resolve, Team expected)
    {
        StartGameplay(); // two TeamA players against the dormant Ashborn and the first wave's Vashkir
        Actor(weakened).actorHealth.resolve = resolve;
        // This pins GetStats to 0.11 × resolve + 0.3, the form the margins in the inline comments
        // are worked from.
        Assert.Equal(0.11f * resolve + 0.3f, Blackboard.instance.GetStats(Actor(weakened).gameObject), 4);
        Assert.Equal(expected, Blackboard.instance.TeamAdvantage());
    }

    [Fact]
    public void DeathCheck_TellsTheSpawnManagerOfADeadAshbornOnce()
    {
        StartGameplay();
        SpawnManager spawner = GameObject.Find("ActorManager").GetComponent<SpawnManager>();
        // No wave has advanced at start.
        Assert.Equal(0, spawner.currentWave);
        Actor("Ashborn_Dormant").actorHealth.health = 0;
        Blackboard.instance.DeathCheck();
        // The second DeathCheck finds the Ashborn already gone from the list, so the wave count is
        // not lowered again.
        Blackboard.instance.DeathCheck();
        Assert.Equal(1, spawner.currentWave); // the wave's count went to zero once: the next wave started, no further
        Assert.DoesNotContain(GameObject.Find("Ashborn_Dormant"), Blackboard.instance.Ashborn);
    }

    [Theory]
    [InlineData(3f, 6f, false, "Ashborn_Dormant")] // the nearest foe
    [InlineData(3f, 6f, true, "Vashkir(Clone)")]   // a downed foe is passed over
    [InlineData(16f, 17f, false, "Player1")]       // beyond the 15 unit limit: none (the actor itself)
    public void Targeting_LocksTheNearestFoeInRange(float dormantZ, float vashkirX, bool dormantDowned, string expected)
    {
        StartGameplay();
        EntityActor player = Actor("Player1");
        // The player sits at the origin, the dormant Ashborn on the z axis and the Vashkir on the
        // x axis, so each foe's distance is its single coordinate.
        Place("Player1", 0, 0);
        Place("Ashborn_Dormant", 0, dormantZ);
        Place("Vashkir(Clone)", vashkirX, 0);
        if (dormantDowned)
        {
            // Activating statusDowned downs the Ashborn, which targeting then passes over.
            Actor("Ashborn_Dormant").statusDowned.OnActivation();
        }
        // Starting with the player as its own target means no foe is locked; an unchanged
        // "Player1" means none was found.
        player.actorTargeting.Target = player.gameObject;
        player.actorTargeting.TargettingUpdate();
        Assert.Equal(expected, player.actorTargeting.Target.name);
    }

    [Theory]
    [InlineData(3f, "1 0", "Vashkir(Clone)")]     // steered straight at another foe: switch
    [InlineData(3f, "0.8 0.6", "Ashborn_Dormant")] // 37 degrees off it, over the 30 degree limit: keep
    [InlineData(16f, "0 -1", "Player1")]           // the locked foe is now out of range: dropped
    public void Targeting_SteeringSwitchesWithinTheAngleAndDropsFarFoes(float dormantZ, string stick, string expected)
    {
        StartGameplay();
        EntityActor player = Actor("Player1");
        Place("Player1", 0, 0);
        Place("Ashborn_Dormant", 0, dormantZ);
        Place("Vashkir(Clone)", 6, 0);
        // The Ashborn is locked first, so the test shows whether steering keeps, switches or drops
        // it.
        player.actorTargeting.Target = GameObject.Find("Ashborn_Dormant");
        // The stick values go to the move input as x and z; "0 -1" points away from both foes, so
        // in the last case nothing is switched to and the far lock is simply dropped.
        Host.Apply("move " + stick);
        player.actorTargeting.TargettingUpdate();
        Assert.Equal(expected, player.actorTargeting.Target.name);
    }

    [Fact]
    public void ActorIdentifierAndHelper_FindTheActorAndItsTaggedChild()
    {
        StartGameplay();
        GameObject player = GameObject.Find("Player1"), ally = GameObject.Find("Player2"), foe = GameObject.Find("Ashborn_Dormant");
        // A hit on an actor's Targeting/AttackTargeting child collider resolves to the actor's
        // root object.
        Assert.Same(foe, ActorIdentifier.VerifyTarget(foe.transform.Find("Targeting/AttackTargeting").GetComponent<Collider>(), player));
        Assert.Null(ActorIdentifier.VerifyTarget(GameObject.Find("EnvironmentAttack").GetComponent<Collider>(), player)); // under a tree
        Assert.Null(ActorIdentifier.VerifyHealth(GameObject.Find("EnvironmentAttack").GetComponent<Collider>(), player));
        Assert.Same(foe.GetComponent<EntityActor>().actorHealth, ActorIdentifier.VerifyHealth(foe.transform.Find("Targeting/AttackTargeting").GetComponent<Collider>(), player));
        // A null target or the asker itself gives back the asker with false, the same form a
        // failed search leaves.
        Assert.Equal((player, false), ActorIdentifier.TargetSafeCheck(null, player));
        Assert.Equal((player, false), ActorIdentifier.TargetSafeCheck(player, player));
        Assert.Equal((foe, true), ActorIdentifier.TargetSafeCheck(foe, player));
        Assert.True(ActorIdentifier.TargetIsValid(foe, player));
        Assert.False(ActorIdentifier.TargetIsValid(player, player));
        Assert.True(ActorIdentifier.canAttack(player, foe));
        // Player2 is on the player's side, so canAttack refuses it while the Ashborn is allowed.
        Assert.False(ActorIdentifier.canAttack(player, ally));
        Assert.Same(player.transform.Find("StatusCursor").GetComponent<StatusCursorController>(), player.FindComponentInChildWithTag<StatusCursorController>("StatusCursor"));
        // A tag no child carries yields null rather than an exception.
        Assert.Null(player.FindComponentInChildWithTag<Animator>("Nothing"));
    }
}
