/// <summary>
/// The side an actor fights for; Blackboard files TeamB as Ashborn and TeamA as Villagers.
/// </summary>
public enum Team { TeamA, TeamB, Neutral, None }

/// <summary>
/// The stage of the active ability that AbilityStateManager runs each fixed tick.
/// </summary>
public enum ActorState { Ready, Preparing, Charging, Primed, Executing, PrepHeavy, ExeHeavy, Recovering, Combo }

/// <summary>
/// The status a damage package puts on the actor it hits (see ActorHealth.StatusManager).
/// </summary>
public enum StatusRef { None, Flinched1, Flinched2, Flinched3, Exposed, Captured, Downed }

/// <summary>
/// A utility AI's stance, from its stats against its target's and the team advantage.
/// </summary>
public enum AIBehaviour { HealthyAndWinning, UnhealthyButWinning, HealthyButLosing, WeakAndLosing, StrongYetEven, WeakYetEven }

/// <summary>
/// What an actor is about to do, as ActorStats reports it.
/// </summary>
public enum PlannedAction { Unknown }

/// <summary>
/// The expressions ExpressionController can show.
/// </summary>
public enum Face { neutral, closedEyes, concentrate, damaged, furious, weak, angry, shock, surprise }

/// <summary>
/// The side a hit comes from (AngleCheck); None is the front.
/// </summary>
public enum Flank { right, rear, left, None }

/// <summary>
/// The outcome of a defence check against an incoming attack.
/// </summary>
public enum DefenceChallenge { AttackSuccess }
