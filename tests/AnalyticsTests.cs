// E2: each StaticField.Event_ method sends its event and parameters, unless eventSendable is false.
// The analytics stand-in writes one line per event to standard output.
using System;
using System.Linq;
using Xunit;

public class AnalyticsTests : GameTest
{
    /// <summary>
    /// Splits the captured output into lines, drops empty ones and trims a trailing carriage
    /// return, so the checks hold whichever line ending Console.Out writes.
    /// </summary>
    static string[] Lines(Action action) => Events(action).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.TrimEnd('\r')).ToArray();

    [Fact]
    public void E2_an_event_is_sent_with_its_parameters()
    {
        Assert.Equal(new[] { "analytics: level_result_victory level_name=level_7" }, Lines(() => StaticField.Event_Victory(7)));

        string[] words = Assert.Single(Lines(StaticField.Event_Game_Opened)).Split(' ', '=');
        Assert.Equal(new[] { "analytics:", "game_opened", "open_time_local" }, words.Take(3));
        // Index 5 is the word the test reads as the hour; it is compared with the UTC hour, so a
        // run that crosses an hour between the event and the check gives a mismatch.
        Assert.Equal(DateTime.UtcNow.Hour, int.Parse(words[5]));
    }

    [Fact]
    public void E2_when_not_sendable_only_level_played_ingame_still_sends()
    {
        // GameTest.NewProcess sets the flag back to true before every test, so turning it off here
        // reaches no other test.
        StaticField.eventSendable = false;
        Assert.Empty(Lines(() => StaticField.Event_Victory(7)));

        string[] lines = Lines(() => StaticField.Event_Level_Played_Ingame(3));
        // Twenty lines, the first session_start and every one naming level_3, come from this
        // single call even with the flag off.
        Assert.Equal(20, lines.Length);
        Assert.Equal("analytics: session_start level_name=level_3", lines[0]);
        Assert.All(lines, line => Assert.EndsWith(" level_name=level_3", line));
    }
}
