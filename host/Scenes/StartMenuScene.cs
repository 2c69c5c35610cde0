// StartMenu: built by its own issue.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class StartMenuScene
	{
		public static void Build()
		{
		}
	}
}
