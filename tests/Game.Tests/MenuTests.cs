using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void J4_play_sets_the_start_height_and_level_and_loads_scene_3()
    {
        var menu = Scenes.Menu();
        Engine.Frame();
        menu.play_pressed(1);
        Engine.Frame();
        Assert.Equal(500f, global_value.starting_position);
        Assert.Equal(1, global_value.currentHeightlevel);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
