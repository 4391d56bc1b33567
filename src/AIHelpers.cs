/// <summary>
/// Plans an enemy ship's movement for its next decision: the moves (AMove on the enemy ship) that an
/// EnemyDecision queues before its intents are shown.
/// </summary>
public static class AIHelpers
{
    /// <summary>
    /// A plain move of the enemy ship by dir columns (negative is left); no action for 0.
    /// </summary>
    public static List<CardAction> Move(int dir)
        => dir == 0 ? new List<CardAction>() : new List<CardAction> { new AMove { dir = dir, targetPlayer = false } };

    /// <summary>
    /// Moves movingShip so that its part keyed aimAt (or key; the middle part if neither is given)
    /// ends in line with a part of targetShip. Without forceToEndWithPartKey any own part of the same
    /// type may be the one that ends in line. useAutoDodgeIfPossible prefers end spots where none of
    /// movingShip's parts sits in front of an active cannon of targetShip. The spot is picked with
    /// the AI random source, or the nearest one when nextTickMoveDumb. The move is at most maxMove
    /// columns; movesFast skips the move's wait. A key the ship lacks gives no move.
    /// </summary>
    public static List<CardAction> MoveToAimAt(State s, Ship movingShip, Ship targetShip, string? aimAt = null,
        int maxMove = 99, bool movesFast = false, int? targetWorldX = null, bool forceToEndWithPartKey = false,
        bool useAutoDodgeIfPossible = true, bool nextTickMoveDumb = false, string? key = null)
    {
        string? partKey = aimAt ?? key;
        int localX = partKey == null ? movingShip.parts.Count / 2 : movingShip.parts.FindIndex(p => p.key == partKey);
        if (localX < 0)
            return new List<CardAction>();
        return MoveToAimAt(s, movingShip, targetShip, localX, maxMove, movesFast, targetWorldX, forceToEndWithPartKey,
            useAutoDodgeIfPossible, nextTickMoveDumb);
    }

    /// <summary>
    /// The same, aiming the part at alignPartLocalX of movingShip.
    /// </summary>
    public static List<CardAction> MoveToAimAt(State s, Ship movingShip, Ship targetShip, int alignPartLocalX,
        int maxMove = 99, bool movesFast = false, int? targetWorldX = null, bool forceToEndWithPartKey = false,
        bool useAutoDodgeIfPossible = true, bool nextTickMoveDumb = false)
    {
        if (alignPartLocalX < 0 || alignPartLocalX >= movingShip.parts.Count)
            return new List<CardAction>();

        var aimPart = movingShip.parts[alignPartLocalX];
        var aimFrom = new List<int> { alignPartLocalX };
        if (!forceToEndWithPartKey)
            for (int i = 0; i < movingShip.parts.Count; i++)
                if (i != alignPartLocalX && aimPart.type != PType.empty && movingShip.parts[i].type == aimPart.type)
                    aimFrom.Add(i);

        var targets = new List<int>();
        if (targetWorldX != null)
            targets.Add(targetWorldX.Value);
        else
        {
            for (int i = 0; i < targetShip.parts.Count; i++)
                if (targetShip.parts[i].type != PType.empty)
                    targets.Add(targetShip.x + i);
            if (targets.Count == 0)
                for (int i = 0; i < targetShip.parts.Count; i++)
                    targets.Add(targetShip.x + i);
        }
        if (targets.Count == 0)
            return new List<CardAction>();

        var spots = targets.SelectMany(t => aimFrom.Select(i => t - i)).Distinct().OrderBy(x => x).ToList();

        if (useAutoDodgeIfPossible)
        {
            var cannonXs = new List<int>();
            for (int i = 0; i < targetShip.parts.Count; i++)
                if (targetShip.parts[i].type == PType.cannon && targetShip.parts[i].active)
                    cannonXs.Add(targetShip.x + i);
            var safe = spots.Where(x => !cannonXs.Any(cx => movingShip.GetPartAtLocalX(cx - x) is Part p && p.type != PType.empty)).ToList();
            if (safe.Count > 0)
                spots = safe;
        }

        int spot = nextTickMoveDumb
            ? spots.OrderBy(x => Math.Abs(x - movingShip.x)).First()
            : spots.Random(s.rngAi);
        int dir = Math.Clamp(spot - movingShip.x, -maxMove, maxMove);
        if (dir == 0)
            return new List<CardAction>();
        var move = new AMove { dir = dir, targetPlayer = false };
        if (movesFast)
            move.timer = 0.0;
        return new List<CardAction> { move };
    }
}
