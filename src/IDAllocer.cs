/*
 * Hands out 64-bit and 32-bit IDs from a counter that starts at startID, reusing IDs returned
 * through Collect before making new ones. Example with start 1: alloc gives 1 and 2, Collect(1),
 * then alloc gives 1 again and next 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class IDAllocer_Int64
{
    private long m_StartID;

    private long m_NextID;

    private Stack<long> m_IDStack = new Stack<long>();

    public IDAllocer_Int64(long startID)
    {
        m_StartID = startID;
        m_NextID = startID;
    }

    public long AllocID()
    {
        if (m_IDStack.Count > 0)
        {
            // Reuse is last-in first-out, and Collect does not check for duplicates, so an ID
            // collected twice is handed out twice.
            return m_IDStack.Pop();
        }
        return m_NextID++;
    }

    public void Collect( long id )
    {
        m_IDStack.Push( id );
    }

	public void Clear()
	{
		// Only recycled IDs are dropped; the counter is kept, so new IDs continue from where it
		// stood.
		m_IDStack.Clear();
	}
}

public class IDAllocer_Int32
{
    private Int32 m_StartID;

    private Int32 m_NextID;

    private Stack<Int32> m_IDStack = new Stack<Int32>();

    public IDAllocer_Int32(Int32 startID)
    {
        m_StartID = startID;
        m_NextID = startID;
    }

    public Int32 AllocID()
    {
        if (m_IDStack.Count > 0)
        {
            return m_IDStack.Pop();
        }
        // The int counter wraps to negative after Int32.MaxValue in an unchecked build.
        return m_NextID++;
    }

    public void Collect(Int32 id)
    {
        m_IDStack.Push(id);
    }

	public void Clear()
	{
		m_IDStack.Clear();
	}
}
