/// <summary>
/// Actions waiting their turn: Queue puts them last, QueueImmediate first (in the order given).
/// </summary>
public class ActionQueue
{
	public List<CardAction> actions = new List<CardAction>();

	public void Queue(CardAction action)
	{
		actions.Add(action);
	}

	public void Queue(IEnumerable<CardAction> list)
	{
		actions.AddRange(list);
	}

	public void QueueImmediate(CardAction action)
	{
		actions.Insert(0, action);
	}

	public void QueueImmediate(IEnumerable<CardAction> list)
	{
		actions.InsertRange(0, list);
	}

	public CardAction? Dequeue()
	{
		if (actions.Count == 0)
		{
			return null;
		}
		CardAction action = actions[0];
		actions.RemoveAt(0);
		return action;
	}
}
