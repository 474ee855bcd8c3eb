using Xunit;

public class ABVariablesTests
{
    public ABVariablesTests()
    {
        Host.reset();
        ABVariables.initialize();
    }

    [Fact]
    public void a_delivered_value_replaces_the_default_within_its_bounds()
    {
        Host.ab("StartingBallAmount", "9");
        Host.ab("MaxLives", "7");
        Scene.load();

        // 9 lies past the bound of StartingBallAmount, so the delivered value is held at 5.
        Assert.Equal(5, ABVariables.get_int("StartingBallAmount"));
        Assert.Equal(7, PlayerResourceManager.Instance.get_amount_max(PlayerResourceType.Lives));
        // Text that is not a number is refused, and the 7 delivered before stays.
        Assert.False(ABVariables.find("MaxLives").set_remote_value("seven"));
        Assert.Equal(7, ABVariables.PLAYER_RESOURCE_LIVES_MAX.Value);
    }

    [Fact]
    public void the_getters_fall_back_for_unknown_keys_and_other_types()
    {
        Assert.Equal(42, ABVariables.get_int("NoSuchKey", 42));
        Assert.False(ABVariables.get_bool("MaxLives"));
        Assert.Equal(1.5f, ABVariables.get_float("MaxLives", 1.5f));
        Assert.Null(ABVariables.get_string("NoSuchKey"));
        Assert.Equal("MaxLivesOne", ABVariables.get_string("MaxLivesIAPVariant"));
    }

    [Fact]
    public void the_lookups_match_by_key_text()
    {
        Host.ab("Ball.Desert.Speed.Min", "8.5");

        Assert.Equal(8.5f, ABVariables.get_ball_speed_min("Desert"));
        // With nothing delivered for Lava, its default of 6.5 holds.
        Assert.Equal(6.5f, ABVariables.get_ball_speed_min("Lava"));
        Assert.Equal(15, ABVariables.get_object_vitality("BossMinotaur"));
        // Vitality is looked up by the whole key text, variant included; an unknown object gives
        // -1.
        Assert.Equal(20, ABVariables.get_object_vitality("BossMinotaur.VariantB"));
        Assert.Equal(-1, ABVariables.get_object_vitality("BossGoblin"));
    }
}
