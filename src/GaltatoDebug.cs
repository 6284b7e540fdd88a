/*
 * Offers the same logging, line-drawing and assert calls as UnityEngine.Debug, but every method
 * body is empty. Each one is marked Conditional("UNITY_EDITOR"), so calls and their argument
 * expressions are dropped when that symbol is undefined. Where the symbol is defined, they do
 * nothing. Only isDebugBuild does real work, by forwarding to Unity.
 */
using UnityEngine;
using System.Diagnostics;

public static class GaltatoDebug
{
	// Use const variable to support static
	public const bool IS_DEBUG = false;

	public static bool isDebugBuild
	{
		get { return UnityEngine.Debug.isDebugBuild; }
	}

	/// <summary>
	/// When UNITY_EDITOR is undefined, the compiler removes the call site, so no argument is
	/// evaluated.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void Log(object message)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void Log(object message, Object context)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogError(object message)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogError(object message, Object context)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarning(object message)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarning(object message, Object context)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void Assert (bool condition)
	{
	}
}
