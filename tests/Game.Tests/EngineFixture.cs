// Every test starts from a fresh engine; the engine's state is static, so tests run one at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : System.IDisposable
{
    /// <summary>No script may have thrown during the test.</summary>
    public void Dispose() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));

    protected EngineTest()
    {
        Engine.Reset();
        Scenes.Install();
        global_value.starting_position = 0;
        global_value.height = 0;
        global_value.collected_treasure = 0;
        global_value.jumps_amount = 0;
        global_value.currentCharacter = 0;
        global_value.jumpTime = 0;
        global_value.currentHeightlevel = 0;
        global_value.strength = global_value.agility = global_value.intelect = 0;
        global_value.highQuality = global_value.openUpHeroPanel = false;
        global_value.isFinalFight = global_value.isOpenCreditsPanel = false;
    }
}
