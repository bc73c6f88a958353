/// <summary>
/// Lists four goal item kinds, with the ball kind as value zero.
/// </summary>
public enum GoalItemType
{
    GoalItem_Ball,
    GoalItem_Dia,
    GoalItem_Boom,
    GoalItem_BSK,
}
