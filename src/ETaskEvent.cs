/// <summary>
/// What triggers a story task's step (the task table's nTrigerType), in the order of ETaskDialogTrigerType.
/// </summary>
public enum ETaskEvent
{
    TE_ClickNPC = 0,
    TE_ClickArmyButton = 1,
    TE_BeforeBattleBeginning = 2,
    TE_Between_ResultPanel_StarsPanel = 3,
    TE_FIGHTING_ENDS_SUCCESS = 4,
    TE_FIGHTING_ENDS_FAILED = 5,
}
