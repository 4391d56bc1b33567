/// <summary>
/// Lays a hand out in a row centred on offset by setting each card's target position, or its
/// position too when instant.
/// </summary>
public static class CardUtils
{
    public static void FanOut(List<Card> hand, Vec offset, int cardSepMax = 60, double? maxWidth = null, bool instant = false)
    {
        for (var i = 0; i < hand.Count; i++)
        {
            // Spacing is cardSepMax unless maxWidth/(count-1) is smaller, floored: 5 cards,
            // maxWidth 200 gives 50.
            var spaceBetweenCards = hand.Count <= 1 ? cardSepMax : Math.Floor(Math.Min(cardSepMax, (maxWidth ?? double.MaxValue) / (hand.Count - 1)));
            var targetPos = offset + new Vec((-hand.Count / 2.0 + i + 0.5) * spaceBetweenCards - 29.0, 0.0);
            var card = hand[i];
            card.targetPos = targetPos;
            if (instant)
                card.pos = card.targetPos;
        }
    }
}
