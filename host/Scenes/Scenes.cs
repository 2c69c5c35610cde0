// The scenes of the build, in build order, each made in code with what its scripts look up or bind.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene("PreLoader", PreLoaderScene.Build);
			Engine.RegisterScene("CS_StartMenu", StartMenuScene.Build);
			Engine.RegisterScene("CS_Game", GameScene.Build);
			Engine.RegisterScene("SurpriseBox", SurpriseBoxScene.Build);
		}
	}
}
