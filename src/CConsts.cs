/*
 * Holds shared compile-time constants: a native library name, two file extensions, float
 * tolerances from 0.001 to 1, and timeout values from 0.02 to 30.
 */
using UnityEngine;

public static class CConsts
    {
		/// <summary>
		/// As const fields these values are copied into calling code at compile time, so a change
		/// only takes effect once every using assembly is rebuilt.
		/// </summary>
		public const string	AngelicaDllName	= "AngelicaMobile";
		public const string	ExeExt = ".exe";
		public const string	SerExt = ".ser";

		public const float WaitTaskTTL = 0.02f;
        public const float FloatError0001 = 0.001f;
        public const float FloatError001 = 0.01f;
        public const float FloatError01 = 0.1f;
        public const float FloatError1 = 1.0f;

        public const float Overtime002 = 0.02f;
        public const float Overtime01 = 0.1f;
        public const float Overtime02 = 0.2f;
        public const float Overtime03 = 0.3f;
        public const float Overtime05 = 0.5f;
        public const float Overtime1 = 1.0f;
        public const float Overtime2 = 2.0f;
        public const float Overtime5 = 5.0f;
        public const float Overtime10 = 10.0f;
        public const float Overtime30 = 30.0f;
    }
