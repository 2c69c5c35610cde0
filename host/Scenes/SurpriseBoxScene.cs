// SurpriseBox: built by its own issue.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class SurpriseBoxScene
	{
		public static void Build()
		{
		}
	}
}
