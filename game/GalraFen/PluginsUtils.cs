/*
 * Answers plugin queries with Unity's debug-build flag, a constant application id and an empty
 * user id.
 */
using System;

using UnityEngine;

namespace GalraFen
{
	public static class PluginsUtils
	{
		public static bool IsDevelopmentBuild()
		{
			return Debug.isDebugBuild;
		}
		
		public static string GetApplicationId()
		{
			return "com.example.topskater";
		}
		
		public static string GetUserId()
		{
			return String.Empty;
		}
	}
}
