/*
 * Hands out instances in order, creating one only when the list runs out; Reset rewinds so the
 * same objects come back, still holding their old state.
 */
using System;
using System.Collections.Generic;

public class SimplePool<T> where T : new()
{
	private readonly List<T> pool = new List<T>();

	private int idx;

	public T Get()
	{
		if (pool.Count <= idx)
		{
			pool.Add(new T());
		}
		return pool[idx++];
	}

	public void Reset()
	{
		idx = 0;
	}
}
