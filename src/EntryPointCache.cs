using System;
using UnityEngine;

// Token: 0x02000699 RID: 1689
public static class EntryPointCache
{
	/// <summary>
	/// Both times are in seconds from Environment.TickCount.
	/// </summary>
	public static double LastUpdateTime
	{
		get
		{
			return EntryPointCache.m_lastUpdateTime;
		}
		set
		{
			EntryPointCache.m_lastUpdateTime = value;
		}
	}

	// Token: 0x17000DF2 RID: 3570
	// (get) Token: 0x06005099 RID: 20633 RVA: 0x002870D1 File Offset: 0x002852D1
	// (set) Token: 0x0600509A RID: 20634 RVA: 0x002870D8 File Offset: 0x002852D8
	public static double LastResumeTime
	{
		get
		{
			return EntryPointCache.m_lastResumeTime;
		}
		set
		{
			EntryPointCache.m_lastResumeTime = value;
		}
	}

	// Token: 0x0600509B RID: 20635 RVA: 0x002870E0 File Offset: 0x002852E0
	public static bool IsJustResumed()
	{
		// Returns true within 4 s of a resume, or when no update has run for over 4 s, meaning a
		// resume not yet seen by UpdateEntryPointCache.
		double num = (double)Environment.TickCount / 1000.0;
		double num2 = num - EntryPointCache.m_lastResumeTime;
		double num3 = num - EntryPointCache.m_lastUpdateTime;
		return num2 < 4.0 || num3 > 4.0;
	}

	// Token: 0x04002613 RID: 9747
	private static double m_lastUpdateTime = 0;

	// Token: 0x04002614 RID: 9748
	private static double m_lastResumeTime;
}
