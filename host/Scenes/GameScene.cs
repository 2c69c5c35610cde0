// Game: built by its own issue.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class GameScene
	{
		public static void Build()
		{
		}
	}
}
