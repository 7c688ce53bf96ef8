/*
 * Fury actions are queued first in, first out. AddAction enqueues one, Peek looks at the oldest,
 * and Pop removes it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class FuryAction
{
	public int _furyType;			// ECCFuryType
	public ESide _miliSide;			
	public Dictionary<int, int> _damages;	// key is index, value is damage
	public Vector3 _bornPos = new Vector3();

    public List<int> _newIndex = new List<int>();

	public FuryAction()
	{
		_damages = new Dictionary<int, int>();
	}
}

public class CupCountryFuryActions
{
	private Queue<FuryAction> m_furyActions;

	public CupCountryFuryActions()
	{
		m_furyActions = new Queue<FuryAction>();
	}
	public void AddAction(FuryAction action)
	{
		m_furyActions.Enqueue(action);
	}

	public FuryAction Peek()
	{
		// An empty queue gives null instead of the exception that Queue.Peek throws, so callers
		// must check for null.
		if (m_furyActions.Count == 0)
		{
			return null;
		}
		
		return m_furyActions.Peek();
	}

	public FuryAction Pop()
	{
		if (m_furyActions.Count == 0)
		{
			return null;
		}
		
		return m_furyActions.Dequeue();
	}
}
