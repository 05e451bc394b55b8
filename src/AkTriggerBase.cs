// Action to execute for when combat neutral
public class AkNeutral : AkTriggerBase
{
}

// Action to execute for when combat advantage
public class AkAdvantage : AkTriggerBase
{
}

// Action to execute for when combat disadvantage
public class AkDisadvantage : AkTriggerBase
{
}

// Action to execute for when combat victory
public class AkVictory : AkTriggerBase
{
}
