/*
 * Declares log severities in ascending order: Normal, Warning, Error, Exception.
 */
using UnityEngine;
using System;

public enum e_LogLevel
{
	Normal,
	Warning,
	Error,
	Exception
};
