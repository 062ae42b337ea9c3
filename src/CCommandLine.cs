/*
 * Reads the process's launch arguments into a name-to-value table: each dash-prefixed argument
 * takes the next argument as its value unless that one also starts with a dash.
 */
using System;
using System.Collections.Generic;

/// <summary>The launch arguments, as "-name value" or "-flag" pairs.</summary>
public class CCommandLine
{
    private readonly Dictionary<string, string> m_Args = new Dictionary<string, string>();

    public void Init()
    {
        string[] args = Environment.GetCommandLineArgs();
        // Index 0 is skipped because it holds the program itself; "-w 800 -full" stores w as "800"
        // and full as empty, and a repeated name keeps its last value.
        for (int i = 1; i < args.Length; i++)
        {
            if (!args[i].StartsWith("-"))
                continue;
            string value = (i + 1 < args.Length && !args[i + 1].StartsWith("-")) ? args[i + 1] : string.Empty;
            m_Args[args[i].TrimStart('-')] = value;
        }
    }
}
