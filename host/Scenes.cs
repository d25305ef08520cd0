// Registers the builders of the game's scenes with the engine stand-in, as Unity's build settings list
// the scene files.
using StandIn;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Main Menu", MainMenuScene.Build);
        Engine.RegisterScene("Level Play", LevelPlayScene.Build);
        Engine.RegisterScene("Level Maker", LevelMakerScenes.BuildMaker);
        Engine.RegisterScene("Level Tester", () => { LevelPlayScene.Build(); LevelMakerScenes.AddSendPanel(); });
        Engine.RegisterScene("Level Play Online", () => { LevelPlayScene.Build(); LevelMakerScenes.AddLikeButton(); });
    }
}
