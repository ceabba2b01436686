internal enum CategoryKind
{
    Damage,
    DamageTaken,
    Destroyed,
    Healing,
    Kill,
    KillAssist,
    HealAssist,
    Objective,
    BaseAttack,
    BaseDefend,
    Shield,
    SetConnectionFlowForPlayer
}
